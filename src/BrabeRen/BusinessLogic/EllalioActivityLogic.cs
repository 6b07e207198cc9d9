/*
 * Deleting an activity is refused with a warning when IsActivityUsed reports that work records
 * reference it. Otherwise the user is asked to confirm, and only a Yes hands the activity to
 * EllalioActivityData.DeleteActivity, whose result is returned.
 */
using System.Windows.Forms;
using BrabeRen.DataAccess;
using BrabeRen.BusinessEntities;

namespace BrabeRen.BusinessLogic
{
    public class EllalioActivityLogic : ActivityLogic
    {
        /// <summary>
        /// Deletes the identified activity.
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        public override bool DeleteActivity(ActivityEntity activity)
        {
            EllalioActivityData actData = new EllalioActivityData();

            // Ensure that activity is not in use by a work record.
            if (this.IsActivityUsed(activity.PrimaryId))
            {
                MessageBox.Show("The selected activity is referenced by one or more Project Monitor work records and cannot be deleted.", 
                    "Delete Activity", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Delete the identified activity.
            DialogResult confirm = DialogResult.None;
            confirm = MessageBox.Show("Are you sure you want to delete the selected activity and all associated links?", 
                "Delete Activity", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (confirm == System.Windows.Forms.DialogResult.Yes)
            {
                // The data layer's result is passed back as it is; a No answer returns false.
                return actData.DeleteActivity(activity);
            }

            return false;
        }
    }
}
