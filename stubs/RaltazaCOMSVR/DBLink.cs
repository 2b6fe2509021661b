// Stand-in for the native engine's COM server: a database link to one organization of
// RaltazaCOMSVR.xml: company information, views, transactions and the fiscal calendar.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RALTAZA.Advantage;

namespace RaltazaCOMSVR
{
    public class RaltazaSvrDBLink
    {
        const uint NOT_FOUND = 0x80004005;

        readonly RaltazaSvrSession _session;
        readonly XElement _org;
        readonly Stack<Dictionary<string, List<object[]>>> _transactions = new Stack<Dictionary<string, List<object[]>>>();
        static readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();

        internal RaltazaSvrDBLink(RaltazaSvrSession session, XElement org, int type)
        {
            _session = session;
            _org = org;
            Type = type;
        }

        public int Type { get; private set; }
        internal string OrgID { get { return Engine.Attr(_org, "ID"); } }
        public DatabaseSeries DatabaseSeries { get { return (DatabaseSeries)int.Parse(Engine.Attr(_org, "DatabaseSeries", "2")); } }

        public void Close() { }

        #region -- Company and applications --

        public void CpGetActiveApps(out int count, out byte[] apps)
        {
            var list = Engine.All("Application").ToList();
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            foreach (XElement a in list)
            {
                RaltazaSvrSession.Text(writer, Engine.Attr(a, "Selector", Engine.Attr(a, "ID")), 2);
                RaltazaSvrSession.Text(writer, Engine.Attr(a, "Sequence", "00"), 2);
                RaltazaSvrSession.Text(writer, Engine.Attr(a, "ID"), 2);
                RaltazaSvrSession.Text(writer, Engine.Attr(a, "Version"), 3);
                writer.Write((byte)0);
                writer.Write(short.Parse(Engine.Attr(a, "DataLevel", "0")));
                writer.Write(Engine.Attr(a, "Installed", "1") == "1" ? 1 : 0);
            }
            count = list.Count;
            apps = stream.ToArray();
        }

        public void CpGetInfo(out byte[] info)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            Action<string, int> text = (name, size) => RaltazaSvrSession.Text(w, Engine.Attr(_org, name), size);
            Action<string> number = name => w.Write(short.Parse(Engine.Attr(_org, name, "0")));
            text("ID", 6); text("Name", 60);
            text("Address1", 60); text("Address2", 60); text("Address3", 60); text("Address4", 60);
            text("City", 30); text("State", 30); text("PostCode", 20); text("Country", 30);
            text("LocationType", 6); text("LocationCode", 30);
            number("PhoneFormat");
            text("Phone", 30); text("Fax", 30); text("Contact", 60); text("CountryCode", 6); text("BranchCode", 6);
            w.Write((short)12);
            w.Write((short)3);
            text("HomeCurrency", 3);
            number("Multicurrency");
            text("RateType", 2);
            number("SessionWarnDays");
            number("EuroCurrency");
            text("ReportingCurrency", 3);
            number("HandleLockedFiscalPeriods"); number("HandleInactiveGLAccounts");
            number("HandleNonexistentGLAccounts"); number("GainLossAccountingMethod");
            text("TaxNumber", 20); text("LegalName", 60); text("PhoneMask", 50);
            info = stream.ToArray();
        }

        public bool SecCheck(string rscID) { return true; }
        public bool SecCheckForApp(string appID, string rscID) { return true; }
        public void LockCompanyAndApplication() { _session.MuLockOrg(OrgID, false); }
        public void UnlockCompanyAndApplication() { _session.MuUnlockOrg(OrgID); }

        #endregion

        #region -- Views and transactions --

        public void ExOpenViewInstance(string viewID, out RaltazaSvrView view, int openModes, int openDirectives, object openExtra, RaltazaSvrProcessServerSetup setup)
        {
            ViewDef def = Engine.GetViewDef(viewID);
            if (def == null)
                throw Engine.Fail(NOT_FOUND, "View " + viewID + " could not be opened.");
            view = new RaltazaSvrView(this, def, openModes);
        }

        public void CreateViewTables(string viewID) { lock (Engine.Records) Engine.Records[OrgID + "|" + viewID] = new List<object[]>(); }
        public void DropViewTables(string viewID) { lock (Engine.Records) Engine.Records.Remove(OrgID + "|" + viewID); }

        public object ParamGet(string viewID, ref object fieldIDs)
        {
            ViewDef def = Engine.GetViewDef(viewID);
            List<object[]> records;
            lock (Engine.Records)
                Engine.Records.TryGetValue(OrgID + "|" + viewID, out records);
            object[] record = records == null || records.Count == 0 ? def.Fields.Select(Engine.Blank).ToArray() : records[0];
            return ((int[])fieldIDs).Select(id => record[id - 1]).ToArray();
        }

        public RaltazaSvrProcessServerSetup GetProcessServerSetup(string viewID) { return new RaltazaSvrProcessServerSetup(); }

