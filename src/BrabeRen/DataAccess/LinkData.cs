/*
 * Loads and saves records that link files to a client, project or activity, stored in one of three
 * Access tables through OleDb, and fills each link with details read from the file on disk.
 * GetLinks and Save both map the link type to a table and parent-id column and keep them in shared
 * fields. The command builders and GetIdentity then read those fields. Save also stores the
 * transaction in a field, and each builder uses that transaction's connection when it is set.
 * Inserts depend on call order: the row is inserted, then GetIdentity reads the new key on the
 * same connection.
 */
using System.Data;
using System.Data.OleDb;
using System.Text;
using BrabeRen.BusinessEntities;
using HelperClasses;
using System.IO;
using System;

namespace BrabeRen.DataAccess
{
    [Serializable()]
    public class LinkData
    {
        /// <summary>
        /// Supplies the data reader and scalar queries. Its connection is used whenever no
        /// transaction is set.
        /// </summary>
        AccessDatabase _data = new AccessDatabase();
        #region Variables

        private OleDbCommand _insertCommand;
        private OleDbCommand _updateCommand;
        private OleDbCommand _deleteCommand;
        /// <summary>
        /// Set only by Save. When it is non-null, the command builders take its connection instead
        /// of _data's.
        /// </summary>
        private OleDbTransaction _transaction;
        /// <summary>
        /// The table and parent-id column are set by the link-type switch in GetLinks or Save. A
        /// link type matching none of the three cases leaves the values from the previous call, or
        /// null on a new instance.
        /// </summary>
        private string _tableName;
        private string _fieldName;

        #endregion

