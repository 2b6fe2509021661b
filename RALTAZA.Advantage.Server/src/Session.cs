/*
 * Wraps one native COM session object so that in-process callers and .NET remoting clients can
 * sign on, query status and call the session's services. A constructor given the accepted key
 * creates the native object and raises a process-wide live-instance count. Dispose, the finalizer
 * or the lease-check timer later closes and releases the object. Open, OpenWin and OpenWithToken
 * pass the client ID that InitEx2 stored, and that ID is null if InitEx2 has not run. Each open,
 * create or clone path stores a SessionInfo snapshot, and CheckSessionOpened tests that snapshot
 * before the guarded calls. Most other methods forward one native call, turn a COMException into a
 * SessionException, and write any other exception to the Windows event log before rethrowing it.
 */
using System;
using System.Data;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;

using RALTAZA.Advantage;

namespace RALTAZA.Advantage.Server
{
	/// <summary>
	/// Because the class derives from MarshalByRefObject, a remote client holds only a proxy and
	/// every member runs here on the server against the one native session. IDisposable lets a
	/// caller end that session and its count entry without waiting for garbage collection.
	/// </summary>
	public class Session : MarshalByRefObject, IDisposable
	{

		/// <summary>
		/// Both the delay and the period of the lease-check timer use this value, in milliseconds.
		/// </summary>
		const int CLEANUP_TIMEOUT = 5000;  // 5 seconds

		/// <summary>
		/// These are native HRESULT values. Each is compared with a COMException.ErrorCode cast to
		/// uint, in TranslateCOMExceptionError and again in the catch blocks of OpenWin and
		/// OpenWithToken, and each maps to exactly one SessionExceptionReason.
		/// </summary>
		const uint A4WCOMSV_SESSION_BAD_OPEN_PARAMS   = 0xE0000001;
		const uint A4WCOMSV_ERR_LP_MAXUSERS           = 0xE0000002;
		const uint A4WCOMSV_SESSION_BAD_SIGNON        = 0xE0000004;
		const uint A4WCOMSV_BAD_USERID                = 0xE0000008;
		const uint A4WCOMSV_ERR_TL_MAXUSERS           = 0xE0000010;
		const uint A4WCOMSV_ERR_TL_NOACCESS           = 0xE0000020;
		/// <summary>
		/// This is the path of the HKEY_LOCAL_MACHINE subkey that LoadEncryptionSetting opens
		/// read-only. REGVAL_REMOTINGENCRYPT on the next line names the value read from it.
		/// </summary>
		const string REGKEY_CONFIGURATION			  = @"SOFTWARE\RALTAZA International, Inc.\RALTAZA\Configuration";
		const string REGVAL_REMOTINGENCRYPT			  = @"RemotingEncrypt";

		/// <summary>
		/// This holds the native session behind every forwarding member. Dispose and the finalizer
		/// set it to null, and Dispose treats null as "already disposed". GetServerVersion is the
		/// only member here that checks it for null before use.
		/// </summary>
		RaltazaCOMSVR.RaltazaSvrSession	_comSession;
		/// <summary>
		/// This is the snapshot from the last successful open, create or clone. A non-null value is
		/// what makes IsOpened true and lets CheckSessionOpened pass. Dispose clears it.
		/// </summary>
		SessionInfo						_sessionInfo;
		/// <summary>
		/// Only InitializeLifetimeService sets this to true, so it shows whether remoting has
		/// marshalled this instance.
		/// </summary>
		bool							_isRemote;
		/// <summary>
		/// This is the lease-check timer. It exists only after InitializeLifetimeService has run,
		/// and Dispose stops it and sets it back to null.
		/// </summary>
		Timer							_timer;
		/// <summary>
		/// Each constructor that gets past its checks creates this trace log. The parameterless
		/// constructor throws before that point, which is why Dispose and the finalizer test the
		/// field for null.
		/// </summary>
		private SpyLog					_trace;
		/// <summary>
		/// InitEx2 stores this value, and the three open methods forward it to the native session.
		/// It stays null until InitEx2 has been called on this instance.
		/// </summary>
		string							_clientID;
		/// <summary>
		/// This is the only property name GetServerProperty recognises. The argument is upper-cased
		/// before the comparison, so this constant has to stay in upper case to ever match.
		/// </summary>
		public const string				SERVERPROPERTY_ENCRYPTION	=	"ENCRYPTION";
		
		/// <summary>
		/// This is the number of live Session instances in the process, raised by each constructor
		/// and lowered by Dispose. It is read through RefCount.
		/// </summary>
		private static int				_refCount;
		/// <summary>
		/// IncRefCount sets this to true and nothing resets it, so once any Session has been built
		/// it reads true for the rest of the process.
		/// </summary>
		private static bool				_refUsed;

		/// <summary>
		/// only to be used once in Launch for A/R and SO to attempt to fix Lanpak Pro
		/// connection issues
		/// </summary>
		public static int RefCount
		{
			// This read is not locked, so a caller may see a value that a constructor or Dispose
			// on another thread is about to change.
			get { return _refCount; }
		}

		/// <summary>
		/// only to be used once in Launch for A/R and SO to attempt to fix Lanpak Pro
		/// connection issues
		/// </summary>
		public static bool RefUsed
		{
			// This read is also unlocked. Because the flag only ever goes from false to true, a
			// stale read can only be a false that has just become true.
			get { return _refUsed; }
		}

		/// <summary>
		/// The lock on typeof(Session) guards the two static fields across every instance. _refUsed
		/// stays true for the life of the process once any Session has been created.
		/// </summary>
		private void IncRefCount()
		{
			lock (typeof(Session))
			{
				// The increment sits under the lock because remoting can run constructors on
				// several threads at once. A plain ++ on a static field is not atomic, so
				// concurrent increments could otherwise be lost.
				_refCount++;
				_refUsed = true;
			}
		}

		/// <summary>
		/// The count is floored at zero, so unbalanced Dispose calls are absorbed instead of going
		/// negative.
		/// </summary>
		private void DecRefCount()
		{
			lock (typeof(Session))
			{
				// Example: with a count of 0, an extra DecRefCount leaves 0, not -1. With a count
				// of 2, the count becomes 1.
				if (_refCount > 0)
				{
					_refCount--;
				}
			}
		}

		/// <summary>
		/// GetServerProperty returns this value for the encryption name. It is 1 unless
		/// LoadEncryptionSetting finds a registry value of 0. The field initializer runs before any
		/// constructor body, so every instance starts at 1.
		/// </summary>
		int _encryptionSetting = 1;
		/// <summary>
		/// The parameterless constructor always throws, so every caller must supply the key. This
		/// includes remoting activation, which uses this constructor.
		/// </summary>
		public Session()
		{
			// The throw happens before any field is set, so no native object is created and
			// RefCount is not touched. The finalizer still runs later for this half-built object
			// and finds nothing to release.
			throw new SessionException(SessionExceptionReason.UnknownISVKey);
		}

		public Session(int key)	
		{
			// Only this exact key value creates a native session. Any other value throws
			// UnknownISVKey before the reference count is touched.
			if (key == 201833092)
			{
				// Creating the interop class instantiates the native COM coclass in this process.
				// Every later forwarding call goes through this one wrapper until Dispose releases
				// it.
				_comSession = new RaltazaCOMSVR.RaltazaSvrSessionClass();
			}
			else
			{
				throw new SessionException(SessionExceptionReason.UnknownISVKey);
			}

			// The count is raised only after the native object exists, so a rejected key leaves
			// RefCount unchanged.
			IncRefCount();
			// The registry is read once per instance here, so a later change to the value affects
			// only Session objects created after the change.
			LoadEncryptionSetting();
			// The trace log is created only after the native object and the count are in place, so
			// any entry it writes belongs to a fully built instance.
			_trace = new SpyLog(this);
			_trace.Write("Created");
		}

		/// <summary>
		/// Wraps a native session that already exists, such as one returned by Clone. The
		/// encryption setting is not reloaded, so this instance keeps the field default of 1.
		/// </summary>
		internal Session(object session)
		{
			IncRefCount();
			// This cast throws InvalidCastException if the argument is not a RaltazaSvrSession
			// wrapper. Clone passes the object that the native Clone call returned.
			_comSession = (RaltazaCOMSVR.RaltazaSvrSession)session;
			_trace = new SpyLog(this);
			_trace.Write("Created");
		}

		/// <summary>
		/// This finalizer runs only when Dispose was not called first, because Dispose sets
		/// _comSession to null. It closes and releases the native session on the finalizer thread.
		/// </summary>
		~Session()
		{
			// A constructor that threw still leaves an object the finalizer runs on. In that case
			// _comSession and _trace are both null, so this body does nothing.
			if (_comSession != null)
			{
				// Close is called while the wrapper is still valid. Once FinalReleaseComObject has
				// run, no further calls can be made through it.
				_comSession.Close();
				// The IsComObject test matters because FinalReleaseComObject throws
				// ArgumentException when given an object that is not a runtime-callable wrapper.
				if (System.Runtime.InteropServices.Marshal.IsComObject(_comSession)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_comSession);
			}

			_comSession = null;
			_sessionInfo = null;
			
			// _trace is null only when construction stopped before the trace log was created.
			if (_trace != null)
			{
				_trace.Write("Finalized");
			}
		}
				
