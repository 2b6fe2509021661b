using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Provides access to a report's process server settings. Do not use this object if you are using
	/// .NET framework 1.1 and Visual Studio .NET 2003.
	/// </summary>
	/// <remarks>Obtain a ProcessServerSetup object from the <see cref="Report.GetProcessServerSetup"/>
	/// method of an Advantage <see cref="Report"/> object.</remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("163A7372-53CE-431e-B3B7-877C9E535B0C")]
	public class ProcessServerSetup : IProcessServerSetupComInterop, IProcessServerSetup
	{
		#region Constructors
		
		/// <summary>
		/// The wrapper holds the server settings object and reads and writes every value straight
		/// through to it.
		/// </summary>
		internal ProcessServerSetup(RALTAZA.Advantage.Server.ProcessServerSetup svrps)
		{
			_svrps = svrps; 
		}
		#endregion

		#region Internal properties
		internal RALTAZA.Advantage.Server.ProcessServerSetup SvrProcessServerSetup
		{
			get{ return _svrps;}
		}
		#endregion

		#region Public properties

		/// <summary>
		/// To set or get whether to submit this job to the process server. Use this property to override
		/// default settings for an organization.
		/// </summary>
		public bool UseProcessServer								
		{
			get{ return _svrps.UseProcessServer;}
			// This overrides the organization's default choice of whether to use a process server.
			set{ _svrps.UseProcessServer = value;}
		}

		/// <summary>
		/// To set or get whether the job should be processed immediately.
		/// </summary>
		public bool RunImmediately									
		{
			get{ return _svrps.RunImmediately;}
			set{ _svrps.RunImmediately = value;}
		}

		/// <summary>
		/// To set or get whether this job should be processed once, at a specified time.
		/// </summary>
		public bool IsScheduledOnce{									
			get{ return _svrps.IsScheduledOnce;}
			// Running once and running daily are set as separate flags. This wrapper does not keep
			// them from being set at the same time.
			set{ _svrps.IsScheduledOnce = value;}
		}

		/// <summary>
		/// To set or get whether this job should be scheduled on a daily basis at a given time.
		/// </summary>
		public bool IsScheduledDaily{									
			get{ return _svrps.IsScheduledDaily;}
			set{ _svrps.IsScheduledDaily = value;}
		}

		/// <summary>
		/// To set or get a process server host name.
		/// </summary>
		public string SelectedHostName								
		{
			get{ return _svrps.SelectedHostName;}
			set{ _svrps.SelectedHostName = value;}
		}

		/// <summary>
		/// To set or get the date and time the process server should process the job.
		/// </summary>
		public System.DateTime ScheduleDate							
		{
			get{ return _svrps.ScheduleDate;}
			// This gives the date and time of the run when the job is scheduled.
			set{ _svrps.ScheduleDate = value;}
		}

		/// <summary>
		/// Returns whether the use of a process server is optional. If this value is false, the
		/// job must be submitted to a process server or cannot be run at all. Read-only.
		/// </summary>
		public bool IsProcessServerOptional						
		{
			// When this is false, the job must go to a process server or cannot run at all.
			get{ return _svrps.IsProcessServerOptional;}
		}

		/// <summary>
		/// Returns whether a program can only be viewed to the process server, not scheduled. Read-only.
		/// </summary>
		public bool IsViewImmediatelyOnly							
		{
			get{ return _svrps.IsViewImmediatelyOnly;}
		}

		/// <summary>
		/// Returns whether a program can only be scheduled to the process server, not viewed. 
		/// A print operation using this type of process server schedule is not valid. Read-only.
		/// </summary>
		public bool IsViewScheduleOnly								
		{
			get{ return _svrps.IsViewScheduleOnly;}
		}

		/// <summary>
		/// Returns the number of process server hosts. Read-only.
		/// </summary>
		public int HostCount									
		{
			get{ return _svrps.HostCount;}
		}

		/// <summary>
		/// Returns whether one or more process servers are available which may be scheduled, for
		/// this program and it's specified print destination. This value reflects the process server's
		/// current scheduling settings, which may change at run time. Read-only.
		/// </summary>
		public bool HostMaySchedule									
		{
			// This value reflects the live server settings, so it can change between calls.
			get{ return _svrps.HostMaySchedule;}
		}

		/// <summary>
		/// Returns whether one or more process servers are available which may process the job
		/// immediately. This type of process server must be for viewing, since print operations are
		/// not valid if they are processed immediately. This value reflects the process server's
		/// current scheduling settings, which may change at run time. Read-only.
		/// </summary>
		public bool HostMayDoImmediately							
		{
			// Immediate processing only suits viewing, because printing is not valid when
			// processed immediately.
			get{ return _svrps.HostMayDoImmediately;}
		}

		/// <summary>
		/// To set or get text comments for identifying the report in the process server queue.
		/// </summary>
		public string JobComment									
		{
			get{ return _svrps.JobComment;}
			set{ _svrps.JobComment = value;}
		}

		/// <summary>
		/// Returns the name of the client computer from which this job would be submitted. 
		/// Read-only.
		/// </summary>
		public string ClientComputerName							
		{
			get{ return _svrps.ClientComputerName;}
		}

		/// <summary>
		/// Returns whether the job requested is to print a report. Read-only.
		/// This library supports the RDOCMD object, but RDOCMD is not supported by this ProcessServerSetup.
		/// </summary>
		public bool IsReportType									
		{
			get{ return _svrps.IsReportType;}
		}

		/// <summary>
		/// Returns whether the job requested is to view a report. Read-only.
		/// </summary>
		public bool IsViewType										
		{
			get{ return _svrps.IsViewType;}
		}

		/// <summary>
		/// Returns whether the current session to the database is a remote session. Read-only.
		/// </summary>
		public bool IsRemoteSession{									
			get{ return _svrps.IsRemoteSession;}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Gets the name, description, and flags of each process server that is available for 
		/// scheduling or viewing, for this program and specified print destination. Use the 
		/// SelectedHostName property to get or set the process server.
		/// </summary>
		/// <param name="hostNames">An array of strings, each to contain the name of a process server.</param>
		/// <param name="hostDescs">An array of strings, each containing a description of the host process server.</param>
		/// <param name="flags">An array of integers identifying the scheduling capabilities of the process server.
		/// See DLL doc for definitions.</param>
		public void GetProcessServerHostList(out string[] hostNames, out string[] hostDescs, out int[] flags)								
		{
			// The three arrays come back in parallel, with entry i describing the same host in
			// each.
			_svrps.GetProcessServerHostList(out hostNames, out hostDescs, out flags);
		}

		/// <summary>
		/// Gets information about the selected process server.
		/// </summary>
		/// <param name="hostDesc">The description of the host process server. Pass this to the 
		/// PSDisplay function call.</param>
		/// <param name="hostAddress">The address of the host process server. Pass this to the 
		/// PSDisplay function call.</param>
		/// <param name="portNumber">The port for the running process server. Pass this to the 
		/// PSDisplay function call.</param>
		public void GetHostDetail(out string hostDesc, out string hostAddress, out int portNumber)							
		{
			// This describes the host chosen through SelectedHostName.
			_svrps.GetHostDetail(out hostDesc, out hostAddress, out portNumber);
		}

		/// <summary>
		/// Starts an extended view call, which can be used for generating a report on a process server.
		/// </summary>
		/// <param name="viewCall">A properly formatted extended view call to be sent to the process server.
		/// Passing a command to print a report will not succeed using this method.</param>
		/// <returns>The date and time that the job was scheduled.</returns>
		public System.DateTime BeginCall(string viewCall)							
		{
			// This is for view calls only, because a print command does not succeed here.
			return _svrps.BeginCall(viewCall);
		}

		/// <summary>
		/// Ends an extended view call, which can be used for generating a report on a process server.
		/// </summary>
		/// <param name="viewCall">A properly formatted extended view call to be sent to the process server.
		/// Passing a command to print a report will not succeed using this method.</param>
		/// <param name="data">A string returned from the process server export.
		/// This data can then be imported into an instance of <see cref="Report"/>.</param>
		/// <returns>The date and time the job was started, if the job has begun processing, or
		/// zero if the job has not started yet.</returns>
		public System.DateTime EndCall(string viewCall, out string data)	
		{
			// The returned time is zero if the job has not started yet. data can then be imported
			// into a Report.
			return _svrps.EndCall(viewCall, out data);
		}
		#endregion

		#region Private members
		private RALTAZA.Advantage.Server.ProcessServerSetup _svrps;
		#endregion
	}
}
