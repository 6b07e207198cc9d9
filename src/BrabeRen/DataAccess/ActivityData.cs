/*
 * Reads and writes activity rows in an Access database through OleDb, along with the
 * PROJECT_ACTIVITY rows that tie activities to projects. Reads build their own AccessDatabase and
 * SQL text, then fill ActivityEntity objects and add shortcut links from LinkData. Save follows
 * the entity's edit status to build a parameterised insert, update or delete, binds it to the
 * caller's transaction and fills it from the entity. After an insert it reads the new autonumber
 * back on that same transaction. The command and transaction fields are protected, so a subclass
 * can set _transaction before calling Save, and the command builders read it to pick their
 * connection.
 */
namespace BrabeRen.DataAccess
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using System.Data.OleDb;
    using System.Data;

    using BrabeRen.BusinessEntities;
    using global::HelperClasses;

    #endregion

    /// <summary>
    /// Activity Data Class
    /// </summary>
    public class ActivityData
    {
        #region Variable Declarations

        /// <summary>
        /// Database access object
        /// </summary>
        protected AccessDatabase _data = new AccessDatabase();
        /// <summary>
        /// Insert command object
        /// </summary>
        protected OleDbCommand _insertCommand;
        /// <summary>
        /// Update command object
        /// </summary>
        protected OleDbCommand _updateCommand;
        /// <summary>
        /// Delete command object
        /// </summary>
        protected OleDbCommand _deleteCommand;
        /// <summary>
        /// Transaction object
        /// </summary>
        protected OleDbTransaction _transaction;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityData()
        { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get a SortableBinding List of activities
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="excludeInactive"></param>
        /// <returns></returns>
        public SortableBindingList<ActivityEntity> GetActivities(
            int projectId,
            bool excludeInactive)
        {
            // Each read creates its own AccessDatabase rather than using the shared _data field.
            AccessDatabase data = new AccessDatabase();
            SortableBindingList<ActivityEntity> activities =
                new SortableBindingList<ActivityEntity>();
            LinkData links = new LinkData();
            StringBuilder sql = new StringBuilder();
            IDataReader reader = null;

            // Example: projectId 0 with excludeInactive true gives "select * from [ACTIVITY] where
            // [INACTIVE]=False"; projectId 4 gives the join below, ending "PROJECT_ID=4 and
            // [INACTIVE]=False".
            if (projectId == 0)
            {
                sql.Append("select * from [ACTIVITY]");

                if (excludeInactive)
                {
                    sql.Append(" where [INACTIVE]=False");
                }
            }
            else
            {
                // Only activities with a PROJECT_ACTIVITY row for this project come back.
                // Selecting ACTIVITY.* keeps the same column set as the unfiltered query, so the
                // loop below reads both alike.
                sql.Append("select ACTIVITY.* ");
                sql.Append("from PROJECT_ACTIVITY ");
                sql.Append("inner join ACTIVITY on ");
                sql.Append("PROJECT_ACTIVITY.ACTIVITY_ID = ACTIVITY.ACTIVITY_ID ");
                sql.Append("where PROJECT_ACTIVITY.PROJECT_ID=");
                sql.Append(projectId);

                if (excludeInactive)
                {
                    sql.Append(" and [INACTIVE]=False");
                }
            }

            try
            {
                reader = data.GetDataReader(sql.ToString());

                while (reader.Read())
                {
                    ActivityEntity activityEntity = new ActivityEntity();

                    // ACTIVITY_DESCRIPTION and INACTIVE are read without a null check, so rows
                    // must hold values there; only ACTIVITY_CODE maps null to an empty string.
                    activityEntity.PrimaryId = reader.GetInt32(reader.GetOrdinal("ACTIVITY_ID"));
                    activityEntity.ActivityDescription = reader.GetString(reader.GetOrdinal("ACTIVITY_DESCRIPTION"));
                    activityEntity.ActivityCode = reader.IsDBNull(reader.GetOrdinal("ACTIVITY_CODE")) ?
                        "" : reader.GetString(reader.GetOrdinal("ACTIVITY_CODE"));
                    activityEntity.Inactive = reader.GetBoolean(reader.GetOrdinal("INACTIVE"));
                    // One LinkData lookup runs per row, so the cost of this read grows with the
                    // number of activities returned.
                    activityEntity.Links = links.GetLinks(
                        activityEntity.PrimaryId, ShortcutEntity.ELinkType.Activity);
                    // Cleared last, after every property is set, so a freshly loaded entity starts
                    // out as unchanged.
                    activityEntity.DataChanged = false;

                    activities.Add(activityEntity);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The reader stays null when GetDataReader itself threw, so this check avoids a
                // second error in finally.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Sort the activities
            activities.Sort("ActivityDescription");

            return activities;
        }

        /// <summary>
        /// Get an activity
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public ActivityEntity GetActivity(int activityId)
        {
            AccessDatabase data = new AccessDatabase();
            ActivityEntity activity = new ActivityEntity();
            LinkData links = new LinkData();
            StringBuilder sql = new StringBuilder();
            IDataReader reader = null;

            sql.Append("select * from [ACTIVITY]");
            sql.Append(" where ACTIVITY_ID=");
            sql.Append(activityId);

            try
            {
                reader = data.GetDataReader(sql.ToString());

                // When no row matches, nothing is filled in and the freshly constructed entity is
                // returned with no database values set.
                if (reader.Read())
                {
                    // PrimaryId comes from the argument, not the row, since the query already
                    // matched on it.
                    activity.PrimaryId = activityId;
                    activity.ActivityDescription = reader.GetString(reader.GetOrdinal("ACTIVITY_DESCRIPTION"));
                    activity.ActivityCode = reader.IsDBNull(reader.GetOrdinal("ACTIVITY_CODE")) ?
                        "" : reader.GetString(reader.GetOrdinal("ACTIVITY_CODE"));
                    activity.Inactive = reader.GetBoolean(reader.GetOrdinal("INACTIVE"));
                    activity.Links = links.GetLinks(
                        activityId, ShortcutEntity.ELinkType.Activity);
                    // ProjectLinks comes from a separate query through GetActivityLinks, which
                    // opens and disposes its own database object.
                    activity.ProjectLinks = GetActivityLinks(activityId);
                    activity.DataChanged = false;
                }
            }
            catch (OleDbException ex)
            {
                // Errors are shown in a message box and not rethrown. The method then returns the
                // entity with whatever fields were set before the failure.
                MessageBox.Show(ex.StackTrace, "GetActivity");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GetActivity");
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return activity;
        }

        /// <summary>
        /// Get projects linked to an activity
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public List<int> GetActivityLinks(int activityId)
        {
            // Returns the PROJECT_ID of each PROJECT_ACTIVITY row for the activity, in the order
            // the reader yields them; an activity with no links gives an empty list.
            AccessDatabase data = new AccessDatabase();
            StringBuilder sql = new StringBuilder();
            IDataReader reader = null;
            List<int> projects = new List<int>();

            sql.Append("select PROJECT_ID");
            sql.Append(" from PROJECT_ACTIVITY");
            sql.Append(" where ACTIVITY_ID=");
            sql.Append(activityId);

            // An error here passes straight to the caller; the reader and connection are released
            // either way.
            reader = data.GetDataReader(sql.ToString());

            try
            {
                while (reader.Read())
                {
                    projects.Add(reader.GetInt32(reader.GetOrdinal("PROJECT_ID")));
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                data.Dispose();
            }

            return projects;
        }

        /// <summary>
        /// Is Activity Used
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public bool IsActivityUsed(int activityId)
        {
            AccessDatabase data = new AccessDatabase();
            StringBuilder sql = new StringBuilder();
            int result;

            // Counts the WORK rows that reference the activity, and any count above zero means it
            // is in use. Example: three WORK rows with ACTIVITY_ID 9 give 3, so IsActivityUsed(9)
            // is true.
            sql.Append("select count([ACTIVITY_ID]) from [WORK] ");
            sql.Append("where [ACTIVITY_ID] = ");
            sql.Append(activityId);

            try
            {
                // Access returns count as a 32-bit integer, which is what the direct (int) unbox
                // needs.
                result = (int)data.GetScalarValue(sql.ToString(), null);
            }
            catch
            {
                throw;
            }

            return result > 0;
        }

        /// <summary>
        /// Does this activity already exist
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        public bool IsDuplicate(ActivityEntity activity)
        {
            AccessDatabase data = new AccessDatabase();
            StringBuilder sql = new StringBuilder();
            int result;

            // The description goes in as a parameter so apostrophes in it do not break the SQL.
            // The activity's own id is excluded so an edit is not counted against itself: renaming
            // activity 7 to "Design", when only row 7 has that name, gives count 0 and so false.
            sql.Append("select count(ACTIVITY_ID) from ACTIVITY ");
            sql.Append("where ACTIVITY_DESCRIPTION = ?");
            sql.Append(" and ACTIVITY_ID <> ");
            sql.Append(activity.PrimaryId);

            try
            {
                OleDbCommand command = new OleDbCommand(sql.ToString(), data.Connection);
                // A null description is sent as an empty string, so it only matches rows whose
                // description is empty.
                command.Parameters.AddWithValue("ActivityDescription", activity.ActivityDescription ?? String.Empty);
                result = (int)command.ExecuteScalar();
            }
            catch
            {
                throw;
            }

            return result > 0;
        }

        /// <summary>
        /// Is this project and activity used
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public bool IsProjectAndActivityUsed(int projectId, int activityId)
        {
            AccessDatabase data = new AccessDatabase();
            StringBuilder sql = new StringBuilder();
            int result;

            // Counts WORK rows that carry both this project id and this activity id; true means at
            // least one such row exists.
            sql.Append("select count([WORK_ID]) from [WORK] ");
            sql.Append("where [PROJECT_ID]=");
            sql.Append(projectId);
            sql.Append(" and [ACTIVITY_ID]=");
            sql.Append(activityId);

            try
            {
                result = (int)data.GetScalarValue(sql.ToString(), null);
            }
            catch
            {
                throw;
            }

            return result > 0;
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
                // In Access, @@IDENTITY gives the last autonumber created on the connection. It
                // must therefore run on the same transaction as the insert it follows.
                object tmp = _data.GetScalarValue(
                    "select @@IDENTITY from ACTIVITY", _transaction);
                // If the value cannot be parsed, TryParse leaves result at 0, so 0 comes back as
                // the id.
                Int32.TryParse(tmp.ToString(), out result);
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Save an activity's links
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        public bool SaveLinks(ActivityEntity activity)
        {
            OleDbTransaction transaction = null;
            // Every step runs in one transaction on the shared _data connection: the old links go
            // first and the new ones follow. A failure at any step rolls back to the links as they
            // were.
            transaction = _data.Connection.BeginTransaction();

            OleDbCommand insert;
            StringBuilder sql;

            try
            {
                // First delete links for this activity
                sql = new StringBuilder();
                sql.Append("delete * from [PROJECT_ACTIVITY] ");
                sql.Append("where [ACTIVITY_ID]=");
                sql.Append(activity.PrimaryId);
                insert = new OleDbCommand(sql.ToString(), transaction.Connection, transaction);
                // Deleting all existing links first makes the table mirror ProjectLinks exactly.
                // With {3, 5} stored and ProjectLinks {5, 8}, rows 3 and 5 are removed and rows 5
                // and 8 are inserted. An empty ProjectLinks leaves the activity with no project
                // links.
                insert.ExecuteNonQuery();

                // Now add new links
                foreach (int projectId in activity.ProjectLinks)
                {
                    sql = new StringBuilder();
                    sql.Append("insert into [PROJECT_ACTIVITY] (PROJECT_ID, ACTIVITY_ID) ");
                    sql.Append("values (");
                    // The project ids that GetActivityLinks reads back.
                    sql.Append(projectId);
                    sql.Append(",");
                    sql.Append(activity.PrimaryId);
                    sql.Append(")");
                    // Both ids are integers appended to the SQL text, so this insert needs no
                    // parameters.
                    insert = new OleDbCommand(sql.ToString(), transaction.Connection, transaction);
                    insert.ExecuteNonQuery();
                }

                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                // The error is rethrown after the rollback, so a normal return is always true.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Save an activity
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public bool Save(
            ActivityEntity activity,
            OleDbTransaction transaction)
        {
            int result = 0;
            // Stored first because the Get...Command builders read _transaction to choose the
            // connection.
            _transaction = transaction;

            try
            {
                // Example: an Add that inserts one row leaves the entity with the new id and
                // status Edit, so saving it again runs an update rather than a second insert. Any
                // other status value runs no command and returns false.
                switch (activity.Status)
                {
                    case EditStatus.EStatus.Add:
                        {
                            _insertCommand = GetInsertCommand();
                            // In ADO.NET, a command on a connection with a pending local
                            // transaction must have that transaction set before it executes. The
                            // builder only picks the connection.
                            _insertCommand.Transaction = _transaction;
                            result = SubmitInsertCommand(activity, _insertCommand);

                            if (result == 1)
                            {
                                // The identity is read only when the insert affected exactly one
                                // row; otherwise the entity keeps its old id and Add status.
                                activity.PrimaryId = GetIdentity();
                                activity.Status = EditStatus.EStatus.Edit;
                                activity.DataChanged = false;
                            }

                            break;
                        }
                    case EditStatus.EStatus.Edit:
                        {
                            _updateCommand = GetUpdateCommand();
                            _updateCommand.Transaction = _transaction;
                            result = SubmitUpdateCommand(activity, _updateCommand);
                            // DataChanged is cleared whatever the update returned, even when it
                            // matched no row.
                            activity.DataChanged = false;
                            break;
                        }
                    case EditStatus.EStatus.Delete:
                        {
                            _deleteCommand = GetDeleteCommand();
                            _deleteCommand.Transaction = _transaction;
                            result = SubmitDeleteCommand(activity, _deleteCommand);
                            break;
                        }
                }

                // True only when exactly one row was affected; for example, an update of an id
                // that is no longer in the table returns 0 and so false.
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

            sql.Append("insert into [ACTIVITY] (");
            sql.Append("[ACTIVITY_DESCRIPTION]");
            sql.Append(",");
            sql.Append("[ACTIVITY_CODE]");
            sql.Append(",");
            sql.Append("[INACTIVE]");
            sql.Append(") VALUES(?, ?, ?)");

            OleDbCommand insert;

            // Use transaction if available
            if (_transaction != null)
            {
                // The command takes the transaction's connection when there is one, otherwise the
                // shared _data connection; Save attaches the transaction itself.
                insert = new OleDbCommand(sql.ToString(), _transaction.Connection);
            }
            else
            {
                insert = new OleDbCommand(sql.ToString(), _data.Connection);
            }

            OleDbParameterCollection parameters = insert.Parameters;
            // OleDb binds ? markers by position, not by name, so the parameters must be added in
            // the same order as the columns listed above. The names only let SubmitInsertCommand
            // find them.
            parameters.Add("ActivityDescription", OleDbType.VarChar);
            parameters.Add("ActivityCode", OleDbType.VarChar);
            parameters.Add("Inactive", OleDbType.Boolean);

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

            sql.Append("update ACTIVITY set ");
            sql.Append("ACTIVITY_DESCRIPTION = ?");
            sql.Append(",");
            sql.Append("ACTIVITY_CODE = ?");
            sql.Append(",");
            sql.Append("INACTIVE = ?");
            sql.Append(" where ACTIVITY_ID = ?");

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
            parameters.Add("ActivityDescription", OleDbType.VarChar);
            parameters.Add("ActivityCode", OleDbType.VarChar);
            parameters.Add("Inactive", OleDbType.Boolean);
            // ActivityId is added last because its ? sits in the where clause, after the three set
            // values.
            parameters.Add("ActivityId", OleDbType.Integer);

            return update;
        }

        /// <summary>
        /// Get the delete command
        /// </summary>
        /// <returns></returns>
        private OleDbCommand GetDeleteCommand()
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("delete from [ACTIVITY]");
            sql.Append(" where [ACTIVITY_ID] = ?");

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
            parameters.Add("ActivityId", OleDbType.Integer);

            return delete;
        }

        /// <summary>
        /// Submit insert
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private int SubmitInsertCommand(ActivityEntity activity, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;
            parameters["ActivityDescription"].Value = activity.ActivityDescription;
            parameters["ActivityCode"].Value = activity.ActivityCode;
            parameters["Inactive"].Value = activity.Inactive;

            // ExecuteNonQuery returns the number of rows inserted, which Save compares with 1.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submit update
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private int SubmitUpdateCommand(ActivityEntity activity, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;

            parameters["ActivityDescription"].Value = activity.ActivityDescription;
            parameters["ActivityCode"].Value = activity.ActivityCode;
            parameters["Inactive"].Value = activity.Inactive;
            // The id fills the last parameter, the where clause, so the update touches only this
            // activity's row.
            parameters["ActivityId"].Value = activity.PrimaryId;

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Submit delete
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private int SubmitDeleteCommand(ActivityEntity activity, OleDbCommand command)
        {
            OleDbParameterCollection parameters = command.Parameters;

            parameters["ActivityId"].Value = activity.PrimaryId;

            // Returns the number of rows deleted, which is 0 when the id is not in the table.
            return command.ExecuteNonQuery();
        }

        #endregion
    }
}
