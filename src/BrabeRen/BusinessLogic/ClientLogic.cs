/*
 * Client operations for Windows Forms, covering reads, validation, deletion and saves, all
 * delegated to ClientData. Most calls share one ClientData that lives as long as this object.
 * GetClientDataSet and IsClientUsed instead open a fresh ClientData and dispose of it straight
 * away. DeleteClient chains the in-use check, a confirmation prompt, the deletion marks and the
 * virtual Save, so a subclass that overrides Save also changes how deletes are stored.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.OleDb;
using BrabeRen.DataAccess;
using BrabeRen.BusinessEntities;
using HelperClasses;

namespace BrabeRen.BusinessLogic
{
  public class ClientLogic : IDisposable
  {
    #region Class Methods and Functions

    /// <summary>
    /// Uses its own ClientData rather than the shared _data, and the finally block disposes of it
    /// even when the read throws.
    /// </summary>
    public DataSet GetClientDataSet()
    {
      ClientData data = new ClientData();

      try
      {
        return data.GetClientDataSet();
      }
      catch
      {
        throw;
      }
      finally
      {
        data.Dispose();
      }
    }

    /// <summary>
    /// Shows the error text in a message box, then rethrows, so callers still receive the
    /// exception. It is virtual so a subclass can read from another source.
    /// </summary>
    public virtual SortableBindingList<ClientEntity> GetClients(bool ignoreInactive)
    {
      try
      {
        return _data.GetClients(ignoreInactive);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "ClientLogic.GetClients");
        throw;
      }
    }

    public ClientEntity GetClient(int clientId)
    {
      try
      {
        return _data.GetClient(clientId);
      }
      catch
      {
        throw;
      }
    }

    public string GetClientName(int clientId)
    {
      return _data.GetClientName(clientId);
    }
    public void LoadClientCombo(ComboBox combo)
    {
      SortableBindingList<ClientEntity> clients = new SortableBindingList<ClientEntity>();

      try
      {
        // get clients
        clients = GetClients(true);
        // configure client combo
        combo.DisplayMember = "ClientName";
        // Passes true for ignoreInactive. The member names must match ClientEntity property names.
        combo.ValueMember = "PrimaryId";
        combo.DataSource = clients;
        // An index of -1 leaves no client chosen after binding; otherwise the first item would be
        // selected.
        combo.SelectedIndex = -1;
      }
      catch
      {
        throw;
      }
    }
    /// <summary>
    /// Determines if the client is valid by the common criteria for all versions
    /// </summary>
    /// <param name="client"></param>
    /// <returns>string - validation failure reason(not valid) or String.Empty(valid)</returns>
    public string Validate(ClientEntity client)
    {
      StringBuilder retVal = new StringBuilder();
      AddressLogic addLogic = new AddressLogic();
      string addString = "";

      // required fields
      if (client.ClientName.Length == 0)
      {
        retVal.Append("Client Name is a required field.");
      }

      // validate the address
      addString = addLogic.Validate(client.Address);
      if (addString.Length > 0)
      {
        // A line break is added only after an earlier message. For example, an empty name plus a
        // duplicate gives two lines, with no leading blank line.
        if (retVal.ToString().Length > 0)
        {
          retVal.AppendLine();
        }
        retVal.Append(addString);
      }

      // duplicate check
      bool isDupe = _data.IsDuplicate(client);
      if (isDupe)
      {
        if (retVal.ToString().Length > 0)
        {
          retVal.AppendLine();
        }
        retVal.Append("A Client with this name already exists.");
      }

      return retVal.ToString();
    }
    /// <summary>
    /// determines if client is referenced by one or more Project Monitor work records
    /// </summary>
    /// <param name="clientId"></param>
    /// <returns></returns>
    public bool IsClientUsed(int clientId)
    {
      ClientData data = new ClientData();

      try
      {
        return data.IsClientUsed(clientId);
      }
      catch
      {
        throw;
      }
      finally
      {
        data.Dispose();
      }
    }

    /// <summary>
    /// Returns false without saving when the client is in use or the user answers No; otherwise
    /// returns the result of Save.
    /// </summary>
    public bool DeleteClient(ClientEntity client)
    {
      // no PM work records can be assigned if being deleted
      if (IsClientUsed(client.PrimaryId))
      {
        MessageBox.Show("The selected client is referenced by one or more Project Monitor " +
          "work records and cannot be deleted.", "Delete Client", MessageBoxButtons.OK,
          MessageBoxIcon.Warning);

        return false;
      }
      // confirm the delete
      DialogResult result = DialogResult.None;
      result = MessageBox.Show("Are you sure you want to delete the selected client?",
        "Delete Client", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      // handle the delete
      if (result == DialogResult.Yes)
      {
        // The client and its links are flagged for deletion, and its contacts are gathered, before
        // a single Save call carries all of them out.
        client.Status = EditStatus.EStatus.Delete;
        // delete the contacts
        List<ContactEntity> delContacts = new List<ContactEntity>();
        // Contacts are copied into a new list, which Save receives as its deleted-contacts
        // argument.
        foreach (ContactEntity con in client.Contacts)
        {
          delContacts.Add(con);
        }
        // Delete client shortcut links also
        foreach (ShortcutEntity sc in client.Links)
        {
          sc.Status = EditStatus.EStatus.Delete;
        }
        return Save(client, delContacts);
      }

      return false;
    }

    public virtual bool Save(ClientEntity client, List<ContactEntity> deletedContacts)
    {
      try
      {
        return _data.Save(client, deletedContacts);
      }
      catch
      {
        throw;
      }
    }
    #endregion

    #region Private Members
    /// <summary>
    /// Shared by the instance methods. Dispose releases it and sets it to null, so the methods that
    /// use it need the object to still be undisposed.
    /// </summary>
    private ClientData _data = new ClientData();
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      // The null check makes a second Dispose call do nothing.
      if (disposing && _data != null)
      {
        _data.Dispose();
        _data = null;
      }
    }

    #endregion
  }
}
