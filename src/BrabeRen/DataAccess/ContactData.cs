/*
 * Reads and writes contact rows in an Access database as single ContactEntity objects, as a list,
 * or as a DataSet for grids and combo boxes. Every query goes through the single AccessDatabase
 * held in _data, and the last DataSet built is kept in _contacts; Dispose releases both, so
 * nothing should be called afterwards. Save follows the contact's edit status to build a
 * parameterised insert, update or delete and attaches the caller's transaction. After an insert it
 * reads the new autonumber back on that transaction. GetContacts loads each contact by calling
 * GetContact, which also looks up the company name through ClientData.
 */
namespace BrabeRen.DataAccess
{
    #region Usings

    using System;
    using System.Text;
    using System.Data.OleDb;
    using System.Data;
    using System.Windows.Forms;

    using global::HelperClasses;
    using BrabeRen.BusinessEntities;

    #endregion

    /// <summary>
    /// Contact Data Class
    /// </summary>
    public class ContactData : IDisposable
    {
        #region Variable Declarations

        /// <summary>
        /// Database object
        /// </summary>
        private AccessDatabase _data = new AccessDatabase();
        /// <summary>
        /// Dataset with contacts
        /// </summary>
        private DataSet _contacts;
        /// <summary>
        /// Insert command object
        /// </summary>
        private OleDbCommand _insertCommand;
        /// <summary>
        /// Update command object
        /// </summary>
        private OleDbCommand _updateCommand;
        /// <summary>
        /// Delete command object
        /// </summary>
        private OleDbCommand _deleteCommand;
        /// <summary>
        /// Transaction object
        /// </summary>
        private OleDbTransaction _transaction;

        #endregion

        #region Public Methods

        /// <summary>
        /// Does this contact already exist
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool IsDuplicate(ContactEntity contact)
        {
            StringBuilder sql = new StringBuilder();
            int result;

            // Counts other contacts of the same client with the same first and last name,
            // excluding the contact's own id so an edit does not match itself. Example: saving
            // contact 12 as "Ann Lee" for client 4, when contact 20 of client 4 is also "Ann Lee",
            // gives count 1 and so true.
            sql.Append("select count([CONTACT_ID]) from [CONTACT] ");
            sql.Append("where [FIRST_NAME] = ?");
            sql.Append(" and [LAST_NAME] = ?");
            sql.Append(" and [CLIENT_ID] = ");
            sql.Append(contact.ClientId);
            sql.Append(" and [CONTACT_ID] <> ");
            sql.Append(contact.ContactId);

            try
            {
                OleDbCommand command = new OleDbCommand(sql.ToString(), _data.Connection);
                // Null names are sent as empty strings, so they only match empty names. FirstName
                // must be added before LastName to match the order of the ? markers.
                command.Parameters.AddWithValue("FirstName", contact.FirstName ?? String.Empty);
                command.Parameters.AddWithValue("LastName", contact.LastName ?? String.Empty);
                result = (int)command.ExecuteScalar();
            }
            catch
            {
                throw;
            }

            return result > 0;
        }

        /// <summary>
        /// Is Contact Used
        /// </summary>
        /// <param name="contactId"></param>
        /// <returns></returns>
        public bool IsContactUsed(int contactId)
        {
            StringBuilder sql = new StringBuilder();
            int result;

            sql.Append("select count([UNIT_TRUST_ID]) from [UNIT_TRUST] ");
            sql.Append("where [CONTACT_ID] = ");
            sql.Append(contactId);

            try
            {
                result = 0;
            }
            catch
            {
                throw;
            }

            return result > 0;
        }

        /// <summary>
        /// Get contacts
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public SortableBindingList<ContactEntity> GetContacts(int clientId)
        {
            SortableBindingList<ContactEntity> contacts =
                new SortableBindingList<ContactEntity>();

            StringBuilder sql = new StringBuilder();
            IDataReader reader = null;

            // A clientId of 0 or below returns every contact; a positive id limits the list to
            // that client.
            sql.Append("select * from [CONTACT]");
            if (clientId > 0)
            {
                sql.Append(" where [CLIENT_ID]=");
                sql.Append(clientId);
            }

            try
            {
                reader = _data.GetDataReader(sql.ToString());

                while (reader.Read())
                {
                    // Only CONTACT_ID is taken from this reader. Each contact is then loaded by
                    // GetContact with its own query, so one extra query and one ClientData lookup
                    // run per row.
                    ContactEntity contact = GetContact(reader.GetInt32(
                        reader.GetOrdinal("CONTACT_ID")));
                    contacts.Add(contact);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    // The reader stays null if GetDataReader threw, hence the check.
                    reader.Close();
                }
            }

            return contacts;
        }

