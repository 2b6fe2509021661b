/*
 * Read-only view of a rate table for one currency code and rate type, as returned by
 * DBLink.GetCurrencyTable. Every property returns the matching member of the stored server record
 * and computes nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("FC19AAD4-560D-4598-84D7-C0F6DB3468FA") ***
	[Guid("FC19AAD4-560D-4598-84D7-C0F6DB3468FA"), 
		ClassInterface(ClassInterfaceType.None)]
	public class CurrencyTable : RALTAZA.Advantage.ICurrencyTableComInterop, RALTAZA.Advantage.ICurrencyTable
	{
		/// <summary>
		/// Assigned once in the constructor and never replaced, so the object reflects only that
		/// record.
		/// </summary>
		Server.Session.CurrencyTable _svrCurTable;

		internal CurrencyTable(Server.Session.CurrencyTable svrCurTable)
		{
			_svrCurTable = svrCurTable;
		}

		public string CurrencyCode { get { return _svrCurTable.CurrencyCode; } }
		public string RateType { get { return _svrCurTable.RateType; } }
		public string Description { get { return _svrCurTable.Description; } }
		public CurrencyDateMatch DateMatch { get { return _svrCurTable.DateMatch; } }
		public CurrencyRateOperator RateOperator { get { return _svrCurTable.RateOperator; } }
		public string SourceOfRates { get { return _svrCurTable.SourceOfRates; } }
	}
}
