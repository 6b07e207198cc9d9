using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
namespace HelperClasses
{
    /// <summary>
    /// Helper class for quickly navigating to a specified URL.
    /// </summary>
    public static class WebClient
    {
        /// <summary>
        /// Call any specified URL.
        /// </summary>
        /// <param name="url">The URL to visit</param>
        public static void Navigate(string url)
        {
            StringBuilder sb = new StringBuilder();

            // An empty url does nothing and shows no message. A null url throws here.
            if(url.Length > 0)
            {
                // This prefix is always added, so callers pass the address without a scheme.
                sb.Append("url:http://");
                sb.Append(url);
            
                // A failure to start is reported to the user instead of being thrown.
                try 
                {
                    OpenClient.Execute(sb.ToString());
                }
                catch
                {
                    MessageBox.Show("Unable to open web page", "Error", 
                                     MessageBoxButtons.OK, 
                                     MessageBoxIcon.Exclamation);
                }
            }
        }
    }
}
