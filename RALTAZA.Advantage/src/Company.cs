/*
 * Exposes a company's settings as read-only properties. Each getter returns the matching member of
 * the company record given at construction, next to the DBLink that created the object.
 * DBLink.Company fetches that record once and caches it, so Company objects from the same link
 * share one record once it has been fetched.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("91C4AD58-B1FC-4abf-B92A-893CB6F64D65") ***
	[Guid("91C4AD58-B1FC-4abf-B92A-893CB6F64D65"), 
		ClassInterface(ClassInterfaceType.None)]
	public class Company : RALTAZA.Advantage.ICompanyComInterop, RALTAZA.Advantage.ICompany
	{
		/// <summary>
		/// Kept only so Parent and IParent can return the creating link; none of the data getters
		/// use it.
		/// </summary>
		private DBLink _parentDBLink;
		/// <summary>
		/// The server link's company record. Every getter from OrgID down reads through it, so a
		/// null record makes them throw.
		/// </summary>
		private RALTAZA.Advantage.Server.DBLink.CompanyInfo _info;

		internal Company(DBLink parent, RALTAZA.Advantage.Server.DBLink.CompanyInfo info)
		{
			_parentDBLink = parent;
			_info = info;
		}

		public DBLink Parent { get { return _parentDBLink; } }
		/// <summary>
		/// Same object as Parent, typed as IDBLink for callers that work only through interfaces.
		/// </summary>
		public RALTAZA.Advantage.IDBLink IParent { get { return _parentDBLink; } }
		public string OrgID { get { return _info.OrgID; } }
		public string Name { get { return _info.Name; } }
		public string Address1 { get { return _info.Address1; } }
		public string Address2 { get { return _info.Address2; } }
		public string Address3 { get { return _info.Address3; } }
		public string Address4 { get { return _info.Address4; } }
		public string City { get { return _info.City; } }
		public string State { get { return _info.State; } }
		public string PostCode { get { return _info.PostCode; } }
		public string Country { get { return _info.Country; } }
		public string LocationType { get { return _info.LocationType; } }
		public string LocationCode { get { return _info.LocationCode; } }
		public bool PhoneFormat { get { return _info.PhoneFormat; } }
		public string Phone { get { return _info.Phone; } }
		public string Fax { get { return _info.Fax; } }
		public string PhoneMask { get { return _info.PhoneMask; } }
		public string Contact { get { return _info.Contact; } }
		public string CountryCode { get { return _info.CountryCode; } }
		public string BranchCode { get { return _info.BranchCode; } }
		/// <summary>
		/// No range checking is done here; the value is whatever the record holds.
		/// </summary>
		public short FiscalPeriods { get { return _info.FiscalPeriods; } }
		public short FourPeriodQuarter { get { return _info.FourPeriodQuarter; } }
		public string HomeCurrency { get { return _info.HomeCurrency; } }
		public bool Multicurrency { get { return _info.Multicurrency; } }
		public string RateType { get { return _info.RateType; } }
		public short SessionWarnDays { get { return _info.SessionWarnDays; } }
		public bool EuroCurrency { get { return _info.EuroCurrency; } }
		public string ReportingCurrency { get { return _info.ReportingCurrency; } }
		/// <summary>
		/// The four enum-typed settings from here down to GainLossAccountingMethod are returned as
		/// stored, with no mapping between enum types.
		/// </summary>
		public CompanyHandleLockedFiscalPeriods HandleLockedFiscalPeriods { get { return _info.HandleLockedFiscalPeriods; } }
		public CompanyHandleInactiveGLAccounts HandleInactiveGLAccounts { get { return _info.HandleInactiveGLAccounts; } }
		public CompanyHandleNonexistentGLAccounts HandleNonexistentGLAccounts { get { return _info.HandleNonexistentGLAccounts; } }
		public CompanyGainLossAccountingMethod GainLossAccountingMethod { get { return _info.GainLossAccountingMethod; } }
		public string TaxNumber { get { return _info.TaxNumber; } }
		public string LegalName { get { return _info.LegalName; } }
	}
}
