#region Using...

using System;
using System.Resources;
using System.Runtime.InteropServices;

using RALTAZA.Advantage ;
using RALTAZA.Advantage.Server ;
using CrystalDecisions.CrystalReports.Engine;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Manages print operations for Advantage and user reports, according to the Advantage standard
	/// print features.
	/// </summary>
	/// <remarks>
	/// Prior to instantiating a report, a program should call the appropriate print function (i.e.
	/// PRSETUP) to determine the program's print capabilities and options. There are limits
	/// to the types of programs that may use print operations with this object.
	/// For example, only those programs that can run on a process server may be programmed to use this
	/// object.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8BE2CE84-39DC-4d8e-ACDD-BF509EA6EFCB")]
	public class Report : IReportComInterop, IDisposable, IReport
	{
		#region Constructors
		
		/// <summary>
		/// reportInfo is a local copy of the print options. The getters read from this copy, so
		/// every setter must update both it and the server report.
		/// </summary>
		internal Report(Session parent, RALTAZA.Advantage.Server.Report svrReport, RALTAZA.Advantage.Server.Report.ReportInfo reportInfo)
		{
			_parentSession = parent;
			_svrReport = svrReport;
			_reportInfo = reportInfo;
		}

		#endregion

		#region Dispose
		public void Dispose()
		{
			// The null check lets Dispose be called more than once without disposing the server
			// report twice.
			if(_svrReport != null)
			{
				_svrReport.Dispose();
				_svrReport = null;
			}

			_parentSession = null;
		}

		#endregion

		#region Public properties
		/// <summary>
		/// Returns a report name. Read-only.
		/// </summary>
		public string Name								
		{
			get{return _reportInfo.Name;}
		}

		/// <summary>
		/// Returns or sets the report destination variable.
		/// </summary>
		public PrintDestination Destination						
		{
			get{ return _reportInfo.Destination;}
			set
			{
				// The server is updated first and the local copy second, so if the server call
				// throws, the getter still shows the old value.
				_svrReport.Destination = value;
				_reportInfo.Destination = value;
			}
		}

		/// <summary>
		/// Returns or sets the number of report copies variable.
		/// </summary>
		public int NumberOfCopies						
		{
			get{ return _reportInfo.NumberOfCopies;}
			set
			{
				_svrReport.NumberOfCopies = value;
				_reportInfo.NumberOfCopies = value;
			}
		}

		/// <summary>
		/// Returns or sets the report print directory variable value.
		/// </summary>
		public string PrintDirectory						
		{
			get{ return _reportInfo.PrintDirectory;}
			set
			{
				_svrReport.PrintDirectory = value;
				_reportInfo.PrintDirectory = value;
			}
		}

		/// <summary>
		/// Returns or sets the report collate variable.
		/// </summary>
		public bool Collate						
		{
			get{ return _reportInfo.Collate;}
			set
			{
				_svrReport.Collate = value;
				_reportInfo.Collate = value;
			}
		}

		/// <summary>
		/// Returns or sets the report print format.
		/// </summary>
		public PrintFormat Format						
		{
			get{ return _reportInfo.Format;}
			set
			{
				_svrReport.Format = value;
				_reportInfo.Format = value;
			}
		}

		/// <summary>
		/// Returns whether this report type requires a process server to be available when
		/// printed or viewed. Read-only.
		/// </summary>
		public bool RequiresProcessServer						
		{
			get{ return _reportInfo.RequiresProcessServer;}
		}

		/// <summary>
		/// Returns the the file URL of the report if the report is printed to Web Reports
		/// and the operation succeeded.
		/// </summary>
		public string WebReportURL						
		{
			get{ return _webReportURL;}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets one of the report parameters and passes a value for substitution when
		/// the report is printed or viewed.
		/// </summary>
		/// <param name="paramName">The name of the parameter to set (this must be an Advantage parameter).</param>
		/// <param name="paramValue">The value of the parameter.</param>
		/// <returns>True if the parameter was set successfully, otherwise false.</returns>
		public bool SetParam(string paramName, string paramValue)									
		{
			return _svrReport.SetParam(paramName, paramValue);
		}

		/// <summary>
		/// Confirms printing options, using a default user interface if requested, and returns
		/// the resulting print-option values.
		/// </summary>
		/// <param name="showDialog">Whether to display a dialog box for the user to confirm print options for the
		/// print operation.</param>
		/// <param name="hwnd">The window handle to be used when displaying a default print options user
		/// interface.</param>
		/// <returns>True iff the operation was confirmed and values were retrieved successfully.</returns>
		public bool Confirm(bool showDialog, int hwnd)								
		{
			Server.Report.ReportInfo reportInfo ;
			// The local copy is replaced only on success. A cancelled or failed confirm keeps the
			// earlier options.
			bool ret = _svrReport.Confirm(showDialog, hwnd, out reportInfo);
			if(ret)
				_reportInfo = reportInfo;
			return ret;
		}

		/// <summary>
		/// Sends the prepared report to the printer or screen, or creates a scheduled task for
		/// a process server to perform the operation, based on the operation options previously
		/// set or from Confirm.
		/// </summary>
		/// <returns>True iff the report printing operation succeeded.</returns>
		public bool Print()			
		{
			string webReportURL;
			bool success;
			// The URL is kept only when printing succeeds, so a failed print leaves the last good
			// URL in place.
			_svrReport.Print(out success, out webReportURL);
			if(success)
				_webReportURL = webReportURL;
			return success;
		}

		/// <summary>
		/// Returns the ReportDocument object of the requested report so users of runtime versions of
		/// Crystal Reports can call report functions for extended report features.
		/// </summary>
		/// <returns>Returns the Crystal Report ReportDocument used by Advantage to print or view a
		/// Crystal Report.</returns>
		public ReportDocument GetReportDocument()								
		{
			return _svrReport.GetReportDocument();
		}

		/// <summary>
		/// Reinitializes the report environment, for operations such as iterating through
		/// the same report multiple times, with the same output configuration.
		/// </summary>
		public void ReInit()								
		{
			_svrReport.ReInit();
		}

		/// <summary>
		/// Returns an object to manage process server settings (obsolete)
		/// </summary>
		/// <remarks>This method is implemented for backward compatibility reasons and is available
		/// only when a .NET class respects a COM interface that does not support .NET collections.
		/// .NET Programming languages should use <see cref="Report.GetIProcessServerSetup"/>.</remarks>
		/// <returns></returns>
		public ProcessServerSetup GetProcessServerSetup()
		{
			// Each call makes a new wrapper around the server settings object that the report
			// returns.
			return new ProcessServerSetup(_svrReport.GetProcessServerSetup());
		}

		/// <summary>
		/// Returns an interface to manage process server settings.
		/// </summary>
		/// <returns></returns>
		public IProcessServerSetup GetIProcessServerSetup()
		{                        
			return this.GetProcessServerSetup();
		}

		/// <summary>
		/// Resolves all process server parameters if the report is queued to a process server.
		/// Call this method only after you have set all other report parameters and printing options.
		/// </summary>
		/// <returns>If the report is not meant to be given to a process server, a zero is returned.
		/// A code of 1 is returned if all prerequisites have been met. A negative integer code is returned
		/// if the prerequisites for process server printing have not been met.</returns>
		public int CompleteProcessServerSettings()								
		{
			// The return value is 0 when no process server is involved, 1 when ready, and negative
			// when prerequisites are not met. Call this only after all other options are set.
			return _svrReport.CompleteProcessServerSettings();
		}
		
		/// <summary>
		/// Passes printer information, stored in a PrintSetup object, to a report so the report is generated
		/// in the format needed to print on that printer.
		/// </summary>
		/// <param name="setup">A printer setup object with the desired printer settings. This would usually be
		/// the result of modifying printer settings returned by a previous use of PRSETUP or PRSETUPVB.</param>
		/// <remarks>This method is provided for backward compatibility and is available only in backward
		/// compatible DLL versions, when a .NET platform does not support all COM data types.</remarks>
		public void PrinterSetup(PrintSetup setup)
		{
			if(setup != null)
			{
				// Only the concrete PrintSetup carries the server object, and that server object
				// is what gets passed to the report.
				Server.PrintSetup svrSetup = setup.SvrPrintSetup;
				_svrReport.PrinterSetup(svrSetup);
			}
			else 
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Passes printer information, stored in a PrintSetup object, to a report so the report is generated
		/// in the format needed to print on that printer.
		/// </summary>
		/// <param name="iSetup">A printer setup object with the desired printer settings. This would usually be
		/// the result of modifying printer settings returned by a previous use of PRSETUP or PRSETUPVB.</param>
		public void IPrinterSetup(IPrintSetup iSetup)
		{
			// An IPrintSetup that is not a PrintSetup becomes null here and so leads to an
			// ArgumentNullException.
			PrinterSetup(iSetup as PrintSetup);
		}

		/// <summary>
		/// This is not supported. It always returns false.
		/// </summary>
		/// <param name="bShowDialog"></param>
		/// <param name="pVal"></param>
		public void MsgrConnect(bool bShowDialog, out bool pVal)
		{
			pVal = false;
		}

		/// <summary>
		/// Not supported; does nothing.
		/// </summary>
		public void MsgrDisconnect()
		{
		}
		#endregion

		#region Private members
		private Session _parentSession;
		private RALTAZA.Advantage.Server.Report _svrReport;
		private RALTAZA.Advantage.Server.Report.ReportInfo _reportInfo;
		private string _webReportURL = null;
		#endregion
	}
}
