using System;
using RALTAZA.Advantage;
using RaltazaCOMSVR;
using System.Runtime.InteropServices;
using CrystalDecisions.CrystalReports.Engine;
using a4wcrInterop;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// A Report object represents printable output, such as the printed register
	/// or transaction journal produced by transaction posting.
	/// </summary>
	/// <remarks>
	/// <para>
	/// As a consumer of the Advantage Accounting SDK, you may not have occasion to
	/// create instances of this class.  This type is returned from methods in other
	/// types, such as <see cref="Ap.Ap020"/>.  By calling methods such as
	/// <see cref="GetReportInfo"/>, <see cref="Print"/> and <see cref="Confirm"/>
	/// on this object, you can eventually write the report to the physical printer
	/// or view the report contents interactively.
	/// </para>
	/// <para>
	/// The caller can release the Server connection and free resources by
	/// calling the <see cref="Dispose"/> method.
	/// </para>
	/// </remarks>
	public class Report : MarshalByRefObject, IDisposable
	{
		[Serializable]
		public class ReportInfo
		{
			public String Name;
			public PrintDestination Destination;
			public Int32 NumberOfCopies;
			public String PrintDirectory;
			public Boolean Collate;
			public PrintFormat Format;
			public Boolean RequiresProcessServer;
		};

		private RaltazaSvrReport _comReport;
		private SpyLog _trace;

		internal Report(RaltazaSvrReport comReport)
		{
			_comReport = comReport;
			_trace = new SpyLog(this);		// ********** TRACE *************
			_trace.Write("Report created: {0}", _comReport.Name);
		}

		#region IDisposable Members

		/// <summary>
		/// Implements the IDisposable interface, freeing Server connection
		/// and all other resources.
		/// </summary>
		/// <remarks>
		/// This method provides the caller with the ability to immediately free
		/// the connection to the Server and close all resources including
		/// sort and report printing objects.
		/// </remarks>
		public void Dispose()
		{
			if (_comReport != null)
				if (System.Runtime.InteropServices.Marshal.IsComObject(_comReport)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_comReport);
			_comReport = null;
			_trace.Write("Disposed");		// ********** TRACE *************
		}

		#endregion

		/// <summary>
		/// Overridden to keep this object alive during remote access from
		/// a Client.
		/// </summary>
		/// <returns>Null to force the object lifetime to not expire.</returns>
		public override object InitializeLifetimeService()
		{
			// Return null to give this object a lifetime that will hold until
			// the Client disconnects, or calls Dispose()
			return null;
		}

		public Report.ReportInfo GetReportInfo()
		{
			Report.ReportInfo info = new Report.ReportInfo();
			info.Name = _comReport.Name;
			info.Destination = _comReport.Destination;
			info.NumberOfCopies = _comReport.NumOfCopies;
			info.PrintDirectory = _comReport.PrintDir;
			info.Collate = _comReport.Collate;
			info.Format = _comReport.Format;
			info.RequiresProcessServer = _comReport.RequiresProcessServerSettings;
			return info;
		}

		/// <summary>
		/// Reinitialize the in-memory view of the report, allowing the caller
		/// to avoid the overhead of regenerating the report when it has already
		/// been generated once.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method tells the report object to reinitialize the
		/// in-memory view of the report using the current properties of
		/// destination etc.
		/// </para>
		/// <para>
		/// After calling this method the caller can change properties
		/// (such as calling the <see cref="SetParam"/> method) and then call
		/// the object's <see cref="Confirm"/> method to display the new view
		/// on the Client screen.
		/// </para>
		/// </remarks>
		/// <seealso cref="Confirm"/>
		/// <seealso cref="SetParam"/>
		public void ReInit()
		{
			_comReport.ReInit();
		}
		/// <summary>
		/// Specifies a new value for a single parameter of the report object.
		/// </summary>
		/// <param name="paramName">The name of the parameter of interest.</param>
		/// <param name="paramValue">The replacement value for the parameter.</param>
		/// <returns>True if the parameter had the value changed.</returns>
		/// <remarks>
		/// This method provides the ability to specify new values for items such as
		/// text fonts that are displayed within the report object view.
		/// The report object informs the caller whether it recognizes the parameter
		/// name, returning a true if recognized.  The report object also fails to
		/// recognize the new value, if the value is not permitted by the
		/// report object.  Once new values have been specified for report object
		/// properties , the caller must call the <see cref="ReInit"/> method
		/// before calling <see cref="Confirm"/> to display the new view.
		/// </remarks>
		/// <seealso cref="ReInit"/>
		public Boolean SetParam(String paramName, String paramValue)
		{
			return _comReport.SetParam(paramName, paramValue);
		}

		public void Print(out Boolean webReportGenerated, out String webReportURL)
		{
			_comReport.PrintReport(out webReportGenerated, out webReportURL);
		}

		public ReportDocument GetReportDocument()
		{
			CrInterop crInterop = new CrInterop();
			// Get a pointer to the CrInterop class and then cast it to ICrInterop... then
			// pass the pointer to the actual CrInterop class that was instanciated here to the
			// Advantage Dll.
			System.IntPtr pUnknown = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(crInterop, typeof(ICrInterop));
			_comReport.InitializeReportDocumentObject(pUnknown.ToInt32());

			System.Runtime.InteropServices.Marshal.Release(pUnknown);
			return ((ICrInterop)crInterop).GetReportDocumentObject();
		}
		/// <summary>
		/// Displays the current view of the report on the Client machine.
		/// </summary>
		/// <param name="showDialog">
		/// Flag indicating whether to prompt with a confirmation dialog.
		/// </param>
		/// <param name="hwnd">
		/// A window handle used as the parent of the confirmation dialog.
		/// </param>
		/// <param name="info">A ReportInfo structure indicating the destination, etc.</param>
		/// <returns>
		/// True if the view was shown.
		/// </returns>
		public Boolean Confirm(Boolean showDialog, Int32 hwnd, out Report.ReportInfo info)
		{
			Boolean confirmed = _comReport.Confirm(showDialog, hwnd);
			if (confirmed)
			{
				info = GetReportInfo();
				return confirmed;
			}
			else
			{
				info = null;
				return confirmed;
			}
		}
		/// <summary>
		/// Gets an object that contains all the process server settings for
		/// a particular report.
		/// </summary>
		/// <returns>ProcessServerSetup object.</returns>
		public ProcessServerSetup GetProcessServerSetup()
		{
			return new ProcessServerSetup(_comReport.GetProcessServerSetup());
		}
		/// <summary>
		/// Submits or views the report synchronously (meaning the caller waits
		/// until the call completes) using the current process server settings.
		/// </summary>
		/// <returns>
		/// 0 if the call completed normally, else an application-defined error
		/// code.
		/// </returns>
		public Int32 CompleteProcessServerSettings()
		{
			return _comReport.CompleteProcessServerSettings();
		}
		/// <summary>
		/// Inquires as to what destination for report output is currently in effect for
		/// the instance of the given RaltazaSvrReport object.
		/// </summary>
		/// <remarks>
		/// The properties in this section represent the various attributes of report
		/// output (such as the destination and the number of copies required) that the
		/// user can modify via the print settings dialog box.  All changes made to property
		/// are reflected in the display of the dialog box.
		/// </remarks>
		public PrintDestination Destination
		{
			set { _comReport.Destination = value; }
			get { return _comReport.Destination; }
		}
		/// <summary>
		/// Indicates the number of copies of report output required.
		/// </summary>
		/// <remarks>
		/// The properties in this section represent the various attributes of report
		/// output (such as the destination and the number of copies required) that the
		/// user can modify via the print settings dialog box.  All changes made to property
		/// are reflected in the display of the dialog box.
		/// </remarks>
		public Int32 NumberOfCopies
		{
			set { _comReport.NumOfCopies = value; }
			get { return _comReport.NumOfCopies; }
		}
		/// <summary>
		/// Indicates the default directory for report output.
		/// </summary>
		/// <remarks>
		/// The print directory property is valid only if the destination property has the a value of PrintToDisk.
		/// Note that setting the print directory will automatically set the destination to PrintToDisk.
		/// The property is only used for the option that allows saving the report output to a file.
		/// </remarks>
		public String PrintDirectory
		{
			set { _comReport.PrintDir = value; }
			get { return _comReport.PrintDir; }
		}
		/// <summary>
		/// Which file format the report will be printed to on disk.
		/// </summary>
		/// <remarks>
		/// The file format of the report. These formats are only relevant if you're saving to disk.
		/// </remarks>
		public PrintFormat Format
		{
			set { _comReport.Format = value; }
			get { return _comReport.Format; }
		}
		/// <summary>
		/// In multiple copy report file format, whether or not to sort output with report
		/// copies arranged in sequence.
		/// </summary>
		/// <remarks>
		/// Before looping through execution of portion of code that call the Print method for this
		/// object, collate should be set to false.
		/// Then, after the loop is finished, collate should be set to true and reprint to file one more time.
		/// Setting reports format to TXT ensures that the CPB file will be sorted but report copies will
		/// not be in sequence.  Reprinting the report output from CPB file with Collate property set to true
		/// will ensure that the report copies are correctly sorted.
		/// </remarks>
		public Boolean Collate
		{
			set { _comReport.Collate = value; }
			get { return _comReport.Collate; }
		}

		/// <summary>
		/// Uses a PrintSetup object to set printer properties of an instance
		/// of a given report.
		/// </summary>
		/// <param name="setup">PrintSetup object returned by RaltazaApp.
		/// PrintGetPrinterCollection.</param>
		/// <remarks>
		/// The PrinterSetup method allows you to specify values for a number of
		/// different printer related properties for an instance of a given report
		/// object.  The PrintSetup object is normally obtained by calling the
		/// PrinterGetPrinterCollection method for this report or another report.
		/// The PrintSetup object persists in Advantage data, based on the report ID.
		/// </remarks>
		public void PrinterSetup(PrintSetup setup)
		{
			if (setup != null)
			{
				RaltazaSvrPrintSetup comSetup = setup.ComPrintSetup;
				_comReport.PrinterSetup(comSetup);
			}
			else
			{
				throw(new ArgumentNullException());
			}
		}

	}
}
