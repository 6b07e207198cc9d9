/*
 * Reads and writes project rows in an Access database through OleDb, along with each project's
 * client links in CLIENT_PROJECT and the WORK rows that reference it. The readers fill
 * ProjectEntity objects and load their activities and client ids through further queries. Save
 * runs a parameterised insert, update or delete inside a transaction supplied by the caller and
 * holds that transaction for the lifetime of the object. Most methods share the _data connection,
 * while GetProjectDataSet, GetProject and IsProjectUsed each open and dispose their own
 * AccessDatabase. Dispose releases the shared connection, the cached commands and the stored
 * transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using HelperClasses;

#endregion

namespace BrabeRen.DataAccess {
    /// <summary>
    /// Project data object for communicating with data base
    /// </summary>
    public class ProjectData : IDisposable {
        /// <summary>
        /// Returns all Project data
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetProjectDataSet() {
            // Uses a private connection rather than _data, so this call leaves the shared
            // connection alone and always releases its own in the finally block, even when the
            // fill fails.
            AccessDatabase data = new AccessDatabase();
            var dataSet = new DataSet();
            var query = "select * from [Project]";

            try {
                // Fills the DataSet with every column and row of the Project table; any exception
                // passes unchanged to the caller once the connection is disposed.
                data.GetDataset(query, dataSet);
            }
            catch {
                throw;
            }
            finally {
                data.Dispose();
            }

            return dataSet;
        }

        /// <summary>
        /// Returns a list of Project objects.
        /// </summary>
        /// <param name="clientId">
        /// If clientId == 0 all Projects are returned. If
        /// clientId > 0 only those projects
        /// will be returned that are linked to the referenced
        /// client.
        /// </param>
        /// <param name="excludeInactive">If false, include Inactive Projects. Otherwise, do not include them.</param>
        /// <returns>SortableBindingList</returns>
        public virtual SortableBindingList<ProjectEntity> GetProjects(int clientId, bool excludeInactive) {
            ActivityData activityData = new ActivityData();
            StringBuilder query = new StringBuilder();

            // A clientId of 0 selects every project; any other value restricts the query through
            // the link table. For example, clientId 5 with excludeInactive true yields "select
            // PROJECT.* from CLIENT_PROJECT inner join PROJECT on CLIENT_PROJECT.PROJECT_ID =
            // PROJECT.PROJECT_ID where CLIENT_PROJECT.CLIENT_ID=5 and [INACTIVE]=False".
            if (clientId == 0) {
                query.Append("select * from [PROJECT]");
                if (excludeInactive) {
                    query.Append(" where [INACTIVE]=False");
                }
            }
            else {
                query.Append("select PROJECT.* ");
                query.Append("from CLIENT_PROJECT ");
                query.Append("inner join PROJECT on ");
                query.Append("CLIENT_PROJECT.PROJECT_ID = PROJECT.PROJECT_ID ");
                query.Append("where CLIENT_PROJECT.CLIENT_ID=");
                query.Append(clientId);

                if (excludeInactive) {
                    query.Append(" and [INACTIVE]=False");
                }
            }

            // The reader stays open on _data while GetClientLinks runs further queries on the same
            // _data for each row, so the connection is busy with nested readers during the loop.
            OleDbDataReader reader = _data.GetDataReader(query.ToString());
            SortableBindingList<ProjectEntity> projectList = new SortableBindingList<ProjectEntity>();

            try {
                while (reader.Read()) {
                    ProjectEntity project = new ProjectEntity();
                    project.PrimaryId = reader.GetInt32(reader.GetOrdinal("PROJECT_ID"));
                    project.ProjectName = reader.GetString(reader.GetOrdinal("PROJECT_NAME"));
                    // PROJECT_CODE and COMMENTS may hold DBNull and are turned into empty strings,
                    // whereas PROJECT_NAME and INACTIVE are read directly and must not be null.
                    project.ProjectCode = reader.IsDBNull(reader.GetOrdinal("PROJECT_CODE")) ? "" : reader.GetString(reader.GetOrdinal("PROJECT_CODE"));
                    project.Inactive = reader.GetBoolean(reader.GetOrdinal("INACTIVE"));
                    project.Comments = reader.IsDBNull(reader.GetOrdinal("COMMENTS")) ? "" : reader.GetString(reader.GetOrdinal("COMMENTS"));
                    // Activities use the same excludeInactive flag as the project filter, so
                    // asking for active projects also drops their inactive activities.
                    project.Activities = activityData.GetActivities(project.PrimaryId, excludeInactive);
                    project.ClientLinks = GetClientLinks(project.PrimaryId);
                    // Cleared after every property is set, so a freshly loaded entity starts out
                    // as unmodified.
                    project.DataChanged = false;
                    projectList.Add(project);
                }
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            // Rows come back in database order and are sorted by name only after the whole result
            // has been read.
            projectList.Sort("ProjectName");

            return projectList;
        }

        /// <summary>
        /// Returns a single Project
        /// </summary>
        /// <param name="projectId">PrimaryId</param>
        /// <returns>ProjectEntity</returns>
        public virtual ProjectEntity GetProject(int projectId) {
            // Uses its own AccessDatabase, disposed in the finally block, rather than the shared
            // _data connection.
            AccessDatabase data = new AccessDatabase();
            ProjectEntity project = new ProjectEntity();
            ActivityData activityData = new ActivityData();
            StringBuilder query = new StringBuilder();
            IDataReader reader = null;

            query.Append("select * from [PROJECT]");
            query.Append(" where [PROJECT_ID]=");
            query.Append(projectId);

            try {
                reader = data.GetDataReader(query.ToString());

                // Only the first matching row is read. If no project has this id, the returned
                // entity keeps its freshly constructed values, which is also what the caller gets
                // after an error.
                if (reader.Read()) {
                    // PrimaryId is taken from the argument rather than from the row.
                    project.PrimaryId = projectId;
                    project.ProjectName = reader.GetString(reader.GetOrdinal("PROJECT_NAME"));
                    project.ProjectCode = reader.IsDBNull(reader.GetOrdinal("PROJECT_CODE")) ? "" : reader.GetString(reader.GetOrdinal("PROJECT_CODE"));
                    project.Inactive = reader.GetBoolean(reader.GetOrdinal("INACTIVE"));
                    project.Comments = reader.IsDBNull(reader.GetOrdinal("COMMENTS")) ? "" : reader.GetString(reader.GetOrdinal("COMMENTS"));
                    // Passing false loads inactive activities as well, unlike GetProjects, which
                    // follows its excludeInactive flag.
                    project.Activities = activityData.GetActivities(projectId, false);
                    project.ClientLinks = GetClientLinks(projectId);
                    project.DataChanged = false;
                }
            } catch (OleDbException oe) {
                // OleDb errors display their stack trace and other errors display their message.
                // In both cases the exception is swallowed and the method still returns a project
                // object.
                MessageBox.Show(oe.StackTrace, "GetProject");
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "GetProject");
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }

                data.Dispose();
            }

            return project;
        }

        /// <summary>
        /// Returns the Client Links associatd with the
        /// passed project
        /// </summary>
        /// <param name="projectId">The Project Id</param>
        /// <returns>List</returns>
        public List<int> GetClientLinks(int projectId) {
            StringBuilder query = new StringBuilder();
            OleDbDataReader reader = null;
            List<int> clientIds = new List<int>();

            // Builds, for example, "select CLIENT_ID from CLIENT_PROJECT where PROJECT_ID=12"; a
            // project with no links yields an empty list rather than null.
            query.Append("select CLIENT_ID");
            query.Append(" from CLIENT_PROJECT");
            query.Append(" where PROJECT_ID=");
            query.Append(projectId);
            reader = _data.GetDataReader(query.ToString());

            try {
                while (reader.Read()) {
                    // Ids are added in reader order, one per link row, with no duplicate
                    // filtering.
                    clientIds.Add(reader.GetInt32(reader.GetOrdinal("CLIENT_ID")));
                }
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            return clientIds;
        }

        /// <summary>
        /// Gets the key value for the record most recently
        /// placed into the database using the _transaction object.
        /// </summary>
        /// <returns>int</returns>
        private int GetIdentity() {
            int retVal = 0;
            try {
                // @@IDENTITY returns the last autonumber value generated on this connection. It is
                // read through the same transaction as the insert, so Save must call this right
                // after its insert and before any other insert on that connection.
                object retValue = _data.GetScalarValue("select @@IDENTITY from PROJECT", _transaction);
                // If the value does not parse as an integer, TryParse leaves retVal at 0 and that
                // 0 is returned as the id.
                int.TryParse(retValue.ToString(), out retVal);
            }
            catch {
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Determines if the project is being used on a Work order,
        /// if so, returns true, otherwise, false.
        /// </summary>
        /// <param name="projectId">The Project primary key</param>
        /// <returns>bool</returns>
        public bool IsProjectUsed(int projectId) {
            AccessDatabase data = new AccessDatabase();
            StringBuilder query = new StringBuilder();

            // Counts WORK rows that reference the project; any count above zero marks the project
            // as in use.
            query.Append("select count([PROJECT_ID]) from [WORK] ");
            query.Append("where [PROJECT_ID] = ");
            query.Append(projectId);

            int rows;

            try {
                // The scalar result is cast straight to int, so the provider must return COUNT as
                // a boxed Int32.
                rows = (int)data.GetScalarValue(query.ToString(), null);
            }
            catch {
                throw;
            }
            finally {
                data.Dispose();
            }

            return rows > 0;
        }

        /// <summary>
        /// Determines if the parameter project name is already in use
        /// and another project has this name.
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <returns>bool</returns>
        public bool IsDuplicate(ProjectEntity project) {
            StringBuilder query = new StringBuilder();

            // Looks for another project with the same name. Excluding the project's own id means
            // saving an existing project under its unchanged name is not reported as a duplicate.
            query.Append("select count([PROJECT_ID]) from [PROJECT] ");
            query.Append("where [PROJECT_NAME] = ");
            query.Append("'");
            // Single quotes are doubled so the name stays inside the string literal; for example,
            // O'Neil becomes 'O''Neil'.
            query.Append(project.ProjectName.Replace("'", "''"));
            query.Append("'");
            query.Append(" and [PROJECT_ID] <> ");
            query.Append(project.PrimaryId);

            int rows;

            try {
                rows = (int)_data.GetScalarValue(query.ToString(), null);
            }
            catch {
                throw;
            }

            return rows > 0;
        }

        /// <summary>
        /// Determines if the Client is using the project
        /// </summary>
        /// <param name="clientId">Client primary key</param>
        /// <param name="projectId">Project primary key</param>
        /// <returns>bool</returns>
        public bool IsClientAndProjectUsed(int clientId, int projectId) {
            StringBuilder query = new StringBuilder();

            // True only when at least one WORK row carries this exact client and project pair,
            // which means the link is in use.
            query.Append("select count([WORK_ID]) from [WORK] ");
            query.Append("where [CLIENT_ID]=");
            query.Append(clientId);
            query.Append(" and [PROJECT_ID]=");
            query.Append(projectId);

            int rows;

            try {
                rows = (int)_data.GetScalarValue(query.ToString(), null);
            }
            catch {
                throw;
            }

            return rows > 0;
        }

        /// <summary>
        /// Saves the Client links for the incoming project
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <returns>bool</returns>
        public bool SaveLinks(ProjectEntity project) {
            OleDbTransaction transaction = null;
           
            // The transaction is begun on the shared _data connection, so that connection must be
            // open before this call.
            transaction = _data.Connection.BeginTransaction();

            try {
                // Need to delete all existing instances of this 
                // Project.PrimaryId...
                StringBuilder query = new StringBuilder();

                // The project's existing links are deleted and then rebuilt from ClientLinks,
                // making the list a full replacement; an empty list leaves the project with no
                // links at all.
                query.Append("delete * from [CLIENT_PROJECT] ");
                query.Append("where [PROJECT_ID]=");
                query.Append(project.PrimaryId);

                OleDbCommand sqlDelete = new OleDbCommand(query.ToString(), transaction.Connection, transaction);

                sqlDelete.ExecuteNonQuery();

                // Inserts one row per id in ClientLinks. For example, links {3, 7} for project 12
                // produce the rows (3, 12) and (7, 12), and a repeated id is inserted again.
                foreach (int clientId in project.ClientLinks) {
                    query = new StringBuilder();
                    query.Append("insert into [CLIENT_PROJECT] (CLIENT_ID, PROJECT_ID) ");
                    query.Append("values (");
                    query.Append(clientId);
                    query.Append(",");
                    query.Append(project.PrimaryId);
                    query.Append(")");

                    OleDbCommand sqlInsert = new OleDbCommand(query.ToString(), transaction.Connection, transaction);

                    sqlInsert.ExecuteNonQuery();
                }

                // The delete and all inserts commit together, so the stored links are replaced
                // completely or not at all.
                transaction.Commit();
                return true;
            }
            catch {
                // On any failure every change is rolled back and the exception is rethrown, so the
                // caller never sees false from this method.
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Saves the Project entity object to the database.
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <param name="transaction">OleDbTransaction</param>
        /// <returns>bool</returns>
        public bool Save(ProjectEntity project, OleDbTransaction transaction) {
            int retVal = 0;

            // The caller's transaction is kept in _transaction, and the command builders and
            // GetIdentity read it from there. Dispose later disposes this stored transaction, so
            // it must not be used after this object is disposed.
            _transaction = transaction;

            try {
                // The outcome depends on Status. A status other than Add, Edit or Delete runs no
                // command, leaves retVal at 0 and returns false.
                switch (project.Status) {
                    case EditStatus.EStatus.Add:
                        _insertCommand = GetInsertCommand();
                        // The transaction is attached after the command is built, because the
                        // builders bind only the connection.
                        _insertCommand.Transaction = _transaction;
                        retVal = SubmitInsertCommand(project, _insertCommand);

                        // The new id is fetched and the status moved to Edit only if exactly one
                        // row was inserted, so the next Save on the same entity issues an update.
                        if (retVal == 1) {
                            project.PrimaryId = GetIdentity();
                            project.Status = EditStatus.EStatus.Edit;
                            project.DataChanged = false;
                        }

                        break;
                    case EditStatus.EStatus.Edit:
                        _updateCommand = GetUpdateCommand();
                        _updateCommand.Transaction = _transaction;
                        retVal = SubmitUpdateCommand(project, _updateCommand);
                        // DataChanged is cleared whatever the update reports, even when no row
                        // matched the id.
                        project.DataChanged = false;
                        break;
                    case EditStatus.EStatus.Delete:
                        _deleteCommand = GetDeleteCommand();
                        _deleteCommand.Transaction = _transaction;
                        retVal = SubmitDeleteCommand(project, _deleteCommand);
                        // After a delete, Status stays Delete, so saving the same entity again
                        // runs the delete a second time.
                        break;
                }


                // True only when exactly one row was affected.
                return retVal == 1;
            }
            catch {
                throw;
            }
        }

        /// <summary>
        /// Returns a fully initialized insert OleDbCommand object
        /// </summary>
        /// <returns>OleDbCommand</returns>
        private OleDbCommand GetInsertCommand() {
            StringBuilder query = new StringBuilder();

            query.Append("insert into [PROJECT] (");
            query.Append("[PROJECT_NAME]");
            query.Append(",");
            query.Append("[PROJECT_CODE]");
            query.Append(",");
            query.Append("[COMMENTS]");
            query.Append(",");
            query.Append("[INACTIVE]");
            // OleDb binds ? placeholders by position rather than by name, so the four parameters
            // added below must stay in the same order as these columns.
            query.Append(") VALUES(?, ?, ?, ?)");
            OleDbCommand insertCmd = null;

            // Uses the transaction's connection when there is one, so the command runs on the
            // connection the transaction belongs to.
            if (_transaction != null) {
                insertCmd = new OleDbCommand(query.ToString(), _transaction.Connection);
            }
            else {
                insertCmd = new OleDbCommand(query.ToString(), _data.Connection);
            }

            OleDbParameterCollection cmdParms = insertCmd.Parameters;

            // The names are used only by the Submit methods, which look parameters up by name; the
            // SQL itself matches them by position.
            cmdParms.Add("ProjectName", OleDbType.VarChar);
            cmdParms.Add("ProjectCode", OleDbType.VarChar);
            cmdParms.Add("Comments", OleDbType.VarChar);
            cmdParms.Add("Inactive", OleDbType.Boolean);

            return insertCmd;
        }

        /// <summary>
        /// Returns a fully initialized update OleDbCommand object
        /// </summary>
        /// <returns>OleDbCommand</returns>
        private OleDbCommand GetUpdateCommand() {
            StringBuilder query = new StringBuilder();

            query.Append("update PROJECT set ");
            query.Append("PROJECT_NAME = ?");
            query.Append(",");
            query.Append("PROJECT_CODE = ?");
            query.Append(",");
            query.Append("COMMENTS = ?");
            query.Append(",");
            query.Append("INACTIVE = ?");
            // The id placeholder comes last, so ProjectId must be the last parameter added.
            query.Append(" where PROJECT_ID = ?");
            OleDbCommand updateCmd = null;

            if (_transaction != null) {
                updateCmd = new OleDbCommand(query.ToString(), _transaction.Connection);
            }
            else {
                updateCmd = new OleDbCommand(query.ToString(), _data.Connection);
            }

            OleDbParameterCollection cmdParms = updateCmd.Parameters;

            cmdParms.Add("ProjectName", OleDbType.VarChar);
            cmdParms.Add("ProjectCode", OleDbType.VarChar);
            cmdParms.Add("Comments", OleDbType.VarChar);
            cmdParms.Add("Inactive", OleDbType.Boolean);
            // Added fifth so that it binds to the WHERE placeholder.
            cmdParms.Add("ProjectId", OleDbType.Integer);

            return updateCmd;
        }

        /// <summary>
        /// Returns a fully initialized delete OleDbCommand object
        /// </summary>
        /// <returns>OleDbCommand</returns>
        private OleDbCommand GetDeleteCommand() {
            StringBuilder query = new StringBuilder();

            query.Append("delete from [PROJECT]");
            query.Append(" where [PROJECT_ID] = ?");
            OleDbCommand deleteCmd = null;

            if (_transaction != null) {
                deleteCmd = new OleDbCommand(query.ToString(), _transaction.Connection);
            }
            else {
                deleteCmd = new OleDbCommand(query.ToString(), _data.Connection);
            }

            OleDbParameterCollection cmdParms = deleteCmd.Parameters;

            // This single parameter binds to the only placeholder, which is the id in the WHERE
            // clause.
            cmdParms.Add("ProjectId", OleDbType.Integer);

            return deleteCmd;
        }

        /// <summary>
        /// Submits the insert command to the database
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <param name="command">OleDbCommand</param>
        /// <returns>int</returns>
        private int SubmitInsertCommand(ProjectEntity project, OleDbCommand command) {
            OleDbParameterCollection parms = command.Parameters;

            // Values are assigned by parameter name, so the order of these assignments does not
            // matter even though Inactive is set before Comments.
            parms["ProjectName"].Value = project.ProjectName;
            parms["ProjectCode"].Value = project.ProjectCode;
            parms["Inactive"].Value = project.Inactive;

            parms["Comments"].Value = project.Comments;

            // Returns the number of rows affected, which Save compares with 1.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submits the update command to the database
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <param name="command">OleDbCommand</param>
        /// <returns>int</returns>
        private int SubmitUpdateCommand(ProjectEntity project, OleDbCommand command) {
            OleDbParameterCollection parms = command.Parameters;

            parms["ProjectName"].Value = project.ProjectName;
            parms["ProjectCode"].Value = project.ProjectCode;
            parms["Inactive"].Value = project.Inactive;

            parms["Comments"].Value = project.Comments;

            // The id selects the row to change; if it matches no row, zero is returned and Save
            // reports false.
            parms["ProjectId"].Value = project.PrimaryId;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submits the delete command to the database
        /// </summary>
        /// <param name="project">ProjectEntity</param>
        /// <param name="command">OleDbCommand</param>
        /// <returns>int</returns>
        private int SubmitDeleteCommand(ProjectEntity project, OleDbCommand command) {
            OleDbParameterCollection parms = command.Parameters;

            // Only PrimaryId is used; none of the other entity fields affect which row is deleted.
            parms["ProjectId"].Value = project.PrimaryId;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Releases the resources held by this object
        /// </summary>
        public void Dispose() {
            // Always disposes managed resources; there is no finalizer path in this class.
            Dispose(true);
        }

        /// <summary>
        /// Releases the resources held by this object
        /// </summary>
        /// <param name="disposing">bool</param>
        protected virtual void Dispose(bool disposing) {
            // Each field is disposed and then set to null, so a second call to Dispose finds
            // nothing left and does nothing.
            if (disposing) {
                // Clean up child objects first
                if (_data != null) {
                    // Disposing _data releases the shared connection used by GetProjects,
                    // GetClientLinks, IsDuplicate, IsClientAndProjectUsed and SaveLinks, so none
                    // of them can be called on this object afterwards.
                    _data.Dispose();
                    _data = null;
                }

                if (_insertCommand != null) {
                    _insertCommand.Dispose();
                    _insertCommand = null;
                }

                if (_updateCommand != null) {
                    _updateCommand.Dispose();
                    _updateCommand = null;
                }

                if (_deleteCommand != null) {
                    _deleteCommand.Dispose();
                    _deleteCommand = null;
                }

                if (_transaction != null) {
                    // This is the caller's transaction from the last Save, so disposing this
                    // object also disposes that transaction.
                    _transaction.Dispose();
                    _transaction = null;
                }
            }
        }

        #region Class Members

        /// <summary>
        /// Handle to the data access buried in
        /// the HelperClasses DLL.
        /// </summary>
        protected AccessDatabase _data = new AccessDatabase();

        /// <summary>
        /// Handles the insertion of new Project data
        /// </summary>
        protected OleDbCommand _insertCommand;

        /// <summary>
        /// Handles the updating of existing Project data
        /// </summary>
        protected OleDbCommand _updateCommand;

        /// <summary>
        /// Handles the deleting of existing Project data
        /// </summary>
        protected OleDbCommand _deleteCommand;

        /// <summary>
        /// Holds the OleDb transaction
        /// </summary>
        protected OleDbTransaction _transaction;
        #endregion // End of Class Members
    } // End of ProjectData
}
