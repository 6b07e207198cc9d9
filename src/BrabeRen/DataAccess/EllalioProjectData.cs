/*
 * Reads projects from the PROJECT table, either all of them or only those joined to one client
 * through CLIENT_PROJECT, and turns each row into a ProjectEntity with its links loaded from
 * LinkData and its change flag cleared. A single project can be read by id. A project is deleted
 * together with its links inside one transaction on the shared _data connection, so either all of
 * those rows go or none do.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using HelperClasses;
using System.Windows.Forms;
using System.Data;
using BrabeRen.BusinessEntities;

namespace BrabeRen.DataAccess
{
    public class EllalioProjectData : ProjectData
    {
        #region Methods

        // Overrides.

        /// <summary>
        /// Returns Projects, optionally excluding inactive ones.
        /// </summary>
        public override SortableBindingList<ProjectEntity> GetProjects(int clientId, bool excludeInactive)
        {
            AccessDatabase data = new AccessDatabase();
            StringBuilder sql = new StringBuilder();
            LinkData linkData = new LinkData();
            OleDbDataReader dataReader = null;
            SortableBindingList<ProjectEntity> projects = new SortableBindingList<ProjectEntity>();

            // A clientId of 0 means no client filter, so PROJECT is read directly; any other value
            // keeps only projects joined to that client. For example, clientId 7 with
            // excludeInactive set gives "... where CLIENT_PROJECT.CLIENT_ID=7 and
            // [INACTIVE]=False".
            if (clientId == 0)
            {
                sql.Append("select * from [PROJECT]");

                if (excludeInactive == true)
                {
                    sql.Append(" where [INACTIVE]=False");
                    
                }
                
            }
            else
            {
                sql.Append("select PROJECT.* ");
                sql.Append("from CLIENT_PROJECT ");
                sql.Append("inner join PROJECT on ");
                sql.Append("CLIENT_PROJECT.PROJECT_ID = PROJECT.PROJECT_ID ");
                sql.Append("where CLIENT_PROJECT.CLIENT_ID=");
                sql.Append(clientId);

                if (excludeInactive == true)
                {
                    sql.Append(" and [INACTIVE]=False");
                    
                }
                
            }

            try
            {
                dataReader = data.GetDataReader(sql.ToString());

                while (dataReader.Read())
                {
                    ProjectEntity project = new ProjectEntity();
                    project.PrimaryId = dataReader.GetInt32(dataReader.GetOrdinal("PROJECT_ID"));
                    project.ProjectName = dataReader.GetString(dataReader.GetOrdinal("PROJECT_NAME"));
                    // PROJECT_CODE and COMMENTS can be null in the table and become empty strings,
                    // while PROJECT_NAME and INACTIVE are read without a null check.
                    project.ProjectCode = dataReader.IsDBNull(dataReader.GetOrdinal("PROJECT_CODE")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PROJECT_CODE"));
                    project.Inactive = dataReader.GetBoolean(dataReader.GetOrdinal("INACTIVE"));
                    project.Comments = dataReader.IsDBNull(dataReader.GetOrdinal("COMMENTS")) ? "" : dataReader.GetString(dataReader.GetOrdinal("COMMENTS"));
                    project.Links = linkData.GetLinks(project.PrimaryId, ShortcutEntity.ELinkType.Project);
                    // The flag is cleared after every field is set, so the freshly loaded entity
                    // starts out unchanged.
                    project.DataChanged = false;
                    
                    projects.Add(project);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The reader is closed and the database object disposed even when reading throws;
                // the exception then reaches the caller.
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                
                data.Dispose();
            }

            // The list is ordered by ProjectName only after the reader is closed.
            projects.Sort("ProjectName");
            return projects;
        }

        /// <summary>
        /// Returns the identified Project.
        /// </summary>
        public override ProjectEntity GetProject(int projectId)
        {
            ProjectEntity project = new ProjectEntity();
            LinkData linkData = new LinkData();
            StringBuilder sql = new StringBuilder();
            IDataReader dataReader = null;

            sql.Append("select * from [PROJECT]");
            sql.Append(" where [PROJECT_ID]=");
            sql.Append(projectId);

            try
            {
                dataReader = _data.GetDataReader(sql.ToString());

                // When no row matches, the new, empty ProjectEntity is returned rather than null.
                // Errors are shown in a message box and also return the entity as far as it was
                // filled.
                if (dataReader.Read())
                {
                    project.PrimaryId = projectId;
                    project.ProjectName = dataReader.GetString(dataReader.GetOrdinal("PROJECT_NAME"));
                    project.ProjectCode = dataReader.IsDBNull(dataReader.GetOrdinal("PROJECT_CODE")) ? "" : dataReader.GetString(dataReader.GetOrdinal("PROJECT_CODE"));
                    project.Inactive = dataReader.GetBoolean(dataReader.GetOrdinal("INACTIVE"));
                    project.Comments = dataReader.IsDBNull(dataReader.GetOrdinal("COMMENTS")) ? "" : dataReader.GetString(dataReader.GetOrdinal("COMMENTS"));
                    project.Links = linkData.GetLinks(project.PrimaryId, ShortcutEntity.ELinkType.Project);

                    project.DataChanged = false;
                }

            }
            catch (OleDbException oleDbEx)
            {
                MessageBox.Show(oleDbEx.StackTrace, "GetProject");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GetProject");
             
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
                
            }
            return project;
        }

        /// <summary>
        /// Deletes the identified project and any associated links.
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public bool DeleteProject(ProjectEntity project)
        {
            LinkData linkData = new LinkData();
            // The transaction is begun on _data's connection, and every link save and the project
            // save take it, so a failure in any of them rolls back all of them.
            _transaction = _data.Connection.BeginTransaction();

            try
            {
                // Links are marked for deletion and saved before the project itself.
                foreach (ShortcutEntity link in project.Links)
                {
                    link.Status = EditStatus.EStatus.Delete;
                    linkData.Save(link, _transaction);
                }

                project.Status = EditStatus.EStatus.Delete;
                this.Save(project, _transaction);

                _transaction.Commit();
            }
            catch
            {
                _transaction.Rollback();
                throw;
            }

            // True is returned only after the commit; a failure is rethrown after rollback, so
            // this method never returns false.
            return true;
        }

        #endregion

    }
}
