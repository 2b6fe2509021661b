/*
 * Wraps one server application record for callers. Every property reads straight through to the
 * record passed to the internal constructor, and nothing is computed or cached here.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("CE6C07A7-F802-4bf5-A573-0F55735575EB") ***
	[Guid("CE6C07A7-F802-4bf5-A573-0F55735575EB"), 
		ClassInterface(ClassInterfaceType.None)]
	public class ActiveApplication : RALTAZA.Advantage.IActiveApplicationComInterop, RALTAZA.Advantage.IActiveApplication
	{
		/// <summary>
		/// Set once by the constructor. Every getter dereferences it, so a null record makes each
		/// property throw.
		/// </summary>
		Server.DBLink.AppInfo _svrApp;

		internal ActiveApplication(Server.DBLink.AppInfo svrApp)
		{
			_svrApp = svrApp;
		}

		public string Selector { get { return _svrApp.Selector; } }
		public string Sequence { get { return _svrApp.Sequence; } }
		public string AppID { get { return _svrApp.AppID; } }
		public string AppVersion { get { return _svrApp.AppVersion; } }
		public int DataLevel { get { return _svrApp.DataLevel; } }
		public bool IsInstalled { get { return _svrApp.IsInstalled; } }
	}
}
