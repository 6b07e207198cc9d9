using System.Windows.Forms;

namespace HelperClasses {
    /// <summary>Provides a method for sending email.</summary>
    public static class SendMail {
        /// <summary>Sends an email to the specified address.</summary>
        /// <param name="address">The email address to which the message should be sent.</param>
        public static void SendMessage(string address) {
            // A null address throws here rather than showing the warning; only an empty string
            // reaches the else branch.
            if (address.Length > 0) {
                string  strMailTo = "mailto:" + address;

                // Any failure to start the client is reported to the user instead of propagating.
                try {
                    OpenClient.Execute(strMailTo);
                } catch {
                    //the process failed, so inform user
                    MessageBox.Show("Unable to open email client.", "Email", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            } else {
                //inform user that we don't have a destination address
                MessageBox.Show("There is no email address specified.", "Send Email", 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }            
        }
    }
}
