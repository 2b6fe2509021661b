using System;
using System.Configuration;
using System.Runtime.Serialization;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// The remoting host's gatekeeper. A client asks it for access with its Windows credentials and
	/// is given the port on which the host serves the server Session.
	/// </summary>
	public class RemotingManager : MarshalByRefObject
	{
		/// <summary>
		/// The port of the session channel, the host's setting Port, on which it serves RemotingManager and the sessions.
		/// </summary>
		public static int SessionPort
		{
			get { return int.Parse(ConfigurationManager.AppSettings["Port"] ?? "0"); }
		}

		public int RequestAccess(string username, string domain, string password)
		{
			if (!SignOn.IsValid(username, domain, password))
			{
				throw new RemotingManagerException("Access denied for " + domain + "\\" + username + ".");
			}
			return SessionPort;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// Thrown by RequestAccess when the credentials are refused.
	/// </summary>
	[Serializable]
	public class RemotingManagerException : ApplicationException
	{
		public RemotingManagerException(string message) : base(message)
		{
		}

		protected RemotingManagerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
