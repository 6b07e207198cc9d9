using System;
using System.Text;
using System.Windows.Forms;

namespace BrabeRen.CustomExceptions
{
    public class PrivilegesException : ApplicationException
    {
        /// <summary>
        /// Constructing this shows a blocking warning box at once, before any throw; the box opens
        /// with this exception's Message, and the failed save is kept as its InnerException.
        /// </summary>
        public PrivilegesException(Exception ex) : base("An error occurred while saving changes to the database.", ex)
        {
            StringBuilder msg = new StringBuilder();

            msg.AppendLine(Message);
            msg.AppendLine();
            msg.AppendLine("If your operating system is Windows Vista, the application may not have the  privileges necessary to insert, update or delete data.  ");
            msg.AppendLine();
            msg.AppendLine("Please ensure that the application is running with elevated privileges and try again.");

            MessageBox.Show(msg.ToString(), "Save",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

}
