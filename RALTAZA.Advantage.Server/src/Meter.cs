using System;
using System.Linq;
using RaltazaCOMSVR;
using RALTAZA.Advantage;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Provides information about the status of a periodic Advantage
	/// Server operation.
	/// </summary>
	/// <remarks>
	/// Instance properties are retrieved from public Meter properties balance
	/// forward calls such as <see cref="Jalrara.Gl.Gl100"/> or
	/// <see cref="Jalrara.Ar.Ar349"/> with the meter object.
	/// </remarks>
	public class Meter : MarshalByRefObject
	{
		private RaltazaSvrMeter _comMeter;

		internal Meter(RaltazaSvrMeter comMeter)
		{
			_comMeter = comMeter;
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
		/// <summary>
		/// Indicates whether this operation is still running.
		/// </summary>
		/// <remarks>
		/// This becomes true when the operation is started, and becomes
		/// false when the operation completes.
		/// </remarks>
		public Boolean IsRunning { get { return _comMeter.IsRunning; } }
		/// <summary>
		/// Provides a description of the operation.
		/// </summary>
		public String Label { get { return _comMeter.Label; } }
		/// <summary>
		/// Indicates how much of the operation is complete.
		/// </summary>
		/// <remarks>
		/// Percentage complete is a number from 0 to 100.
		/// </remarks>
		public Int32 Percent { get { return _comMeter.Percent; } }
		/// <summary>
		/// After the meter is opened, provides the caption that
		/// differentiates secondary meters from one another.
		/// </summary>
		public String Caption { get { return _comMeter.Caption; } }
		/// <summary>
		/// After the meter is opened, this flag indicates whether an
		/// external interface that displays the progress of the operation
		/// would like to show a progress bar.
		/// </summary>
		public Boolean ShowGauge { get { return _comMeter.ShowGauge; } }
		/// <summary>
		/// After the meter is opened, this flag indicates whether an
		/// external interface that displays the progress of the operation
		/// would like to show a cancel button that allows the operation
		/// to be aborted.
		/// </summary>
		public Boolean ShowCancel { get { return _comMeter.ShowCancel; } }

		/// <remarks>
		/// If the operation is still running, calling this method aborts
		/// the operation by setting the CancelFlag to
		/// true.  Once the operation does abort, the caller should expect
		/// that the balance forward call returned with
		/// <see cref="Cfg.Cancelled"/> false.
		/// </remarks>
		public void Cancel() { _comMeter.Cancel(); }
		/// <summary>
		/// Retrieves the running status, the description of the operations
		/// and the percent completion of the operation.
		/// </summary>
		/// <param name="isRunning">Flag indicating whether the operation is
		/// still running.</param>
		/// <param name="label">Operation description.</param>
		/// <param name="percent">Operation percent complete.</param>
		public void GetCurrentStatus(out Boolean isRunning, out String label, out Int32 percent)
		{
			_comMeter.GetCurrentStatus(out isRunning, out label, out percent);
		}
	}
}
