using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrabeRen.DataAccess;
using BrabeRen.BusinessEntities;

namespace BrabeRen.BusinessLogic
{
  /// <summary>
  /// Swaps only loading and saving to EllalioClientData; validation, in-use checks and deletion
  /// still use the base ClientData.
  /// </summary>
  public class EllalioClientLogic : ClientLogic
  {
    #region Class Methods and Functions

    public override global::HelperClasses.SortableBindingList<ClientEntity> GetClients(bool ignoreInactive)
    {
      // A new data object is created per call and never disposed here.
      EllalioClientData data = new EllalioClientData();

      try
      {
        return data.GetClients(ignoreInactive);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "EllalioClientLogic.GetClients");
        throw;
      }
    }

    /// <summary>
    /// DeleteClient reaches this override, so in this variant deletes go through
    /// EllalioClientData.
    /// </summary>
    public override bool Save(ClientEntity client, List<ContactEntity> deletedContacts)
    {
      EllalioClientData data = new EllalioClientData();

      try
      {
        return data.Save(client, deletedContacts);
      }
      catch
      {
        throw;
      }
    }
    #endregion
  }
}
