/*
 * Reads client rows from the CLIENT table into ClientEntity objects, together with their address
 * and contacts through AddressData and ContactData, and writes them back inside a single OleDb
 * transaction. The load methods map DBNull columns to empty strings or to an id of 0, then clear
 * the change flags so a freshly loaded client counts as unchanged. Save begins a transaction on
 * the shared _data connection and keeps it in _transaction, then saves the address, the client row
 * and the contacts in that order. SaveClient, the command builders and GetIdentity all read
 * _transaction, so they work only while Save has a transaction open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using HelperClasses;

namespace BrabeRen.DataAccess
{
	/// <summary>
	/// Summary description for Client.
	/// </summary>
	public class ClientData : IDisposable
	{
		#region Properties

		/// <summary>
		/// Shared connection used by GetClient, GetClientName, IsDuplicate, GetIdentity and Save;
		/// the other queries open their own AccessDatabase and dispose it when they finish.
		/// </summary>
		protected AccessDatabase _data = new AccessDatabase();
		protected AddressData _addressData = new AddressData();
		protected ContactData _contactData = new ContactData();
		protected DataSet _clients = new DataSet();
		/// <summary>
		/// Rebuilt on every SaveClient call and bound to the current transaction; these fields only
		/// hold the most recent command.
		/// </summary>
		protected OleDbCommand _insertCommand;
		protected OleDbCommand _updateCommand;
		protected OleDbCommand _deleteCommand;
		/// <summary>
		/// Null until Save first runs; the command builders read _transaction.Connection, so
		/// calling SaveClient with no transaction begun throws NullReferenceException.
		/// </summary>
		protected OleDbTransaction _transaction;
		
		#endregion

		#region Public Methods
		
		/// <summary>
		/// Return a list of clients.
		/// </summary>
		/// <returns>dataset object</returns>
		public DataSet GetClientDataSet()
		{
			AccessDatabase data = new AccessDatabase();
			DataSet clients = new DataSet();
			StringBuilder sql = new StringBuilder();
			// The LEFT JOIN keeps clients that have no matching address row; for them the ADDRESS
			// columns come back as DBNull.
			sql.Append("select [CLIENT].*,");
			sql.Append("[ADDRESS].* ");
			sql.Append("FROM [CLIENT] LEFT JOIN [ADDRESS] ");
			sql.Append("ON [CLIENT].[ADDRESS_ID] = [ADDRESS].[ADDRESS_ID] ");
			sql.Append("order by [CLIENT_NAME]");
			
			// The catch rethrows the exception unchanged; the finally still disposes the private
			// connection, whether or not the query fails.
			try
			{
				data.GetDataset(sql.ToString(), clients);
			}
			catch { throw; }
			finally { data.Dispose(); }

			return clients;
		}

		/// <summary>
		/// Return a list of client objects
		/// </summary>
		/// <returns>SortableBindingList of ClientEntity objects</returns>
		public virtual SortableBindingList<ClientEntity> GetClients(bool ignoreInactive)
		{
			// Reads on its own connection; addresses are looked up through a local AddressData,
			// and contacts through the shared _contactData.
			AccessDatabase data = new AccessDatabase();
			SortableBindingList<ClientEntity> clients = new SortableBindingList<ClientEntity>();
			AddressData addressData = new AddressData();
			IDataReader dataReader = null;
			StringBuilder sql = new StringBuilder();
			sql.Append("select * from [CLIENT] ");
			// With ignoreInactive false, no filter is added and inactive clients are returned as
			// well.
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
					// CLIENT_ID and INACTIVE are read without a DBNull check, so a null in either
					// throws and ends the loop through the catch below.
					client.PrimaryId = dataReader.GetInt32(dataReader.GetOrdinal("CLIENT_ID"));
					client.ClientName = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_NAME")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_NAME"));
					client.ClientCode = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_CODE")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_CODE"));
					// A null ADDRESS_ID is passed to GetAddress as 0; what comes back for 0 is
					// decided by AddressData.
					client.Address = addressData.GetAddress(dataReader.IsDBNull(dataReader.GetOrdinal("ADDRESS_ID")) ? 0 : dataReader.GetInt32(dataReader.GetOrdinal("ADDRESS_ID")));
					client.Comments = dataReader.IsDBNull(dataReader.GetOrdinal("COMMENTS")) ? "" : dataReader.GetString(dataReader.GetOrdinal("COMMENTS"));
					// Contacts are fetched while the reader is still open, which costs one extra
					// query per client row.
					client.Contacts = this._contactData.GetContacts(client.PrimaryId);
					client.ContactDetails.Phone1 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE1")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE1"));
					client.ContactDetails.Phone2 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE2")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE2"));
					client.ContactDetails.Fax = dataReader.IsDBNull(dataReader.GetOrdinal("FAX")) ? "" : dataReader.GetString(dataReader.GetOrdinal("FAX"));
					client.ContactDetails.Email = dataReader.IsDBNull(dataReader.GetOrdinal("EMAIL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("EMAIL"));
					client.ContactDetails.Url = dataReader.IsDBNull(dataReader.GetOrdinal("URL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("URL"));
					client.Inactive = dataReader.GetBoolean(dataReader.GetOrdinal("INACTIVE"));
					// The flags are cleared after every property has been assigned, so any flag
					// raised during loading is dropped and Save treats the client as unchanged.
					client.DataChanged = false;
					client.ContactDetails.DataChanged = false;

					clients.Add(client);
				}
				
			}
			catch (Exception ex)
			{
				// Errors are shown in a message box and swallowed; the clients read before the
				// failure are still sorted and returned.
				MessageBox.Show(ex.Message, "ClientData.GetClients");
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
				data.Dispose();
				addressData.Dispose();
			}

			
			// Sorts again by the ClientName property, on top of the SQL order.
			clients.Sort("ClientName");
			return clients;
		}
		
		/// <summary>
		/// Retrieve a single Client object from the database
		/// </summary>
		/// <param name="clientId"></param>
		/// <returns></returns>
		public virtual ClientEntity GetClient(int clientId)
		{
			// If no row matches, the new ClientEntity is returned with its default values and
			// PrimaryId left unset.
			ClientEntity client = new ClientEntity();
			AddressData addressData = new AddressData();
			StringBuilder sql = new StringBuilder();
			IDataReader dataReader = null;
			sql.Append("select * from [CLIENT]");
			sql.Append(" where [CLIENT_ID]=");
			sql.Append(clientId);
			
			try
			{
				dataReader = _data.GetDataReader(sql.ToString());
				if (dataReader.Read())
				{
					// PrimaryId is taken from the argument rather than from the column, since the
					// WHERE clause already fixed it.
					client.PrimaryId = clientId;
					client.ClientName = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_NAME")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_NAME"));
					client.ClientCode = dataReader.IsDBNull(dataReader.GetOrdinal("CLIENT_CODE")) ? "" : dataReader.GetString(dataReader.GetOrdinal("CLIENT_CODE"));
					client.Address = addressData.GetAddress(dataReader.IsDBNull(dataReader.GetOrdinal("ADDRESS_ID")) ? 0 : dataReader.GetInt32(dataReader.GetOrdinal("ADDRESS_ID")));
					client.Comments = dataReader.IsDBNull(dataReader.GetOrdinal("COMMENTS")) ? "" : dataReader.GetString(dataReader.GetOrdinal("COMMENTS"));
					client.Contacts = this._contactData.GetContacts(clientId);
					client.ContactDetails.Phone1 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE1")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE1"));
					client.ContactDetails.Phone2 = dataReader.IsDBNull(dataReader.GetOrdinal("PHONE2")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PHONE2"));
					client.ContactDetails.Fax = dataReader.IsDBNull(dataReader.GetOrdinal("FAX")) ? "" : dataReader.GetString(dataReader.GetOrdinal("FAX"));
					client.ContactDetails.Email = dataReader.IsDBNull(dataReader.GetOrdinal("EMAIL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("EMAIL"));
					client.ContactDetails.Url = dataReader.IsDBNull(dataReader.GetOrdinal("URL")) ? "" : dataReader.GetString(dataReader.GetOrdinal("URL"));
					client.Inactive = dataReader.GetBoolean(dataReader.GetOrdinal("INACTIVE"));
					client.DataChanged = false;
					client.ContactDetails.DataChanged = false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "ClientData.GetClient");
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
				addressData.Dispose();
			}

			return client;
		}

		public string GetClientName(int clientId)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("select [CLIENT_NAME] from [CLIENT] ");
			sql.Append("where [CLIENT_ID]=");
			// The id is an int, so it is appended directly with no quoting.
			sql.Append(clientId);
			
			try
			{
				return (string)_data.GetScalarValue(sql.ToString(), null);
			}
			catch { throw; }
		}

		/// <summary>
		/// Checks to see whether the Client is currently being used
		/// as a client against any job.
		/// </summary>
		/// <param name="clientId">The Client id.</param>
		/// <returns>Boolean value</returns>
		public bool IsClientUsed(int clientId)
		{
			AccessDatabase data = new AccessDatabase();
			StringBuilder sql = new StringBuilder();
			// Counts WORK rows that refer to this client; any count above zero, for example 3,
			// makes the method return true.
			sql.Append("select count([CLIENT_ID]) from [WORK] ");
			sql.Append("where [CLIENT_ID] = ");
			sql.Append(clientId);
			
			int result;
			try
			{
				result = (int)data.GetScalarValue(sql.ToString(), null);
			}
			catch { throw; }
			finally
			{ data.Dispose(); }

			return result > 0;
		}
		
		/// <summary>
		/// Check whether a client with the same name already exists.
		/// </summary>
		/// <param name="client">ClientEntity object.</param>
		/// <returns>bool</returns>
		public bool IsDuplicate(ClientEntity client)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("select count([CLIENT_ID]) from [CLIENT] ");
			sql.Append("where [CLIENT_NAME] = ");
			sql.Append("'");
			// Single quotes are doubled so the name stays inside the SQL literal: O'Neil becomes
			// 'O''Neil'. A null name is compared as ''.
			sql.Append(client.ClientName == null ? "" : client.ClientName.Replace("'", "''"));
			sql.Append("'");
			// Excluding the client's own id lets an existing client keep its name without being
			// reported as its own duplicate.
			sql.Append(" and [CLIENT_ID] <> ");
			sql.Append(client.PrimaryId);

			int result;
			try
			{
				result = (int)_data.GetScalarValue(sql.ToString(), null);
			}
			catch { throw; }
			
			return result > 0;
		}

		/// <summary>
		/// Retrieve an InsertId after a record has been inserted.
		/// </summary>
		/// <returns>int</returns>
		public int GetIdentity()
		{
			int id;

			try
			{
				// @@IDENTITY returns the last autonumber value generated on this connection, so it
				// must run on the same transaction straight after the insert, as SaveClient does.
				object generatedId = _data.GetScalarValue("select @@IDENTITY from CLIENT", this._transaction);
				// If the value does not parse, TryParse leaves id at 0, and 0 is returned without
				// an error.
				int.TryParse(generatedId.ToString(), out id);
			}
			catch { throw; }
			
			return id;
		}
	
		/// <summary>
		/// Save a client object to the database.
		/// </summary>
		/// <param name="client">ClientEntity object</param>
		/// <returns>Bool</returns>
		public virtual bool Save(ClientEntity client, System.Collections.Generic.List<ContactEntity> deletedContacts)
		{
			/* For an insert, the object will be saved to the database in the following sequence:
			 *	1) Address
			 *	2) Client
			 *  3) Contact
			 *
			 * For an update, the sequence is the same but only the changed components are saved
			 */

			_transaction = this._data.Connection.BeginTransaction();

			// Every write below runs in the one transaction; any exception rolls back all the
			// address, client and contact changes and is rethrown, so the method only ever returns
			// true.
			try
			{
				// The address is saved first, because the client row stores its AddressId.
				if (client.Address.DataChanged)
				{
					_addressData.Save(client.Address, this._transaction);
				}

				// The client row is saved before the contacts so a new client already has its
				// PrimaryId when contacts are linked below. A client marked for deletion is left to
				// the delete at the end.
				if (client.Status != EditStatus.EStatus.Delete && (client.DataChanged || client.ContactDetails.DataChanged))
				{
					this.SaveClient(client);
				}
				
				// Every contact in the list is passed to ContactData.Save, which decides from the
				// contact's status what to write; new contacts take the client's id, which
				// SaveClient has just set for a new client.
				foreach (ContactEntity contact in client.Contacts)
				{
					if (contact.Status == EditStatus.EStatus.Add)
					{
						contact.ClientId = client.PrimaryId;
					}
					_contactData.Save(contact, this._transaction);
				}

				// deletedContacts may be null; each entry is forced to Delete status before it is
				// saved.
				if (deletedContacts != null)
				{
					foreach (ContactEntity contact in deletedContacts)
					{
						contact.Status = EditStatus.EStatus.Delete;
						_contactData.Save(contact, this._transaction);
					}
				}
		  
				// The client row is deleted last, after all contact writes, so the contacts marked
				// for deletion are already gone by then.
				if (client.Status == EditStatus.EStatus.Delete)
				{
					this.SaveClient(client);
				}

				_transaction.Commit();
				
			}
			catch 
			{ 
				_transaction.Rollback();
				throw;
			}
			
			return true;
		}

		#region Membership
		/// <summary>
		/// Save a single client object to the database.
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		protected bool SaveClient(ClientEntity client)
		{
			// Returns true only when exactly one row is affected; a status other than Add, Edit or
			// Delete leaves iRows at 0 and returns false. Save ignores the result.
			int iRows = 0;
			try
			{
				switch (client.Status)
				{
					case EditStatus.EStatus.Add:
						_insertCommand = this.GetInsertCommand();
						_insertCommand.Transaction = this._transaction;
						iRows = SubmitInsertCommand(client, _insertCommand);
						// Only after a one-row insert does it fetch the new id and switch the
						// status to Edit, so a later Save updates this row instead of inserting it
						// again.
						if (iRows == 1)
						{
							client.PrimaryId = this.GetIdentity();
							client.Status = EditStatus.EStatus.Edit;
							client.DataChanged = false;
							client.ContactDetails.DataChanged = false;
						}
						break;
					case EditStatus.EStatus.Edit:
						_updateCommand = this.GetUpdateCommand();
						_updateCommand.Transaction = this._transaction;
						iRows = SubmitUpdateCommand(client, _updateCommand);
						// The flags are cleared whatever the row count, even when no row matched
						// the id.
						client.DataChanged = false;
						client.ContactDetails.DataChanged = false;
						break;
					case EditStatus.EStatus.Delete:
						_deleteCommand = this.GetDeleteCommand();
						_deleteCommand.Transaction = this._transaction;
						// A delete leaves the status and the flags unchanged.
						iRows = SubmitDeleteCommand(client, _deleteCommand);
						break;
				}

				return (iRows == 1);
			}
			catch { throw; }
		}

		/// <summary>
		/// Create a command object for inserting a record.
		/// </summary>
		/// <returns>OleDbCommand object</returns>
		private OleDbCommand GetInsertCommand()
		{
			StringBuilder sql = new StringBuilder();
			// OleDb binds "?" placeholders by position, so the parameters below must be added in
			// column order: ten columns, ten placeholders, ten parameters. Their names serve only
			// for lookup in the Submit methods.
			sql.Append("insert into [CLIENT] (");
			sql.Append("[CLIENT_NAME]");
			sql.Append(",");
			sql.Append("[CLIENT_CODE]");
			sql.Append(",");
			sql.Append("[ADDRESS_ID]");
			sql.Append(",");
			sql.Append("[PHONE1]");
			sql.Append(",");
			sql.Append("[PHONE2]");
			sql.Append(",");
			sql.Append("[FAX]");
			sql.Append(",");
			sql.Append("[EMAIL]");
			sql.Append(",");
			sql.Append("[URL]");
			sql.Append(",");
			sql.Append("[INACTIVE]");
			sql.Append(",");
			sql.Append("[COMMENTS]");
			sql.Append(") VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");
			
			OleDbCommand insert = new OleDbCommand(sql.ToString(), this._transaction.Connection);

			OleDbParameterCollection param = insert.Parameters;
			param.Add("ClientName", OleDbType.VarChar);
			param.Add("ClientCode", OleDbType.VarChar);
			param.Add("AddressId", OleDbType.Integer);
			param.Add("Phone1", OleDbType.VarChar);
			param.Add("Phone2", OleDbType.VarChar);
			param.Add("Fax", OleDbType.VarChar);
			param.Add("Email", OleDbType.VarChar);
			param.Add("Url", OleDbType.VarChar);
			param.Add("Inactive", OleDbType.Boolean);
			param.Add("Comments", OleDbType.VarChar);
			
			return insert;
		}

		/// <summary>
		/// Create a command object for updating a record.
		/// </summary>
		/// <returns>OleDbCommand object</returns>
		private OleDbCommand GetUpdateCommand()
		{
			StringBuilder sql = new StringBuilder();
			sql.Append("update [CLIENT] set ");
			// COMMENTS is the third column here, unlike in the insert; the parameter list follows
			// this order, and PrimaryId comes last for the WHERE placeholder.
			sql.Append("[CLIENT_NAME] = ?");
			sql.Append(",");
			sql.Append("[CLIENT_CODE] = ?");
			sql.Append(",");
			sql.Append("[COMMENTS] = ?");
			sql.Append(",");
			sql.Append("[ADDRESS_ID] = ?");
			sql.Append(",");
			sql.Append("[PHONE1] = ?");
			sql.Append(",");
			sql.Append("[PHONE2] = ?");
			sql.Append(",");
			sql.Append("[FAX] = ?");
			sql.Append(",");
			sql.Append("[EMAIL] = ?");
			sql.Append(",");
			sql.Append("[URL] = ?");
			sql.Append(",");
			sql.Append("[INACTIVE] = ?");
			sql.Append(" where [CLIENT_ID] = ?");
			
			OleDbCommand update = new OleDbCommand(sql.ToString(), this._transaction.Connection);

			OleDbParameterCollection param = update.Parameters;
			param.Add("ClientName", OleDbType.VarChar);
			param.Add("ClientCode", OleDbType.VarChar);
			param.Add("Comments", OleDbType.VarChar);
			param.Add("AddressId", OleDbType.VarChar);
			param.Add("Phone1", OleDbType.VarChar);
			param.Add("Phone2", OleDbType.VarChar);
			param.Add("Fax", OleDbType.VarChar);
			param.Add("Email", OleDbType.VarChar);
			param.Add("Url", OleDbType.VarChar);
			param.Add("Inactive", OleDbType.Boolean);
			param.Add("PrimaryId", OleDbType.Integer);

			return update;
		}

		/// <summary>
		/// Create a command object for deleting a record.
		/// </summary>
		/// <returns>OleDbCommand object</returns>
		private OleDbCommand GetDeleteCommand()
		{
			StringBuilder sql = new StringBuilder();
			// The single placeholder is filled with the client's PrimaryId, so at most the row
			// with that id is removed.
			sql.Append("delete * from [CLIENT]");
			sql.Append(" where [CLIENT_ID] = ?");
			
			OleDbCommand delete = new OleDbCommand(sql.ToString(), this._transaction.Connection);

			OleDbParameterCollection param = delete.Parameters;
			param.Add("PrimaryId", OleDbType.Integer);

			return delete;
		}

		/// <summary>
		/// Submit the insert command to the database.
		/// </summary>
		/// <param name="client">ClientEntity object</param>
		/// <param name="command">OleDbCommand object</param>
		/// <returns>int</returns>
		private static int SubmitInsertCommand(ClientEntity client, OleDbCommand command)
		{
			//Set the parameters and values
			OleDbParameterCollection param = command.Parameters;
			// Values are set by name, so the order of these assignments does not matter; the
			// positions were fixed when GetInsertCommand added the parameters.
			param["ClientName"].Value = client.ClientName;
			param["ClientCode"].Value = client.ClientCode;
			param["AddressId"].Value = client.Address.AddressId;
			param["Phone1"].Value = client.ContactDetails.Phone1;
			param["Phone2"].Value = client.ContactDetails.Phone2;
			param["Fax"].Value = client.ContactDetails.Fax;
			param["Email"].Value = client.ContactDetails.Email;
			param["Url"].Value = client.ContactDetails.Url;
			param["Inactive"].Value = client.Inactive;
			param["Comments"].Value = client.Comments;
			
			//Execute the command
			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Submit the update command to the database.
		/// </summary>
		/// <param name="client">ClientEntity object</param>
		/// <param name="command">OleDbCommand object</param>
		/// <returns>int</returns>
		private static int SubmitUpdateCommand(ClientEntity client, OleDbCommand command)
		{
			//Set the parameters and values
			OleDbParameterCollection param = command.Parameters;
			param["ClientName"].Value = client.ClientName;
			param["ClientCode"].Value = client.ClientCode;
			param["AddressId"].Value = client.Address.AddressId;
			param["Phone1"].Value = client.ContactDetails.Phone1;
			param["Phone2"].Value = client.ContactDetails.Phone2;
			param["Fax"].Value = client.ContactDetails.Fax;
			param["Email"].Value = client.ContactDetails.Email;
			param["Url"].Value = client.ContactDetails.Url;
			param["Inactive"].Value = client.Inactive;
			param["Comments"].Value = client.Comments;
			// PrimaryId fills the final placeholder, the one in the WHERE clause.
			param["PrimaryId"].Value = client.PrimaryId;
			
			//Execute the command
			return command.ExecuteNonQuery();
		}

		/// <summary>
		/// Submit the delete command to the database.
		/// </summary>
		/// <param name="client">ClientEntity object</param>
		/// <param name="command">OleDbCommand object</param>
		/// <returns>int</returns>
		private static int SubmitDeleteCommand(ClientEntity client, OleDbCommand command)
		{
			//Set the parameters and values
			OleDbParameterCollection param = command.Parameters;
			// ExecuteNonQuery returns the number of rows affected, and SaveClient expects 1.
			param["PrimaryId"].Value = client.PrimaryId;
			
			//Execute the command
			return command.ExecuteNonQuery();
		}
		#endregion

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// There is no finalizer, so the helpers are released only when a caller invokes
			// Dispose.
			this.Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Each field is set to null after it is disposed, so a second Dispose skips it; after
			// disposal, methods that use _data throw NullReferenceException.
			if (disposing)
			{
				if (this._data != null)
				{
					this._data.Dispose();
					this._data = null;
				}
				if (this._addressData != null)
				{
					this._addressData.Dispose();
					this._addressData = null;
				}
				if (this._contactData != null)
				{
					this._contactData.Dispose();
					this._contactData = null;
				}
				if (this._clients != null)
				{
					this._clients.Dispose();
					this._clients = null;
				}
			}
		}

		#endregion
	}
}
