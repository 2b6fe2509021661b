/*
 * Gives callers access to the session's error list: counting, reading, clearing, adding messages
 * and generating an error file. Each operation is forwarded to the server session captured at
 * construction. Nothing is stored locally, so every Count or indexer read asks the server again.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("BB737B4C-E6C8-4527-934E-7DB4FAF044FD") ***
	[Guid("BB737B4C-E6C8-4527-934E-7DB4FAF044FD"), 
		ClassInterface(ClassInterfaceType.None)]
	public class Errors : RALTAZA.Advantage.IErrorsComInterop, IDisposable, RALTAZA.Advantage.IErrors
	{
		private Session _parentSession;
		private Server.Session _svrSession;

		internal Errors(Session parent)
		{
			_parentSession = parent;
			// The server session is captured once, so a later change to the parent's SvrSession is
			// not followed.
			_svrSession = parent.SvrSession;
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Both references are dropped here.
			_parentSession = null;
			_svrSession = null;
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IErrors Members

		public int Count { get { return _svrSession.ErrGetCount(); } }
		/// <summary>
		/// Each read wraps a fresh Error, and no range check is made here; index handling is left
		/// to the server's ErrGet.
		/// </summary>
		public Error this[int i] { get { return new RALTAZA.Advantage.Error(_svrSession.ErrGet(i)); } }

		public void Clear()
		{
			try
			{
				_svrSession.ErrClear();
			}
			catch (Exception)
			{
				// This can happen because in a Windows Service, the session object
				//  might not be valid after the call returns, as the instance is only
				//  valid for the remoting call
			}
		}

		/// <summary>
		/// Builds a server error record from the arguments and hands it, together with the
		/// parameters, to ErrPut.
		/// </summary>
		public void Put(string message, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID)
		{
			Server.Session.Error error = new RALTAZA.Advantage.Server.Session.Error();
			error.Message = message;
			error.Priority = priority;
			error.Source = source;
			error.Code = code;
			error.HelpFile = helpFile;
			error.HelpID = helpID;
			_svrSession.ErrPut(error, parameters);
		}

		/// <summary>
		/// Resource-based form. Message is left unset, and ErrPutRsc receives appID and rscID along
		/// with the other fields.
		/// </summary>
		public void Put(string appID, int rscID, ErrorPriority priority, object[] parameters, string source, string code, string helpFile, int helpID)
		{
			Server.Session.Error error = new RALTAZA.Advantage.Server.Session.Error();
			error.Priority = priority;
			error.Source = source;
			error.Code = code;
			error.HelpFile = helpFile;
			error.HelpID = helpID;
			_svrSession.ErrPutRsc(error, appID, rscID, parameters);
		}

		/// <summary>
		/// Returns whatever string the server's ErrGenerateFile produces.
		/// </summary>
		public string GenerateErrorFile()
		{
			return _svrSession.ErrGenerateFile();
		}

		public IError IErrorByIndex(int index)
		{
			return this[index];
		}

		#endregion
	}
}
