/*
 * Business layer for a project's activities: it binds activity lists to combo boxes, checks
 * whether an activity is in use, validates an entity and saves it, passing data requests to an
 * ActivityData instance. Deletion runs in a fixed order: the in-use check, then a Yes/No
 * confirmation, then Save with the entity marked for deletion. Exceptions from the data layer are
 * rethrown unchanged, so callers get the original error.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BrabeRen.BusinessEntities;
using BrabeRen.DataAccess;
using HelperClasses;

namespace BrabeRen.BusinessLogic
{
    public class ActivityLogic : IDisposable
    {
         /// <summary>
         /// Used by every method except IsActivityUsed, which creates its own ActivityData; Dispose
         /// sets this field to null, so the methods that use it then find it null.
         /// </summary>
         ActivityData _activityData = new ActivityData();

		#region Public methods
          public void LoadActivityCombo(ComboBox combo, int projectId)
          {
               SortableBindingList<ActivityEntity> activities = new SortableBindingList<ActivityEntity>();
               try
               {
                    // Passing false loads every activity of the project, inactive ones included.
                    activities = _activityData.GetActivities(projectId, false);
                    combo.DisplayMember = "ActivityDescription";
                    combo.ValueMember = "PrimaryId";
                    combo.DataSource = activities;
                    // Set after DataSource, which selects the first item on binding; -1 leaves the
                    // combo with no selection until the user picks one.
                    combo.SelectedIndex = -1;
               }
               catch
               {
                    throw;
               }
          }
          public SortableBindingList<ActivityEntity> GetActivities(int projectId, bool excludeInactive)
          {
               return _activityData.GetActivities(projectId, excludeInactive);
          }
          public virtual bool DeleteActivity(ActivityEntity activity)
		{
               // Checked before asking the user, so an activity referenced by work records is
               // refused with a warning and the confirmation never appears.
               if (IsActivityUsed(activity.PrimaryId))
               {
                    // Activity is used by WorkEntity records
                    MessageBox.Show("The selected activity is referenced by one or more Project Monitor work records and cannot be deleted.",
                        "Delete Activity",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return false;
               }
               DialogResult dlgRetValue = DialogResult.None;
			dlgRetValue = MessageBox.Show("Are you sure you want to delete the selected activity?",
				"Delete Activity",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question);
			if(dlgRetValue == DialogResult.Yes)
			{
                    // Deletion goes through Save: the entity is marked with the Delete status and
                    // Save's result is returned; any answer other than Yes leaves the entity
                    // unchanged and returns false.
                    activity.Status = EditStatus.EStatus.Delete;
				return Save(activity);
                    
			}
			return false;
		}
          public bool IsActivityUsed(int activityId)
          {
               ActivityData activityData = new ActivityData();
               try
               {
                    return activityData.IsActivityUsed(activityId);
               }
               catch
               {
                    throw;
               }
          }
          public bool IsProjectAndActivityUsed(int projectId, int activityId)
          {
               try
               {
                    return _activityData.IsProjectAndActivityUsed(projectId, activityId);
               }
               catch
               {
                    throw;
               }
          }
          public string Validate(ActivityEntity activity)
		{
               // Collects every message into one string, and an empty result means the entity
               // passed; an empty name that is also a duplicate gives "Activity Name is a required
               // field", a line break, then "An activity with this name already exists."
               StringBuilder sb = new StringBuilder();
			// Run validation test here
			if(activity.ActivityDescription.Length == 0)
			{
				sb.Append("Activity Name is a required field");
			}
			// The duplicate check runs even when the name is empty, so both messages can appear
			// together.
			bool duplicate = _activityData.IsDuplicate(activity);
			if(duplicate)
			{
				if (sb.ToString().Length > 0)
					sb.AppendLine();
				sb.Append("An activity with this name already exists.");
			}
			return sb.ToString();
		}
          public bool SaveLinks(ActivityEntity activity)
          {
               try
               {
                    return _activityData.SaveLinks(activity);
               }
               catch
               {
                    throw;
               }
          }
          public bool Save(ActivityEntity activity)
          {
               try
               {
                    return _activityData.Save(activity, null);
               }
               catch
               {
                    throw;
               }
          }
          #endregion Public methods
          #region IDisposable Members

          public void Dispose()
          {
               _activityData = null;
          }

          #endregion
     }
}