        #region Select Commands
        /// <summary>
        /// Returns a list of links belonging to the parent object
        /// </summary>
        public SortableBindingList<ShortcutEntity> GetLinks(int parentId, ShortcutEntity.ELinkType linkType)
        {
            IDataReader reader = null;
            SortableBindingList<ShortcutEntity> list = new SortableBindingList<ShortcutEntity>();
            StringBuilder cmd = new StringBuilder();
            // Client, Project and Activity each map to their own docs table and parent column, and
            // the query below is built from them.
            switch (linkType)
            {
                case ShortcutEntity.ELinkType.Client:
                    _tableName = "[CLIENT_DOCS]";
                    _fieldName = "CLIENT_ID";
                    break;
                case ShortcutEntity.ELinkType.Project:
                    _tableName = "[PROJECT_DOCS]";
                    _fieldName = "PROJECT_ID";
                    break;
                case ShortcutEntity.ELinkType.Activity:
                    _tableName = "[ACTIVITY_DOCS]";
                    _fieldName = "ACTIVITY_ID";
                    break;
            }
            try
            {
                cmd.Append("select * from ");
                cmd.Append(_tableName);
                cmd.Append(" where [");
                cmd.Append(_fieldName);
                cmd.Append("]=");
                // parentId is an int, so it is appended as plain digits. For example, Project with
                // 42 gives "select * from [PROJECT_DOCS] where [PROJECT_ID]=42".
                cmd.Append(parentId);

                reader = _data.GetDataReader(cmd.ToString());
                while (reader.Read())
                {
                    ShortcutEntity link = new ShortcutEntity();
                    link.FilePath = reader.GetString(reader.GetOrdinal("FILE_PATH"));
                    link.PrimaryId = reader.GetInt32(reader.GetOrdinal("LINK_ID"));
                    // The parent id is read from whichever column the switch chose, so one loop
                    // serves all three tables.
                    link.ParentId = reader.GetInt32(reader.GetOrdinal(_fieldName));
                    // A null DESCRIPTION becomes an empty string rather than null.
                    link.Description = reader.IsDBNull(reader.GetOrdinal("DESCRIPTION")) ? "" : reader.GetString(reader.GetOrdinal("DESCRIPTION"));
                    link.LinkType = linkType;
                    // Each row triggers a file-system check, so load time grows with the number of
                    // links.
                    GetLinkDetails(link);
                    // Cleared only after every property is filled, so a freshly loaded link starts
                    // with DataChanged false.
                    link.DataChanged = false;
                    list.Add(link);
                }
                return list;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The reader stays null if GetDataReader threw, hence the check before closing. On
                // success or failure the reader is closed here.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// Updates the link object with details off the linked file
        /// </summary>
        public void GetLinkDetails(ShortcutEntity link)
        {
            string filePath = link.FilePath;
            FileType fType = new FileType();
            // A missing file takes the broken-link branch, which never sets FileSize or
            // LastModified.
            if (File.Exists(filePath))
            {
                FileInfo fi = new FileInfo(filePath);
                // Integer division of (length + 1) by 1000. For example, 2,500 bytes gives 2501 /
                // 1000 = 2 KB. A 500-byte file gives 0, which the next line raises to 1, so any
                // existing file shows at least 1 KB.
                int size = (int)((fi.Length + 1) / 1000);
                if (size == 0) size++;

                link.FileName = fi.Name;
                link.FileType = fType.GetFileType(filePath);
                // The "#,##0" format adds group separators, so 12345 becomes "12,345 KB" with the
                // current culture's separator.
                link.FileSize = size.ToString("#,##0") + " KB";
                link.LastModified = fi.LastWriteTime.ToShortDateString();
                link.FolderName = fi.DirectoryName;
                link.FileIcon = ApplicationIcon.IconExtractor.GetFileIcon(filePath, ApplicationIcon.IconSize.Small);
            }
            else
            {
                // With no file to read, the name and folder come from splitting the path string.
                // The type is still asked of the shell by path.
                link.BrokenLink = true;
                link.FileName = FileFunctions.GetFileNameFromPath(filePath);
                link.FileType = fType.GetFileType(filePath);
                link.FolderName = FileFunctions.GetFolderNameFromPath(filePath);
                link.FileIcon = Properties.Resources.broken;
            }
        }
        #endregion

        #region Utility Functions
        public int GetIdentity()
        {
            int retVal;
            string strSql = "select @@IDENTITY from " + _tableName;
            try
            {
                object obj = _data.GetScalarValue(strSql, _transaction);
                // If the value is not an integer string, TryParse leaves retVal at 0 and returns
                // that.
                int.TryParse(obj.ToString(), out retVal);
            }
            catch
            {
                throw;
            }
            return retVal;
        }
        #endregion

        #region Insert Command
        /// <summary>
        /// Returns a link Insert command
        /// </summary>
        private OleDbCommand GetInsertCommand()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("insert into " );
            cmd.Append(_tableName);
            cmd.Append(" (");
            cmd.Append(_fieldName);
            cmd.Append(",");
            cmd.Append("[FILE_PATH]");
            cmd.Append(",");
            cmd.Append("[DESCRIPTION]");
            // OleDb binds "?" placeholders by position, so parameters must be added in column
            // order: parent id, file path, description. Their names only serve the lookups in
            // SubmitInsertCommand.
            cmd.Append(") VALUES(?, ?, ?)");
            OleDbCommand command;
            // A command must use the transaction's connection to run inside it. Otherwise it falls
            // back to the shared _data connection.
            if (_transaction != null)
            {
                command = new OleDbCommand(cmd.ToString(), _transaction.Connection);
            }
            else
            {
                command = new OleDbCommand(cmd.ToString(), _data.Connection);
            }
            OleDbParameterCollection parameters = command.Parameters;
            parameters.Add("ParentId", OleDbType.Integer);
            parameters.Add("FilePath", OleDbType.VarChar);
            parameters.Add("Description", OleDbType.VarChar);
            return command;
        }
        #endregion

        #region Update Command
        /// <summary>
        /// Returns a link Update command
        /// </summary>
        private OleDbCommand GetUpdateCommand()
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("update ");
            cmd.Append(_tableName);
            cmd.Append(" set [");
            cmd.Append(_fieldName);
            cmd.Append("] = ?");
            cmd.Append(",");
            cmd.Append("[DESCRIPTION] = ?");
            // Only the parent id and description change; FILE_PATH is never updated. Parameters
            // below follow placeholder order: ParentId, Description, LinkId.
            cmd.Append(" where [LINK_ID] = ?");
            OleDbCommand command;
            if (_transaction != null)
            {
                command = new OleDbCommand(cmd.ToString(), _transaction.Connection);
            }
            else
            {
                command = new OleDbCommand(cmd.ToString(), _data.Connection);
            }
            OleDbParameterCollection parameters = command.Parameters;
            parameters.Add("ParentId", OleDbType.Integer);
            parameters.Add("Description", OleDbType.VarChar);
            parameters.Add("LinkId", OleDbType.Integer);
            return command;
        }
        #endregion

