/*
 * Exercises session services other than sign-on: the error stack, resource locks shared between
 * two sessions, stored properties and profiles, transactions on a view, printing a report to a
 * file, the progress meter and the trace log. Each test gets its own signed-on session, which
 * Dispose closes. Much of this data is kept beyond the session, so names built from _id keep each
 * test's locks, properties, records and folders apart from those of other tests and earlier runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RALTAZA.Advantage;
using Xunit;

namespace RALTAZA.Tests
{
    public class SessionServicesTests : IDisposable
    {
        readonly Session _session = SessionTests.SignOn();
        /// <summary>
        /// The first 8 hex digits of a new GUID, appended to every name a test creates.
        /// </summary>
        readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose() { _session.Dispose(); }

        [Fact]
        public void ErrorsArePutCountedReadClearedAndWritten()
        {
            Errors errors = _session.Errors;
            // Cleared first so the counts below include only the two errors put here.
            errors.Clear();
            errors.Put("Order {0} has no lines.", ErrorPriority.Warning, new object[] { "ORD1" }, "OE", "W1", "", 0);
            // This overload takes its text from resource 1 of AS, "Record {0} could not be
            // saved.", and fills in ORD2. The overload above formats the text it is given
            // directly.
            errors.Put("AS", 1, ErrorPriority.Error, new object[] { "ORD2" }, "AS", "E1", "help.chm", 7);

            Assert.Equal(2, errors.Count);
            Assert.Equal("Order ORD1 has no lines.", errors[0].Message);
            Assert.Equal(ErrorPriority.Warning, errors[0].Priority);
            Assert.Equal("Record ORD2 could not be saved.", errors[1].Message);
            Assert.Equal(ErrorPriority.Error, errors[1].Priority);
            Assert.Equal(7, errors[1].HelpID);

            // Returns the path of a file holding the current errors; reading it back shows the
            // second message.
            string file = errors.GenerateErrorFile();
            Assert.Contains("Record ORD2 could not be saved.", File.ReadAllText(file));
            errors.Clear();
            Assert.Equal(0, errors.Count);
        }

        [Fact]
        public void ASecondSessionIsDeniedALockTheFirstHolds()
        {
            using (Session other = SessionTests.SignOn())
            {
                string resource = "OE-" + _id;
                // While the first session holds an exclusive lock, the second sees the resource as
                // locked and exclusive. The second session is refused even a shared lock, and is
                // refused an unlock of a lock it does not hold.
                Assert.Equal(MultiuserStatus.Success, _session.Multiuser.LockRsc(resource, true));
                Assert.True(other.Multiuser.Test(resource, out bool exclusive));
                Assert.True(exclusive);
                Assert.Equal(MultiuserStatus.Locked, other.Multiuser.LockRsc(resource, false));
                Assert.Equal(MultiuserStatus.Failure, other.Multiuser.UnlockRsc(resource));
                // Once the exclusive lock is released, the resource takes shared locks from both
                // sessions at the same time.
                Assert.Equal(MultiuserStatus.Success, _session.Multiuser.UnlockRsc(resource));
                Assert.Equal(MultiuserStatus.Success, other.Multiuser.LockRsc(resource, false));
                Assert.Equal(MultiuserStatus.Success, _session.Multiuser.LockRsc(resource, false));

                Assert.Equal(MultiuserStatus.Success, _session.Multiuser.LockOrg("SAMLTD-" + _id, false));
                Assert.Equal(MultiuserStatus.Success, other.Multiuser.LockOrg("SAMLTD-" + _id, false));
                // Raising a shared organization lock to exclusive fails with Locked while the
                // other session still shares it. It fails outright for an organization the session
                // never locked.
                Assert.Equal(MultiuserStatus.Locked, other.Multiuser.RegradeOrg("SAMLTD-" + _id, true));
                Assert.Equal(MultiuserStatus.Failure, other.Multiuser.RegradeOrg("SAMINC-" + _id, true));
            }
        }

        [Fact]
        public void PropertiesAndUserPropertiesAreKept()
        {
            _session.PropertyPut("OBJ" + _id, "MENU", "WIDTH", "120", out int status);
            Assert.Equal(0, status);
            Assert.Equal("120", _session.PropertyGet("OBJ" + _id, "MENU", "WIDTH", PropertyType.String, out status));
            _session.PropertyClear("OBJ" + _id, "MENU", "WIDTH", out status);
            // After PropertyClear, the same get reports a nonzero status instead of a value.
            _session.PropertyGet("OBJ" + _id, "MENU", "WIDTH", PropertyType.String, out status);
            Assert.NotEqual(0, status);

            DBLink dbLink = _session.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite);
            dbLink.UsrPutProp("LAYOUT" + _id, "wide");
            Assert.True(dbLink.UsrGetProp("LAYOUT" + _id, out string value));
            Assert.Equal("wide", value);
            // A missing user property returns false rather than throwing.
            Assert.False(dbLink.UsrGetProp("NONE" + _id, out value));

            dbLink.CreateProfile("P" + _id, "Clerks");
            dbLink.SaveProfileCustomizations(new[] { "P" + _id }, "OE1100", new[] { "btnPost" });
            Assert.Equal(new[] { "btnPost" }, dbLink.GetProfileCustomizations("P" + _id, "OE1100"));
            Assert.Equal("Record {0} could not be saved.", _session.RscGetString("AS", 1));
        }

        [Fact]
        public void RollbackUndoesAnInsertAndCommitKeepsIt()
        {
            DBLink dbLink = _session.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite);
            View view = dbLink.OpenView("OE0520");
            // Clears the record, sets the key and reads, so the result tells whether an order with
            // that number is stored.
            Func<string, bool> exists = number =>
            {
                view.RecordClear();
                view.Fields.FieldByName("ORDNUMBER").SetValue(number, false);
                return view.Read(false);
            };

            // Begin raises the transaction level to 1. Rollback returns it to 0 and undoes the
            // insert made in between, while commit keeps its insert.
            dbLink.TransactionBegin();
            Assert.Equal(1, dbLink.TransactionGetLevel());
            view.RecordCreate(ViewRecordCreate.NoInsert);
            view.Fields.FieldByName("ORDNUMBER").SetValue("RB" + _id, false);
            view.Insert();
            dbLink.TransactionRollback();
            Assert.Equal(0, dbLink.TransactionGetLevel());
            Assert.False(exists("RB" + _id));

            dbLink.TransactionBegin();
            view.RecordCreate(ViewRecordCreate.NoInsert);
            view.Fields.FieldByName("ORDNUMBER").SetValue("CM" + _id, false);
            view.Insert();
            dbLink.TransactionCommit();
            Assert.True(exists("CM" + _id));
        }

        [Fact]
        public void AReportPrintsToAFileNamingItsParameters()
        {
            string folder = Path.Combine(Path.GetTempPath(), "reports-" + _id);
            // The output file is named after the report without its .RPT extension and placed in
            // the print directory set below. It lists the report, each parameter as NAME = value,
            // and the copy count.
            Report report = _session.ReportSelect("OEORDR01.RPT", "OE1100", "");
            Assert.True(report.SetParam("FROMORD", "ORD1"));
            PrintSetup setup = _session.GetPrintSetup("OE1100", "");
            setup.Destination = PrintDestination.File;
            setup.PrintDirectory = folder;
            report.PrinterSetup(setup);
            report.NumberOfCopies = 2;
            Assert.True(report.Confirm(false, 0));
            Assert.Equal(PrintDestination.File, report.Destination);
            Assert.True(report.Print());

            string text = File.ReadAllText(Path.Combine(folder, "OEORDR01.txt"));
            Assert.Contains("Report: OEORDR01.RPT", text);
            Assert.Contains("FROMORD = ORD1", text);
            Assert.Contains("Copies: 2", text);

            // ReInit resets the copy count to 1.
            report.ReInit();
            Assert.True(report.Confirm(false, 0));
            Assert.Equal(1, report.NumberOfCopies);
            Assert.NotNull(report.GetReportDocument());
            Assert.True(report.GetProcessServerSetup().RunImmediately);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MeterReportsItsStatus()
        {
            // A meter with nothing running reports not running and zero percent, and Cancel leaves
            // it stopped.
            Meter meter = _session.GetMeter();
            meter.GetCurrentStatus(out bool running, out string label, out int percent);
            Assert.False(running);
            Assert.Equal(0, percent);
            meter.Cancel();
            Assert.False(meter.IsRunning);
        }

        [Fact]
        public void SpyLogWritesUnlessTheRegistryTurnsItOff()
        {
            const string key = @"SOFTWARE\RALTAZA International, Inc.\RALTAZA\Configuration";
            StringWriter output = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            // The listener captures everything written to Trace into output for the checks below.
            Trace.Listeners.Add(listener);
            try
            {
                // A value of 1 under CurrentUser turns the log off, so nothing from the first log
                // is written; setting it to 0 turns logging back on for the second log.
                using (RegistryKey config = Registry.CurrentUser.CreateSubKey(key))
                    config.SetValue("DisableRaltazaAdvantageTraceOutput", 1);
                new SpyLog("Off" + _id).Write("hidden line");
                using (RegistryKey config = Registry.CurrentUser.CreateSubKey(key))
                    config.SetValue("DisableRaltazaAdvantageTraceOutput", 0);
                new SpyLog("On" + _id).Write("shown {0}", 1);
                // Pushes buffered trace output into the StringWriter before the listener is
                // removed.
                Trace.Flush();
            }
            finally
            {
                // Runs even when a step fails, removing the listener and the registry tree that
                // holds the setting so later tests are neither captured nor silenced. Passing
                // false keeps a missing tree from throwing.
                Trace.Listeners.Remove(listener);
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\RALTAZA International, Inc.", false);
            }
            Assert.DoesNotContain("hidden line", output.ToString());
            // The written line carries the log's name as well as the formatted message.
            Assert.Contains("On" + _id, output.ToString());
            Assert.Contains("shown 1", output.ToString());
        }
    }
}
