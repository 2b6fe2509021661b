#region Using...

using System;
using System.Resources;
using System.Runtime.InteropServices;
using RALTAZA.Advantage;

#endregion

namespace RALTAZA.Advantage
{
	/// <summary>
	/// Handles multiuser locks within Advantage.
	/// </summary>
	/// <remarks>
	/// Multiuser locks are used to prevent other users from locking out a common resource, such as a row of
	/// data in a table holding a common master record, a sort file containing temporary output, or the
	/// entire database. Though Advantage locks parts of a database in such a way as to prevent others from being able
	/// to write to resources, it does not check for locks placed by routines. This class allows for manual handling
	/// of locks, to secure resources.
	/// 
	/// Use <see cref="Session.MultiuserProcessing"/> to obtain a Multiuser object for the current user session.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C68EB542-A6F2-4a0d-A84C-A1781147BA08")]
	public class Multiuser : IMultiuserComInterop, IMultiuser
	{
		#region Constructors

		/// <summary>
		/// Lock calls go to the server session cached here. Locks are advisory: only code that asks
		/// for them is held back by them.
		/// </summary>
		internal Multiuser(Session parent)
		{
			_parentSession = parent ;
			_svrSession = parent.SvrSession ;
		}		
		#endregion

		#region Public methods
		/// <summary>
		/// Locks a resource for exclusive or shared access by a single user and single process on the
		/// computer.
		/// </summary>
		/// <param name="resource">A text string to identify the resource.</param>
		/// <param name="exclusive">Whether the lock is exclusive or shared.</param>
		/// <returns>Returns MU_SUCCESS if the lock was acquired, otherwise MU_CLASH.</returns>
		public MultiuserStatus LockRsc(string resource, bool exclusive)
		{
			// A clash is returned as MU_CLASH, not thrown. Only session failures come back as
			// exceptions.
			try
			{
				return _svrSession.MuLockRsc(resource, exclusive);
			}
			catch(SessionException e)
			{
				// Managed callers get the SessionException with its stack kept. COM callers get
				// the inner exception.
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Unlocks a resource.
		/// </summary>
		/// <param name="resource">A text string to identify the resource.</param>
		/// <returns>Returns MU_SUCCESS if the lock was released successfully, otherwise MU_CLASH.</returns>
		public MultiuserStatus UnlockRsc(string resource)
		{
			try
			{
				// Release results are reported through MultiuserStatus in the same way as acquire
				// results.
				return _svrSession.MuUnlockRsc(resource);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Locks an Advantage application within an organization for exclusive or shared access
		/// by a single user and single process on the computer.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <param name="appID">An application ID within the organization.</param>
		/// <param name="exclusive">Whether the lock is exclusive or shared.</param>
		/// <returns>Returns MU_SUCCESS if the lock was acquired, otherwise MU_CLASH.</returns>
		public MultiuserStatus LockApp(string orgID, string appID, bool exclusive)
		{
			try
			{
				// The lock is scoped to the pair of orgID and appID, so the same appID under
				// another organization is a separate lock.
				return _svrSession.MuLockApp(orgID, appID, exclusive);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Unlocks an Advantage application within an organization.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <param name="appID">An application ID within the organization.</param>
		/// <returns>Returns MU_SUCCESS if the lock was released successfully, otherwise MU_CLASH.</returns>
		public MultiuserStatus UnlockApp(string orgID, string appID)
		{
			try
			{
				// Unlocking needs the same orgID and appID pair that was used to lock.
				return _svrSession.MuUnlockApp(orgID, appID);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Locks an Advantage organization for exclusive or shared access by a single user and single process on the
		/// computer.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <param name="exclusive">Whether the lock is exclusive or shared.</param>
		/// <returns>Returns MU_SUCCESS if the lock was acquired, otherwise MU_CLASH.</returns>
		public MultiuserStatus LockOrg(string orgID, bool exclusive)
		{
			try
			{
				// This locks the organization as a whole, as opposed to a single application
				// inside it.
				return _svrSession.MuLockOrg(orgID, exclusive);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Unlocks an Advantage org within an organization.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <returns>Returns MU_SUCCESS if the lock was released successfully, otherwise MU_CLASH.</returns>
		public MultiuserStatus UnlockOrg(string orgID)
		{
			try
			{
				return _svrSession.MuUnlockOrg(orgID);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Changes lock type for a spcified Advantage application within an organization from exclusive
		/// to shared or vice versa.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <param name="appID">An application ID within the organization.</param>
		/// <param name="upgrade">Whether to upgrade or downgrade the lock. True to upgrade an exclusive lock to
		/// a shared lock.</param>
		/// <returns>Returns MU_SUCCESS if the lock was successfully upgraded or downgraded, otherwise MU_CLASH.</returns>
		public MultiuserStatus RegradeApp(string orgID, string appID, bool upgrade)
		{
			try
			{
				// Changing between exclusive and shared can fail with MU_CLASH if another holder
				// is in the way.
				return _svrSession.MuRegradeApp(orgID, appID, upgrade);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Changes lock type for a spcified Advantage org within an organization from exclusive
		/// to shared or vice versa.
		/// </summary>
		/// <param name="orgID">An organization ID from <see cref="Organizations"/>.</param>
		/// <param name="upgrade">Whether to upgrade or downgrade the lock. True to upgrade an exclusive lock to
		/// a shared lock.</param>
		/// <returns>Returns MU_SUCCESS if the lock was successfully upgraded or downgraded, otherwise MU_CLASH.</returns>
		public MultiuserStatus RegradeOrg(string orgID, bool upgrade)
		{
			try
			{
				return _svrSession.MuRegradeOrg(orgID, upgrade);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}

		/// <summary>
		/// Tests for the existance of a lock on a general resource.
		/// </summary>
		/// <param name="resource">A text string to identify the resource.</param>
		/// <param name="exclusive">Whether the lock is exclusive or shared.</param>
		/// <returns>Returns true if the object is locked.</returns>
		public bool Test(string resource, out bool exclusive)
		{
			try
			{
				// The return value says whether the resource is locked. The exclusive out value
				// reports the kind of lock held.
				return _svrSession.MuTest(resource, out exclusive);
			}
			catch(SessionException e)
			{
				if(_parentSession.ManagedClient)
					throw;
				else
					throw e.InnerException;
			}
		}
		#endregion

		#region Private members
		private RALTAZA.Advantage.Server.Session _svrSession ;
		private Session _parentSession;
		#endregion

	}
}