        #region Delete Command
        /// <summary>
        /// Returns a link Delete command
        /// </summary>
        private OleDbCommand GetDeleteCommand()
        {
            StringBuilder cmd = new StringBuilder();
            // "delete * from" is Access SQL syntax. One row is removed, matched by LINK_ID.
            cmd.Append("delete * from ");
            cmd.Append(_tableName);
            cmd.Append(" where [LINK_ID] = ?");
            OleDbCommand command;
            if (_transaction != null)
            {
                command = new OleDbCommand(cmd.ToString(), _transaction.Connection);
            }
            else
            {
                command = new OleDbCommand(cmd.ToString(), _data.Connection);
            }
            OleDbParameterCollection parameters = command.Parameters;
            parameters.Add("LinkId", OleDbType.Integer);
            return command;
        }
        #endregion
     
        #region SubmitInsertCommand
        /// <summary>
        /// Submits an insert command to the database
        /// </summary>
        private static int SubmitInsertCommand(ShortcutEntity link, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;
            // These keys must match the names given in GetInsertCommand, or the indexer lookup
            // fails.
            parameters["ParentId"].Value = link.ParentId;
            parameters["FilePath"].Value = link.FilePath;
            parameters["Description"].Value = link.Description;
            try
            {
                // Returns the number of rows affected, which Save compares with 1.
                return command.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region SubmitUpdateCommand
        /// <summary>
        /// Submits an update command to the database
        /// </summary>
        private static int SubmitUpdateCommand(ShortcutEntity link, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;
            parameters["ParentId"].Value = link.ParentId;
            parameters["Description"].Value = link.Description;
            // LinkId feeds the where clause, so PrimaryId must already hold the key fetched after
            // the insert.
            parameters["LinkId"].Value = link.PrimaryId;
            try
            {
                return command.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region SubmitDeleteCommand
        /// <summary>
        /// Submits the delete command to the database
        /// </summary>
        private static int SubmitDeleteCommand(ShortcutEntity link, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;
            parameters["LinkId"].Value = link.PrimaryId;
            try
            {
                return command.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Save Changes
        /// <summary>
        /// Saves the changes that were made to this object
        /// </summary>
        public bool Save(ShortcutEntity link,
                              OleDbTransaction transaction)
        {
            int result = 0;
            // Stored so the command builders and GetIdentity all use the same transaction and
            // connection.
            _transaction = transaction;
            switch (link.LinkType)
            {
                case ShortcutEntity.ELinkType.Client:
                    _tableName = "[CLIENT_DOCS]";
                    _fieldName = "CLIENT_ID";
                    break;
                case ShortcutEntity.ELinkType.Project:
                    _tableName = "[PROJECT_DOCS]";
                    _fieldName = "PROJECT_ID";
                    break;
                case ShortcutEntity.ELinkType.Activity:
                    _tableName = "[ACTIVITY_DOCS]";
                    _fieldName = "ACTIVITY_ID";
                    break;
            }

            try
            {
                switch (link.Status)
                {
                    case EditStatus.EStatus.Add:
                        _insertCommand = GetInsertCommand();
                        // The caller's transaction is also attached to the command itself. OleDb
                        // requires this when the connection has a pending transaction.
                        _insertCommand.Transaction = _transaction;
                        result = SubmitInsertCommand(link, _insertCommand);
                        // Only when exactly one row was inserted does the link get its new key and
                        // switch to Edit, so a later Save updates that row instead of inserting
                        // again.
                        if (result == 1)
                        {
                            link.PrimaryId = GetIdentity();
                            link.Status = EditStatus.EStatus.Edit;
                            link.DataChanged = false;
                        }
                        break;
                    case EditStatus.EStatus.Edit:
                        _updateCommand = GetUpdateCommand();
                        _updateCommand.Transaction = _transaction;
                        result = SubmitUpdateCommand(link, _updateCommand);
                        // DataChanged is cleared whatever the update returned.
                        link.DataChanged = false;
                        break;
                    case EditStatus.EStatus.Delete:
                        _deleteCommand = GetDeleteCommand();
                        _deleteCommand.Transaction = _transaction;
                        // Status is left as Delete, so saving the same link again issues another
                        // delete.
                        result = SubmitDeleteCommand(link, _deleteCommand);
                        break;
                }
                // True only when exactly one row was affected. A status other than Add, Edit or
                // Delete leaves result at 0 and returns false.
                return result == 1;
            }

            catch
            {
                throw;
            }
        }
        #endregion


    }
}
