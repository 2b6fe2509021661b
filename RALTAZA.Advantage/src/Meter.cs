using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Exposes methods and properties for an object to provide progress information.
	/// </summary>
	/// <remarks>
	/// This class is used by objects which support a progress info. Currently, only <see cref="Report"/>
	/// objects can provide progress information.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("94CD80F5-0254-4145-A1A2-BEE00E4F9123")]
	public class Meter : IMeterComInterop, IMeter
	{
		#region Constructors
		
		/// <summary>
		/// The parent session is stored together with the server meter. Every status value is read
		/// live from the server meter on each access.
		/// </summary>
		internal Meter(Session parent, RALTAZA.Advantage.Server.Meter svrMeter)
		{
			_parentSession = parent;
			_svrMeter = svrMeter;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Returns whether the object this progress object is tracking is still running
		/// </summary>
		public bool IsRunning									
		{
			// Each property makes a separate server call, so reading several of them in turn may
			// show values from different moments.
			get{ return _svrMeter.IsRunning;}
		}

		/// <summary>
		/// Returns the current status label. Read-only.
		/// </summary>
		public string Label									
		{
			get{ return _svrMeter.Label;}
		}

		/// <summary>
		/// Returns the percent complete. Read-only.
		/// </summary>
		public int Percent									
		{
			get{ return _svrMeter.Percent;}
		}

		/// <summary>
		/// Returns the progress dialog window title. Read-only.
		/// </summary>
		public string Caption								
		{
			get{ return _svrMeter.Caption;}
		}

		/// <summary>
		/// Returns whether the progress dialog window should include a gauge. Read-only.
		/// </summary>
		public bool ShowGauge									
		{
			get{ return _svrMeter.ShowGauge;}
		}

		/// <summary>
		/// Returns whether the progress dialog window should include a cancel button. Read-only.
		/// </summary>
		public bool ShowCancel									
		{
			get{ return _svrMeter.ShowCancel;}
		}

		/// <summary>
		/// Cancels the operation being tracked by this progress object if it is cancellable.
		/// </summary>
		public void Cancel()							
		{
			// The operation stops only if it can be cancelled. For an operation that cannot be
			// cancelled, nothing in this wrapper reports that the call had no effect.
			_svrMeter.Cancel();
		}

		/// <summary>
		/// Returns whether the object this progress object is tracking is still running
		/// </summary>
		/// <param name="isRunning">Whether the object being monitored is running.</param>
		/// <param name="label">A string containing information about the current progress.</param>
		/// <param name="percent">The percentage progress complete.</param>
		public void GetCurrentStatus(out bool isRunning, out string label, out int percent)
		{
			// This reads all three values in one server call, so they stay consistent with each
			// other, unlike reading the properties one by one.
			_svrMeter.GetCurrentStatus(out isRunning, out label, out percent);
		}
		#endregion

		#region Private members
		private Session _parentSession;
		private RALTAZA.Advantage.Server.Meter _svrMeter;
		#endregion

	}
}
