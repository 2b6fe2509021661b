#region Using...

using System;
using System.Resources;
using System.Runtime.InteropServices;
using RALTAZA.Advantage;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Allows queries on the fiscal calendar associated with an Advantage session, and provides a standard
	/// implementation of the Fiscal API for program using the Advantage fiscal calendar.
	/// </summary>
	/// <remarks>
	/// Obtain the fiscal calendar from the <see cref="DBLink"/> using <see cref="DBLink.FiscalCalendar"/>.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D16CAE71-F5A0-4488-B300-DC84AE08C901")]
	public class FiscalCalendar : IFiscalCalendarComInterop, IFiscalCalendar
	{
		#region Constructors

		/// <summary>
		/// The wrapper keeps its owning DBLink so error handling can ask the owning session whether
		/// the caller is managed or COM.
		/// </summary>
		internal FiscalCalendar(DBLink parent)
		{
			_parentDBLink = parent ;
			// The server-side link is cached once here, so every fiscal query in this object goes
			// to the link the parent held at construction.
			_svrDBLink = parent.SvrDBLink ;
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Gets the attributes for the first year defined in the Entity Master.
		/// </summary>
		/// <param name="year">The first year for which there was final entry posted.</param>
		/// <param name="periods">The number of periods defined for this year, typically 13.</param>
		/// <param name="qtr4Period">The period indicating the end of the fourth quarter.</param>
		/// <param name="active">Whether the fiscal calendar for this year is marked active.</param>
		/// <returns>True if a year was found, otherwise false.</returns>
		public bool GetFirstYear(out string year, out short periods, out short qtr4Period, out bool active)
		{
			// Every fiscal method follows the same pattern: forward the call to the server link,
			// and change only how a DBLinkException reaches the caller.
			try
			{
							return _svrDBLink.FscGetFirstYear(out year, out periods, out qtr4Period, out active);
}
			catch(DBLinkException e)
			{
				// Managed callers get the DBLinkException itself, and the bare throw keeps its
				// original stack trace. COM callers get the inner exception instead, so they see
				// the server's own error rather than the wrapper type.
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the attributes for the last year defined in the Entity Master.
		/// </summary>
		/// <param name="year">The last year to have final entries posted.</param>
		/// <param name="periods">The number of periods defined for this year, typically 13.</param>
		/// <param name="qtr4Period">The period indicating the end of the fourth quarter.</param>
		/// <param name="active">Whether the fiscal calendar for this year is marked active.</param>
		/// <returns>True if the year was found, otherwise false.</returns>
		/// <remarks>The "last year" is the most recently created year, regardless of whether the
		/// modification date is more recent than the creation date.</remarks>
		public bool GetLastYear(out string year, out short periods, out short qtr4Period, out bool active)
		{
			// Same error handling as GetFirstYear: the wrapper goes to managed callers and the
			// inner exception to COM callers.
			try
			{
							return _svrDBLink.FscGetLastYear(out year, out periods, out qtr4Period, out active);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the attributes for a particular year.
		/// </summary>
		/// <param name="year">The year for which attributes are requested.</param>
		/// <param name="periods">The number of periods defined for this year, typically 13.</param>
		/// <param name="qtr4Period">The period indicating the end of the fourth quarter.</param>
		/// <param name="active">Whether the fiscal calendar for this year is marked active.</param>
		/// <returns>True if the year was marked active, otherwise false.</returns>
		public bool GetYear(string year, out short periods, out short qtr4Period, out bool active)
		{
			// The return value says whether the year is marked active, so false does not by itself
			// mean the year is missing. The out values come from the server either way.
			try
			{
							return _svrDBLink.FscGetYear(year, out periods, out qtr4Period, out active);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Given a date, the function provides the period or year to be used for calculations related to transactions such as invoices or purchase orders.
		/// </summary>
		/// <param name="date">The date to check for in the fiscal calendar.</param>
		/// <param name="period">The fiscal period which encompasses the given date.</param>
		/// <param name="year">The year for the encompassing period.</param>
		/// <param name="periodOpen">Whether or not the fiscal period is currently open for entry of transactions.</param>
		/// <returns>True iff the period was found and is a fully defined period in the fiscal calendar.</returns>
		public bool GetPeriod(System.DateTime date, out short period, out string year, out bool periodOpen)
		{
			// The return value is true only for a found, fully defined period. An open flag on a
			// partly defined period still returns false.
			try
			{
							return _svrDBLink.FscGetPeriod(date, out period, out year, out periodOpen);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the start and end dates for a period or quarter of a year.
		/// </summary>
		/// <param name="year">The year in the fiscal calendar.</param>
		/// <param name="period">The fiscal period within the year.</param>
		/// <param name="startDate">The first day of the period. This date is included in the period.</param>
		/// <param name="endDate">The last day of the period. This date is included in the period.</param>
		/// <param name="periodOpen">Whether the period has been marked as open.</param>
		/// <returns>True iff information for the period could be found in the fiscal calendar.</returns>
		public bool GetPeriodDates(string year, short period, out System.DateTime startDate, out System.DateTime endDate, out bool periodOpen)
		{
			// Both dates are inclusive, so the period length in days is (endDate - startDate).Days
			// + 1. For example, 1 to 31 January gives 31 days.
			try
			{
							return _svrDBLink.FscGetPeriodDates(year, period, out startDate, out endDate, out periodOpen);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the quarter corresponding to a period and fiscal year.
		/// </summary>
		/// <param name="year">The year in the fiscal calendar.</param>
		/// <param name="period">The period within the given year.</param>
		/// <param name="quarter">The quarter containing the given period.</param>
		/// <returns>True iff the year and period could be found in the fiscal calendar.</returns>
		public bool GetQuarter(string year, short period, out short quarter)
		{
			try
			{
							return _svrDBLink.FscGetQuarter(year, period, out quarter);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the start and end dates for a quarter of a year.
		/// </summary>
		/// <param name="year">The year in the fiscal calendar.</param>
		/// <param name="quarter">The quarter within the year.</param>
		/// <param name="startDate">The first day of the quarter. This date is included in the quarter.</param>
		/// <param name="endDate">The last day of the quarter. This date is included in the quarter.</param>
		/// <returns>True iff information for the year and quarter could be found in the fiscal calendar.</returns>
		public bool GetQuarterDates(string year, short quarter, out System.DateTime startDate, out System.DateTime endDate)
		{
			try
			{
							// Quarter dates are inclusive at both ends, the same as period dates.
							return _svrDBLink.FscGetQuarterDates(year, quarter, out startDate, out endDate);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Gets the start and end dates for a year.
		/// </summary>
		/// <param name="year">The year in the fiscal calendar.</param>
		/// <param name="startDate">The first day of the year. This date is included in the year.</param>
		/// <param name="endDate">The last day of the year. This date is included in the year.</param>
		/// <returns>True iff information for the year could be found in the fiscal calendar.</returns>
		public bool GetYearDates(string year, out System.DateTime startDate, out System.DateTime endDate)
		{
			try
			{
							// Year dates are inclusive at both ends, so the length is (endDate -
							// startDate).Days + 1.
							return _svrDBLink.FscGetYearDates(year, out startDate, out endDate);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}

		/// <summary>
		/// Determines the start and end dates of a fiscal period based on a base date.
		/// </summary>
		/// <param name="period">The period for whch the start and end date is requested.</param>
		/// <param name="periodType">The type of periods in use by the program using these functions.</param>
		/// <param name="periodLength">The length in days of each period, if the period type of periodTypeMonthly is used, zero.</param>
		/// <param name="baseDate">The base date to use as a reference.</param>
		/// <param name="startDate">The first date of the given period, according to the base date.</param>
		/// <param name="endDate">The last date of the given period, according to the base date.</param>
		/// <returns>True iff the dates could be determined.</returns>
		public bool DatesFromPeriod(short period, FiscalPeriodType periodType, short periodLength, System.DateTime baseDate, out System.DateTime startDate, out System.DateTime endDate)
		{
			try
			{
							// Periods here are worked out from baseDate, periodType and
							// periodLength, not from the stored calendar. periodLength is expected
							// to be zero for monthly periods.
							return _svrDBLink.FscDatesFromPeriod(period, periodType, periodLength, baseDate, out startDate, out endDate);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}

		/// <summary>
		/// Determines the fiscal period to use for a given date, using the given base date, and type and length of period, as a reference.
		/// </summary>
		/// <param name="date">The date for which the period is requested.</param>
		/// <param name="periodType">The type of periods in use by the program using these functions.</param>
		/// <param name="periodLength">The length in days of each period, if the period type of periodTypeMonthly is used, zero.</param>
		/// <param name="baseDate">The base date to use as a reference.</param>
		/// <param name="period">The period in which the given date falls.</param>
		/// <returns>True iff the date could be assigned to a period.</returns>
		public bool DateToPeriod(System.DateTime date, FiscalPeriodType periodType, short periodLength, System.DateTime baseDate, out short period)
		{
			try
			{
							// This is the reverse of DatesFromPeriod, and it must be given the
							// same periodType, periodLength and baseDate to give matching results.
							return _svrDBLink.FscDateToPeriod(date, periodType, periodLength, baseDate, out period);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Determines whether an Advantage program uses the fiscal calendar for period checking.
		/// </summary>
		/// <param name="PgmID">The 2-character program identifier in Advantage, such as CB</param>
		/// <param name="PgmVer">The 4-character version number of the Advantage program identified by PgmID.</param>
		/// <returns>Whether the program is a "fiscal application" or not.</returns>
		public bool IsFiscalApp(string PgmID, string PgmVer)
		{
			try
			{
							// PgmID is a 2-character program identifier and PgmVer a 4-character
							// version. The rule for which programs count as fiscal is applied on
							// the server.
							return _svrDBLink.FscIsFiscalApp(PgmID, PgmVer);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Fills a packet of variable declarations with information about a specific period
		/// </summary>
		/// <param name="PgmID">The 2-character program identifier in Advantage, such as CB</param>
		/// <param name="Year">A character string denoting the fiscal year</param>
		/// <param name="Period">Fiscal period</param>
		/// <param name="pInfo">byte[] of variable declarations with information about specific period</param>
		/// <returns>True iff the date could be assigned to a period.</returns>
		public bool GetPeriodInfo(string PgmID, string Year, short Period, out byte[] pInfo)
		{
			try
			{
							// pInfo is an opaque packet built by the server. This wrapper passes
							// it through without reading or changing its layout.
							return _svrDBLink.FscGetPeriodInfo(PgmID, Year, Period, out pInfo);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Fills a packet of variable declarations with information about a period, determined from a given date
		/// </summary>
		/// <param name="PgmID">The 2-character program identifier in Advantage, such as CB</param>
		/// <param name="Date">Date</param>
		/// <param name="pInfo">byte[] of variable declarations with information about specific period determined by given date</param>
		/// <returns>True iff the date could be assigned to a valid period and packet filled with information</returns>
		public bool GetPeriodFromDate(string PgmID, System.DateTime Date, out byte[] pInfo)
		{
			try
			{
							// The period is chosen from Date on the server, and pInfo has the same
							// packet form as GetPeriodInfo.
							return _svrDBLink.FscGetPeriodFromDate(PgmID, Date, out pInfo);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		/// <summary>
		/// Returns a byte[] of information for each period of the given fiscal year.
		/// </summary>
		/// <param name="PgmID">The 2-character program identifier in Advantage, such as CB</param>
		/// <param name="Year">A character string denoting the fiscal year</param>
		/// <param name="pInfo">byte[] containing the number of periods followed by period info for each period of the fiscal year. If no periods exist for the current fiscal year, 0 is the first and only value byte[0]</param>
		/// <returns>True if at least one period is available and all information was filled correctly</returns>
		public bool GetAllPeriods(string PgmID, string Year, out byte[] pInfo)
		{
			try
			{
							// The first value in pInfo is the period count. When no periods exist,
							// that count of 0 is the only value.
							return _svrDBLink.FscGetAllPeriods(PgmID, Year, out pInfo);
}
			catch(DBLinkException e)
			{
				if(_parentDBLink.Parent.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}

		}
		#endregion

		#region Public properties
		/// <summary>
		/// Returns the DBLink object to which this object belongs. Read-only.
		/// </summary>
		public DBLink Parent
		{
			get{ return _parentDBLink;}
		}

		/// <summary>
		/// Returns the DBLink object to which this object belongs. Read-only.
		/// </summary>
		public IDBLink IParent
		{
			// This exposes the same parent as Parent, but through the interface so COM callers can
			// use it.
			get{ return this.Parent;}
		}
		#endregion

		#region Private members
		private DBLink _parentDBLink;
		private RALTAZA.Advantage.Server.DBLink _svrDBLink;

		#endregion
	}
}