		/// <summary>
		/// The order here matters. The native session is closed before its COM object is released,
		/// the timer is stopped, and only then is the shared reference count lowered. A second call
		/// returns at once because _comSession is already null.
		/// </summary>
		public void Dispose()
		{
			if (_trace != null)
			{
				// The trace line is written before the already-disposed test, so every Dispose
				// call leaves an entry, including repeated calls and calls from the lease timer.
				_trace.Write("Dispose IsRemote={0}", IsRemote);
			} 
			// Returning here means a second Dispose does not stop the timer again or lower
			// RefCount again. The count is lowered once per instance.
			if (_comSession == null)
				return;
			if (_comSession != null)
			{
				_trace.Write("before _comSession.Close");
				_comSession.Close();
				_trace.Write("before Marshal.ReleaseComObject");
				// FinalReleaseComObject drops every runtime-callable-wrapper reference at once.
				// After this line no other holder of the same wrapper can use it.
				if (System.Runtime.InteropServices.Marshal.IsComObject(_comSession)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_comSession);
				_trace.Write("after Marshal.ReleaseComObject");
			}
			_trace.Write("before _comSession = null");
			// After this line, members that call CheckSessionOpened throw NotOpened. Members that
			// skip that check hit a NullReferenceException, which their general catch logs and
			// rethrows. GetServerVersion instead returns 0.0.0.0.
			_comSession = null;
			// Clearing the snapshot makes IsOpened false, so a disposed session can never pass
			// CheckSessionOpened.
			_sessionInfo = null;
			
			_trace.Write("before _timer");
			if (_timer != null)
			{
				// Disposing the timer stops further CheckSessionLease callbacks. When Dispose is
				// itself running from the timer callback, the timer is disposed from inside its
				// own callback, which Timer allows.
				_timer.Dispose();
				_timer = null;
			}
			// DecRefCount never lets the count go below zero, so an extra Dispose cannot make
			// RefCount negative.
			DecRefCount();
			_trace.Write("Disposed");
		}
		/// <summary>
		/// Load the encrpytion setting from the registry. 0 means no encryption, 1 means encryption.
		/// </summary>
		private void LoadEncryptionSetting()
		{
			// The setting is reset to 1 first, so a missing key, a missing value or any non-zero
			// value all leave encryption on.
			_encryptionSetting = 1;

			// OpenSubKey opens the key read-only and returns null when the key does not exist. In
			// that case the default of 1 stands.
			RegistryKey configurationKey = Registry.LocalMachine.OpenSubKey(Session.REGKEY_CONFIGURATION);
			if (configurationKey != null)
			{
				// GetValue supplies 1 when the value is absent. ToString followed by int.Parse
				// accepts both a DWORD and a string value. Example: "0" parses to 0 and sets 0,
				// while "2" leaves 1. A non-numeric string makes int.Parse throw FormatException
				// out of the constructor.
				if (int.Parse(configurationKey.GetValue(Session.REGVAL_REMOTINGENCRYPT, 1).ToString()) == 0)
				{
					_encryptionSetting = 0;
				}
				// Close is reached only after the value has been read and parsed without an
				// exception.
				configurationKey.Close();
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. When remoting has let the lease expire, the native session
		/// is closed here, so that clients which vanish without calling Dispose do not keep a
		/// licence or locks held.
		/// </summary>
		private void CheckSessionLease(Object state)
		{
			// GetLifetimeService returns the lease that was created in InitializeLifetimeService.
			ILease lease = (ILease)this.GetLifetimeService();
			// The timer fires every 5 seconds, so a remoted session writes this trace line about
			// 12 times a minute for as long as it lives.
			_trace.Write("CheckSessionLease");
			// Only the Expired state triggers cleanup. Active, Renewing and Initial all leave the
			// session alone until the next tick.
			if (lease.CurrentState == LeaseState.Expired)
			{
				_trace.Write("Lease expired. Cleaning up...");
				// Dispose runs on the thread-pool thread here. It closes the native session, stops
				// this timer and lowers RefCount, exactly as a client-called Dispose would.
				Dispose();
			}
		}

		/// <summary>
		/// Remoting calls this override when the object is first marshalled. An in-process Session
		/// therefore never gets a timer or a true _isRemote.
		/// </summary>
		public override object InitializeLifetimeService()
		{

			// The base lease supplies the lifetime values that are traced below. The same lease is
			// read again later by CheckSessionLease and InactivityTimeout through
			// GetLifetimeService.
			ILease lease = (ILease)base.InitializeLifetimeService();

			// Marking the instance remote here is what later makes IsRemote, InactivityTimeout and
			// SessionInfo.IsRemote report a remote session. An in-process Session never reaches
			// this point and stays false.
			_isRemote = true;

			// The remote case is traced here so it can be matched with the later lease and Dispose
			// entries.
			_trace.Write("InitializeLifetimeService called. Object is a remote object.");
			TimerCallback timerCallback = new TimerCallback(CheckSessionLease);

			// The timer fires first after CLEANUP_TIMEOUT (5000 ms) and then every 5000 ms, so an
			// expired lease is noticed within about 5 seconds. The timer runs only for remoted
			// instances, because this method is called only when the object is marshalled.
			_timer = new Timer(timerCallback, null, CLEANUP_TIMEOUT, CLEANUP_TIMEOUT);

			// The two lease times are traced so the trace shows the lifetime that remoting
			// actually granted.
			_trace.Write("InitializeLifetimeService lease.InitialLeaseTime={0}", lease.InitialLeaseTime);
			_trace.Write("InitializeLifetimeService lease.CurrentLeaseTime={0}", lease.CurrentLeaseTime);

			// The base lease is returned unchanged, so remoting keeps its own default lifetime
			// settings. The timer only watches that lease; it does not change it.
			return lease;

		}
		
		/// <summary>
		/// For a remote session this is the time each call adds to the lease. For an in-process
		/// session it is TimeSpan.Zero, meaning there is no inactivity limit.
		/// </summary>
		public TimeSpan InactivityTimeout
		{
			get 
			{
				// Every read of this property writes a trace entry, even for an in-process
				// session.
				_trace.Write("InactivityTimeout");
				if (IsRemote)
				{
					ILease lease = (ILease)this.GetLifetimeService();
					// RenewOnCallTime is the lease setting that each incoming remote call uses to
					// extend the lease, so it works as the idle period after which the session can
					// expire.
					return lease.RenewOnCallTime;
				}
				else
				{
					return TimeSpan.Zero;
				}
			}
		}

		internal bool IsRemote
		{
			// The value is fixed once InitializeLifetimeService has run, and it is copied into
			// each SessionInfo this class builds.
			get { return _isRemote; }
		}


        /// <summary>
        /// Reads the sign-on details and the status flags fresh from the native session. It must be
        /// called only after a successful open, because it reads the user and company from the open
        /// session.
        /// </summary>
        private SessionInfo GetSessionInfo()
		{
			// A new object is built on every call, so any SessionInfo a caller already holds is
			// not updated by later calls.
			SessionInfo lSessionInfo = new SessionInfo();

			// GetSignonInfo fills UserID, CompanyID and CompanyName directly through out
			// parameters that point at the object's public fields.
			_comSession.GetSignonInfo(out lSessionInfo.UserID, out lSessionInfo.CompanyID, out lSessionInfo.CompanyName);
			lSessionInfo.UserLanguage		= _comSession.UserLanguage;
			lSessionInfo.AppID				= _comSession.AppID;
			lSessionInfo.AppVersion			= _comSession.AppVersion;
			lSessionInfo.ProgramName		= _comSession.ProgramName;
			lSessionInfo.SessionDate		= _comSession.SessionDate;
			// The native product series is converted with a plain cast, so ProductSeries must keep
			// the same numeric values as the native type.
			lSessionInfo.Product			= (ProductSeries)_comSession.ProductSeries;
			// The nine out flags must stay in this exact order to match the native CheckStatus2
			// signature. The same list appears in the public CheckStatus2 method.
			_comSession.CheckStatus2(out lSessionInfo.CSActivated, out lSessionInfo.DateInFiscal, out lSessionInfo.PeriodActive, 
				out lSessionInfo.HomeCurrencyExists, out lSessionInfo.RemindersExist, out lSessionInfo.RestartRecsExist, out lSessionInfo.IsAdmin, out lSessionInfo.PeriodOpen, out lSessionInfo.WarnPeriodLocked);
			// IsRemote is read from the instance that builds the info. For a clone that has just
			// been created and not yet marshalled, this is false.
			lSessionInfo.IsRemote			= IsRemote;
			lSessionInfo.IsServerMachine	= _comSession.IsServerMachine;
			lSessionInfo.HelpURL			= _comSession.HelpURL;
			lSessionInfo.SystemHelpURL		= _comSession.SystemHelpURL;
			lSessionInfo.CompanyIsCombined  = _comSession.CompanyIsCombined;
			return lSessionInfo;
		}

		/// <summary>
		/// The name is compared after upper-casing, so "encryption" and "ENCRYPTION" both match.
		/// Any other name returns null, not an error.
		/// </summary>
		public object GetServerProperty(string propName)
		{
			// ToUpper uses the current culture. A null propName throws NullReferenceException
			// here, before the comparison. Example: "Encryption" becomes "ENCRYPTION", CompareTo
			// returns 0, and the stored setting is returned.
			if (propName.ToUpper().CompareTo(SERVERPROPERTY_ENCRYPTION) == 0)
			{
				// The int is boxed into an object, so a caller has to unbox it as int to get 0 or
				// 1.
				return this._encryptionSetting;
			}
			return null;
		}

        /// <summary>
        /// Get the version of the ASSvr assembly.
        /// </summary>
        public void GetASVersion(out string Version)
        {
            _trace.Write("About to ask for the AS version");
            // There is no open check and no exception handling here, so a COMException reaches the
            // caller unchanged, not as a SessionException.
            _comSession.GetASVersion(out Version);
        }

        /// <summary>
        /// Activate the AS and CS
        /// </summary>
        public void ActivateASCS()
        {
            _trace.Write("About to Activate AS and CS");
            // Like GetASVersion, this has no open check and no exception handling.
            _comSession.ActivateASCS();
        }

		/// <summary>
		/// The client ID is stored before the native call, even if that call fails. Open, OpenWin
		/// and OpenWithToken later pass this stored value to the native session. The application
		/// ID, program name and version are upper-cased before they are sent.
		/// </summary>
		public SessionInfo InitEx2(string directory, int key, string objectHandle, string appID, string pgmName, string appVersion, string clientID, 
            bool checkStatus, int behavior)
		{
			_clientID = clientID;
			bool isOpen;
			try
			{
				// The byte array returned by the native InitEx2 is not used.
				byte[] dummy;
				// appID, pgmName and appVersion are upper-cased inside the try block. A null value
				// in any of them raises NullReferenceException, which the general catch writes to
				// the event log before rethrowing.
				_comSession.InitEx2(directory, key, objectHandle, appID.ToUpper(), pgmName.ToUpper(), appVersion.ToUpper(), clientID, checkStatus, behavior, out isOpen, out dummy);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// Unlike Open, this path does not pass the HRESULT through
				// TranslateCOMExceptionError. The whole COMException is handed to
				// SessionException.
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				// This is the logging pattern used by most members. It checks for the event source
				// and creates it on first use, which needs administrative rights. It then writes
				// the label, message, source and stack trace as four separate Information entries.
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("Init");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				// After logging, the same exception object is thrown again, so the caller sees its
				// original type.
				throw e;
			}
			// If the native call reports the session as not open, _sessionInfo is not set here.
			// The method then returns whatever _sessionInfo already held, which is null when no
			// open has happened yet.
			if (isOpen)
			{
				// Session details are read from the native side only when it reports an open
				// session.
				_sessionInfo = GetSessionInfo();
			}
			
			return _sessionInfo;
		}

        /// <summary>
        /// Return true if the supplied userId and password is a valid login creadential. 
        /// </summary>
        /// <param name="userId">The user ID</param>
        /// <param name="password">The user password</param>
        public bool IsRaltazaUserCrendentialValid(string userId, string password)
        {
            try
            {
                // This call has no open check, so credentials can be validated before any open. A
                // COMException is logged and rethrown as is, not wrapped in SessionException.
                return this._comSession.IsRaltazaUserCrendentialValid(userId, password);
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

                if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                {
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                }

                evtLog.Source = "RALTAZA";
                evtLog.WriteEntry("SessionOpen");
                evtLog.WriteEntry(e.Message);
                evtLog.WriteEntry(e.Source);
                evtLog.WriteEntry(e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Return the handle of the native session
        /// </summary>
        public int SessionHandle
        {
            get
            {
                // This property has no open check and no exception handling. After Dispose it
                // throws NullReferenceException.
                return _comSession.SessionHandle;
            }
        }

        /// <summary>
        /// Return the name of the current organization
        /// </summary>
        public string CompanyName
        {
            get
            {
                // This property reads the native session directly, so its value can differ from
                // the CompanyName in a SessionInfo built earlier.
                return _comSession.CompanyName;
            }
        }

		public void CheckStatus2(ref SessionInfo sessionInfo)
		{
			// SessionInfo is serializable and passed by ref, so a remote caller receives the
			// updated copy back. Only the nine status fields are overwritten, and all other fields
			// keep what the caller sent. A null argument throws NullReferenceException.
			_comSession.CheckStatus2(out sessionInfo.CSActivated, out sessionInfo.DateInFiscal, out sessionInfo.PeriodActive, 
				out sessionInfo.HomeCurrencyExists, out sessionInfo.RemindersExist, out sessionInfo.RestartRecsExist, out sessionInfo.IsAdmin, out sessionInfo.PeriodOpen, out sessionInfo.WarnPeriodLocked);
		}

		public SessionInfo CreateSession(string directory, string appID, string pgmName, string appVersion, string userID, string password, string orgID, DateTime sessionDate)
		{
			// The lambda captures the arguments, and ToUpper runs inside
			// CreateSessionInternalTask's try block. A null appID is therefore logged under "Init"
			// and rethrown.
			return CreateSessionInternalTask((RaltazaCOMSVR.IRaltazaSvrSession x) =>
				x.CreateSession(directory, appID.ToUpper(), pgmName.ToUpper(), appVersion.ToUpper(), userID, password, orgID, sessionDate));
		}
		
		public SessionInfo CreateSessionEx(string directory, string appID, string pgmName, string appVersion, string sessionID, string userID, 
            string password, string orgID, DateTime sessionDate)
		{
			// This differs from CreateSession only in the extra sessionID, which is forwarded
			// unchanged along with the user ID and password.
			return CreateSessionInternalTask((RaltazaCOMSVR.IRaltazaSvrSession x) =>
				x.CreateSessionEx(directory, appID.ToUpper(), pgmName.ToUpper(), appVersion.ToUpper(), sessionID, userID, password, orgID, sessionDate));
		}

        /// <summary>
        /// Logout a web user.
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="userID"></param>
        public void LogoffWebUser(string sessionID, string userID)
        {
            // This call has no open check and no exception handling. Both IDs are passed exactly
            // as given.
            _comSession.LogoffWebUser(sessionID, userID);   
        }

		public SessionInfo CreateOffice365Session(string directory, string appID, string pgmName, string appVersion, string tenantId, string audience, 
            string token, string account, string orgID, DateTime sessionDate)
		{
			// Here a tenant ID, audience, token and account take the place of the user ID and
			// password. Only appID, pgmName and appVersion are upper-cased.
			return CreateSessionInternalTask((RaltazaCOMSVR.IRaltazaSvrSession x) => 
				x.CreateOffice365Session(directory, appID.ToUpper(), pgmName.ToUpper(), appVersion.ToUpper(), tenantId, audience, token, account, orgID, sessionDate));
		}

		/// <summary>
		/// Shared body for the three CreateSession variants. The delegate runs against the native
		/// session, and then a SessionInfo is built from its properties.
		/// </summary>
		private SessionInfo CreateSessionInternalTask(Action<RaltazaCOMSVR.IRaltazaSvrSession> func)
		{
			try
			{
				// The delegate runs first. If it throws, _sessionInfo keeps whatever value it held
				// before this call.
				func(_comSession);
				// This builds the info from individual properties instead of calling
				// GetSessionInfo. As a result CompanyName and the CheckStatus2 flags keep their
				// default values here.
				_sessionInfo = new SessionInfo();
				// UserID and CompanyID come from single native properties here, not from
				// GetSignonInfo as in the open paths.
				_sessionInfo.UserID				= _comSession.UserID;
				_sessionInfo.CompanyID			= _comSession.CompanyID;
				_sessionInfo.UserLanguage		= _comSession.UserLanguage;
				_sessionInfo.AppID				= _comSession.AppID;
				_sessionInfo.AppVersion			= _comSession.AppVersion;
				_sessionInfo.ProgramName		= _comSession.ProgramName;
				_sessionInfo.SessionDate		= _comSession.SessionDate;
				_sessionInfo.Product			= (ProductSeries)_comSession.ProductSeries;
				_sessionInfo.IsRemote			= IsRemote;
				_sessionInfo.IsServerMachine	= _comSession.IsServerMachine;
				_sessionInfo.HelpURL			= _comSession.HelpURL;
				_sessionInfo.SystemHelpURL		= _comSession.SystemHelpURL;
				_sessionInfo.CompanyIsCombined 	= _comSession.CompanyIsCombined;
				// The new snapshot is stored, which makes IsOpened true and lets the guarded
				// members run.
				return _sessionInfo;
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// Native HRESULTs are mapped to SessionExceptionReason values, so callers can tell
				// a licence limit apart from a bad sign-on.
				throw new SessionException(TranslateCOMExceptionError(e), e);
			}
			catch (Exception e)
			{
				// ReportException writes the event-log entries, and the bare throw then rethrows
				// the original exception with its stack trace intact.
				ReportException("Init", e);
				throw;
			}
		}

		/// <summary>
		/// The cast to uint lets the negative ErrorCode match the 0xE00000xx constants. Any code
		/// not listed here maps to NotSpecified.
		/// </summary>
		private SessionExceptionReason TranslateCOMExceptionError(System.Runtime.InteropServices.COMException e)
		{
			// ErrorCode is the HRESULT as a signed int. Codes with the high bit set, such as these
			// constants, are negative before the cast.
			_trace.Write("Exception code {0}", e.ErrorCode);
			switch ((uint)e.ErrorCode)
			{
				case A4WCOMSV_SESSION_BAD_OPEN_PARAMS:
					return SessionExceptionReason.BadOpenParams;
				// Worked example: an ErrorCode of -536870910 cast to uint is 0xE0000002, which
				// matches this case and yields LanpakMaxUsers.
				case A4WCOMSV_ERR_LP_MAXUSERS:
					_trace.Write("Reached max Lanpak count");
					return SessionExceptionReason.LanpakMaxUsers;
				case A4WCOMSV_SESSION_BAD_SIGNON:
					return SessionExceptionReason.BadSignon;
				case A4WCOMSV_BAD_USERID:
					return SessionExceptionReason.BadUserID;
				case A4WCOMSV_ERR_TL_MAXUSERS:
					return SessionExceptionReason.TLMaxUsers;
				case A4WCOMSV_ERR_TL_NOACCESS:
					return SessionExceptionReason.TLNoAccess;
				default:
					// Any HRESULT outside the six constants lands here, including standard failure
					// codes such as 0x80004005.
					return SessionExceptionReason.NotSpecified;
			}
		}

		/// <summary>
		/// The organisation ID is upper-cased before it is sent, but the user ID and password are
		/// passed exactly as given. On success, _sessionInfo is replaced, which makes IsOpened
		/// true.
		/// </summary>
		public SessionInfo Open(string userID, string password, string orgID, DateTime sessionDate, int flags, bool checkStatus)
		{
			try
			{
				// This line is written before the native call, so a trace that ends here points at
				// a failure inside Open.
				_trace.Write("About to open session");
				byte[] returnData;
				// The native call also returns a byte array, which this method does not use.
				_comSession.Open(userID, password, orgID.ToUpper(), sessionDate, flags, _clientID, checkStatus, out returnData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// A sign-on failure is reported with the translated reason, so a caller can tell
				// BadSignon apart from a user-limit error.
				throw new SessionException(TranslateCOMExceptionError(e), e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SessionOpen");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// GetSessionInfo runs outside the try block. A COMException raised while reading the
			// snapshot therefore reaches the caller raw, and _sessionInfo keeps its earlier value.
			_sessionInfo = GetSessionInfo();
			return _sessionInfo;
		}

        /// <summary>
        /// Return the Raltaza session date
        /// </summary>
        public DateTime SessionDate
        {
            get
            {
                // This reads the live native date, which can differ from the SessionDate in a
                // stored SessionInfo.
                return this._comSession.SessionDate;
            }
            set
            {
                // The setter changes only the native session. The cached _sessionInfo.SessionDate
                // is not updated.
                this._comSession.SessionDate = value;
            }
        }

		public SessionInfo OpenWin(string domain, string winUserID, string password, string sid, string orgID, DateTime sessionDate, int flags, bool checkStatus)
		{
			try
			{
				_trace.Write("About to open session using Windows Authentication.");
				byte[] returnData;
				// domain, winUserID, password and sid are forwarded unchanged. Only orgID is
				// upper-cased, and the client ID stored by InitEx2 is added.
				_comSession.OpenWin(domain, winUserID, password, sid, orgID.ToUpper(), sessionDate, flags, _clientID, checkStatus, out returnData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// This switch is the same mapping as TranslateCOMExceptionError. Any change to the
				// reason mapping has to be made in all three places: here, in OpenWithToken and in
				// TranslateCOMExceptionError.
				_trace.Write("Exception code {0}", e.ErrorCode);
				SessionExceptionReason reason;
				switch ((uint)e.ErrorCode)
				{
					case A4WCOMSV_SESSION_BAD_OPEN_PARAMS:
						reason = SessionExceptionReason.BadOpenParams;
						break;
					case A4WCOMSV_ERR_LP_MAXUSERS:
						reason = SessionExceptionReason.LanpakMaxUsers;
						// This case writes an extra trace line after the error-code entry.
						_trace.Write("Reached max Lanpak count");
						break;
					case A4WCOMSV_SESSION_BAD_SIGNON:
						reason = SessionExceptionReason.BadSignon;
						break;
					case A4WCOMSV_BAD_USERID:
						reason = SessionExceptionReason.BadUserID;
						break;
					case A4WCOMSV_ERR_TL_MAXUSERS:
						reason = SessionExceptionReason.TLMaxUsers;
						break;
					case A4WCOMSV_ERR_TL_NOACCESS:
						reason = SessionExceptionReason.TLNoAccess;
						break;
					default:
						reason = SessionExceptionReason.NotSpecified;
						break;
				}
				// The original COMException is kept as the inner exception, so the native HRESULT
				// stays available to callers.
				throw new SessionException(reason, e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("OpenWin");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// As in Open, the snapshot is read outside the try block and replaces any earlier one.
			_sessionInfo = GetSessionInfo();
			return _sessionInfo;
		}

		/// <summary>
		/// IsOpened is true once any of the open or create paths has stored a SessionInfo. Dispose
		/// sets it back to false.
		/// </summary>
		public bool IsOpened
		{
			get { return _sessionInfo != null; }
		}

		/// <summary>
		/// Methods that call this throw NotOpened before reaching the native session.
		/// Methods that do not call it go straight to the native session whatever its state.
		/// </summary>
		private void CheckSessionOpened()
		{
			if (_sessionInfo == null)
			{
				// The check only tests _sessionInfo. The native session is not asked whether it is
				// still open.
				throw new SessionException(SessionExceptionReason.NotOpened);
			}
		}

		public string RscGetString(string appID, int strID)
		{
			// The check sits outside the try block, so a NotOpened exception is not caught there
			// and nothing is written to the event log.
			CheckSessionOpened();
			try
			{
				// Only appID is upper-cased. strID is forwarded as given.
				return _comSession.RscGetString(appID.ToUpper(), strID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("RscGetString");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public bool GetCurRateTypeDescription(string rateTypeCode, out string rateTypeDescription)
		{
			this.CheckSessionOpened();
			try
			{
				// The rate-type code is forwarded unchanged. The bool result and the description
				// come straight from the native call.
				return this._comSession.GetCurRateTypeDescription(rateTypeCode, out rateTypeDescription);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) GetCurRateTypeDescription");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void CreateObjectHandle(string objectID, string objectKey, out string objectHandle, out string clsid, out string codebase)
		{
			CheckSessionOpened();
			try
			{
				// The three out strings are filled by the native call. objectID and objectKey are
				// not altered.
				_comSession.CreateObjectHandle(objectID, objectKey, out objectHandle, out clsid, out codebase);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("CreateObjectHandle");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string GetObjectKey()
		{
			CheckSessionOpened();
			try
			{
				// This returns the native object key unchanged, once the open check has passed.
				return _comSession.GetObjectKey();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetObjectKey");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public bool GetObjectCLSID(string objectID, int type, out string clsid, out string codebase)
		{
			CheckSessionOpened();
			RaltazaCOMSVR.tagSvrDistFileType fileType;
			// The int is mapped to the native file-type enum. Example: DistFileType.COM maps to
			// SvrDistFileCOM. Any value other than COM or Scriptlet becomes the native enum's
			// default, numeric zero.
			switch (type)
			{
				case (int)DistFileType.COM:
					fileType = RaltazaCOMSVR.tagSvrDistFileType.SvrDistFileCOM;
					break;
				case (int)DistFileType.Scriptlet:
					fileType = RaltazaCOMSVR.tagSvrDistFileType.SvrDistFileScriptlet;
					break;
				default:
					fileType = default(RaltazaCOMSVR.tagSvrDistFileType);
					break;
			}
			try
			{
				// The bool result and both out strings come straight from the native lookup.
				return _comSession.GetObjectCLSID(objectID, fileType, out clsid, out codebase);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetObjectCLSID");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string[] GetInstalledReports(string appID)
		{
			CheckSessionOpened();
			try
			{
				// The native array is returned as is. Only appID is upper-cased.
				return _comSession.GetInstalledReports(appID.ToUpper());
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetInstalledReports");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public bool GetIniFileKey(string appID, string primaryKey, string secondaryKey, out string keyData)
		{
			CheckSessionOpened();
			try
			{
				// appID is upper-cased, while primaryKey and secondaryKey keep their case.
				return _comSession.GetIniFileKey(appID.ToUpper(), primaryKey, secondaryKey, out keyData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetIniFileKey");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public bool SetPW(string userID, string oldPW, string newPW)
		{
			// There is no open check, so a password can be changed before any session has been
			// opened. The bool comes from the native call unchanged.
			try
			{
				return _comSession.SetPW(userID, oldPW, newPW);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SetPW");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public int SetPWWithErrorCode(string userID, string oldPW, string newPW, out bool bChanged)
		{
			try
			{
				// This variant returns the native int code together with bChanged. Neither value
				// is interpreted here.
				return _comSession.SetPWWithErrorCode(userID, oldPW, newPW, out bChanged);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SetPWWithErrorCode");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void DoesPWExpireToday(string userID, string PW, out bool ExpiresToday, out bool ExpiresInTwoWeeks, out int DaysLeft)
		{
			try
			{
				// All three expiry outputs come from the native call. There is no open check.
				_comSession.DoesPWExpireToday(userID, PW, out ExpiresToday, out ExpiresInTwoWeeks, out DaysLeft);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("DoesPWExpireToday");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public int GetMinimumPasswordLength()
		{
			try
			{
				// This has no open check, so it can be called before sign-on.
				return _comSession.GetMinimumPasswordLength();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetMinimumPasswordLength");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void SetLegacyReturnCode(short returnCode)
		{
			CheckSessionOpened();
			try
			{
				// The short is forwarded unchanged. GetLegacyReturnCode reads it back.
				_comSession.SetLegacyReturnCode(returnCode);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SetLegacyReturnCode");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		/// <summary>
		/// The clone wraps a native session returned by Clone. It is given a SessionInfo so that
		/// its own CheckSessionOpened calls pass.
		/// </summary>
		public Session Clone(string orgID, out SessionInfo sessionInfo)
		{
			// Cloning needs an open session because the native Clone works from the current
			// session.
			CheckSessionOpened();
			RaltazaCOMSVR.RaltazaSvrSession comSession;
			try
			{
				byte[] returnData;
				// Unlike Open, orgID is not upper-cased here. The returned byte array is not used.
				_comSession.Clone(orgID, out comSession, out returnData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("Clone");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// The new Session raises the shared reference count, so the caller must Dispose the
			// clone as well.
			Session session = new Session(comSession);
			// Both callers get the cloned native session's info.
			session._sessionInfo = session.GetSessionInfo();
			// The caller's out parameter and the clone share the same SessionInfo object, so a
			// change through one is visible through the other in process.
			sessionInfo = session._sessionInfo;
			return session;
		}

		public DBLink OpenDBLink(DBLinkType type, DBLinkFlags flags)
		{
			CheckSessionOpened();
			RaltazaCOMSVR.RaltazaSvrDBLink comDBLink;
			try
			{
				// Both enums are cast by number to their native types, so DBLinkType and
				// DBLinkFlags must keep the native numeric values.
				comDBLink = _comSession.OpenDBLink((RaltazaCOMSVR.tagSvrDBLinkType)type, (RaltazaCOMSVR.tagSvrDBLinkFlagsEnum)flags);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("OpenDBLink");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// The DBLink is built outside the try block, and it wraps the native link separately
			// from this session.
			return new DBLink(comDBLink);
		}

		public int ErrGetCount()
		{
			CheckSessionOpened();
			try
			{
				int count;
				// The native call reports the count through an out parameter, and the method
				// returns that count.
				_comSession.ErrGetCount(out count);
				return count;
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrGetCount");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		/// <summary>
		/// The index is cast to uint before the native call, so a negative index reaches the native
		/// call as a very large value.
		/// </summary>
		public Error ErrGet(int i)
		{
			CheckSessionOpened();
			// The Error fields are filled through out parameters. Priority is converted only after
			// the call succeeds.
			Error error = new Error();
			RaltazaCOMSVR.tagSvrErrorPriority priority;
			try
			{
				_comSession.ErrGetMessage((uint)i, out error.Message, out priority, out error.Source, out error.Code, out error.HelpFile, out error.HelpID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrGet");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// The native priority is converted to ErrorPriority by a plain cast, so the two enums
			// must keep matching numeric values.
			error.Priority = (ErrorPriority)priority;
			return error;
		}

		public void ErrClear()
		{
			CheckSessionOpened();
			try
			{
				// This clears the native error list that ErrGetCount and ErrGet read.
				_comSession.ErrClear();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrClear");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void ErrPut(Error error, object[] parameters)
		{
			CheckSessionOpened();
			// The parameter array is boxed as object so it can be passed by ref to the native call
			// as a variant.
			object description = parameters;
			try
			{
				// Message, Source, Code, HelpFile and HelpID are forwarded unchanged. The priority
				// is cast by number to the native enum.
				_comSession.ErrPutMessage(error.Message, (RaltazaCOMSVR.tagSvrErrorPriority)error.Priority,
					ref description, error.Source, error.Code, error.HelpFile, error.HelpID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrPut");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}
		
		public void ErrPutRsc(Error error, string appID, int rscID, object[] parameters)
		{
			CheckSessionOpened();
			object description = parameters;
			try
			{
				// Here the text comes from the appID and resource ID, so error.Message is not
				// sent. appID is upper-cased.
				_comSession.ErrPutRscMessage(appID.ToUpper(), rscID, (RaltazaCOMSVR.tagSvrErrorPriority)error.Priority,
					ref description, error.Source, error.Code, error.HelpFile, error.HelpID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrPutRsc");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string ErrGenerateFile()
		{
			CheckSessionOpened();
			string fileName;
			try
			{
				// The native call writes the file and returns its name through the out parameter.
				_comSession.ErrGenerateFile(out fileName);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ErrGenerateFile");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return fileName;
		}

		public Organization[] OrgsGetInfo()
		{
			int numOrgInfo;
			byte[] orgInfo;
			try
			{
				// This has no open check. The count and the packed bytes are handed to
				// ComsvConversion.ConvertOrganizations outside the try block, so a conversion
				// error is neither wrapped nor logged.
				_comSession.OrgsGetInfo(out numOrgInfo, out orgInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("Organization");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return ComsvConversion.ConvertOrganizations(numOrgInfo, orgInfo);
		}

		/// <summary>
		/// Any native status outside these three cases maps to Failure.
		/// </summary>
		private MultiuserStatus MapMuStatus(RaltazaCOMSVR.tagSvrMultiuserStatus comStatus)
		{
			MultiuserStatus status = MultiuserStatus.Failure;
			switch (comStatus)
			{
				case RaltazaCOMSVR.tagSvrMultiuserStatus.SvrMultiuserFailure:
					status = MultiuserStatus.Failure;
					break;
				case RaltazaCOMSVR.tagSvrMultiuserStatus.SvrMultiuserSuccess:
					status = MultiuserStatus.Success;
					break;
				case RaltazaCOMSVR.tagSvrMultiuserStatus.SvrMultiuserDenied:
					// A native Denied result is reported as Locked. The Multiuser methods never
					// return a separate denied value.
					status = MultiuserStatus.Locked;
					break;
			}
			return status;
		}

		public MultiuserStatus MuLockRsc(string resource, bool exclusive)
		{
			try
			{
				// The resource name is passed as given, while the org and app variants below
				// upper-case their IDs.
				return MapMuStatus(_comSession.MuLockRsc(resource, exclusive));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuLockRsc");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuUnlockRsc(string resource)
		{
			try
			{
				// The same mapping applies, so an unlock that the native side denies returns
				// Locked.
				return MapMuStatus(_comSession.MuUnlockRsc(resource));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuUnlockRsc");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuLockApp(string orgID, string appID, bool exclusive)
		{
			try
			{
				// Both orgID and appID are upper-cased, so IDs that differ only in case lock the
				// same application.
				return MapMuStatus(_comSession.MuLockApp(orgID.ToUpper(), appID.ToUpper(), exclusive));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuLockApp");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuUnlockApp(string orgID, string appID)
		{
			try
			{
				// The IDs are upper-cased exactly as in MuLockApp, so a lock and its unlock name
				// the same resource.
				return MapMuStatus(_comSession.MuUnlockApp(orgID.ToUpper(), appID.ToUpper()));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuUnlockApp");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuLockOrg(string orgID, bool exclusive)
		{
			try
			{
				// Only orgID is sent, upper-cased, together with the exclusive flag.
				return MapMuStatus(_comSession.MuLockOrg(orgID.ToUpper(), exclusive));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuLockOrg");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuUnlockOrg(string orgID)
		{
			try
			{
				// The ID is upper-cased in the same way as in MuLockOrg.
				return MapMuStatus(_comSession.MuUnlockOrg(orgID.ToUpper()));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuUnlockOrg");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuRegradeApp(string orgID, string appID, bool upgrade)
		{
			try
			{
				// The upgrade flag is forwarded unchanged. The native status is mapped through
				// MapMuStatus.
				return MapMuStatus(_comSession.MuRegradeApp(orgID.ToUpper(), appID.ToUpper(), upgrade));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuRegradeApp");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public MultiuserStatus MuRegradeOrg(string orgID, bool upgrade)
		{
			try
			{
				// This is the organisation-level counterpart of MuRegradeApp, with the same ID
				// upper-casing.
				return MapMuStatus(_comSession.MuRegradeOrg(orgID.ToUpper(), upgrade));
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuRegradeOrg");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public bool MuTest(string resource, out bool exclusive)
		{
			try
			{
				// Unlike the lock methods, the bool result is returned without passing through
				// MapMuStatus. The exclusive flag comes back through the out parameter.
				return _comSession.MuTest(resource, out exclusive);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MuTest");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public Currency CurGetCurrency(string curCode)
		{
			byte[] curInfo;
			try
			{
				// The currency code is passed unchanged. ConvertCurrency decodes the returned
				// bytes outside the try block.
				_comSession.CurGetCurrency(curCode, out curInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurGetCurrency");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return ComsvConversion.ConvertCurrency(curInfo);
		}

		public bool CurIsBlockMaster(string curCode, DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			bool isMaster;

			try
			{
				// blockDateMatch is passed to the native call without a cast.
				_comSession.CurIsBlockMaster(curCode, date, blockDateMatch, out isMaster);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurIsBlockMaster");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return isMaster;
		}

		public bool CurIsBlockMember(string curCode, DateTime date, CurrencyBlockDateMatch blockDateMatch, out CurrencyRate rate)
		{
			bool isMember;
			byte[] rateInfo;
			try
			{
				// rateInfo is decoded only when isMember is true.
				_comSession.CurIsBlockMember(curCode, date, blockDateMatch, out isMember, out rateInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurIsBlockMember");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// When the currency is not a block member, the rate returned is an empty CurrencyRate
			// and the rate bytes are ignored.
			if (isMember)
				rate = ComsvConversion.ConvertRate(rateInfo);
			else
				rate = new CurrencyRate();
			return isMember;
		}

		public bool CurIsBlockConbination(string homeCurrency, string sourceCurrency, DateTime date, CurrencyBlockDateMatch blockDateMatch)
		{
			bool isCombination;
			try
			{
				// The result comes back through the out bool, which the method then returns.
				_comSession.CurIsBlockCombination(homeCurrency, sourceCurrency, date, blockDateMatch, out isCombination);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurIsBlockConbination");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return isCombination;
		}

		public CurrencyTable CurGetCurrencyTable(string curCode, string rateType)
		{
			string description;
			RaltazaCOMSVR.tagSvrDateMatchEnum dateMatch;
			RaltazaCOMSVR.tagSvrRateOperatorEnum rateOperator;
			string rateKey;
			try
			{
				// The native call returns four separate outputs, and the method assembles them
				// into a CurrencyTable below.
				_comSession.CurGetCurTable(curCode, rateType, out description, out dateMatch, out rateOperator, out rateKey);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurGetCurTable");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// CurrencyCode and RateType echo the request arguments, not native values. The two
			// enums are cast by number.
			return new CurrencyTable
			{
				CurrencyCode = curCode,
				RateType = rateType,
				Description = description,
				DateMatch = (CurrencyDateMatch)dateMatch,
				RateOperator = (CurrencyRateOperator)rateOperator,
				SourceOfRates = rateKey
			};
		}

		public CurrencyRate CurGetCurRate(string homeCurrency, string rateType, string sourceCurrency, DateTime date, CurrencyRateType type)
		{
			byte[] curInfo;
			try
			{
				// CurrencyRateType is cast by number to the native rate-type enum, so Direct=1,
				// Composite=2 and Floating=3 must match the native values.
				_comSession.CurGetCurRate(homeCurrency, rateType, sourceCurrency, date, (RaltazaCOMSVR.tagSvrRateTypeEnum)type, out curInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CurGetCurRate");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// ConvertRate decodes the rate bytes outside the try block, so a decoding error is not
			// logged here.
			return ComsvConversion.ConvertRate(curInfo);
		}

		public void CreateProfile(string profileID, string profileDesc)
		{
			try
			{
				// This has no open check. Both strings are forwarded unchanged.
				_comSession.CreateProfile(profileID, profileDesc);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) CreateProfile");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void GetProfiles(out string[] profileIDs, out string[] profileDescs)
		{
			try
			{
				// The two arrays come straight from the native call.
				_comSession.GetProfiles(out profileIDs, out profileDescs);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) GetProfiles");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string[] GetProfileCustomizations(string profileID, string uiKey)
		{
			try
			{
				// The native string array is returned unchanged.
				return _comSession.GetProfileCustomizations(profileID, uiKey);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) GetProfileCustomizations");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void SaveProfileCustomizations(string[] profileIDs, string uiKey, string[] hiddenControls)
		{
			try
			{
				// The native call takes both arrays by ref. Anything it assigns back lands only in
				// these local parameters and is not returned to the caller.
				_comSession.SaveProfileCustomizations(ref profileIDs, uiKey, ref hiddenControls);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) SaveProfileCustomizations");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string[] GetUserCustomizations(string uiKey)
		{
			try
			{
				// The native string array for the given UI key is returned unchanged.
				return _comSession.GetUserCustomizations(uiKey);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("(Session) GetUserCustomizations");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public string Codebase
		{
			get
			{
				try
				{
					// Only COMException is handled in this getter. Any other exception passes
					// through without being logged.
					return _comSession.Codebase;
				}
				catch (System.Runtime.InteropServices.COMException e)
				{
					throw new SessionException(e);
				}
			}
		}

		public bool EnforceAppVersion
		{
			get
			{
				try
				{
					// This getter logs failures under "EnforceAppVersion" and the setter under
					// "EnforceAppVersion(2)", so the two can be told apart in the event log.
					return _comSession.EnforceAppVersion;
				}
				catch (System.Runtime.InteropServices.COMException e)
				{
					throw new SessionException(e);
				}
				catch (Exception e)
				{
					System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

					if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
					{
						System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
					}

					evtLog.Source = "RALTAZA";
					evtLog.WriteEntry("EnforceAppVersion");
					evtLog.WriteEntry(e.Message);
					evtLog.WriteEntry(e.Source);
					evtLog.WriteEntry(e.StackTrace);
					throw e;
				}
			}
			set
			{
				try
				{
					_comSession.EnforceAppVersion = value;
				}
				catch (System.Runtime.InteropServices.COMException e)
				{
					throw new SessionException(e);
				}
				catch (Exception e)
				{
					System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

					if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
					{
						System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
					}

					evtLog.Source = "RALTAZA";
					evtLog.WriteEntry("EnforceAppVersion(2)");
					evtLog.WriteEntry(e.Message);
					evtLog.WriteEntry(e.Source);
					evtLog.WriteEntry(e.StackTrace);
					throw e;
				}
			}
		}

		public LicenseStatus LicenseStatus(string appID, string appVersion)
		{
			try
			{
				// Both IDs are upper-cased. The native value is returned directly as
				// LicenseStatus.
				return _comSession.LicenseStatus(appID.ToUpper(), appVersion.ToUpper());
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("LicenseStatus");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public object PropGet(string objectID, string menuID, string keyword, string appID, string appVersion, PropertyType type, out int status)
		{
			// propValue starts as null so that a value exists for the status test below.
			object propValue = null;
			try
			{
				// Unlike most members, appID and appVersion are not upper-cased here. The property
				// type is cast by number to the native enum.
				status = _comSession.PropGet(objectID, menuID, keyword, appID, appVersion, out propValue, (RaltazaCOMSVR.tagSvrPropertyType)type);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("PropGet");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// Any status other than Success discards the returned value, so callers get null and
			// have to check the status.
			if (status != (int)PropertyStatus.Success)
				propValue = null;
			return propValue;
		}

		/// <summary>
		/// Only strings and arrays are accepted. For a string the length sent is its character
		/// count, and for an array it is its element count. A null value or any other type throws
		/// ArgumentException before the native call is made.
		/// </summary>
		public void PropPut(string objectID, string menuID, string keyword, string appID, string appVersion, object propValue, out int status)
		{
			int dataLen = 0;
			if (propValue is string)
			{
				// Worked example: the string "ABC" sends a length of 3, and an int[5] array sends
				// 5.
				dataLen = ((string)propValue).Length;
			}
			else if (propValue is Array)
			{
				dataLen = ((Array)propValue).Length;
			}
			else
			{
				throw new System.ArgumentException();
			}
			try
			{
				// propValue is passed by ref, but any replacement the native call makes stays
				// local to this method.
				status = _comSession.PropPut(objectID, menuID, keyword, appID, appVersion, ref propValue, dataLen);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("PropPut");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}
		
		public void PropClear(string objectID, string menuID, string keyword, string appID, string appVersion, out int status)
		{
			try
			{
				// The native status is returned through the out parameter.
				status = _comSession.PropClear(objectID, menuID, keyword, appID, appVersion);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("propGet");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		/*
		 * Description:	   	Determines the dependencies (COM DLLs and Scriptlets, along with their CLSIDs)
		 *					needed by the given application
		 *
		 * Arguments:		appID          - the ID of the application for which the dependencies are to be retrieved
		 *					pgmName        - the name of the program for which the dependencies are to be retrieved
		 *					                 if appID is null or empty
		 *					appVersion     - the version of the program
		 *					language		- language of the dependent user interface
		 *					codebaseType   - determines if full codebases or relative are returned
		 *					clsids         - the actual CLSIDs are returned here
		 *					codebases      - the corresponding DLLs are returned here.
		 */
		public void GetDependencies(string appID, string pgmName, string appVersion, string language, short codebaseType, out string[] clsids, out string[] codebases)
		{
			// A non-empty appID selects the per-language lookup. The other two branches make the
			// same call, and the language is not passed in either of them.
			try
			{
				if (appID != null && appID.Length > 0)
				{
					// This per-language call is the only branch that uses appID, pgmName,
					// appVersion and language. codebaseType is cast to the native file-type enum.
					_comSession.GetAppDependenciesForLanguage(appID, pgmName, appVersion, language, (RaltazaCOMSVR.tagSvrDistFileType)codebaseType, out clsids, out codebases);
				}
				else if (language != null && language.Length > 0)
				{
					_comSession.GetDependencies((RaltazaCOMSVR.tagSvrDistFileType)codebaseType, out clsids, out codebases);
				}
				else
				{
					_comSession.GetDependencies((RaltazaCOMSVR.tagSvrDistFileType)codebaseType, out clsids, out codebases);
				}
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetDependencies");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void MacroPause()
		{
			try
			{
				// This forwards to the native macroPause. There is no open check.
				_comSession.macroPause();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MacroPause");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void MacroResume()
		{
			try
			{
				// This forwards to the native macroResume. Failures are logged under the
				// lower-case label "macroResume".
				_comSession.macroResume();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("macroResume");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void MacroRecordObject(int hwnd, string objectName)
		{
			try
			{
				// The window handle is forwarded as an int.
				_comSession.macroRecordObject(hwnd, objectName);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("MacroRecordObject");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public Report ReportSelect(string reportName, string programID, string menuID, out Report.ReportInfo reportInfo)
		{
			RaltazaCOMSVR.RaltazaSvrReport comReport;
			Report report;
			try
			{
				// The native call takes menuID before programID, which is the reverse of this
				// method's parameter order.
				comReport = _comSession.ReportSelect2(reportName, menuID, programID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("ReportSelect2");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// Both the Report construction and GetReportInfo run outside the try block, so their
			// exceptions reach the caller unlogged.
			report = new Report(comReport);
			reportInfo = report.GetReportInfo();
			return report;
		}

		public Meter GetMeter()
		{
			RaltazaCOMSVR.RaltazaSvrMeter meter;
			try
			{
				// The meter object comes back through an out parameter and is wrapped in a Meter
				// below.
				_comSession.GetRaltazaMeter(out meter);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetMeter");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return new Meter(meter);
		}

		public PrintSetup GetPrintSetup(string programID, string menuID)
		{
			RaltazaCOMSVR.RaltazaSvrPrintSetup comPrintSetup;
			try
			{
				// As in ReportSelect, menuID comes before programID in the native call.
				comPrintSetup = _comSession.GetPrintSetup(menuID, programID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetPrintSetup");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			return new PrintSetup(comPrintSetup);
		}

		public string HelpPath
		{
			get
			{
				// This property has no open check and no exception handling.
				return _comSession.HelpPath;
			}
			set
			{
				 _comSession.HelpPath = @value;
			}
		}

		public void Upload(string filename, int root, string subDir, byte[] data, bool more)
		{
			try
			{
				// root is cast by number to the native file-location enum. The data array is
				// passed by ref, and more is forwarded as given.
				_comSession.Upload(filename, (RaltazaCOMSVR.tagSvrFileLocation)root, subDir, ref data, more);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("Upload");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void Download(int root, string subPath, out string filename, out byte[] data, out bool moreFile, out bool moreData)
		{
			try
			{
				// root is cast as in Upload. All four outputs come back from the native call.
				_comSession.Download((RaltazaCOMSVR.tagSvrFileLocation)root, subPath, out filename, out data, out moreFile, out moreData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("Download");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public System.Version GetServerVersion()
		{
			int major = 0, minor = 0, build = 0, QFE = 0;

			if (_comSession != null)
			{
				// The native call fills the parts by ref. A COMException here is not wrapped.
				_comSession.GetVersion(ref major, ref minor, ref build, ref QFE);
			}

			return new System.Version(major, minor, build, QFE);
		}

		public void GetStatusString(int lDataSize, int lNum, byte[] data, out string DataOut)
		{
			try
			{
				// data is passed by ref, but changes made by the native call are not passed back
				// to the caller.
				_comSession.GetStatusString(lDataSize, lNum, ref data, out DataOut);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetStatusString");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void SetStatusString(int lDataSize, int lNum, string DataIn, out byte[] DataOut)
		{

			try
			{
				// The size and number arguments are forwarded unchanged. The native call fills the
				// output bytes.
				_comSession.SetStatusString(lDataSize, lNum, DataIn, out DataOut);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SetStatusString");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void GetFlagData(int lDataSize, int lNum, byte[] DataIn, out byte[] DataOut)
		{

			try
			{
				// All arguments are forwarded unchanged. The output bytes come from the native
				// call.
				_comSession.GetFlagData(lDataSize, lNum, DataIn, out DataOut);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetFlagData");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void SetFlagData(int lDataSize, int lNum, byte[] DataIn, out byte[] DataOut)
		{

			try
			{
				// This mirrors GetFlagData, with the same argument order.
				_comSession.SetFlagData(lDataSize, lNum, DataIn, out DataOut);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SetFlagData");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void SessionMacroAppend(string cmdInString)
		{
			try
			{
				// The string is forwarded unchanged to the native session macro.
				_comSession.SessionMacroAppend(cmdInString);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SessionMacroAppend");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
        }

        public DateTime GetDateFileLastModified(string strFileName)
        {
            try
            {
                // The native DateTime is returned unchanged.
                return _comSession.GetDateFileLastModified(strFileName);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw new SessionException(e);
            }
            catch (Exception e)
            {
                System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

                if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
                {
                    System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
                }

                evtLog.Source = "RALTAZA";
                evtLog.WriteEntry("GetDateFileLastModified");
                evtLog.WriteEntry(e.Message);
                evtLog.WriteEntry(e.Source);
                evtLog.WriteEntry(e.StackTrace);
                throw e;
            }
        }

		public void GetRaltazaUserID(string Domain, string WinUserID, out string RaltazaUserID)
		{
			try
			{
                // The native return value is copied into the out parameter.
                RaltazaUserID = _comSession.GetRaltazaUserID(Domain, WinUserID);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetRaltazaUserID");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public int GetMacroData()
		{
			try
			{
				// The native int is returned as is.
				return _comSession.GetMacroData();
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetMacroData");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void CreateObjectHandle3(string objectID, string objectKey, string sExtra, out string objectHandle, out string clsid, out string codebase)
		{
			CheckSessionOpened();
			try
			{
				// This matches CreateObjectHandle, with an extra string argument passed before the
				// outputs.
				_comSession.CreateObjectHandle3(objectID, objectKey, sExtra, out objectHandle, out clsid, out codebase);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("CreateObjectHandle3");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void GetLegacyReturnCode(out short pReturnCode)
		{
			CheckSessionOpened();
			try
			{
				// This reads the value that SetLegacyReturnCode stores.
				_comSession.GetLegacyReturnCode(out pReturnCode);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetLegacyReturnCode");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void CreateUserToken(int timeout, out string pUserToken)
		{
			CheckSessionOpened();
			try
			{
				// The timeout is forwarded unchanged, and the token comes back through the out
				// parameter.
				_comSession.CreateUserToken(timeout, out pUserToken);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("CreateUserToken");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void DeleteUserToken(string UserToken)
		{
			CheckSessionOpened();
			try
			{
				// Deleting a token needs an open session, just as creating one does.
				_comSession.DeleteUserToken(UserToken);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("DeleteUserToken");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public SessionInfo OpenWithToken(string userToken, DateTime sessionDate, int flags, bool checkStatus)
		{
			try
			{
				_trace.Write("About to open session");
				byte[] returnData;
				// The token replaces the user ID and password. The client ID stored by InitEx2 is
				// forwarded here as well.
				_comSession.OpenWithToken(userToken, sessionDate, flags, _clientID, checkStatus, out returnData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// The HRESULT is traced before it is mapped, so the trace shows the raw code even
				// when it maps to NotSpecified.
				_trace.Write("Exception code {0}", e.ErrorCode);
				SessionExceptionReason reason;
				switch ((uint)e.ErrorCode)
				{
					case A4WCOMSV_SESSION_BAD_OPEN_PARAMS:
						reason = SessionExceptionReason.BadOpenParams;
						break;
					case A4WCOMSV_ERR_LP_MAXUSERS:
						reason = SessionExceptionReason.LanpakMaxUsers;
						_trace.Write("Reached max Lanpak count");
						break;
					case A4WCOMSV_SESSION_BAD_SIGNON:
						reason = SessionExceptionReason.BadSignon;
						break;
					case A4WCOMSV_BAD_USERID:
						reason = SessionExceptionReason.BadUserID;
						break;
					case A4WCOMSV_ERR_TL_MAXUSERS:
						reason = SessionExceptionReason.TLMaxUsers;
						break;
					case A4WCOMSV_ERR_TL_NOACCESS:
						reason = SessionExceptionReason.TLNoAccess;
						break;
					default:
						reason = SessionExceptionReason.NotSpecified;
						break;
				}
				throw new SessionException(reason, e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("SessionOpenWithToken");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// The snapshot is read and stored outside the try block, as in Open.
			_sessionInfo = GetSessionInfo();
			return _sessionInfo;
		}

		public DBLink GetSessionIntDBLink(DBLinkType type, DBLinkFlags flags)
		{
			CheckSessionOpened();
			RaltazaCOMSVR.RaltazaSvrDBLink comDBLink;
			try
			{
				// A flags value of 0 opens an existing link, and any other value creates a new
				// one. The type is passed through unchanged.
				comDBLink = _comSession.OpenDBLink((RaltazaCOMSVR.tagSvrDBLinkType)type, flags == 0 ? RaltazaCOMSVR.tagSvrDBLinkFlagsEnum.SvrDBLinkOpenExisting : RaltazaCOMSVR.tagSvrDBLinkFlagsEnum.SvrDBLinkCreateOpenNew);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetSessionIntDBLink");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
			// The DBLink wraps the native link separately from this session.
			return new DBLink(comDBLink);
		}

		public void LogAdvisorEvent(AdvisorEvent eEvent, object[] InfoTypes, object[] Values)
		{
			// Both arrays are boxed into locals because the native call takes them by ref as
			// variants. Anything written back stays in these locals.
			object Info1 = InfoTypes;
			object Values1 = Values;

			try
			{
				_comSession.LogAdvisorEvent(eEvent, ref Info1, ref Values1);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("LogAdvisorEvent");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}


		public void GetCompanyColorCode(string bstrOrgID, out int ColorCode)
		{
			try
			{
				// The organisation ID is passed without upper-casing.
				_comSession.GetCompanyColorCode(bstrOrgID, out ColorCode);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetCompanyColorCode");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void GetAppModernizationLevel(string AppID, out int Level)
		{
			try
			{
				// The application ID is passed without upper-casing, unlike most app-ID members.
				_comSession.GetAppModernizationLevel(AppID, out Level);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetAppModernizationLevel");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		/// <summary>
		/// securedOrgsCount is set to 0 first, so it has a value on every exit path.
		/// </summary>
		public void GetUserListOfCompanies(string userID, string password, out int securedOrgsCount, out Organization[] orgs)
		{
			int orgInfoCount = 0;
			securedOrgsCount = 0;
			byte[] orgInfo;
			try
			{
				// The user ID and password go straight to the native call. There is no open check,
				// so this works before sign-on.
				_comSession.GetUserListOfCompanies(userID, password, out securedOrgsCount, out orgInfoCount, out orgInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("GetUserListOfCompanies");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}

			// The conversion runs outside the try block, using the count the native call returned.
			orgs = ComsvConversion.ConvertOrganizations(orgInfoCount, orgInfo);
		}

		/// <summary>
		/// Writes the function name, message, source and stack trace as four separate event-log
		/// entries. The "RALTAZA" source is created the first time this runs.
		/// </summary>
		private void ReportException(string functionName, Exception e)
		{
			System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

			if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
			{
				System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
			}

			evtLog.Source = "RALTAZA";
			evtLog.WriteEntry(functionName);
			evtLog.WriteEntry(e.Message);
			evtLog.WriteEntry(e.Source);
			// Unlike the inline logging blocks, this helper does not rethrow, so each caller must
			// throw afterwards.
			evtLog.WriteEntry(e.StackTrace);
		}
		
		public void GetOffice365UserListOfCompanies(string tenantId, string audience, string token, string account, out int securedOrgsCount, out Organization[] orgs)
		{
			int orgInfoCount;
			securedOrgsCount = 0;
			byte[] orgInfo;

			try
			{
				// The token-based sign-on details are forwarded unchanged.
				_comSession.GetOffice365UserListOfCompanies(tenantId, audience, token, account, out securedOrgsCount, out orgInfoCount, out orgInfo);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				// This logs through the shared helper under this method's name, and the bare throw
				// follows it.
				ReportException("GetOffice365UserListOfCompanies", e);
				throw;
			}
			// orgInfoCount is set by the native call's out parameter before this conversion runs.
			orgs = ComsvConversion.ConvertOrganizations(orgInfoCount, orgInfo);
		}

		public void UserAuthenticatedListOfCompanies(out int UserAuthenticatedLoC)
		{
			try
			{
				// The native int is returned through the out parameter.
				_comSession.UserAuthenticatedListOfCompanies(out UserAuthenticatedLoC);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("UserAuthenticatedListOfCompanies");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		public void getEngagementInfo(out string outData)
		{
			try
			{
				// The native string is returned through the out parameter.
				_comSession.getEngagementInfo(out outData);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				throw new SessionException(e);
			}
			catch (Exception e)
			{
				System.Diagnostics.EventLog evtLog = new System.Diagnostics.EventLog();

				if (!System.Diagnostics.EventLog.SourceExists("RALTAZA"))
				{
					System.Diagnostics.EventLog.CreateEventSource("RALTAZA", "Application");
				}

				evtLog.Source = "RALTAZA";
				evtLog.WriteEntry("getEngagementInfo");
				evtLog.WriteEntry(e.Message);
				evtLog.WriteEntry(e.Source);
				evtLog.WriteEntry(e.StackTrace);
				throw e;
			}
		}

		/// <summary>
		/// SessionInfo is serializable so that it can be returned by value across remoting.
		/// </summary>
		[Serializable()]
		public class SessionInfo
		{
			/// <summary>
			/// UserID and CompanyID come from GetSignonInfo in the open paths and from single
			/// properties in CreateSessionInternalTask.
			/// </summary>
			public string UserID;
			public string CompanyID;
			/// <summary>
			/// Only GetSessionInfo fills this field.
			/// </summary>
			public string CompanyName;
			public string UserLanguage;
			public string AppID;
			public string AppVersion;
			public string ProgramName;
			public DateTime SessionDate;
			public ProductSeries Product;
			/// <summary>
			/// This field and the eight flags after it are set together by CheckStatus2, in the
			/// order of the native call.
			/// </summary>
			public bool CSActivated;
			public bool DateInFiscal;
			public bool PeriodActive;
			public bool HomeCurrencyExists;
			public bool RemindersExist;
			public bool RestartRecsExist;
			public bool IsAdmin;
			/// <summary>
			/// This is copied from the session's IsRemote when the snapshot is built.
			/// </summary>
			public bool IsRemote;
			public bool IsServerMachine;
            public bool PeriodOpen;
            public bool WarnPeriodLocked;
            public String HelpURL;
            public String SystemHelpURL;
            public bool CompanyIsCombined;
		}

		[Serializable()]
		public class Error
		{
			/// <summary>
			/// ErrGet fills these fields. ErrPut reads them all, while ErrPutRsc ignores Message.
			/// </summary>
			public string Message;
			public ErrorPriority Priority;
			public string Source;
			public string Code;
			public string HelpFile;
			public int HelpID;
		}

		[Serializable()]
		public class Organization
		{
			/// <summary>
			/// ComsvConversion.ConvertOrganizations fills these fields from the packed native
			/// bytes.
			/// </summary>
			public string ID;
			public string Name;
			public string SystemID;
			public OrganizationType Type;
            public bool SecurityEnabled;
		}

		[Serializable()]
		public class Currency
		{
			/// <summary>
			/// ComsvConversion.ConvertCurrency fills these fields from the native byte array.
			/// </summary>
			public string Code;
			public string Description;
			public string Symbol;
			public UInt16 Decimals;
			public CurrencySymbolDisplay SymbolDisplay;
			public char ThousandsSeparator;
			public char DecimalSeparator;
			public CurrencyNegativeDisplay NegativeDisplay;
		}

		[Serializable()]
		public class CurrencyTable
		{
			/// <summary>
			/// CurGetCurrencyTable fills this type. CurrencyCode and RateType echo the request.
			/// </summary>
			public string CurrencyCode;
			public string RateType;
			public string Description;
			public CurrencyRateOperator RateOperator;
			public CurrencyDateMatch DateMatch;
			public string SourceOfRates;
		}

		public enum CurrencyRateType
		{
			/// <summary>
			/// The numeric values here are cast straight to the native rate-type enum in
			/// CurGetCurRate.
			/// </summary>
			Direct = 1,
			Composite = 2,
			Floating = 3
		}

		[Serializable()]
		public class CurrencyRate
		{
			/// <summary>
			/// ConvertRate fills these fields. A non-member in CurIsBlockMember gets an instance
			/// with default fields.
			/// </summary>
			public string HomeCurrency;
			public string RateType;
			public string SourceCurrency;
			public DateTime RateDate;
			public decimal Rate;
			public decimal Spread;
			public CurrencyDateMatch DateMatch;
			public CurrencyRateOperator RateOperator;
		}
	}
}
