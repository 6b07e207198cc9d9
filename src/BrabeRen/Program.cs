/*
 * Starts the Windows Forms application: it enables visual styles and GDI text rendering before any
 * window exists, then runs the main form only if the license check returns true; otherwise Main
 * returns and the process ends.
 */
using System;
using System.Windows.Forms;
using Infralution.Licensing;

namespace BrabeRen
{
     static class Program
     {
          /// <summary>
          /// The main entry point for the application.
          /// </summary>
          [STAThread]
          static void Main()
          {
               Application.EnableVisualStyles();
               Application.SetCompatibleTextRenderingDefault(false);
               LicenseCheck licenceCheck = new LicenseCheck();
               if (licenceCheck.CheckLicense() == true)
               {
                    Application.Run(new UI.Forms.MainForm());
               }
          }
     }
}
