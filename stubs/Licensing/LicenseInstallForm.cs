// Stand-in for the licensing library's install dialog: it installs no licence.
namespace Infralution.Licensing
{
    class LicenseInstallForm
    {
        public EncryptedLicense ShowDialog(string productName, string purchaseUrl, string licenseFile)
        {
            return null;
        }
    }
}