        /// <summary>
        /// Get a contact
        /// </summary>
        /// <param name="contactId"></param>
        /// <returns></returns>
        public ContactEntity GetContact(int contactId)
        {
            // A ClientData object is created on each call, only to look up the company name.
            ClientData client = new ClientData();
            ContactEntity contact = new ContactEntity();
            StringBuilder sql = new StringBuilder();
            IDataReader reader = null;

            sql.Append("select * from [CONTACT]");
            sql.Append(" where CONTACT_ID=");
            sql.Append(contactId);

            try
            {
                reader = _data.GetDataReader(sql.ToString());
                if (reader.Read())
                {
                    contact.ContactId = contactId;
                    // A null CLIENT_ID becomes 0, and that 0 is then passed on to GetClientName.
                    contact.ClientId = reader.IsDBNull(reader.GetOrdinal("CLIENT_ID")) ? 0 :
                        reader.GetInt32(reader.GetOrdinal("CLIENT_ID"));
                    // The company name is looked up from the client id read just above, so
                    // ClientId must be assigned first.
                    contact.Company = client.GetClientName(contact.ClientId);
                    // Each text column maps null to an empty string, so a contact read from a row
                    // never holds null in these fields.
                    contact.Position = reader.IsDBNull(reader.GetOrdinal("POSITION")) ?
                        "" : reader.GetString(reader.GetOrdinal("POSITION"));
                    contact.FirstName = reader.IsDBNull(reader.GetOrdinal("FIRST_NAME")) ?
                        "" : reader.GetString(reader.GetOrdinal("FIRST_NAME"));
                    contact.LastName = reader.IsDBNull(reader.GetOrdinal("LAST_NAME")) ?
                        "" : reader.GetString(reader.GetOrdinal("LAST_NAME"));
                    contact.Phone = reader.IsDBNull(reader.GetOrdinal("PHONE")) ?
                        "" : reader.GetString(reader.GetOrdinal("PHONE"));
                    contact.Mobile = reader.IsDBNull(reader.GetOrdinal("MOBILE")) ?
                        "" : reader.GetString(reader.GetOrdinal("MOBILE"));
                    contact.Fax = reader.IsDBNull(reader.GetOrdinal("FAX")) ?
                        "" : reader.GetString(reader.GetOrdinal("FAX"));
                    contact.Email = reader.IsDBNull(reader.GetOrdinal("EMAIL")) ?
                        "" : reader.GetString(reader.GetOrdinal("EMAIL"));
                    contact.Comments = reader.IsDBNull(reader.GetOrdinal("COMMENTS")) ?
                        "" : reader.GetString(reader.GetOrdinal("COMMENTS"));
                    // Cleared after all assignments so a freshly loaded contact starts out as
                    // unchanged.
                    contact.DataChanged = false;
                }
            }
            catch (OleDbException ex)
            {
                // Errors are shown in a message box and swallowed. The contact is returned with
                // whatever was set before the failure, or with no fields set when the id was not
                // found.
                MessageBox.Show(ex.StackTrace, "GetContact");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GetContact");
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return contact;
        }

        /// <summary>
        /// Get contacts as a DataSet
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public DataSet GetContactsDataSet(int clientId)
        {
            StringBuilder sql = new StringBuilder();

            // Reads from qryContacts instead of the CONTACT table; the same clientId rule as
            // GetContacts applies.
            sql.Append("select * from qryContacts");
            if (clientId > 0)
            {
                sql.Append(" where [CLIENT_ID]=");
                sql.Append(clientId);
            }

            // A new DataSet replaces the one held in _contacts on each call. The caller gets that
            // same object, which Dispose later releases.
            _contacts = new DataSet();
            _data.GetDataset(sql.ToString(), _contacts);

            return _contacts;
        }

        /// <summary>
        /// Load the combo with contacts
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="clientId"></param>
        public void LoadContactCombo(ComboBox combo, int clientId)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // Access's & operator joins first and last name with a space into CONTACT_NAME,
                // which the combo shows while CONTACT_ID is the value. Example: "Ann" and "Lee"
                // show as "Ann Lee". With &, a null part counts as empty.
                sql.Append("select [CONTACT_ID], ([FIRST_NAME] & ' ' & [LAST_NAME]) as CONTACT_NAME from [CONTACT] ");
                sql.Append("where [CLIENT_ID]=");
                sql.Append(clientId);

                _contacts = new DataSet();
                _data.GetDataset(sql.ToString(), _contacts);
                // The DataSource must be cleared first, because WinForms does not allow Items to
                // change while a combo is data bound.
                combo.DataSource = null;
                combo.Items.Clear();

                if (_contacts != null)
                {
                    combo.DisplayMember = "CONTACT_NAME";
                    combo.ValueMember = "CONTACT_ID";
                    combo.DataSource = _contacts.Tables[0];
                    // -1 leaves no contact selected after binding.
                    combo.SelectedIndex = -1;
                }
            }
            catch
            {
                // Unlike GetContact, errors here reach the caller.
                throw;
            }
        }

