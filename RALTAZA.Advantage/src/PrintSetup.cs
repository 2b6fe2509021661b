#region Using...

using System;
using System.Resources;
using System.Runtime.InteropServices;
using RALTAZA.Advantage;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// The ***ND OBJECT interface is used for manipulating "non-document" output of Advantage programs. This
	/// object is not programmable using .NET programming languages.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("18EA39B0-38FB-423d-9631-93337AD9A9C5")]
	public class PrintSetup : IPrintSetupComInterop, IPrintSetup
	{
		#region Constructors
		/// <summary>
		/// Every property reads or writes straight through to the server setup object. Nothing is
		/// kept in this wrapper.
		/// </summary>
		internal PrintSetup(Session parent, RALTAZA.Advantage.Server.PrintSetup svrSetup)
		{
			_parentSession = parent;
			_svrSetup = svrSetup;
		}
		#endregion

		#region Internal properties
		internal RALTAZA.Advantage.Server.PrintSetup SvrPrintSetup
		{
			// Report.PrinterSetup uses this to pass the server object on, so it must stay the same
			// object the properties change.
			get{ return _svrSetup;}
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Returns the session containing the ***ND object. Read-only.
		/// </summary>
		public Session Parent
		{
			get{return _parentSession;}
		}

		/// <summary>
		/// Returns the session containing the ***ND object as a Session interface. Read-only.
		/// </summary>
		public ISession IParent
		{
			get{return _parentSession;}
		}

		/// <summary>
		/// Returns or sets the device name in the ***ND object.
		/// </summary>
		public string DeviceName
		{
			get{ return _svrSetup.DeviceName;}
			// Property changes are held by the server object and are written to disk only when
			// Save is called.
			set{ _svrSetup.DeviceName = value;}
		}

		/// <summary>
		/// Returns or sets the driver name in the ***ND object.
		/// </summary>
		public string DriverName
		{
			get{ return _svrSetup.DriverName;}
			set{ _svrSetup.DriverName = value;}
		}

		/// <summary>
		/// Returns or sets the output name in the ***ND object.
		/// </summary>
		public string OutputName
		{
			get{ return _svrSetup.OutputName;}
			set{ _svrSetup.OutputName = value;}
		}

		/// <summary>
		/// Returns or sets the paper size in the ***ND object.
		/// </summary>
		public int PaperSize
		{
			get{ return _svrSetup.PaperSize;}
			set{ _svrSetup.PaperSize = value;}
		}

		/// <summary>
		/// Returns or sets the orientation in the ***ND object.
		/// </summary>
		public int Orientation
		{
			get{ return _svrSetup.Orientation;}
			set{ _svrSetup.Orientation = value;}
		}

		/// <summary>
		/// Returns or sets the default paper source in the ***ND object.
		/// </summary>
		public int PaperSource
		{
			get{ return _svrSetup.PaperSource;}
			set{ _svrSetup.PaperSource = value;}
		}

		/// <summary>
		/// Returns or sets the destination of the ***ND object.
		/// </summary>
		public PrintDestination Destination
		{
			get{ return _svrSetup.Destination;}
			set{ _svrSetup.Destination = value;}
		}

		/// <summary>
		/// Returns or sets the print directory of the ***ND object if print to file.
		/// </summary>
		public string PrintDirectory
		{
			get{ return _svrSetup.PrintDirectory;}
			set{ _svrSetup.PrintDirectory = value;}
		}

		/// <summary>
		/// Returns whether or sets the page duplex of the ***ND object.
		/// </summary>
		public bool Duplex
		{
			get{ return _svrSetup.Duplex;}
			set{ _svrSetup.Duplex = value;}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Displays a dialog to get printer properties for the ***ND object.
		/// </summary>
		/// <param name="hwnd">The window handle to serve as the parent window on which to
		/// display the dialog.</param>
		/// <returns>True if printer properties were successfully retrieved, otherwise false.</returns>
		public bool Query(int hwnd)
		{
			// hwnd is the parent window handle for the printer properties dialog.
			return _svrSetup.Query(hwnd);
		}

		/// <summary>
		/// Saves changes made in the ***ND object to disk.
		/// </summary>
		public void Save()
		{
			// This writes all changes made through the properties above.
			_svrSetup.Save();
		}
		#endregion

		#region Private members
		private Session _parentSession;
		private RALTAZA.Advantage.Server.PrintSetup _svrSetup;

		#endregion

	}
}