        Dictionary<string, List<object[]>> Snapshot()
        {
            lock (Engine.Records)
                return Engine.Records.Where(r => r.Key.StartsWith(OrgID + "|"))
                    .ToDictionary(r => r.Key, r => r.Value.Select(v => (object[])v.Clone()).ToList());
        }

        public int TransactionBegin(out int level)
        {
            _transactions.Push(Snapshot());
            level = _transactions.Count;
            return 0;
        }

        public int TransactionCommit(out int level)
        {
            if (_transactions.Count > 0)
                _transactions.Pop();
            level = _transactions.Count;
            return 0;
        }

        public int TransactionRollback(out int level)
        {
            if (_transactions.Count > 0)
            {
                var copy = _transactions.Pop();
                lock (Engine.Records)
                {
                    foreach (string key in Engine.Records.Keys.Where(k => k.StartsWith(OrgID + "|")).ToList())
                        Engine.Records.Remove(key);
                    foreach (var r in copy)
                        Engine.Records[r.Key] = r.Value;
                }
            }
            level = _transactions.Count;
            return 0;
        }

        public int TransactionGetLevel(out int level)
        {
            level = _transactions.Count;
            return 0;
        }

        #endregion

        #region -- Currency, profiles and properties --

        public bool GetCurRateTypeDescription(string code, out string description) { return Currencies.RateTypeDescription(code, out description); }
        public void CurGetCurrency(string curCode, out byte[] info) { info = Currencies.Currency(curCode); }
        public void CurIsBlockMaster(string curCode, DateTime date, CurrencyBlockDateMatch match, out bool isMaster) { _session.CurIsBlockMaster(curCode, date, match, out isMaster); }
        public void CurIsBlockMember(string curCode, DateTime date, CurrencyBlockDateMatch match, out bool isMember, out byte[] rate) { _session.CurIsBlockMember(curCode, date, match, out isMember, out rate); }
        public void CurIsBlockCombination(string home, string source, DateTime date, CurrencyBlockDateMatch match, out bool isCombination) { _session.CurIsBlockCombination(home, source, date, match, out isCombination); }

        public void CurGetCurTable(string curCode, string rateType, out string description, out tagSvrDateMatchEnum dateMatch, out tagSvrRateOperatorEnum rateOperator, out string source)
        {
            Currencies.Table(curCode, rateType, out description, out dateMatch, out rateOperator, out source);
        }

        public void CurGetCurRate(string home, string rateType, string source, DateTime date, tagSvrRateTypeEnum type, out byte[] rate)
        {
            rate = Currencies.Rate(home, rateType, source, date, type);
        }

        public void CreateProfile(string profileID, string profileDesc) { Profiles.Create(profileID, profileDesc); }
        public void GetProfiles(out string[] ids, out string[] descriptions) { Profiles.Get(out ids, out descriptions); }
        public string[] GetProfileCustomizations(string profileID, string uiKey) { return Profiles.Customizations(profileID + "|" + uiKey); }
        public void SaveProfileCustomizations(ref string[] profileIDs, string uiKey, ref string[] hiddenControls) { Profiles.Save(profileIDs, uiKey, hiddenControls); }
        public string[] GetUserCustomizations(string uiKey) { return _session.GetUserCustomizations(uiKey); }

        string UserKey(string id) { return _session.UserID + "|" + OrgID + "|" + id; }

        public void UsrPropPut(string id, string value) { lock (_userProperties) _userProperties[UserKey(id)] = value; }

        public bool UsrPropGet(string id, out string value)
        {
            lock (_userProperties)
                return _userProperties.TryGetValue(UserKey(id), out value);
        }

        public void ScreenCustomizationPut(string profileID, string screenKey, string definition) { lock (_userProperties) _userProperties["SCREEN|" + profileID + "|" + screenKey] = definition; }

        public bool ScreenCustomizationGet(string profileID, string screenKey, out string definition)
        {
            lock (_userProperties)
                return _userProperties.TryGetValue("SCREEN|" + profileID + "|" + screenKey, out definition);
        }

        #endregion

        #region -- Fiscal calendar: 12 calendar-month periods a year from the company's start month --

        int FirstYear { get { return int.Parse(Engine.Attr(_org, "FirstYear", "2020")); } }
        int LastYear { get { return int.Parse(Engine.Attr(_org, "LastYear", "2030")); } }
        int StartMonth { get { return int.Parse(Engine.Attr(_org, "FiscalStartMonth", "1")); } }

        bool ValidYear(string year, out int y)
        {
            return int.TryParse(year, out y) && y >= FirstYear && y <= LastYear;
        }

        DateTime PeriodStart(int year, int period) { return new DateTime(year, StartMonth, 1).AddMonths(period - 1); }

        public bool FscGetYear(string year, out short periods, out short qtr4Period, out bool active)
        {
            int y;
            periods = 12;
            qtr4Period = 3;
            active = ValidYear(year, out y);
            return active;
        }

