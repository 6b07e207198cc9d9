using System.IO;
using System.Text;
using System.Windows.Forms;
using BrabeRen.Properties;

namespace HelperClasses {
    /// <summary>Provides a method for displaying help information, using the 
    /// Microsoft Compiled HTML (.chm) format.</summary>
    public class ShowHelp {
        /// <summary>Executes the help file to display application help information.</summary>
        /// <param name="parent">The parent control from which the help should be shown ("this").</param>
        public void DisplayHelp(Control parent) {
            StringBuilder strAppSettings = new StringBuilder();
            bool foundHelpFile = false;
            
            // An empty saved path falls back to the executable's folder and is persisted, so the
            // first lookup always has a directory to test.
            if (Settings.Default.HelpPath.Length == 0) {
                Settings.Default.HelpPath = Application.StartupPath;
                Settings.Default.Save();
            }
            
            strAppSettings.Append(Settings.Default.HelpPath);
            strAppSettings.Append("\\");
            strAppSettings.Append(Settings.Default.HelpFile);

            // Only existence is checked here; a missing file sends the user to the dialog, which
            // may update HelpPath.
            if (File.Exists(strAppSettings.ToString())) {
                //file is where we are expecting it to be (normal)
                foundHelpFile = true;
            } else {  
                //we can't find the file, so see if we can locate it
                if (GetHelpPath(Settings.Default.HelpFile)) {
                    foundHelpFile = true;                    
                }
            }

            // The path is rebuilt from settings because GetHelpPath may have just replaced
            // HelpPath with the folder the user picked.
            if (foundHelpFile) {
                strAppSettings = new StringBuilder();
                strAppSettings.Append("file://");
                strAppSettings.Append(Settings.Default.HelpPath);
                strAppSettings.Append("\\");
                strAppSettings.Append(Settings.Default.HelpFile);
                Help.ShowHelp(parent, strAppSettings.ToString());
            }
        }

        /// <summary>Allows the user to locate the help file.</summary>
        /// <param name="fileName">The name of the help file (BrabeRen.chm).</param>
        /// <returns><b>true</b> if the file was located; otherwise, <b>false</b>.</returns>
        private bool GetHelpPath(string fileName) {
            // The dialog only lives for this call, and is disposed on the way out.
            OpenFileDialog openFileDialog = new OpenFileDialog();

            try {
                //inform user we don't know where the file is
                MessageBox.Show("Please navigate to the BrabeRen help file.", 
                    "Locate Help File", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);

                //now show our file open dialog
                openFileDialog.DefaultExt = ".chm";
                openFileDialog.Filter = "CHM Files (*.chm) |*.chm";
                openFileDialog.Title = "Locate Help File";
                openFileDialog.InitialDirectory = Application.StartupPath;
                openFileDialog.RestoreDirectory = true;
                // Preselecting the expected name lets the user confirm with OK once in the right
                // folder, but any .chm may be chosen.
                openFileDialog.FileName = fileName;
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    FileInfo fileInfo = new FileInfo(openFileDialog.FileName);
                    // Only the directory is saved; HelpFile keeps its name, so a differently named
                    // pick is not the file later opened.
                    Settings.Default.HelpPath = fileInfo.DirectoryName;
                    Settings.Default.Save();
                    return true;
                } else {
                    // Cancelling leaves the settings unchanged and no help is shown.
                    return false;
                }
            } catch {
                throw;
            } finally {
                openFileDialog.Dispose();
            }
        }
    }
}
