/*
 * Read-only company profile for managed callers, hidden from COM. It covers the organization id,
 * name, legal name and address lines, phone and fax settings, and country and branch codes. It
 * also holds fiscal period and currency settings, the tax number, the policies for locked periods,
 * inactive or nonexistent GL accounts and gain/loss accounting, and an IDBLink parent.
 */
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
    [ComVisible(false)]
    public interface ICompany
    {
        IDBLink IParent { get; }
        string OrgID { get; }
        string Name { get; }
        string Address1 { get; }
        string Address2 { get; }
        string Address3 { get; }
        string Address4 { get; }
        string City { get; }
        string State { get; }
        string PostCode { get; }
        string Country { get; }
        string LocationType { get; }
        string LocationCode { get; }
        bool PhoneFormat { get; }
        string Phone { get; }
        string Fax { get; }
        string PhoneMask { get; }
        string Contact { get; }
        string CountryCode { get; }
        string BranchCode { get; }
        short FiscalPeriods { get; }
        short FourPeriodQuarter { get; }
        string HomeCurrency { get; }
        bool Multicurrency { get; }
        string RateType { get; }
        short SessionWarnDays { get; }
        bool EuroCurrency { get; }
        string ReportingCurrency { get; }
        CompanyHandleLockedFiscalPeriods HandleLockedFiscalPeriods { get; }
        CompanyHandleInactiveGLAccounts HandleInactiveGLAccounts { get; }
        CompanyHandleNonexistentGLAccounts HandleNonexistentGLAccounts { get; }
        CompanyGainLossAccountingMethod GainLossAccountingMethod { get; }
        string TaxNumber { get; }
        string LegalName { get; }
    }
}
