/*
 * Tests start-up and the outside programs and services the program calls. The main window is
 * checked for its title, banner and menus. The trial is driven through the evaluation file under a
 * temporary XDG_CONFIG_HOME. Mail, web and help calls are checked by putting small shell scripts
 * in place of xdg-open and the help viewer; each script writes the argument it gets to a file that
 * the test reads. The version check starts a Python stub on a free local port and calls it through
 * the SOAP client.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using BrabeRen.UI.Forms;
using HelperClasses;
using Infralution.Licensing;
using NUnit.Framework;
using WebClient = HelperClasses.WebClient;

namespace BrabeRen.Tests
{
    public class StartTests
    {
        [Test]
        public void MainWindowHasTheBannerAndMenus()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.AreEqual("BrabeRen", form.Text);
                Assert.AreEqual(1, form.Controls.OfType<DalsaRel.Controls.Banner>().Count());
                Assert.AreEqual(new[] { "&File", "&Maintain", "&Tools", "&Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            }
        }

        [Test]
        public void TheTrialRunsThirtyDaysAndRefusesATurnedBackClock()
        {
            // A new folder each run means no evaluation record exists, so the trial starts at day
            // 1.
            string home = Path.Combine(Path.GetTempPath(), "BrabeRenTrial" + Guid.NewGuid());
            string record = Path.Combine(home, "BrabeRen", "evaluation");
            string before = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The record is kept under XDG_CONFIG_HOME; the old value is put back in finally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            try
            {
                LicenseCheck check = new LicenseCheck();
                Assert.IsTrue(check.CheckLicense());
                Assert.AreEqual("You are on day 1 of your 30 day evaluation.", check.Status);
                // During the trial Key is an empty string, not null.
                Assert.AreEqual("", check.Key);

                // The record holds the start date as yyyy-MM-dd; 29 days back is day 30, the last
                // day, and 30 days back is past the end.
                File.WriteAllText(record, DateTime.Today.AddDays(-29).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                Assert.AreEqual("You are on day 30 of your 30 day evaluation.", new LicenseCheck().Status);
                File.WriteAllText(record, DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                Assert.AreEqual("Your evaluation period has expired.", new LicenseCheck().Status);
                // A start date tomorrow, as after a clock set back, also counts as expired.
                File.WriteAllText(record, DateTime.Today.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                Assert.AreEqual("Your evaluation period has expired.", new LicenseCheck().Status);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", before);
            }
        }

        [Test]
        public void SendMessageHandsTheAddressToTheDesktopOpener()
        {
            // The address reaches xdg-open as a mailto URL.
            Assert.AreEqual("mailto:ann@example.com", HandedToTheDesktopOpener(() => SendMail.SendMessage("ann@example.com")));
        }

        [Test]
        public void NavigateHandsTheWebAddressToTheDesktopOpener()
        {
            Assert.AreEqual("url:http://www.example.org", HandedToTheDesktopOpener(() => WebClient.Navigate("www.example.org")));
        }

        /// <summary>Runs the action with a recording xdg-open first on PATH, and gives what it was handed.</summary>
        static string HandedToTheDesktopOpener(Action action)
        {
            // The recorder's folder goes first on PATH so it is found before any other xdg-open;
            // PATH is restored in finally.
            string opener = WriteRecorder("xdg-open");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(opener) + ":" + path);
            try
            {
                action();
                return ReadRecorded(opener);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Test]
        public void HelpHandsTheBuiltHelpFileToTheViewer()
        {
            string viewer = WriteRecorder("viewer");
            // The help file must sit beside the test assembly, and HelpPath is pointed there.
            string help = Path.Combine(TestContext.CurrentContext.TestDirectory, "BrabeRen.chm");
            Assert.IsTrue(File.Exists(help));
            BrabeRen.Properties.Settings.Default.HelpPath = TestContext.CurrentContext.TestDirectory;
            // The help is handed to the program named in MONO_HELP_VIEWER, here the recorder.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (Form form = new Form())
            {
                new ShowHelp().DisplayHelp(form);
            }
            // The viewer is given a file URL to the help file.
            Assert.AreEqual("file://" + help, ReadRecorded(viewer));
        }

        /// <summary>Writes a program, in a folder of its own, that records the argument it is started with.</summary>
        static string WriteRecorder(string name)
        {
            // Each recorder gets a folder of its own, so that its folder can go on PATH with
            // nothing else in it.
            string folder = Path.Combine(Path.GetTempPath(), "BrabeRenRecorder" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string program = Path.Combine(folder, name);
            // The script writes its first argument to a file beside itself, named after the
            // program plus .argument.
            File.WriteAllText(program, "#!/bin/sh\necho \"$1\" > '" + program + ".argument'\n");
            // Waiting for chmod makes sure the script is executable before its path is returned.
            Process.Start("chmod", "+x " + program).WaitForExit();
            return program;
        }

        /// <summary>Waits for the program to have been started, then gives the argument it recorded.</summary>
        static string ReadRecorded(string program)
        {
            string argument = program + ".argument";
            // The program runs in its own process, so the file is polled every 100 ms for up to
            // about 5 seconds.
            for (int i = 0; i < 50 && !File.Exists(argument); i++)
            {
                Thread.Sleep(100);
            }
            // The shell creates the file before echo writes to it, so a further 100 ms lets the
            // write finish.
            Thread.Sleep(100);
            // Trim drops the newline that echo adds.
            return File.ReadAllText(argument).Trim();
        }

        [Test]
        public void VersionCheckAsksTheServiceForTheProductsVersion()
        {
            // Port 0 lets the system pick a free port, which is read and then released for the
            // stub.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The stub sits four folders above the test directory, under stubs/versioncheck.
            string server = Path.Combine(TestContext.CurrentContext.TestDirectory, "..", "..", "..", "..", "stubs", "versioncheck", "server.py");
            using (Process process = Process.Start(new ProcessStartInfo("python3", "\"" + server + "\" " + port) { UseShellExecute = false }))
            {
                try
                {
                    BrabeRen.VersionCheck.VersionCheck service = new BrabeRen.VersionCheck.VersionCheck();
                    // Url is set to the stub on the chosen port.
                    service.Url = "http://localhost:" + port + "/VersionCheck/VersionCheck.asmx";
                    // The stub is polled every 100 ms, for up to about 5 seconds, until it accepts
                    // connections.
                    for (int i = 0; i < 50 && !Listening(port); i++)
                    {
                        Thread.Sleep(100);
                    }
                    // The stub answers 1.3.0 for this product and a SOAP fault for an unknown one.
                    Assert.AreEqual("1.3.0", service.CurrentVersion("BrabeRen"));
                    Assert.Throws<SoapException>(() => service.CurrentVersion("Unknown"));
                }
                finally
                {
                    // Kill in finally stops the stub even when an assertion fails.
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// A connection that opens means the port is listening; a refused one throws
        /// SocketException, which gives false.
        /// </summary>
        static bool Listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
