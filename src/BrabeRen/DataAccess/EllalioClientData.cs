using System;
using System.Text;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using HelperClasses;

namespace BrabeRen.DataAccess
{
	/// <summary>
	/// Summary description for Client.
	/// </summary>
	public class EllalioClientData : ClientData
	{
		#region Public Methods

		/// <summary>
		/// Return a list of client objects
		/// </summary>
		/// <returns>SortableBindingList of ClientEntity objects</returns>
		public override SortableBindingList<ClientEntity> GetClients(bool ignoreInactive)
		{
			AccessDatabase data = new AccessDatabase();
			SortableBindingList<ClientEntity> clients = new SortableBindingList<ClientEntity>();
			AddressData addressData = new AddressData();
			// Links are loaded for each client so that Save can delete them along with the client.
			LinkData linkData = new LinkData();
			
            System.Data.IDataReader dataReader = null;
			StringBuilder sql = new StringBuilder();
			sql.Append("select * from [CLIENT] ");
			if (ignoreInactive)
			{
				sql.Append("where [INACTIVE] = 0 ");
			}
			sql.Append("order by [CLIENT_NAME]");
			
			try
			{
				dataReader = data.GetDataReader(sql.ToString());
				while (dataReader.Read())
				{
					ClientEntity client = new ClientEntity();
					client.PrimaryId = dataReader.GetInt32(dataReader.GetOrdinal("CLIENT_ID"));
					client.ClientName = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_NAME")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_NAME"));
					client.ClientCode = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_CODE")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_CODE"));
					client.Address = addressData.GetAddress(dataReader.IsDBNull(dataReader.GetOrdinal("ADDRESS_ID")) ? 0 : dataReader.GetInt32(dataReader.GetOrdinal("ADDRESS_ID")));
					client.Comments = dataReader.IsDBNull(dataReader.GetOrdinal("COMMENTS")) ? "" : dataReader.GetString(dataReader.GetOrdinal("COMMENTS"));
					client.Contacts = _contactData.GetContacts(client.PrimaryId);
					client.ContactDetails.Phone1 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE1")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE1"));
					client.ContactDetails.Phone2 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE2")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE2"));
					client.ContactDetails.Fax = dataReader.IsDBNull(dataReader.GetOrdinal("FAX")) ? "" : dataReader.GetString(dataReader.GetOrdinal("FAX"));
					client.ContactDetails.Email = dataReader.IsDBNull(dataReader.GetOrdinal("EMAIL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("EMAIL"));
					client.ContactDetails.Url = dataReader.IsDBNull(dataReader.GetOrdinal("URL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("URL"));
					// Links are read with the Client link type for this client's id.
					client.Links = linkData.GetLinks(client.PrimaryId, ShortcutEntity.ELinkType.Client);
					client.Inactive = dataReader.GetBoolean(dataReader.GetOrdinal("INACTIVE"));
					client.DataChanged = false;
					client.ContactDetails.DataChanged = false;

					clients.Add(client);
				}
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ClientData.GetClients");
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
				data.Dispose();
				addressData.Dispose();
			}

			
			clients.Sort("ClientName");
			return clients;
		}
		
		/// <summary>
		/// Save a client object to the database.
		/// </summary>
		/// <param name="client">ClientEntity object</param>
		/// <returns>Bool</returns>
		public override bool Save(ClientEntity client, System.Collections.Generic.List<ContactEntity> deletedContacts)
		{
			/* For an insert, the object will be saved to the database in the following sequence:
			 *	1) Address
			 *	2) Client
			 *  3) Contact
			 *
			 * For an update, the sequence is the same but only the changed components are saved
			 */
			LinkData linkData = new LinkData();
			this._transaction = this._data.Connection.BeginTransaction();
			

			try
			{
				// The address is saved before the client row, because the client insert and update
				// store client.Address.AddressId.
				if (client.Address.DataChanged)
				{
					this._addressData.Save(client.Address, this._transaction);
				}
				
				// This must run before the contacts so a new client has its PrimaryId for the
				// contacts below. A client marked for deletion is left to the delete at the end.
				if (client.Status != EditStatus.EStatus.Delete && (client.DataChanged || client.ContactDetails.DataChanged))
				{
					this.SaveClient(client);
				}

				foreach (ContactEntity contact in client.Contacts)
				{
					if (contact.Status == EditStatus.EStatus.Add)
					{
						// Relies on SaveClient above having set PrimaryId for a new client.
						contact.ClientId = client.PrimaryId;
					}
					this._contactData.Save(contact, this._transaction);
				}
		  
				if (deletedContacts != null)
				{
					foreach (ContactEntity contact in deletedContacts)
					{
						contact.Status = EditStatus.EStatus.Delete;
						this._contactData.Save(contact, this._transaction);
					}
				}

				if (client.Status == EditStatus.EStatus.Delete)
				{
					//Delete the links
					foreach (ShortcutEntity link in client.Links)
					{
						// Links are deleted in the same transaction and before the client row, so
						// a rollback restores them as well.
						link.Status = EditStatus.EStatus.Delete;
						linkData.Save(link, this._transaction);
					}
					this.SaveClient(client);
				}

				this._transaction.Commit();
				
			}
			catch 
			{ 
				// Any failure undoes the address, client, contact and link changes and rethrows.
				this._transaction.Rollback();
				throw;
			}
			
			return true;
		}

		#endregion

	}
}
