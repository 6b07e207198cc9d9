using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using BrabeRen.DataAccess;
using BrabeRen.BusinessEntities;
using HelperClasses;

namespace BrabeRen.BusinessLogic
{
  /// <summary>
  /// Lookups pass data-layer exceptions straight to the caller; only the combo load and Save wrap
  /// them, and they simply rethrow.
  /// </summary>
  public class ContactLogic : IDisposable
  {
    #region Class Methods and Functions

    public SortableBindingList<ContactEntity> GetContacts(int clientId)
    {
      // WARNING:  Don't catch or throw exceptions
      return _data.GetContacts(clientId);
    }

    public ContactEntity GetContact(int contactId)
    {
      // WARNING:  Don't catch or throw exceptions
      return _data.GetContact(contactId);
    }

    public DataSet GetContactsDataSet(int clientId)
    {
      // WARNING:  Don't catch or throw exceptions
      return _data.GetContactsDataSet(clientId);
    }

    /// <summary>
    /// A clientId with no contacts binds an empty list; the combo still gets its display and value
    /// members.
    /// </summary>
    public void LoadContactCombo(ComboBox combo, int clientId)
    {
      // get contacts for the client
      SortableBindingList<ContactEntity> contacts = new SortableBindingList<ContactEntity>();

      try
      {
        contacts = _data.GetContacts(clientId);

        combo.DisplayMember = "FullName";
        combo.ValueMember = "ContactId";
        combo.DataSource = contacts;
        // Clears the first item chosen automatically once the DataSource is bound, so no contact
        // is preselected.
        combo.SelectedItem = null;
      }
      catch
      {
        throw;
      }
    }

    public bool IsContactUsed(int contactId)
    {
      // WARNING:  Don't catch or throw exceptions
      return _data.IsContactUsed(contactId);
    }

    /// <summary>
    /// Determines if the contact is valid by the common criteria for all versions
    /// </summary>
    /// <param name="contact"></param>
    /// <returns>string - validation failure reason(not valid) or String.Empty(valid)</returns>
    public string Validate(ContactEntity contact)
    {
      StringBuilder retVal = new StringBuilder();

      // required fields
      if (contact.ClientId == 0)
      {
        retVal.Append("Client is a required field.");
      }
      // A null FirstName throws here instead of being reported as missing.
      if (contact.FirstName.Length == 0)
      {
        if (retVal.ToString().Length > 0)
        {
          retVal.AppendLine();
        }
        retVal.Append("First Name is a required field.");
      }
 
      // duplicate check
      bool isDupe = _data.IsDuplicate(contact);
      if (isDupe)
      {
        if (retVal.ToString().Length > 0)
        {
          retVal.AppendLine();
        }
        retVal.Append("A contact with this name already exists for the Client.");
      }

      return retVal.ToString();
    }

    /// <summary>
    /// The transaction is supplied by the caller, who owns the commit or rollback.
    /// </summary>
    public bool Save(ContactEntity contact, OleDbTransaction transaction)
    {
      try
      {
        return _data.Save(contact, transaction);
      }
      catch
      {
        throw;
      }
    }
    #endregion

    #region Private Members
    private ContactData _data = new ContactData();
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing && _data != null)
      {
        _data.Dispose();
        _data = null;
      }
    }

    #endregion
  }
}
