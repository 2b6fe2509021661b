/*
 * Starts the remoting host as its own Mono process and signs a session on through it. It then
 * checks that records written through that session live in the host and are not seen by a session
 * opened inside the test process. The constructor writes the channel setting to HKLM before
 * starting the host and waits for the host's first output line. Dispose kills the host after each
 * test, so every test gets a fresh host.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using RALTAZA.Advantage;
using RemotingManagerException = RALTAZA.Advantage.Server.RemotingManagerException;
using Xunit;

namespace RALTAZA.Tests
{
    /// <summary>
    /// Starts the remoting host from its build folder and connects to it on loopback with
    /// Session.RemoteConnect, on the unencrypted channel (registry value RemotingCustomChannel 0).
    /// </summary>
    public class RemoteSessionTests : IDisposable
    {
        const string Host = "localhost:9870";
        readonly Process _host;

        public RemoteSessionTests()
        {
            // Written before the host is started, so the value is already in place when the host
            // runs; writing under LocalMachine needs the rights to do so.
            using (RegistryKey config = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALTAZA International, Inc.\RALTAZA\Configuration"))
                config.SetValue("RemotingCustomChannel", 0);
            string root = Path.GetDirectoryName(new Uri(typeof(RemoteSessionTests).Assembly.CodeBase).LocalPath);
            // The same upward walk as in the importer tests, here looking for the RemotingManager
            // folder.
            while (!Directory.Exists(Path.Combine(root, "RALTAZA.Advantage.Server.RemotingManager")))
                root = Path.GetDirectoryName(root);
            string exe = Path.Combine(root, "RALTAZA.Advantage.Server.RemotingManager", "host", "bin", "Debug", "net48", "RALTAZA.Advantage.Server.RemotingHost.exe");
            _host = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the host prints its first line, so no test connects before the
            // host reports Listening.
            Assert.StartsWith("Listening", _host.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            _host.Kill();
            _host.WaitForExit();
        }

        [Fact]
        public void RemoteSessionSignsOnAndWritesInTheHost()
        {
            using (Session session = new Session())
            {
                // The host's sign-on must accept this domain, user and password before Init and
                // Open can run on the session.
                session.RemoteConnect(Host, "clerk", "WORKGROUP", "secret");
                session.Init("", "OE", "OE0520", "68A");
                session.Open("ADMIN", "ADMIN", "SAMLTD", new DateTime(2026, 12, 14), 0);
                Assert.Equal("Sample Company Limited", session.CompanyName);

                View view = session.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite).OpenView("OE0520");
                view.RecordCreate(ViewRecordCreate.NoInsert);
                view.Fields.FieldByName("ORDNUMBER").SetValue("REMOTE1", false);
                view.Fields.FieldByName("DESC").SetValue("Placed remotely", false);
                view.Insert();
                view.RecordClear();
                view.Fields.FieldByName("ORDNUMBER").SetValue("REMOTE1", false);
                Assert.True(view.Read(false));
                Assert.Equal("Placed remotely", view.Fields.FieldByName("DESC").Value);
            }
            // A local session on the same company does not find REMOTE1, which shows the insert
            // went to the host's data and not to the test process's.
            using (Session local = SessionTests.SignOn())
            {
                View view = local.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite).OpenView("OE0520");
                view.Fields.FieldByName("ORDNUMBER").SetValue("REMOTE1", false);
                Assert.False(view.Read(false));
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // The wrong password is refused by RemoteConnect itself, with
            // RemotingManagerException.
            using (Session session = new Session())
                Assert.Throws<RemotingManagerException>(() => { session.RemoteConnect(Host, "clerk", "WORKGROUP", "wrong"); });
        }
    }
}
