/*
 * Checks that AccessDatabase recovers from a failed open: with the connection setting spoiled, a
 * scalar query gives null, and the same object answers once the setting is restored.
 */
using BrabeRen.Properties;
using HelperClasses;
using NUnit.Framework;

namespace BrabeRen.Tests
{
    public class AccessDatabaseTests : TestDatabase
    {
        [Test]
        public void ADatabaseThatCannotBeOpenedGivesNullAndOpensOnALaterCall()
        {
            string connection = Settings.Default.Connection;
            using (AccessDatabase data = new AccessDatabase())
            {
                try
                {
                    // The connection setting points the provider at a folder that is not there.
                    Settings.Default.Connection = connection + "/missing";
                    Assert.IsNull(data.GetScalarValue("select count(*) from STATE", null));
                    Settings.Default.Connection = connection;
                    // No new AccessDatabase is made here, so the first failure is not kept; the
                    // STATE table of a fresh database holds eight rows.
                    Assert.AreEqual(8, data.GetScalarValue("select count(*) from STATE", null));
                }
                finally
                {
                    Settings.Default.Connection = connection;
                }
            }
        }
    }
}
