/*
 * Checks the company data that a signed-on session exposes: the list of organizations, the company
 * record and its active applications, currencies with their tables and rates, and the fiscal
 * calendar. xUnit builds a new instance for each test, so each test gets its own session from
 * SessionTests.SignOn, signed on to SAMLTD, plus a read-write company link opened from that
 * session. Dispose closes the session afterwards. The expected values are those of the sample data
 * the session reads.
 */
using System;
using System.Linq;
using RALTAZA.Advantage;
using Xunit;

namespace RALTAZA.Tests
{
    public class CompanyTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so _session already exists when the
        /// constructor opens the link from it.
        /// </summary>
        readonly Session _session = SessionTests.SignOn();
        readonly DBLink _dbLink;

        public CompanyTests()
        {
            _dbLink = _session.OpenDBLink(DBLinkType.Company, DBLinkFlags.ReadWrite);
        }

        public void Dispose() { _session.Dispose(); }

        [Fact]
        public void OrganizationsListEachCompany()
        {
            Organization[] orgs = _session.Organizations.Cast<Organization>().ToArray();
            // The expected order puts the system organization first and then the two companies.
            Assert.Equal(new[] { "SAMSYS", "SAMLTD", "SAMINC" }, orgs.Select(o => o.ID));
            Organization inc = orgs[2];
            Assert.Equal("Sample Company Inc.", inc.Name);
            Assert.Equal("SAMSYS", inc.SystemID);
            Assert.Equal(OrganizationType.Company, inc.Type);
            Assert.True(inc.SecurityEnabled);
            Assert.Equal(OrganizationType.System, orgs[0].Type);

            // The per-user company list leaves out the system organization, so only the two
            // companies come back.
            _session.GetUserListOfCompanies("ADMIN", "ADMIN", out int secured, out Organization[] companies);
            Assert.Equal(1, secured);
            Assert.Equal(new[] { "SAMLTD", "SAMINC" }, companies.Select(o => o.ID));
        }

        [Fact]
        public void CompanyAndActiveApplicationsComeFromTheEngine()
        {
            Company company = _dbLink.Company;
            Assert.Equal("SAMLTD", company.OrgID);
            Assert.Equal("Sample Company Limited", company.Name);
            Assert.Equal("Cape Town", company.City);
            Assert.Equal("ZAR", company.HomeCurrency);
            Assert.Equal("SP", company.RateType);
            Assert.True(company.Multicurrency);
            Assert.Equal(12, company.FiscalPeriods);
            Assert.Equal("Sample Company Limited", company.LegalName);

            // Reads the applications by index from 0 to Count − 1, which gives them in the order
            // the link holds them.
            ActiveApplication[] apps = Enumerable.Range(0, _dbLink.ActiveApplications.Count).Select(i => _dbLink.ActiveApplications[i]).ToArray();
            Assert.Equal(new[] { "AS", "CS", "OE" }, apps.Select(a => a.AppID));
            Assert.Equal("68A", apps[2].AppVersion);
            Assert.True(apps[2].IsInstalled);
        }

        [Fact]
        public void CurrencyTablesAndRatesAreRead()
        {
            Currency usd = _dbLink.GetCurrency("USD");
            Assert.Equal("US Dollar", usd.Description);
            // The test expects the symbol to keep its trailing spaces, padded out to four
            // characters.
            Assert.Equal("$   ", usd.Symbol);
            Assert.Equal(2, usd.Decimals);
            Assert.Equal(',', usd.ThousandSeparator);

            CurrencyTable table = _dbLink.GetCurrencyTable("ZAR", "SP");
            Assert.Equal("Rand spot rates", table.Description);
            Assert.Equal(CurrencyRateOperator.Multiplication, table.RateOperator);

            // A request made in late May is expected to return a rate dated early January, that
            // is, a rate from before the requested day rather than one on it.
            CurrencyRate rate = _dbLink.GetCurrencyRate("ZAR", "SP", "USD", new DateTime(2026, 5, 31));
            Assert.Equal(18.25m, rate.Rate);
            Assert.Equal(0.5m, rate.Spread);
            Assert.Equal(new DateTime(2026, 1, 2), rate.RateDate);
            // The floating lookup and the composite lookup return rates different from the plain
            // lookup. The composite one goes through the session, not the link.
            Assert.Equal(17.80m, _dbLink.GetCurrencyRateFloating("ZAR", "SP", "USD", new DateTime(2026, 6, 1)).Rate);
            Assert.Equal(20.10m, _session.GetCurrencyRateComposite("ZAR", "SP", "EUR", new DateTime(2026, 12, 1)).Rate);

            Assert.True(_dbLink.GetCurrencyRateTypeDescription("SP", out string description));
            Assert.Equal("Spot Rate", description);
            Assert.Equal("South African Rand", _session.GetCurrency("ZAR").Description);
        }

        [Fact]
        public void UnknownCurrencyAndRateBeforeTheFirstAreRefused()
        {
            // Each layer reports a miss with its own exception: the link throws DBLinkException
            // and the session throws SessionException. A rate date earlier than any stored rate is
            // refused as well.
            Assert.Throws<DBLinkException>(() => _dbLink.GetCurrency("XXX"));
            Assert.Throws<DBLinkException>(() => _dbLink.GetCurrencyRate("ZAR", "SP", "USD", new DateTime(2025, 12, 31)));
            Assert.Throws<SessionException>(() => _session.GetCurrency("XXX"));
        }

        [Fact]
        public void FiscalCalendarFollowsTheCompanyYear()
        {
            // The company's fiscal year runs from March to the end of the following February, has
            // 12 periods, and is labelled by the calendar year in which it starts.
            FiscalCalendar calendar = _dbLink.FiscalCalendar;
            Assert.True(calendar.GetFirstYear(out string first, out short periods, out short qtr4, out bool active));
            Assert.Equal("2024", first);
            Assert.Equal(12, periods);
            Assert.True(calendar.GetLastYear(out string last, out periods, out qtr4, out active));
            Assert.Equal("2028", last);

            // The last day of February falls in period 12 of the previous label, and March 1 opens
            // period 1 of the new one. A February 29 before the first fiscal year begins gives
            // false.
            Assert.True(calendar.GetPeriod(new DateTime(2026, 2, 28), out short period, out string year, out bool open));
            Assert.Equal(("2025", (short)12), (year, period));
            Assert.True(calendar.GetPeriod(new DateTime(2026, 3, 1), out period, out year, out open));
            Assert.Equal(("2026", (short)1), (year, period));
            Assert.False(calendar.GetPeriod(new DateTime(2024, 2, 29), out period, out year, out open));

            // Period 12 of a year is the February of the next calendar year. Period 7 lies in
            // quarter 3, at three periods per quarter. Quarter 4 spans periods 10 to 12, December
            // through February.
            Assert.True(calendar.GetPeriodDates("2026", 12, out DateTime start, out DateTime end, out open));
            Assert.Equal((new DateTime(2027, 2, 1), new DateTime(2027, 2, 28)), (start, end));
            Assert.True(calendar.GetQuarter("2026", 7, out short quarter));
            Assert.Equal(3, quarter);
            Assert.True(calendar.GetQuarterDates("2026", 4, out start, out end));
            Assert.Equal((new DateTime(2026, 12, 1), new DateTime(2027, 2, 28)), (start, end));
            Assert.True(calendar.GetYearDates("2026", out start, out end));
            Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2027, 2, 28)), (start, end));
            // A year label past the last year returns false.
            Assert.False(calendar.GetYear("2030", out periods, out qtr4, out active));
        }
    }
}
