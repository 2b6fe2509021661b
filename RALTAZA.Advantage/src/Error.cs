/*
 * Read-only view of one entry from the session's error list. Errors builds a new one each time an
 * entry is read by index, and every property reads the stored server error record.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("65B1FBCA-AD0F-4005-8AE1-138EB2B428EE") ***
	[Guid("65B1FBCA-AD0F-4005-8AE1-138EB2B428EE"), 
		ClassInterface(ClassInterfaceType.None)]
	public class Error : RALTAZA.Advantage.IErrorComInterop, RALTAZA.Advantage.IError
	{
		private Server.Session.Error _error;
		internal Error(Server.Session.Error error)
		{
			_error = error;
		}

		public string Message { get { return _error.Message; } }
		public ErrorPriority Priority { get { return _error.Priority; } }
		public string Source { get { return _error.Source; } }
		public string Code { get { return _error.Code; } }
		public string HelpFile { get { return _error.HelpFile; } }
		public int HelpID { get { return _error.HelpID; } }
	}
}
