/*
 * Business layer for projects: binds project lists to combo boxes, checks whether a project or a
 * client-project pairing is in use, and validates, saves and deletes projects. ProjectLogic opens
 * a fresh ProjectData in each method and disposes it, mostly in a finally block.
 * EllalioProjectLogic overrides the virtual lookups, Save and DeleteProject to work through
 * EllalioProjectData, while the non-virtual methods it inherits still use ProjectData. Deletion
 * follows the same sequence in both classes: usage check, Yes/No confirmation, then the delete.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using BrabeRen.BusinessEntities;
using BrabeRen.DataAccess;
using HelperClasses;

namespace BrabeRen.BusinessLogic
{
     public class ProjectLogic
     {
          #region Public methods
          public void LoadProjectCombo(ComboBox combo, int clientId, bool excludeInactive)
          {
               ProjectData projectData = new ProjectData();
               SortableBindingList<ProjectEntity> projects = new SortableBindingList<ProjectEntity>();
               try
               {
                    // Calls ProjectData directly rather than the virtual GetProjects, so the combo
                    // is filled from ProjectData even on an EllalioProjectLogic.
                    projects = projectData.GetProjects(clientId, excludeInactive);
                    combo.DisplayMember = "ProjectName";
                    combo.ValueMember = "PrimaryId";
                    combo.DataSource = projects;
                    // Cleared after binding so no project is preselected.
                    combo.SelectedIndex = -1;
               }
               catch
               {
                    throw;
               }
               finally
               {
                    // Runs whether loading succeeds or throws.
                    projectData.Dispose();
               }
          }
          public virtual bool DeleteProject(ProjectEntity project)
          {
               // An in-use project is refused with a warning before the user is asked to confirm.
               if (IsProjectUsed(project.PrimaryId))
               {
                    // Project is used by WorkEntity records
                    MessageBox.Show("The selected project is referenced by one or more Project Monitor work records and cannot be deleted.", 
                        "Delete Project",
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    return false;
               }
               DialogResult dlgRetValue = DialogResult.None;
               dlgRetValue = MessageBox.Show("Are you sure you want to delete the selected project?",
                   "Delete Project",
                   MessageBoxButtons.YesNo,
                   MessageBoxIcon.Question);
               if (dlgRetValue == DialogResult.Yes)
               {
                    // Marks the entity for deletion and hands it to the virtual Save, so a
                    // subclass's Save override receives it; any other answer returns false without
                    // changes.
                    project.Status = EditStatus.EStatus.Delete;
                    return Save(project);
               }
               return false;
          }
          public bool IsProjectUsed(int projectId)
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.IsProjectUsed(projectId);
               }
               catch
               {
                    throw;
               }
               finally
               {
                    projectData.Dispose();
               }
          }
          /// <summary>
          /// Virtual so EllalioProjectLogic can supply its own data source.
          /// </summary>
          public virtual SortableBindingList<ProjectEntity> GetProjects(int clientId, bool excludeInactive)
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.GetProjects(clientId, excludeInactive);
               }
               finally
               {
                    projectData.Dispose();
               }
          }
          public DataSet GetProjectsDataSet()
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.GetProjectDataSet();
               }
               catch
               {
                    throw;
               }
               finally
               {
                    projectData.Dispose();
               }
          }
          public virtual ProjectEntity GetProject(int projectId)
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.GetProject(projectId);
               }
               finally
               {
                    projectData.Dispose();
               }
          }
          public bool IsClientAndProjectUsed(int clientId, int projectId)
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.IsClientAndProjectUsed(clientId, projectId);
               }
               catch
               {
                    throw;
               }
               finally
               {
                    projectData.Dispose();
               }
          }
		public string Validate(ProjectEntity project)
		{
               ProjectData projectData = new ProjectData();
               StringBuilder sb = new StringBuilder();
			// Run validation test here
			if(project.ProjectName.Length == 0)
			{
				sb.Append("Project Name is a required field");
			}
               // Runs even when the name is empty, so an empty duplicate name yields both messages
               // separated by a line break; an empty string means the project is valid.
               bool duplicate = projectData.IsDuplicate(project);
               // Disposed right after its only use, since the rest of the method needs no data
               // access.
               projectData.Dispose();
			if(duplicate)
			{
				if (sb.ToString().Length > 0)
					sb.AppendLine();
				sb.Append("A Project with this name already exists.");
			}
			return sb.ToString();
		}
		public virtual bool Save(ProjectEntity project)
		{
               ProjectData projectData = new ProjectData();
               try
               {
                    // Passes null as the second argument; exceptions propagate after the finally
                    // block disposes the data object.
                    return projectData.Save(project, null);
               }
               catch
               {
                    throw;
               }
               finally
               {
                    projectData.Dispose();
               }
		}

          public bool SaveLinks(ProjectEntity project)
          {
               ProjectData projectData = new ProjectData();
               try
               {
                    return projectData.SaveLinks(project);
               }
               catch
               {
                    throw;
               }
               finally
               {
                    projectData.Dispose();
               }
          }
          #endregion Public methods
     }
    /// <summary>
    /// Sends data calls to EllalioProjectData. Its lookups show errors in a message box and return
    /// null instead of throwing, so callers must handle null.
    /// </summary>
    public class EllalioProjectLogic : ProjectLogic
    {
        /// <summary>
        /// Held for the object's lifetime and used by GetProjects and Save, while GetProject and
        /// DeleteProject each create their own EllalioProjectData.
        /// </summary>
        EllalioProjectData _projectData = new EllalioProjectData();
        public override SortableBindingList<ProjectEntity> GetProjects(int clientId, bool excludeInactive)
        {
            try
            {
                return _projectData.GetProjects(clientId, excludeInactive);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "ProjectLogic.GetProjects");
                return null;
            }
        }
        public override ProjectEntity GetProject(int projectId)
        {
            EllalioProjectData projectData = new EllalioProjectData();
            try
            {
                return projectData.GetProject(projectId);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "ProjectLogic.GetProjects");
                return null;
            }
            finally
            {
                // Runs after the catch has shown the error and chosen null, so the data object is
                // released on both paths.
                projectData.Dispose();
            }
        }
        public override bool Save(ProjectEntity project)
        {
            try
            {
                // Unlike the lookups in this class, Save rethrows errors rather than showing them,
                // so a failed save still reaches the caller as an exception.
                return _projectData.Save(project, null);
            }
            catch
            {
                throw;
            }
        }
        public override bool DeleteProject(ProjectEntity project)
        {
            EllalioProjectData projectData = new EllalioProjectData();
            // Uses the inherited IsProjectUsed, so the usage check queries ProjectData even though
            // the delete goes through EllalioProjectData.
            if (IsProjectUsed(project.PrimaryId))
            {
                // Project is used by WorkEntity records
                MessageBox.Show("The selected project is referenced by one or more Project Monitor work records and cannot be deleted.", "Delete Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            DialogResult res = DialogResult.None;
            res = MessageBox.Show("Are you sure you want to delete the selected project and all associated links?",
            "Delete Project",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);
            // Deletes through EllalioProjectData directly instead of setting a Delete status and
            // calling Save.
            if (res == DialogResult.Yes)
                return projectData.DeleteProject(project);

            // Reached when the user answers anything but Yes: nothing is deleted.
            return false;
        }
    }
}
