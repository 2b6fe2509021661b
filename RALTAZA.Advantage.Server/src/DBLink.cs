using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Remotable wrapper around one COM database link. It owns the COM object passed to its
	/// constructor and releases it on Dispose or finalization. In most members a COMException
	/// becomes a DBLinkException without being logged, while any other exception is written to the
	/// event log and then rethrown.
	/// </summary>
	public class DBLink :
		MarshalByRefObject,
		IDisposable
	{
		/// <summary>
		/// Set to null by Clear. Any member called after Dispose reaches a null reference, and most
		/// members log that failure as a general exception.
		/// </summary>
		private RaltazaCOMSVR.RaltazaSvrDBLink _comDBLink;
		private SpyLog _trace;

		/// <summary>
		/// Serializable so it can be copied by value to remote callers instead of being proxied
		/// back to the server.
		/// </summary>
		[Serializable]
		public class AppInfo
		{
			public string Selector;
			public string Sequence;
			public string AppID;
			public string AppVersion;
			public int DataLevel;
			public bool IsInstalled;
		}

		/// <summary>
		/// Serializable so it travels by value across the remoting boundary. It is filled by
		/// ComsvConversion.ConvertCompany from the COM byte buffer.
		/// </summary>
		[Serializable]
		public class CompanyInfo
		{
			public string OrgID;
			public string Name;
			public string Address1;
			public string Address2;
			public string Address3;
			public string Address4;
			public string City;
			public string State;
			public string PostCode;
			public string Country;
			public string LocationType;
			public string LocationCode;
			public bool PhoneFormat;
			public string Phone;
			public string Fax;
			public string PhoneMask;
			public string Contact;
			public string CountryCode;
			public string BranchCode;
			public short FiscalPeriods;
			public short FourPeriodQuarter;
			public string HomeCurrency;
			public bool Multicurrency;
			public string RateType;
			public short SessionWarnDays;
			public bool EuroCurrency;
			public string ReportingCurrency;
			public CompanyHandleLockedFiscalPeriods HandleLockedFiscalPeriods;
			public CompanyHandleInactiveGLAccounts HandleInactiveGLAccounts;
			public CompanyHandleNonexistentGLAccounts HandleNonexistentGLAccounts;
			public CompanyGainLossAccountingMethod GainLossAccountingMethod;
			public string TaxNumber;
			public string LegalName;
		}

		/// <summary>
		/// Internal, so only this assembly can wrap a COM link. The wrapper takes ownership of the
		/// link, and Clear later closes it and fully releases it.
		/// </summary>
		internal DBLink(RaltazaCOMSVR.RaltazaSvrDBLink comDBLink)
		{
			this._comDBLink = comDBLink;
			this._trace = new SpyLog(this);
			this._trace.Write("DBLink created, type = {0}", comDBLink.Type);
		}

		/// <summary>
		/// Returning null gives the remoting lease no expiry. The object stays alive until it is
		/// disconnected or disposed, and is not collected while remote clients sit idle.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		// Core implementation
		private void Clear()
		{
			// The null check makes Clear idempotent. Dispose followed by the finalizer closes and
			// releases the COM object only once.
			if(this._comDBLink != null)
			{
				try
				{
					// Close failures are swallowed on purpose. The COM reference must still be
					// released below even when the link is already broken.
					this._comDBLink.Close();
				}
				catch(Exception)
				{
					// Ignore
				}
				// FinalReleaseComObject drops the runtime callable wrapper's count to zero. After
				// this the COM object cannot be used through any other managed reference to it.
				if (Marshal.IsComObject(this._comDBLink)) Marshal.FinalReleaseComObject(this._comDBLink);
				// Nulling the field makes a later Clear call skip the release.
				this._comDBLink = null;
			}
		}

		/// <summary>
		/// The finalizer runs even after Dispose because finalization is not suppressed. That is
		/// harmless here, since Clear then finds the field null.
		/// </summary>
		~DBLink()
		{
			this.Clear();
			this._trace.Write("Finalized");
		}

		public void Dispose()
		{
			this.Clear();
			this._trace.Write("Disposed");
		}

		/// <summary>
		/// The COM side returns a flag word and a packed byte buffer.
		/// ComsvConversion.ConvertApplication turns them into the managed AppInfo array.
		/// </summary>
		public DBLink.AppInfo[] CpGetActiveApps()
		{
			int flagApps;
			byte[] activeApps;

			try
			{
				this._comDBLink.CpGetActiveApps(out flagApps, out activeApps);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				// This block is the shared handling for non-COM failures. It writes five separate
				// Application log entries under the "RALTAZA" source: a fixed heading, the member
				// name, the message, the source and the stack trace.
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				// The event source is registered on the first failure where it is missing. This
				// happens before Source is assigned, so WriteEntry has a source to write under.
				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("CpGetActiveApps");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// Convert the application info into a normal array and return it
			return ComsvConversion.ConvertApplication(flagApps, activeApps);
		}

		/// <summary>
		/// Company details arrive as one byte buffer and are unpacked by
		/// ComsvConversion.ConvertCompany.
		/// </summary>
		public DBLink.CompanyInfo CpGetCompany()
		{
			byte[] companyInfo;

			try
			{
				this._comDBLink.CpGetInfo(out companyInfo);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("CpGetCompany");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// Convert the company info into a normal array and return it
			return ComsvConversion.ConvertCompany(companyInfo);
		}

		public void CreateViewTables(string viewID)
		{
			try
			{
				this._comDBLink.CreateViewTables(viewID);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("CreateViewTables");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public void DropViewTables(string viewID)
		{
			try
			{
				this._comDBLink.DropViewTables(viewID);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("DropViewTables");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// The COM call signals failure in two ways. It can throw, which is handled by the catches,
		/// or it can return a nonzero code, which is checked after the try.
		/// </summary>
		public int TransactionBegin()
		{
			int session;
			int retCode;

			try
			{
				retCode = this._comDBLink.TransactionBegin(out session);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("TransactionBegin");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// A nonzero return code becomes a DBLinkException built from the code. The session
			// value is returned only when the code is zero.
			if(retCode != 0)
			{
				// Throw a managed version of the standard com error code result
				throw new DBLinkException(retCode);
			}
			// Return any other outputs
			return session;
		}

		/// <summary>
		/// Same two-path error handling as TransactionBegin. The session out value is handed back
		/// only on a zero return code.
		/// </summary>
		public int TransactionCommit()
		{
			int session;
			int retCode;

			try
			{
				retCode = this._comDBLink.TransactionCommit(out session);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("TransactionCommit");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			if(retCode != 0)
			{
				// Throw a managed version of the standard com error code result
				throw new DBLinkException(retCode);
			}
			// Return any other outputs
			return session;
		}

		/// <summary>
		/// Same pattern as TransactionCommit. Note that the event log entry names this member
		/// "TxRollback".
		/// </summary>
		public int TransactionRollback()
		{
			int session;
			int retCode;

			try
			{
				retCode = this._comDBLink.TransactionRollback(out session);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("TxRollback");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			if(retCode != 0)
			{
				// Throw a managed version of the standard com error code result
				throw new DBLinkException(retCode);
			}
			// Return any other outputs
			return session;
		}

		/// <summary>
		/// Reports the current transaction nesting level. A nonzero return code throws before the
		/// level is returned. The event log entry names this member "TxGetLevel".
		/// </summary>
		public int TransactionGetLevel()
		{
			int level;
			int retCode;

			try
			{
				retCode = this._comDBLink.TransactionGetLevel(out level);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("TxGetLevel");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			if(retCode != 0)
			{
				// Throw a managed version of the standard com error code result
				throw new DBLinkException(retCode);
			}
			// Return any other outputs
			return level;
		}

		/// <summary>
		/// Returns the COM answer for the resource ID unchanged. No result is cached here.
		/// </summary>
		public bool SecCheck(string rscID)
		{
			try
			{
				return this._comDBLink.SecCheck(rscID);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("SecCheck");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}
		
		public bool SecCheckForApp(string AppID, string rscID)
		{
			try
			{
				return this._comDBLink.SecCheckForApp(AppID, rscID);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("SecCheckForApp");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}
		
		/// <summary>
		/// Opens a view instance and wraps it. The prefetch count is added into the open-mode
		/// integer rather than passed separately.
		/// </summary>
		public View OpenView(
			string viewID,
			ViewOpenModes openModes,
			int prefetch,
			ViewOpenDirectives openDirectives,
			object openExtra,
			ProcessServerSetup processServerSetup,
			out View.ViewInfo viewInfo)
		{
			RaltazaCOMSVR.RaltazaSvrView comView;

			// A null setup is passed to COM as null. Otherwise the wrapped COM setup object is
			// unwrapped and handed over.
			RaltazaCOMSVR.RaltazaSvrProcessServerSetup comProcServerSetup = (processServerSetup == null) ? null : processServerSetup.ComProcessServerSetup;

			// Mode flags and prefetch share one integer. For example, a mode value of 0 with a
			// prefetch of 5 passes 5. Callers must keep prefetch from colliding with the mode
			// bits.
			int comOpenModes = (int)openModes;
			comOpenModes += prefetch;

			try
			{
				this._comDBLink.ExOpenViewInstance(viewID, out comView, comOpenModes, (int)openDirectives, openExtra, comProcServerSetup);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("OpenView");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// View info is read from the COM view before it is wrapped, so the out value is set
			// only after a successful open.
			viewInfo = View.GetViewInfo(comView);
			return new View(comView);
		}

		/// <summary>
		/// The bool result comes straight from COM. The out values are whatever COM assigned,
		/// including on a false result.
		/// </summary>
		public bool FscGetFirstYear(out string year, out short periods, out short qtr4Period, out bool active)
		{
			try
			{
				return this._comDBLink.FscGetFirstYear(out year, out periods, out qtr4Period, out active);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetFirstYear");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetLastYear(out string year, out short periods, out short qtr4Period, out bool active)
		{
			try
			{
				return this._comDBLink.FscGetLastYear(out year, out periods, out qtr4Period, out active);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetLastYear");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetYear(string year, out short periods, out short qtr4Period, out bool active)
		{
			try
			{
				return this._comDBLink.FscGetYear(year, out periods, out qtr4Period, out active);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetYear");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// Maps a date to a fiscal year and period. The periodOpen flag comes from the same COM
		/// call.
		/// </summary>
		public bool FscGetPeriod(DateTime date, out short period, out string year, out bool periodOpen)
		{
			try
			{
				return this._comDBLink.FscGetPeriod(date, out period, out year, out periodOpen);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetPeriod");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetPeriodDates(string year, short period, out DateTime startDate, out DateTime endDate, out bool periodOpen)
		{
			try
			{
				return this._comDBLink.FscGetPeriodDates(year, period, out startDate, out endDate, out periodOpen);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetPeriodDates");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetQuarter(string year, short period, out short quarter)
		{
			try
			{
				return this._comDBLink.FscGetQuarter(year, period, out quarter);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetQuarter");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetQuarterDates(string year, short quarter, out DateTime startDate, out DateTime endDate)
		{
			try
			{
				return this._comDBLink.FscGetQuarterDates(year, quarter, out startDate, out endDate);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetQuarterDates");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public bool FscGetYearDates(string year, out DateTime startDate, out DateTime endDate)
		{
			try
			{
				return this._comDBLink.FscGetYearDates(year, out startDate, out endDate);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetYearDates");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// Computes period dates from a period type, a period length and a base date rather than
		/// from the company calendar. The COM call is given these three inputs, and no year is
		/// passed.
		/// </summary>
		public bool FscDatesFromPeriod(short period, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out DateTime startDate, out DateTime endDate)
		{
			try
			{
				return this._comDBLink.FscDatesFromPeriod(period, periodType, periodLength, baseDate, out startDate, out endDate);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscDatesFromPeriod");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// This is the inverse of FscDatesFromPeriod. It uses the same type, length and base date
		/// inputs.
		/// </summary>
		public bool FscDateToPeriod(DateTime date, FiscalPeriodType periodType, short periodLength, DateTime baseDate, out short period)
		{
			try
			{
				return this._comDBLink.FscDateToPeriod(date, periodType, periodLength, baseDate, out period);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscDateToPeriod");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// The field IDs are boxed into an object so they can be passed by ref as a VARIANT.
		/// </summary>
		public object[] ParamGet(string viewID, int[] fieldIDs)
		{
			object outFields;
			object comFieldIDs = fieldIDs;

			try
			{
				outFields = this._comDBLink.ParamGet(viewID, ref comFieldIDs);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("ParamGet");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// This cast runs outside the try, so an InvalidCastException from an unexpected return
			// type is neither wrapped nor logged.
			return (object[])outFields;
		}
		
		/// <summary>
		/// Wraps the returned COM setup so it can later be passed back into OpenView.
		/// </summary>
		public ProcessServerSetup GetProcessServerSetup(string viewID)
		{
			RaltazaCOMSVR.RaltazaSvrProcessServerSetup comProcServerSetup;

			try
			{
				comProcServerSetup = this._comDBLink.GetProcessServerSetup(viewID);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("GetProcessServerSetup");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}

			// Wrap the 'COM' process server setup class
			return new ProcessServerSetup(comProcServerSetup);
		}
		
		public bool GetCurRateTypeDescription(string rateTypeCode, out string rateTypeDescription)
		{
			try
			{
				return this._comDBLink.GetCurRateTypeDescription(rateTypeCode, out rateTypeDescription);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) GetCurRateTypeDescription");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}
		
		/// <summary>
		/// The currency record arrives as a byte buffer and is unpacked by
		/// ComsvConversion.ConvertCurrency.
		/// </summary>
		public Session.Currency CurGetCurrency(string curCode)
		{
			byte[] buffer;

			try
			{
				this._comDBLink.CurGetCurrency(curCode, out buffer);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurGetCurrency");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return ComsvConversion.ConvertCurrency(buffer);
		}

		public bool CurIsBlockMaster(string curCode, DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			bool isBlockMaster;

			try
			{
				this._comDBLink.CurIsBlockMaster(curCode, date, blockDateMatch, out isBlockMaster);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurIsBlockMaster");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return isBlockMaster;
		}

		/// <summary>
		/// The COM call returns membership and a rate buffer together. The buffer is only converted
		/// when the currency is a member.
		/// </summary>
		public bool CurIsBlockMember (string curCode, DateTime date, CurrencyBlockDateMatch blockDateMatch, out Session.CurrencyRate rate)
		{
			bool isBlockMember;
			byte[] buffer;

			try
			{
				this._comDBLink.CurIsBlockMember(curCode, date, blockDateMatch, out isBlockMember, out buffer);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurIsBlockMember");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			// A non-member gets a default CurrencyRate instead of null. Callers therefore always
			// receive a rate object and must use the return value to tell the cases apart.
			if(isBlockMember)
			{
				rate = ComsvConversion.ConvertRate(buffer);
			}
			else
			{
				rate = new Session.CurrencyRate();
			}
			return isBlockMember;
		}

		/// <summary>
		/// The member name is spelled "Conbination" while the COM method it calls is
		/// CurIsBlockCombination. Renaming it would break remote callers bound to this name.
		/// </summary>
		public bool CurIsBlockConbination(string homeCurrency, string sourceCurrency, DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			bool isBlockCombo;

			try
			{
				this._comDBLink.CurIsBlockCombination(homeCurrency, sourceCurrency, date, blockDateMatch, out isBlockCombo);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurIsBlockConbination");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return isBlockCombo;
		}

		/// <summary>
		/// Only the description, date match, operator and source are read from COM. The currency
		/// code and rate type in the result are the caller's own arguments echoed back.
		/// </summary>
		public Session.CurrencyTable CurGetCurrencyTable(string curCode, string rateType)
		{
			string description;
			RaltazaCOMSVR.tagSvrDateMatchEnum dateMatch;
			RaltazaCOMSVR.tagSvrRateOperatorEnum rateOperator;
			string sourceOfRates;

			try
			{
				this._comDBLink.CurGetCurTable(curCode, rateType, out description, out dateMatch, out rateOperator, out sourceOfRates);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurGetCurTable");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return new Session.CurrencyTable {
				CurrencyCode = curCode,
				RateType = rateType,
				Description = description,
				DateMatch = (CurrencyDateMatch)dateMatch,
				RateOperator = (CurrencyRateOperator)rateOperator,
				SourceOfRates = sourceOfRates };
		}

		/// <summary>
		/// The rate record arrives as a byte buffer and is unpacked by ComsvConversion.ConvertRate.
		/// </summary>
		public Session.CurrencyRate CurGetCurRate(string homeCurrency, string rateType, string sourceCurrency, DateTime date, Session.CurrencyRateType type)
		{
			byte[] buffer;

			try
			{
				this._comDBLink.CurGetCurRate(homeCurrency, rateType, sourceCurrency, date, (RaltazaCOMSVR.tagSvrRateTypeEnum)type, out buffer);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CurGetCurRate");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return ComsvConversion.ConvertRate(buffer);
		}

		public void CreateProfile(string profileID, string profileDesc)
		{
			try
			{
				this._comDBLink.CreateProfile(profileID, profileDesc);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) CreateProfile");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// Both arrays are filled by the COM call.
		/// </summary>
		public void GetProfiles(out string[] profileIDs, out string[] profileDescs)
		{
			try
			{
				this._comDBLink.GetProfiles(out profileIDs, out profileDescs);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) GetProfiles");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		public string[] GetProfileCustomizations(string profileID, string uiKey)
		{
			try
			{
				return this._comDBLink.GetProfileCustomizations(profileID, uiKey);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) GetProfileCustomizations");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		/// <summary>
		/// The arrays are passed by ref from local parameters. If COM replaces either array, the
		/// caller's references are not updated.
		/// </summary>
		public void SaveProfileCustomizations(string[] profileIDs, string uiKey, string[] hiddenControls)
		{
			try
			{
				this._comDBLink.SaveProfileCustomizations(ref profileIDs, uiKey, ref hiddenControls);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) SaveProfileCustomizations");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}	
		}

		public string[] GetUserCustomizations(string uiKey)
		{
			try
			{
				return this._comDBLink.GetUserCustomizations(uiKey);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("(DBLink) GetUserCustomizations");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
		}

		// Properties
		public DatabaseSeries Database
		{
			// Each read of this property goes to COM. Failures are handled the same way as in the
			// methods.
			get
			{
				try
				{
					return this._comDBLink.DatabaseSeries;
				}
				catch(System.Runtime.InteropServices.COMException ex)
				{
					// Throw a managed version of the encapsulated COM Exception
					throw new DBLinkException(ex);
				}
				catch (Exception e)
				{
					System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

					if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
					{
						System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
					}

					myLog.Source = "RALTAZA";
					myLog.WriteEntry("DbLink Exception");
					myLog.WriteEntry("(DBLink) DatabaseSeries");
					myLog.WriteEntry(e.Message);
					myLog.WriteEntry(e.Source);
					myLog.WriteEntry(e.StackTrace);

					// re-throw exception, to be handled further up the chain
					throw e;
				}
			}
		}

		public bool FscIsFiscalApp(string PgmID, string PgmVer)
		{
			bool IsFscApp;

			try
			{
				IsFscApp = this._comDBLink.FscIsFiscalApp(PgmID, PgmVer);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscIsFiscalApp");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return IsFscApp;
		}

		/// <summary>
		/// A null or empty COM array yields a null pInfo, never a zero-length array. Callers must
		/// check for null as well as the returned HasRecord flag.
		/// </summary>
		public bool FscGetPeriodInfo(string PgmID, string Year, short Period, out byte[] pInfo)
		{
			bool HasRecord;

			try
			{
				byte[] fieldArr;

				HasRecord = this._comDBLink.FscGetPeriodInfo(PgmID, Year, Period, out fieldArr);
				if (fieldArr != null && fieldArr.Length > 0)
				{
					// Copying into a newly allocated array means the caller never holds the array
					// that came back from the COM call.
					pInfo = new byte[fieldArr.Length];
					//This does the same thing as a memcpy here we're just
					//left with a  byte[] instead of an object.
					fieldArr.CopyTo(pInfo, 0);
				}
				else
				{
					pInfo = null;
				}
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetPeriodInfo");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return HasRecord;
		}

		/// <summary>
		/// Same null-for-empty rule and copy as in FscGetPeriodInfo, but the period is located by
		/// date.
		/// </summary>
		public bool FscGetPeriodFromDate(string PgmID, DateTime Date, out byte[] pInfo)
		{
			bool HasRecord;

			try
			{
				byte[] fieldArr;

				HasRecord = this._comDBLink.FscGetPeriodFromDate(PgmID, Date, out fieldArr);
				if (fieldArr != null && fieldArr.Length > 0)
				{
					pInfo = new byte[fieldArr.Length];
					//This does the same thing as a memcpy here we're just
					//left with a  byte[] instead of an object.
					fieldArr.CopyTo(pInfo, 0);
				}
				else
				{
					pInfo = null;
				}
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetPeriodFromDate");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return HasRecord;
		}

		/// <summary>
		/// Same null-for-empty rule and copy for the whole year's periods.
		/// </summary>
		public bool FscGetAllPeriods(string PgmID, string Year, out byte[] pInfo)
		{
			bool HasRecord;

			try
			{
				byte[] fieldArr;

				HasRecord = this._comDBLink.FscGetAllPeriods(PgmID, Year, out fieldArr);

				// We have to convert the variant embedded SAFEARRAY
				// into something else, because .NET doesn't handle
				// SAFEARRAY's that are embedded in variants.  Specifically,
				// if one marshals a variant containing an array, 
				// Object.GetType().FullName gives the wrong answer, and 
				// the returned object is useless.  If you pass in a SAFEARRAY
				// alone with the RETVAL semantics, then everything
				// is just fine and the array shows as System.Byte[].

				if (fieldArr != null && fieldArr.Length > 0)
				{
					pInfo = new byte[fieldArr.Length];
					//This does the same thing as a memcpy here we're just
					//left with a  byte[] instead of an object.
					fieldArr.CopyTo(pInfo, 0);
				}
				else
				{
					pInfo = null;
				}
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				myLog.Source = "RALTAZA";
				myLog.WriteEntry("DbLink Exception");
				myLog.WriteEntry("FscGetAllPeriods");
				myLog.WriteEntry(e.Message);
				myLog.WriteEntry(e.Source);
				myLog.WriteEntry(e.StackTrace);

				// re-throw exception, to be handled further up the chain
				throw e;
			}
			return HasRecord;
		}

		/// <summary>
		/// Only COMException is caught here. Other exceptions propagate unchanged and are not
		/// written to the event log, which also applies to the remaining members below.
		/// </summary>
		public void UsrPutProp(string PropID, string PropVal)
		{
			try
			{
				this._comDBLink.UsrPropPut(PropID, PropVal);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
		}

		public bool UsrGetProp(string PropID, out string PropVal)
		{
			// Initialised to false, but the COM call either assigns it or throws, so the initial
			// value is never returned.
			bool propFound = false;

			try
			{
				propFound = this._comDBLink.UsrPropGet(PropID, out PropVal);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			return propFound;
		}

		public void ScreenCustomizationPut(string ProfileID, string ScreenKey, string CustomizationDefinition)
		{
			try
			{
				this._comDBLink.ScreenCustomizationPut(ProfileID, ScreenKey, CustomizationDefinition);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
		}

		/// <summary>
		/// The result reports whether a customization exists. The out definition is whatever COM
		/// returned.
		/// </summary>
		public bool ScreenCustomizationGet(string ProfileID, string ScreenKey, out string CustomizationDefinition)
		{
			bool customizationFound = false;

			try
			{
				customizationFound = this._comDBLink.ScreenCustomizationGet(ProfileID, ScreenKey, out CustomizationDefinition);
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
			return customizationFound;
		}

		/// <summary>
		/// Each lock call should be paired with UnlockCompanyAndApplication, because this wrapper
		/// keeps no record of the lock state.
		/// </summary>
		public void LockCompanyAndApplication()
		{
			try
			{
				this._comDBLink.LockCompanyAndApplication();
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
		}

		public void UnlockCompanyAndApplication()
		{
			try
			{
				this._comDBLink.UnlockCompanyAndApplication();
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				// Throw a managed version of the encapsulated COM Exception
				throw new DBLinkException(ex);
			}
		}
	}
}
