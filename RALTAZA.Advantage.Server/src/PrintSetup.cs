/*
 * Wraps a COM print-setup object so managed code can read and change its printer settings. Every
 * property reads or writes straight through to the wrapped object, with no local copy, so a change
 * takes effect on it at once.
 */
using System;
using RaltazaCOMSVR;
using RALTAZA.Advantage;

namespace RALTAZA.Advantage.Server
{
	public class PrintSetup
	{
		RaltazaSvrPrintSetup _comSetup;
		internal PrintSetup(RaltazaSvrPrintSetup comSetup)
		{
			_comSetup = comSetup;
		}

		/// <summary>
		/// Hands the wrapped COM object to code in this assembly; Report.PrinterSetup passes it to
		/// the COM report this way.
		/// </summary>
		internal RaltazaSvrPrintSetup ComPrintSetup
		{
			get { return _comSetup; }
		}

		public String DeviceName
		{
			get { return _comSetup.DeviceName; }
			set { _comSetup.DeviceName = value; }
		}
		public String DriverName
		{
			get { return _comSetup.DriverName; }
			set { _comSetup.DriverName = value; }
		}
		public String OutputName
		{
			get { return _comSetup.OutputName; }
			set { _comSetup.OutputName = value; }
		}
		public Int32 PaperSize
		{
			get { return _comSetup.PaperSize; }
			set { _comSetup.PaperSize = value; }
		}
		public Int32 Orientation
		{
			get { return _comSetup.Orientation; }
			set { _comSetup.Orientation = value; }
		}
		public Int32 PaperSource
		{
			get { return _comSetup.PaperSource; }
			set { _comSetup.PaperSource = value; }
		}
		public PrintDestination Destination
		{
			get { return _comSetup.Destination; }
			set { _comSetup.Destination = value; }
		}
		public String PrintDirectory
		{
			get { return _comSetup.PrintDir; }
			set { _comSetup.PrintDir = value; }
		}
		public Boolean Duplex
		{
			get { return _comSetup.Duplex; }
			set { _comSetup.Duplex = value; }
		}

		/// <summary>
		/// Passes the window handle to the COM object's Query and returns its result unchanged.
		/// </summary>
		public Boolean Query(Int32 hwnd)
		{
			return _comSetup.Query(hwnd);
		}

		/// <summary>
		/// Persists the current settings through the COM object; the property setters do not call
		/// this themselves.
		/// </summary>
		public void Save()
		{
			_comSetup.Save();
		}
	}
}
