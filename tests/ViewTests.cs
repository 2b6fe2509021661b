/*
 * Integration tests that sign on, open a read-write company link and exercise one order view
 * against live data. Each test builds its order numbers from a random per-instance prefix and
 * filters on the range that prefix spans, so rows left by other runs stay out of the counts and
 * navigation. Reads and navigation are expected to report failure through a false result plus
 * LastReturnCode, while deletes, bad filters and bad field values throw. The last test composes
 * two views and checks that a cloned view and the internal view from GetViewInternal see the same
 * inserted record.
 */
using System;
using System.Linq;
using System.Text;
using RALTAZA.Advantage;
using Xunit;

namespace RALTAZA.Tests
{
    public class ViewTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test signs on afresh and Dispose
        /// ends that session afterwards.
        /// </summary>
        readonly Session _session = SessionTests.SignOn();
        readonly DBLink _dbLink;
        /// <summary>
        /// This is "T" plus the first six hex digits of a new GUID, seven characters such as
        /// "T3f9a1c", which every order number in the instance starts with.
        /// </summary>
        readonly string _prefix = "T" + Guid.NewGuid().ToString("N").Substring(0, 6);

        public ViewTests()
        {
            _dbLink = _session.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite);
        }

        public void Dispose() { _session.Dispose(); }

        View Header() { return _dbLink.OpenView("OE0520"); }

        void InsertOrder(View view, string number, string customer, string description)
        {
            // The record is created without inserting it, so the key and other fields can be set
            // before Insert writes the row.
            view.RecordCreate(ViewRecordCreate.NoInsert);
            view.Fields.FieldByName("ORDNUMBER").SetValue(_prefix + number, false);
            view.Fields.FieldByName("CUSTOMER").SetValue(customer, false);
            view.Fields.FieldByName("DESC").SetValue(description, false);
            view.Fields.FieldByName("ORDDATE").SetValue("2026-12-14", false);
            view.Insert();
        }

        [Fact]
        public void OrdersAreInsertedReadUpdatedBrowsedAndDeleted()
        {
            View view = Header();
            InsertOrder(view, "A", "1200", "Chairs");
            InsertOrder(view, "B", "1300", "Desks");

            // Clearing the record first means the lookup uses only the order number set next, not
            // values left over from the last insert.
            view.RecordClear();
            view.Fields.FieldByName("ORDNUMBER").SetValue(_prefix + "A", false);
            Assert.True(view.Read(false));
            Assert.Equal("Chairs", view.Fields.FieldByName("DESC").Value);
            Assert.Equal(new DateTime(2026, 12, 14), view.Fields.FieldByName("ORDDATE").Value);
            // The etag is expected to stay the same when the record is read again unchanged, and
            // to change once Update writes it.
            string etag = view.GetETag();
            Assert.True(view.Read(false));
            Assert.Equal(etag, view.GetETag());

            view.Fields.FieldByName("DESC").SetValue("Office chairs", false);
            view.Update();
            Assert.NotEqual(etag, view.GetETag());

            // Suffixes "A" and "B" sort between the bare prefix and prefix+"Z", so Fetch yields A,
            // then B, then false.
            view.Browse("ORDNUMBER >= \"" + _prefix + "\" AND ORDNUMBER <= \"" + _prefix + "Z\"", true);
            Assert.True(view.Fetch(false));
            Assert.Equal("Office chairs", view.Fields.FieldByName("DESC").Value);
            Assert.True(view.Fetch(false));
            Assert.Equal(_prefix + "B", view.Fields.FieldByName("ORDNUMBER").Value);
            Assert.False(view.Fetch(false));

            // After the fetches B is still current, so deleting it leaves only A in the range;
            // that is why reinserting A must fail as a duplicate.
            view.Delete();
            Assert.Equal(1, view.FilterCount("ORDNUMBER >= " + _prefix + " AND ORDNUMBER <= " + _prefix + "Z", 0));

            Assert.ThrowsAny<Exception>(() => InsertOrder(view, "A", "1400", "Again"));
            Assert.Equal(ViewReturnCode.RecordDuplicate, view.LastReturnCode);
        }

        [Fact]
        public void NavigationFollowsTheChosenKeyWithinTheFilter()
        {
            View view = Header();
            InsertOrder(view, "1", "C3", "x");
            InsertOrder(view, "2", "C1", "y");
            InsertOrder(view, "3", "C2", "z");
            // "~" sorts after digits and letters in ASCII, so the strict upper bound still takes
            // in suffixes 1, 2 and 3.
            string filter = "ORDNUMBER >= \"" + _prefix + "\" AND ORDNUMBER < \"" + _prefix + "~\"";

            view.Browse(filter, true);
            Assert.True(view.GoTop());
            Assert.Equal(_prefix + "1", view.Fields.FieldByName("ORDNUMBER").Value);
            Assert.True(view.GoBottom());
            Assert.Equal(_prefix + "3", view.Fields.FieldByName("ORDNUMBER").Value);
            Assert.True(view.GoPrev());
            Assert.Equal(_prefix + "2", view.Fields.FieldByName("ORDNUMBER").Value);

            view.Order = 1;
            view.Browse(filter, true);
            Assert.True(view.GoTop());
            Assert.Equal("C1", view.Fields.FieldByName("CUSTOMER").Value);
            Assert.True(view.GoNext());
            Assert.Equal("C2", view.Fields.FieldByName("CUSTOMER").Value);
            Assert.True(view.GoNext());
            Assert.False(view.GoNext());
            Assert.Equal(ViewReturnCode.RecordNoMoreData, view.LastReturnCode);
            Assert.Equal(2, view.Keys.Count);
            Assert.Equal("CUSTOMER", view.Keys[1].Field(0).Name);
        }

        [Fact]
        public void FailuresSetTheReturnCode()
        {
            View view = Header();

            view.Fields.FieldByName("ORDNUMBER").SetValue(_prefix + "missing", false);
            // A Read that finds no record returns false rather than throwing; the reason is kept
            // only in LastReturnCode.
            Assert.False(view.Read(false));
            Assert.Equal(ViewReturnCode.RecordNotFound, view.LastReturnCode);
            // Delete reports the same failure as a ViewException whose Reason carries the code.
            ViewException missing = Assert.Throws<ViewException>(() => view.Delete());
            Assert.Equal(ViewReturnCode.RecordNotFound, missing.Reason);

            Assert.ThrowsAny<Exception>(() => view.Fields.FieldByName("ORDDATE").SetValue("31-31-2026", false));
            Assert.Equal(ViewReturnCode.FieldInvalid, view.LastReturnCode);

            ViewException filter = Assert.Throws<ViewException>(() => view.Browse("ORDNUMBER ~ 3", true));
            Assert.Equal(ViewReturnCode.FilterSyntax, filter.Reason);
        }

        [Fact]
        public void ComposedViewsAndTheXmlViewReachTheSameRecords()
        {
            View header = Header();
            View details = _dbLink.OpenView("OE0500");
            // Each view is composed with the other, but the header lists only the details view
            // among its composites.
            header.Compose(new[] { details });
            details.Compose(new[] { header });
            Assert.Equal(new[] { "OE0500" }, header.CompositeNames);

            InsertOrder(header, "X", "1200", "Composed");
            View clone = header.Clone();
            Assert.Equal(_prefix + "X", clone.Fields.FieldByName("ORDNUMBER").Value);

            ViewInternal xml = header.GetViewInternal(0x0c07ba84);
            object ids = new object[] { 1, 2 };
            byte[] info;
            // ids is passed by ref, and the returned bytes are expected to decode as UTF-8 text
            // that contains the description just inserted.
            xml.BlkGet(ref ids, out info);
            Assert.Contains("Composed", Encoding.UTF8.GetString(info));
            Assert.Equal("OE0500", xml.GetComposedView("OE0500").ViewID);
        }
    }
}