        public bool FscGetFirstYear(out string year, out short periods, out short qtr4Period, out bool active)
        {
            year = FirstYear.ToString();
            return FscGetYear(year, out periods, out qtr4Period, out active);
        }

        public bool FscGetLastYear(out string year, out short periods, out short qtr4Period, out bool active)
        {
            year = LastYear.ToString();
            return FscGetYear(year, out periods, out qtr4Period, out active);
        }

        public bool FscGetPeriod(DateTime date, out short period, out string year, out bool periodOpen)
        {
            int months = (date.Year * 12 + date.Month - 1) - (FirstYear * 12 + StartMonth - 1);
            int y = FirstYear + (int)Math.Floor(months / 12.0);
            period = (short)(months - (y - FirstYear) * 12 + 1);
            year = y.ToString();
            periodOpen = y >= FirstYear && y <= LastYear;
            return periodOpen;
        }

        public bool FscGetPeriodDates(string year, short period, out DateTime startDate, out DateTime endDate, out bool periodOpen)
        {
            int y;
            periodOpen = ValidYear(year, out y) && period >= 1 && period <= 12;
            startDate = periodOpen ? PeriodStart(y, period) : DateTime.MinValue;
            endDate = periodOpen ? startDate.AddMonths(1).AddDays(-1) : DateTime.MinValue;
            return periodOpen;
        }

        public bool FscGetQuarter(string year, short period, out short quarter)
        {
            int y;
            bool valid = ValidYear(year, out y) && period >= 1 && period <= 12;
            quarter = valid ? (short)((period - 1) / 3 + 1) : (short)0;
            return valid;
        }

        public bool FscGetQuarterDates(string year, short quarter, out DateTime startDate, out DateTime endDate)
        {
            int y;
            bool valid = ValidYear(year, out y) && quarter >= 1 && quarter <= 4;
            startDate = valid ? PeriodStart(y, (quarter - 1) * 3 + 1) : DateTime.MinValue;
            endDate = valid ? startDate.AddMonths(3).AddDays(-1) : DateTime.MinValue;
            return valid;
        }

        public bool FscGetYearDates(string year, out DateTime startDate, out DateTime endDate)
        {
            int y;
            bool valid = ValidYear(year, out y);
            startDate = valid ? PeriodStart(y, 1) : DateTime.MinValue;
            endDate = valid ? startDate.AddYears(1).AddDays(-1) : DateTime.MinValue;
            return valid;
        }

        static DateTime Step(FiscalPeriodType type, DateTime from, int count)
        {
            switch (type)
            {
                case FiscalPeriodType.SevenDays: return from.AddDays(7 * count);
                case FiscalPeriodType.Weekly: return from.AddDays(7 * count);
                default: return from.AddMonths(count);
            }
        }

        public bool FscDatesFromPeriod(short period, FiscalPeriodType type, short length, DateTime baseDate, out DateTime startDate, out DateTime endDate)
        {
            startDate = Step(type, baseDate, (period - 1) * length);
            endDate = Step(type, startDate, length).AddDays(-1);
            return period >= 1 && length >= 1;
        }

        public bool FscDateToPeriod(DateTime date, FiscalPeriodType type, short length, DateTime baseDate, out short period)
        {
            period = 0;
            if (date < baseDate || length < 1)
                return false;
            short p = 1;
            while (Step(type, baseDate, p * length) <= date)
                p++;
            period = p;
            return true;
        }

        public bool FscIsFiscalApp(string pgmID, string pgmVer) { return Engine.Find("Application", "ID", pgmID) != null; }

        /// <summary>A period packet: year (4 characters), period, start and end dates, open flag.</summary>
        void WritePeriod(BinaryWriter w, int year, short period)
        {
            DateTime start, end;
            bool open;
            FscGetPeriodDates(year.ToString(), period, out start, out end, out open);
            RaltazaSvrSession.Text(w, year.ToString(), 4);
            w.Write(period);
            w.Write(start.ToOADate());
            w.Write(end.ToOADate());
            w.Write((short)(open ? 1 : 0));
        }

        public bool FscGetPeriodInfo(string pgmID, string year, short period, out byte[] info)
        {
            int y;
            info = null;
            if (!ValidYear(year, out y) || period < 1 || period > 12)
                return false;
            MemoryStream stream = new MemoryStream();
            WritePeriod(new BinaryWriter(stream), y, period);
            info = stream.ToArray();
            return true;
        }

        public bool FscGetPeriodFromDate(string pgmID, DateTime date, out byte[] info)
        {
            short period;
            string year;
            bool open;
            FscGetPeriod(date, out period, out year, out open);
            return FscGetPeriodInfo(pgmID, year, period, out info);
        }

        public bool FscGetAllPeriods(string pgmID, string year, out byte[] info)
        {
            int y;
            bool valid = ValidYear(year, out y);
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write((byte)(valid ? 12 : 0));
            for (short p = 1; valid && p <= 12; p++)
                WritePeriod(w, y, p);
            info = stream.ToArray();
            return valid;
        }

        #endregion
    }
}
