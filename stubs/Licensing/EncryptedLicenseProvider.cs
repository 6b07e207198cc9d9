// Stand-in for the licensing library's provider: it can verify no licence, so it refuses every
// one and the program runs only on its evaluation.
namespace Infralution.Licensing
{
    class EncryptedLicenseProvider
    {
        public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
            return null;
        }
    }
}
