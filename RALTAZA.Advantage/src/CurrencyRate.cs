/*
 * Read-only view of one exchange rate returned by the server. Each property returns the matching
 * member of the record given to the internal constructor. DBLink's rate lookups and
 * Currency.IsBlockMember produce these objects.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("7CDBBA1D-3014-4a12-9280-3B3805E3D4D8") ***
	[Guid("7CDBBA1D-3014-4a12-9280-3B3805E3D4D8"), 
		ClassInterface(ClassInterfaceType.None)]
	public class CurrencyRate : RALTAZA.Advantage.ICurrencyRateComInterop, RALTAZA.Advantage.ICurrencyRate
	{
		private Server.Session.CurrencyRate _svrRate;

		internal CurrencyRate(Server.Session.CurrencyRate svrRate)
		{
			_svrRate = svrRate;
		}

		public string HomeCurrency { get { return _svrRate.HomeCurrency; } }
		public string RateType { get { return _svrRate.RateType; } }
		public string SourceCurrency { get { return _svrRate.SourceCurrency; } }
		public System.DateTime RateDate { get { return _svrRate.RateDate; } }
		/// <summary>
		/// Rate and Spread pass through as decimal, with no rounding or scaling here.
		/// </summary>
		public decimal Rate { get { return _svrRate.Rate; } }
		public decimal Spread { get { return _svrRate.Spread; } }
		public CurrencyDateMatch DateMatch { get { return _svrRate.DateMatch; } }
		public CurrencyRateOperator RateOperator { get { return _svrRate.RateOperator; } }
	}
}
