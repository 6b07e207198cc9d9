/*
 * Decides whether the application may run by combining an encrypted license file with an
 * evaluation monitor. Each instance loads a license from a fixed file using the embedded RSA
 * parameters, and a null license means unlicensed. CheckLicense offers an install dialog when no
 * license is loaded, then allows a valid license or an evaluation of 30 days or less. Status and
 * Key describe whatever _license holds when they are read, so they show a license installed
 * through CheckLicense.
 */
using System;
using System.Windows.Forms;
using Infralution.Licensing;

namespace Infralution.Licensing
{
    /// <summary>
    /// This class provides methods associated with Checking (Online) and Offline licensing
    /// It is a wrapper for infralution.licensing library and contains license settings for
    /// BrabeRen.
    /// </summary>
    public class LicenseCheck
    {
        // define the license 
        private const string LICENSE_PARAMETERS =
            @"<LicenseParameters>
                <RSAKeyValue>
                    <Modulus>
                        s6lvHCob8AguS1zRLI2u2sBqQulln16osW5k3ABBkdQXgOOGuhcOJPZe6yMQ6RYgl0ftmVFqxKxJidYlXzh78qiWO69fOZdDi3VmsCOnHgfGhuYK9EGmmiAXqa7jfIGtLDjeWLixqc0f0NOEtXSqI7PDuRTvsEoAgxfiNpQglqU=
                    </Modulus>
                    <Exponent>
                        AQAB
                    </Exponent>
                </RSAKeyValue>
                <DesignSignature>
                    NaKOkGTiwmfSu7Hhi/Uz3FO6P4zTYMRJDTgbz1X4AxNJaQ2HVvHTYtG4xwS8qcYvhwzx2m0ndoBXcROWI3zjtMzzwDOrmny1MXm7TmhvpW9O01h6+ewBjx5n8NpFmgZywTOc5bLeBBfewYeqrjumpmWZUvVR3CazVO3oS6QW9dA=
                </DesignSignature>
                <RuntimeSignature>
                    HHIHYS0j3HOlroFI+fzdrNFCXl1tSN30sMYXnhgUesRsgQHK7EMUz06wuj7ld+QraoPtYepGqppVuQ6FRfBoQZz1N0foTOkEiCbwqwo7JLGjLU5lxfazjvAxNIqmkuEVS83tlERsT9ke4T2J5071e8qeS6mMv6JsGe3kxBJIpqw=
                </RuntimeSignature>
                <KeyStrength>
                    7
                </KeyStrength>
            </LicenseParameters>";
               

        /// <summary>
        /// The path is under the machine-wide application data folder, so every user of the machine
        /// reads the same license file.
        /// </summary>
        private static string _dataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        private static string _licenseFile = _dataDir + @"\BrabeRen\BrabeRen.lic";

        private static EncryptedLicenseProvider _provider = new EncryptedLicenseProvider();
        /// <summary>
        /// This instance initializer runs before the constructor body, so each new LicenseCheck
        /// reads the license file again.
        /// </summary>
        private EncryptedLicense _license = _provider.GetLicense(LICENSE_PARAMETERS, _licenseFile); 

        /// <summary>
        /// DaysInUse and Invalid from this monitor drive both the Status text and the CheckLicense
        /// result.
        /// </summary>
        private EvaluationMonitor _monitor = new EvaluationMonitor("BrabeRen");

        /// <summary>
        /// LicenseCheck Constructor.
        /// </summary>
        public LicenseCheck()
        {
        }

        /// <summary>
        /// Return the status information based on the application version (evaluation or licensed).
        /// </summary>
        public string Status
        {
            get
            {
                if (_license != null)
                {
                    return "Licensed to original purchaser.";
                }
                else
                {
                    // The evaluation has expired only once usage passes 30 days, so day 30 still
                    // counts as valid and day 31 does not. An Invalid monitor expires it whatever
                    // the day count.
                    if ((_monitor.DaysInUse > 30) || _monitor.Invalid)
                    {
                        return "Your evaluation period has expired.";
                    }
                    else
                    {
                        return String.Format("You are on day {0} of your 30 day evaluation.", _monitor.DaysInUse);
                    }
                }
            }
        }

        /// <summary>
        /// Return the license information based on the application version (evaluation or licensed).
        /// </summary>
        public string Key
        {
            get
            {
                if (_license != null){

                    return _license.LicenseKey;

                }
                else{

                    // Returns an empty string rather than null when unlicensed, so callers can
                    // show the value directly.
                    return "";
                }
            }
        }

        /// <summary>
        /// Check the current license state and prompt the user to populate one if available.
        /// </summary>
        public bool CheckLicense()
        {
            bool returnResult = false;

            if (_license == null)
            {
                LicenseInstallForm frmLicense = new LicenseInstallForm();
                // The dialog's result replaces _license, and the null check below handles a dialog
                // that yields no license.
                _license = frmLicense.ShowDialog(("BrabeRen"), "www.product-vendor.example", _licenseFile);
                Application.DoEvents();
            }

            if(_license == null)
            {
                // Uses the same 30-day and Invalid rule as Status, and also warns the user before
                // denying use.
                if ((_monitor.DaysInUse > 30) || _monitor.Invalid)
                {
                    MessageBox.Show("Your evaluation period has expired.", "Evaluation Version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    returnResult = false;
                        
                }
                else
                {
                    returnResult = true;
                }
            }
            else{

                returnResult = true;
            }

            // True when a license is present or the evaluation is still running, and false only
            // after the expiry warning.
            return returnResult;

                
          
        }
    }
}
