using System;
using System.Diagnostics;
using System.Windows.Forms;


namespace HelperClasses
{
    /// <summary>
    /// Asks the version service for the newest release of a product, compares it with the running
    /// build, and reports the result in a message box; it never throws to the caller.
    /// </summary>
    public class CheckUpdates 
    {
        public void RunCheck(string productName, string upgradeUrl)
        {
            try
            {
                BrabeRen.VersionCheck.VersionCheck webSvc = new BrabeRen.VersionCheck.VersionCheck();
                string currentVersion = Application.ProductVersion;
                string webSvcVersion = webSvc.CurrentVersion(productName);

                // Compared as version numbers: only a newer release on the service is offered, and
                // a version that does not parse gives the "Unable to check for updates" message.
                if (new Version(currentVersion) >= new Version(webSvcVersion))
                {
                    MessageBox.Show("The latest version of " + productName + " is " + webSvcVersion + ". \n\n Your version is up to date.", "Check for Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DialogResult result = MessageBox.Show("Version " + webSvcVersion + " of " + productName + " is available. \n\n Download now?", "Check for Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            // The URL opens in the desktop's browser; a failure here gets
                            // its own message.
                            OpenClient.Execute(upgradeUrl);
                        }
                        catch
                        {
                            MessageBox.Show("Unable to download update. \n\n  Please check your internet connection and try again.", "Download Update", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }
            }

            catch
            {

                // Catches everything, so service, network and parsing faults all show this same
                // message.
                MessageBox.Show("Unable to check for updates. \n\n  Please check your internet connection and try again.", "Download Update", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            
        }
    }
}