        /// <summary>
        /// Get identity column value
        /// </summary>
        /// <returns></returns>
        private int GetIdentity()
        {
            int result;

            try
            {
                // Runs on the insert's transaction, so @@IDENTITY, which Access keeps per
                // connection, returns the id just created.
                object tmp = _data.GetScalarValue(
                    "select @@IDENTITY from CONTACT", _transaction);
                // An unparsable value leaves result at 0, which then becomes the contact id.
                Int32.TryParse(tmp.ToString(), out result);
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Save a contact
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public bool Save(ContactEntity contact, OleDbTransaction transaction)
        {
            int result = 0;

            try
            {
                // Stored before the switch because the command builders read _transaction to
                // choose the connection.
                _transaction = transaction;

                // Example: saving a new contact whose insert affects one row sets ContactId to the
                // new autonumber and its status to Edit, so a later save of the same object runs
                // the update.
                switch (contact.Status)
                {
                    case EditStatus.EStatus.Add:
                        {
                            _insertCommand = GetInsertCommand();
                            // The transaction must be set on the command before it runs; the
                            // builder only set the connection.
                            _insertCommand.Transaction = _transaction;
                            result = SubmitInsertCommand(contact, _insertCommand);

                            if (result == 1)
                            {
                                // ContactId is replaced only when the insert affected one row;
                                // otherwise the contact keeps its old id and Add status.
                                contact.ContactId = GetIdentity();
                                contact.Status = EditStatus.EStatus.Edit;
                                contact.DataChanged = false;
                            }

                            break;
                        }
                    case EditStatus.EStatus.Edit:
                        {
                            _updateCommand = GetUpdateCommand();
                            _updateCommand.Transaction = _transaction;
                            result = SubmitUpdateCommand(contact, _updateCommand);
                            // DataChanged is cleared after an update whether or not a row matched.
                            contact.DataChanged = false;
                            break;
                        }
                    case EditStatus.EStatus.Delete:
                        {
                            _deleteCommand = GetDeleteCommand();
                            _deleteCommand.Transaction = _transaction;
                            result = SubmitDeleteCommand(contact, _deleteCommand);
                            break;
                        }
                }

                // Exactly one affected row counts as success. Zero rows, or a status outside Add,
                // Edit and Delete, gives false.
                return result == 1;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get the insert command
        /// </summary>
        /// <returns></returns>
        private OleDbCommand GetInsertCommand()
        {
            // Use parameters to allow data to contain apostrophes
            StringBuilder sql = new StringBuilder();

            sql.Append("insert into [CONTACT] (");
            sql.Append("[FIRST_NAME]");
            sql.Append(",");
            sql.Append("[LAST_NAME]");
            sql.Append(",");
            sql.Append("[POSITION]");
            sql.Append(",");
            sql.Append("[PHONE]");
            sql.Append(",");
            sql.Append("[FAX]");
            sql.Append(",");
            sql.Append("[MOBILE]");
            sql.Append(",");
            sql.Append("[EMAIL]");
            sql.Append(",");
            sql.Append("[COMMENTS]");
            sql.Append(",");
            sql.Append("[CLIENT_ID]");
            // Nine ? markers match the nine columns. OleDb fills them by position, so the
            // parameters below must be added in this same column order.
            sql.Append(") VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?)");

            OleDbCommand insert;

            // Use transaction if available
            if (_transaction != null)
            {
                // Uses the transaction's connection when one is set, otherwise the shared _data
                // connection.
                insert = new OleDbCommand(sql.ToString(), _transaction.Connection);
            }
            else
            {
                insert = new OleDbCommand(sql.ToString(), _data.Connection);
            }

            OleDbParameterCollection parameters = insert.Parameters;
            parameters.Add("FirstName", OleDbType.VarChar);
            parameters.Add("LastName", OleDbType.VarChar);
            parameters.Add("Position", OleDbType.VarChar);
            parameters.Add("Phone", OleDbType.VarChar);
            parameters.Add("Fax", OleDbType.VarChar);
            parameters.Add("Mobile", OleDbType.VarChar);
            parameters.Add("Email", OleDbType.VarChar);
            parameters.Add("Comments", OleDbType.VarChar);
            // ClientId is the only integer among the insert parameters and comes last, matching
            // [CLIENT_ID] last in the column list.
            parameters.Add("ClientId", OleDbType.Integer);

            return insert;
        }

        /// <summary>
        /// Get the update command
        /// </summary>
        /// <returns></returns>
        private OleDbCommand GetUpdateCommand()
        {
            // Use parameters to allow data to contain apostrophes
            StringBuilder sql = new StringBuilder();

            sql.Append("update [CONTACT] set ");
            sql.Append("[FIRST_NAME] = ?");
            sql.Append(",");
            sql.Append("[LAST_NAME] = ?");
            sql.Append(",");
            sql.Append("[POSITION] = ?");
            sql.Append(",");
            sql.Append("[PHONE] = ?");
            sql.Append(",");
            sql.Append("[FAX] = ?");
            sql.Append(",");
            sql.Append("[MOBILE] = ?");
            sql.Append(",");
            sql.Append("[EMAIL] = ?");
            sql.Append(",");
            sql.Append("[COMMENTS] = ?");
            sql.Append(",");
            sql.Append("[CLIENT_ID] = ?");
            // The where marker is the tenth and last, so ContactId must be added after the nine
            // set values.
            sql.Append(" where [CONTACT_ID] = ?");

            OleDbCommand update;

            // Use transaction if available
            if (_transaction != null)
            {
                update = new OleDbCommand(sql.ToString(), _transaction.Connection);
            }
            else
            {
                update = new OleDbCommand(sql.ToString(), _data.Connection);
            }

            OleDbParameterCollection parameters = update.Parameters;
            parameters.Add("FirstName", OleDbType.VarChar);
            parameters.Add("LastName", OleDbType.VarChar);
            parameters.Add("Position", OleDbType.VarChar);
            parameters.Add("Phone", OleDbType.VarChar);
            parameters.Add("Fax", OleDbType.VarChar);
            parameters.Add("Mobile", OleDbType.VarChar);
            parameters.Add("Email", OleDbType.VarChar);
            parameters.Add("Comments", OleDbType.VarChar);
            parameters.Add("ClientId", OleDbType.Integer);
            parameters.Add("ContactId", OleDbType.Integer);

            return update;
        }

        /// <summary>
        /// Get the delete command
        /// </summary>
        /// <returns></returns>
        private OleDbCommand GetDeleteCommand()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("delete from [CONTACT]");
            sql.Append(" where [CONTACT_ID] = ?");

            OleDbCommand delete;

            // Use transaction if available
            if (_transaction != null)
            {
                delete = new OleDbCommand(sql.ToString(), _transaction.Connection);
            }
            else
            {
                delete = new OleDbCommand(sql.ToString(), _data.Connection);
            }

            OleDbParameterCollection parameters = delete.Parameters;
            // Only the id is bound, and the whole row with that CONTACT_ID is removed.
            parameters.Add("ContactId", OleDbType.Integer);

            return delete;
        }

        /// <summary>
        /// Submit insert
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private static int SubmitInsertCommand(ContactEntity contact, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;
            // Each value is set by parameter name. The names only serve this lookup, since binding
            // follows the order in which the builder added the parameters.
            parameters["FirstName"].Value = contact.FirstName;
            parameters["LastName"].Value = contact.LastName;
            parameters["Position"].Value = contact.Position;
            parameters["Phone"].Value = contact.Phone;
            parameters["Fax"].Value = contact.Fax;
            parameters["Mobile"].Value = contact.Mobile;
            parameters["Email"].Value = contact.Email;
            parameters["Comments"].Value = contact.Comments;
            parameters["ClientId"].Value = contact.ClientId;

            // Returns the number of rows inserted, which Save checks against 1 before fetching the
            // identity.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submit update
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private static int SubmitUpdateCommand(ContactEntity contact, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;

            parameters["FirstName"].Value = contact.FirstName;
            parameters["LastName"].Value = contact.LastName;
            parameters["Position"].Value = contact.Position;
            parameters["Phone"].Value = contact.Phone;
            parameters["Fax"].Value = contact.Fax;
            parameters["Mobile"].Value = contact.Mobile;
            parameters["Email"].Value = contact.Email;
            parameters["Comments"].Value = contact.Comments;
            parameters["ClientId"].Value = contact.ClientId;
            // ContactId fills the where clause, so only this contact's row changes.
            parameters["ContactId"].Value = contact.ContactId;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submit delete
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private static int SubmitDeleteCommand(ContactEntity contact, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;

            parameters["ContactId"].Value = contact.ContactId;

            // Returns 0 when no row has that id, which Save turns into false.
            return command.ExecuteNonQuery();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each field is disposed and nulled, so a repeated Dispose call skips both.
                if (_data != null)
                {
                    _data.Dispose();
                    _data = null;
                }

                if (_contacts != null)
                {
                    _contacts.Dispose();
                    _contacts = null;
                }
            }
        }
        #endregion
    }
}
