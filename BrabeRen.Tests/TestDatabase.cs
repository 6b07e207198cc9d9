using HelperClasses;
using System.IO;
using BrabeRen.Properties;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    /// <summary>
    /// Gives each test a fresh copy of the database that the build makes from the schema script.
    /// </summary>
    public abstract class TestDatabase
    {
        protected string Folder;

        [SetUp]
        public void CopyDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "BrabeRenTest", TestContext.CurrentContext.Test.ID);
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Data", "ProjectMonitor.db"),
                Path.Combine(Folder, "ProjectMonitor.db"), true);
            Settings.Default.DataPath = Folder;
        }

        /// <summary>Runs SQL straight on the test database, for rows no job in the program writes.</summary>
        protected object Sql(string sql)
        {
            using (AccessDatabase data = new AccessDatabase())
            {
                return data.GetScalarValue(sql, null);
            }
        }
    }
}
