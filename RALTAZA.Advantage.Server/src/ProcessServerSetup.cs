/*
 * Wraps a COM process-server setup object for remote clients, exposing its scheduling options,
 * host details and job comment as pass-through properties. Report.GetProcessServerSetup creates
 * each instance from the COM report. Because its lifetime lease never expires, an instance stays
 * reachable across remoting calls until the client disconnects.
 */
using System;
using System.Linq;
using RaltazaCOMSVR;
using RALTAZA.Advantage;

namespace RALTAZA.Advantage.Server
{
	public class ProcessServerSetup : MarshalByRefObject
	{
		RaltazaSvrProcessServerSetup _comps;
		internal ProcessServerSetup(RaltazaSvrProcessServerSetup comps)
		{
			_comps = comps;
		}

		/// <summary>
		/// Gives code in this assembly the wrapped COM object; nothing in this class reads it.
		/// </summary>
		internal RaltazaSvrProcessServerSetup ComProcessServerSetup
		{
			get { return _comps; }
		}

		/// <summary>
		/// Overridden to keep this object alive during remote access from
		/// a Client.
		/// </summary>
		/// <returns>Null to force the object lifetime to not expire.</returns>
		public override object InitializeLifetimeService()
		{
			// Return null to give this object a lifetime that will hold until
			// the Client disconnects
			return null;
		}

		public Boolean UseProcessServer
		{
			get { return _comps.UseProcessServer; }
			set { _comps.UseProcessServer = value; }
		}
		public Boolean RunImmediately
		{
			get { return _comps.RunImmediately; }
			set { _comps.RunImmediately = value; }
		}
		public Boolean IsScheduledOnce
		{
			get { return _comps.IsScheduledOnce; }
			set { _comps.IsScheduledOnce = value; }
		}
		public Boolean IsScheduledDaily
		{
			get { return _comps.IsScheduledDaily; }
			set { _comps.IsScheduledDaily = value; }
		}
		public String SelectedHostName
		{
			get { return _comps.SelectedHostName; }
			set { _comps.SelectedHostName = value; }
		}
		public System.DateTime ScheduleDate
		{
			get { return _comps.ScheduleDate; }
			set { _comps.ScheduleDate = value; }
		}
		/// <summary>
		/// These members have getters only, so they report what the COM object allows and cannot be
		/// changed through this wrapper.
		/// </summary>
		public Boolean IsProcessServerOptional { get { return _comps.IsProcessServerOptional; } }
		public Boolean IsViewImmediatelyOnly { get { return _comps.IsViewImmediatelyOnly; } }
		public Boolean IsViewScheduleOnly { get { return _comps.IsViewScheduleOnly; } }
		public Int32 HostCount { get { return _comps.HostCount; } }
		public Boolean HostMaySchedule { get { return _comps.HostMaySchedule; } }
		public Boolean HostMayDoImmediately { get { return _comps.HostMayDoImmediately; } }
		public String JobComment
		{
			get { return _comps.JobComment; }
			set { _comps.JobComment = value; }
		}
		public String ClientComputerName { get { return _comps.ClientComputerName; } }
		public Boolean IsReportType { get { return _comps.IsReportType; } }
		public Boolean IsViewType { get { return _comps.IsViewType; } }
		public Boolean IsRemoteSession { get { return _comps.IsRemoteSession; } }

		/// <summary>
		/// Fills the three arrays through the COM call's out parameters and passes them back
		/// unchanged.
		/// </summary>
		public void GetProcessServerHostList(out String[] hostNames, out String[] hostDescs, out Int32[] flags)
		{
			_comps.GetProcessServerHostList(out hostNames, out hostDescs, out flags);
		}
		/// <summary>
		/// The COM method returns the port number as its result and the description and address
		/// through out parameters; this wrapper returns all three as out parameters.
		/// </summary>
		public void GetHostDetail(out String hostDesc, out String hostAddress, out Int32 portNumber)
		{
			portNumber = _comps.GetHostDetail(out hostDesc, out hostAddress);
		}
		/// <summary>
		/// BeginCall and EndCall each forward the view call string to the COM object and return the
		/// DateTime it reports; EndCall also passes back the string data that the COM call
		/// produces.
		/// </summary>
		public DateTime BeginCall(String viewCall)
		{
			return _comps.BeginCall(viewCall);
		}
		public DateTime EndCall(String viewCall, out String data)
		{
			return _comps.EndCall(viewCall, out data);
		}
	}
}
