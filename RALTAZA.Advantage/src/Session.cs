using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;

using RALTAZA.Advantage.Server;

/// <summary>
/// The namespace that contains all the references to session objects that are common to all products.
/// </summary>
namespace RALTAZA.Advantage
{
	/// <summary>
	/// Summary description for RaltazaSession.
	/// </summary>
	[ProgId("RALTAZA.NET.Session"), ClassInterface(ClassInterfaceType.None), Guid("D9D5DD04-4BA4-4d07-955E-2E71AAFF6C73")]
    public class Session : ISessionComInterop, IDisposable, ISession
	{
        /// <summary>
        /// remote connection protocols
        /// </summary>
        public enum RemoteConnectProtocol
        {
            /// <summary>
            /// standard TCP which is unencrypted, registered on a local network
            /// </summary>
            Tcp,
            /// <summary>
            /// HTTP, which is fully encrypted, can run over the local network
            /// or over a public normal HTTP port (default = 80)
            /// </summary>
            Http,
            /// <summary>
            /// HTTPS, fully encrypted (SSL), can run over the local network
            /// or over a public secure HTTP port (SSL, default = 443)
            /// </summary>
            Https,
        };

        #region Private & Internal Variables
        //This is a magic number which shows that the AS was instantiated from the .NET wrapper.
        //Refer to a parameter (lKey) of Init method and Init method of ASSession for more details.
        internal const int _sessionInitKey = 201833092;

        /// <summary>
        /// _svrSession is the server session object
        /// </summary>
        private Server.Session _svrSession;
        /// <summary>
        /// contains session specific information
        /// </summary>
        private RALTAZA.Advantage.Server.Session.SessionInfo _sessionInfo;
		private bool _ondemandPropertiesLoaded = false;			// set to true when on demand properties are loaded

        private IChannel _registeredChannel = null;
        private System.Threading.Timer _pingTimer = null;
        private bool _sharedPingTimer = false;          // true when _pingTimer is the original session's, copied into a clone
        private SpyLog _trace;
        private Version _svrVersion;

        private const string REGKEY_CONFIGURATION = "SOFTWARE\\RALTAZA International, Inc.\\RALTAZA\\Configuration";
        private const string REGVAL_REMOTINGPORT = "RemotingMgrPort";
        private const string REGVAL_REMOTINGCUSTOMCHANNEL = "RemotingCustomChannel";
        #endregion

        /// <summary>
        /// the constructor
        /// </summary>
        public Session()
		{
			_sessionInfo = null;
            _trace = new SpyLog(this);
			_trace.Write("Session created");
		}

        /// <summary>
        /// block creating extra instances of session objects
        /// </summary>
        /// <param name="original">session object that instantiated me</param>
        /// <param name="svrSession">ref to remote'able session object</param>
        /// <param name="sessionInfo">session cloned</param>
        private Session(Session original, RALTAZA.Advantage.Server.Session svrSession, RALTAZA.Advantage.Server.Session.SessionInfo sessionInfo)
        {
            _svrSession = svrSession;
            _sessionInfo = sessionInfo;
            _managedClient = original.ManagedClient;
            _svrVersion = _svrSession.GetServerVersion();
			_trace = new SpyLog(this);

            // copy these items from the original to the new/cloned
            // this is for situations where the user connects through seperate sessions without doing a remoteconnect, which causes
            // unwanted accumulation of channels and timer objects
            _registeredChannel = original._registeredChannel;
            _pingTimer = original._pingTimer;
            _sharedPingTimer = true;
        }

        internal RALTAZA.Advantage.Server.Session SvrSession
        {
            get
            {
                return _svrSession;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Perform tiedown of the object (close all handles + free memory)
        /// </summary>
        public void Dispose()
        {
            if (_svrSession != null)
            {
                _svrSession.Dispose();
                _svrSession = null;
            }

            // if there is no session object (whether its maintained locally or remotely), then it already disposed or was never initialized
            // so we should never get here!
            _sessionInfo = null;

            if (_pingTimer != null)
            {
                // a shared timer keeps the original session alive, so only the original stops it
                if (!_sharedPingTimer)
                    _pingTimer.Dispose();
                _pingTimer = null;
            }
        }

        #endregion

        #region Session Methods

        /// <summary>
        /// initializes the RALTAZA session object with some basic information about the application
        /// </summary>
        /// <param name="objectHandle">returned variable that is used to identify the object</param>
        /// <param name="appID">application that is running this object</param>
        /// <param name="programName">the name of the program</param>
        /// <param name="appVersion">the version of the application</param>
        /// <returns>true or false based on whether the function succeeded</returns>
        public bool Init (string objectHandle, string appID, string programName, string appVersion)
        {
            return InitEx(null, objectHandle, appID, programName, appVersion);
        }

        /// <summary>
        /// initializes the RALTAZA session object with some basic information about the application
        /// </summary>
        /// <param name="directory">system directory where session file is to be created</param>
        /// <param name="objectHandle">returned variable that is used to identify the object</param>
        /// <param name="appID">application that is running this object</param>
        /// <param name="programName">the name of the program</param>
        /// <param name="appVersion">the version of the application</param>
        /// <returns>true or false based on whether the function succeeded</returns>
        public bool InitEx(string directory, string objectHandle, string appID, string programName, string appVersion)
        {
            return InitEx2(directory, objectHandle, appID, programName, appVersion, 0);
        }

        /// <summary>
        /// initializes the RALTAZA session object with some basic information about the application
        /// </summary>
        /// <param name="directory">system directory where session file is to be created</param>
        /// <param name="objectHandle">returned variable that is used to identify the object</param>
        /// <param name="appID">application that is running this object</param>
        /// <param name="programName">the name of the program</param>
        /// <param name="appVersion">the version of the application</param>
        /// <param name="behavior">0 = Default initializes the full session object, 1 = Initializes a partial session object to save time and resources</param>
        public bool InitEx2(string directory, string objectHandle, string appID, string programName, string appVersion, int behavior)
        {
            if (_svrSession == null)
            {
                _svrSession = new RALTAZA.Advantage.Server.Session(_sessionInitKey);
                _svrVersion = _svrSession.GetServerVersion();
            }

            try
            {
                _sessionInfo = _svrSession.InitEx2(directory, _sessionInitKey, objectHandle, appID.ToUpper(), programName.ToUpper(), appVersion.ToUpper(), SystemInformation.ComputerName, true, behavior);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            // if we want low encryption, make sure there isn't temporary high encryption as it may have been turned on indirectly (via an internal call to another product)
            if (IsOpened && !_encrypt)
            {
                _trace.Write("Low encryption setting, turning off encryption from now on.");
                ClientChannelSink.UseEncryption = false;
            }

            return _sessionInfo != null;
        }

        /// <summary>
        /// check whether there is a custom configuration setting for the remoting port
        /// </summary>
        /// <returns></returns>
        private int DiscoverRemotingPort()
        {
            int port = 0;

            RegistryKey configkey = Registry.LocalMachine.OpenSubKey(REGKEY_CONFIGURATION);

            if (configkey != null)
            {
                port = int.Parse(configkey.GetValue(REGVAL_REMOTINGPORT, 0).ToString());
                configkey.Close();
            }

            return port;
        }

        /// <summary>
        /// check whether we should use a custom client channel for remoting
        /// </summary>
        /// <returns></returns>
        private bool CustomChannel()
        {
            bool blnCustom = true;

            RegistryKey oConfigKey = Registry.LocalMachine.OpenSubKey(REGKEY_CONFIGURATION);

            if (oConfigKey != null)
            {
                if (int.Parse(oConfigKey.GetValue(REGVAL_REMOTINGCUSTOMCHANNEL, 1).ToString()) == 0)
                {
                    blnCustom = false;
                }

                oConfigKey.Close();
            }

            return blnCustom;
        }

        private void PingSession(object state)
        {
            try
            {
                ((ILease)state).Renew(_sessionTimeout);
            }
            catch (Exception)
            {
                // the server is out of reach; the next call on the session reports it
            }
        }

        /// <summary>
        /// opens a remote sessionn based on TCP
        /// </summary>
        /// <param name="hostname">the server's machine name</param>
        /// <param name="username">user to log in as</param>
        /// <param name="domain">the domain of the user to log in as</param>
        /// <param name="password">the password to login as</param>
        public void RemoteConnect(string hostname, string username, string domain, string password)
        {
            string[] temp = hostname.Split(':');

            if (temp.Length < 1)
                throw new ArgumentException();

            string host = temp[0];

            int port = 0;
            if (temp.Length > 1)
                port = int.Parse(temp[1]);

            RemoteConnect(RemoteConnectProtocol.Tcp, host, port, username, domain, password);
        }

        private TimeSpan _sessionTimeout = TimeSpan.Zero;
        private bool _encrypt = true;

        /// <summary>
        /// opens a remote session based on TCP, HTTP or HTTPS
        /// </summary>
        /// <param name="protocol">the remoting protocol to use (TCP, HTTP, HTTPS)</param>
        /// <param name="hostname">the server's machine name</param>
        /// <param name="port">the port number to connect over</param>
        /// <param name="username">user to log in as</param>
        /// <param name="domain">the domain of the user to log in as</param>
        /// <param name="password">the password to login as</param>
        public void RemoteConnect(RemoteConnectProtocol protocol, string hostname, int port, string username, string domain, string password)
        {
            if (protocol != RemoteConnectProtocol.Tcp)
                throw new NotSupportedException();

            IChannel chan;
            string prefix;
            switch (protocol)
            {
                case RemoteConnectProtocol.Tcp:
                    if (CustomChannel())
                    {
                        // use custom formatter with crypto client channel at the bottom (after the client wants to connect)
                        BinaryClientFormatterSinkProvider fmt = new BinaryClientFormatterSinkProvider();
                        ClientChannelSinkProvider encryptSink = new ClientChannelSinkProvider();
                        fmt.Next = encryptSink;

                        chan = new TcpClientChannel("", fmt);
                    }
                    else
                    {
                        _trace.Write("Custom Channel turned OFF");
                        // use the standard binary formatter
                        // null means we take whatever binary formatter is reigstered
                        chan = new TcpClientChannel("", null);
                    }
                    prefix = "tcp://";
                    break;
                case RemoteConnectProtocol.Http:
                    chan = new HttpClientChannel();
                    prefix = "http://";
                    break;
                case RemoteConnectProtocol.Https:
                    chan = new HttpClientChannel();
                    prefix = "https://";
                    break;
                default:
                    throw new ArgumentException();
            }

            // unregister previous
            if (_registeredChannel != null)
                ChannelServices.UnregisterChannel(_registeredChannel);

            // register new
            ChannelServices.RegisterChannel(chan, false);
            _registeredChannel = chan;

            // see if user requested port is different
            if (port == 0)
                port = DiscoverRemotingPort();

            // try to connect to the remoting manager on the remote side
            string remoteURL = prefix + hostname + ":" + port + "/RemotingManagerService/RemotingManager";
            RemotingManager serverRemotingManager;
            try
            {
                serverRemotingManager = (RemotingManager)Activator.GetObject(typeof(RemotingManager), remoteURL);
            }
            catch (Exception)
            {
                if (ManagedClient)
                    throw;
                else
                    Marshal.ThrowExceptionForHR(-2147467235);

                // won't get here
                return;
            }

            int sessionPort;
            try
            {
                ClientChannelSink.UseEncryption = true;
                sessionPort = serverRemotingManager.RequestAccess(username, domain, password);
            }
            catch (RemotingManagerException)
            {
                if (ManagedClient)
                    throw;
                else
                {
                    // This is a best effort to get the convention that the common COM exception would use.
                    int errorCode = unchecked((int)0x80070005);
                    throw new COMException("Access denied", errorCode);
                }
            }

            string uriSession = prefix + hostname + ":" + sessionPort + "/a4wnetsv/";
            try
            {
                _svrSession = (RALTAZA.Advantage.Server.Session)Activator.CreateInstance(typeof(RALTAZA.Advantage.Server.Session),
                    new object[] { _sessionInitKey },
                    new object[] { new UrlAttribute(uriSession) });
            }
            catch (Exception)
            {
                throw;
            }

            // stop the keepalive of a previous connection (a shared one stays with the original session)
            if (_pingTimer != null && !_sharedPingTimer)
                _pingTimer.Dispose();
            _pingTimer = null;
            _sharedPingTimer = false;

            // turn keepalive on or off depending on the server setting
            _sessionTimeout = _svrSession.InactivityTimeout;
            if (_sessionTimeout.TotalSeconds > 0)
            {
                long pingInterval = (long)(_sessionTimeout.TotalMilliseconds / 2);

                _trace.Write("Ping interval: {0} ms", pingInterval);

                ILease lease = (ILease)_svrSession.GetLifetimeService();

                TimerCallback pingCallback = new TimerCallback(PingSession);
                _pingTimer = new System.Threading.Timer(pingCallback, lease, pingInterval, pingInterval);
            }

            // check if server requested encryption or not
            int encrypt = 1;
            try
            {
                object o = _svrSession.GetServerProperty("ENCRYPTION");

                if (o != null)
                    encrypt = (int)o;
            }
            catch (Exception)
            {
                // let whatever happens be dealt with later
            }

            if (encrypt == 0)
                _encrypt = false;

            _svrVersion = _svrSession.GetServerVersion();
        }
        /// <summary>
        /// Opens a business logic session (by logging on as a given user)
        /// </summary>
        /// <param name="userID">user ID </param>
        /// <param name="password">password of the user</param>
        /// <param name="companyID">the organization for which the application will run</param>
        /// <param name="sessionDate">the session date to work at</param>
        /// <param name="flags">see OpenEnum</param>
        /// <returns></returns>
        public void Open(string userID, string password, string companyID, DateTime sessionDate, int flags)
        {
            if (_svrSession == null)
            {
                // init must be called prior to open
                if (ManagedClient)
                    throw new SessionException(SessionExceptionReason.NotInitialized);
                else
                    throw new COMException();
            }

            try
            {
                // all incoming Open requests should be encrypted, since there is cloning in the AS Session object,
                // and we should not assume that the client is different than the server setting
                ClientChannelSink.UseEncryption = true;
                _sessionInfo = _svrSession.Open(userID, password, companyID, sessionDate, flags, true);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            // if we want low encryption, make sure there isn't temporary high encryption as it may have been turned on indirectly (via an internal call to another product)
            if (!_encrypt)
            {
                _trace.Write("Low encryption setting, turning off encryption from now on.");
                ClientChannelSink.UseEncryption = false;
            }
        }
        /// <summary>
        /// return the version of the AS (NOT the client wrapper)
        /// </summary>
        /// <param name="Version">version</param>
        /// <returns></returns>
        public void GetASVersion(out string Version)
        {
            if (_svrSession == null)
            {
                // init must be called prior to open
                if (ManagedClient)
                    throw new SessionException(SessionExceptionReason.NotInitialized);
                else
                    throw new COMException();
            }

            try
            {
                _svrSession.GetASVersion(out Version);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }
        /// <summary>
        /// Reinitialize the CS Security Manager connection
        /// </summary>
        public void ActivateASCS()
        {
            if (_svrSession == null)
            {
                if (ManagedClient)
                    throw new SessionException(SessionExceptionReason.NotInitialized);
                else
                    throw new COMException();
            }

            try
            {
                _svrSession.ActivateASCS();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

        }

        /// <summary>
        /// Opens a business logic session in a trusted manner (using Windows user credentials)
        /// </summary>
        /// <param name="domain">Windows domain</param>
        /// <param name="winUserID">Windows user ID</param>
        /// <param name="password">Windows password</param>
        /// <param name="companyID">the organization for which the application will run</param>
        /// <param name="sessionDate">the session date to work at</param>
        /// <param name="flags">see OpenEnum</param>
        /// <returns></returns>
        public void OpenWin(string domain, string winUserID, string password, string companyID, DateTime sessionDate, int flags)
        {
            if (_svrSession == null)
            {
                // init must be called prior to open
                if (ManagedClient)
                    throw new SessionException(SessionExceptionReason.NotInitialized);
                else
                    throw new COMException();
            }

            try
            {
                // all incoming Open requests should be encrypted, since there is cloning in the AS Session object,
                // and we should not assume that the client is different than the server setting
                ClientChannelSink.UseEncryption = true;
                string inputUser = "";
                string inputDomain = "";
                string strSid = string.Empty;
                domain = domain.Trim();
                winUserID = winUserID.Trim();

                // Validate that only authenticated windows users can open a Raltaza session

                // Get authenticated windows domain (the part before the backslash)
                string currentName = WindowsIdentity.GetCurrent().Name;
                int pos = 0;
                while (pos < currentName.Length && currentName[pos] != '\\')
                {
                    inputDomain = inputDomain + currentName[pos];
                    pos++;
                }

                // Get the authenticated windows user name (the part after the backslash)
                for (pos = pos + 1; pos < currentName.Length; pos++)
                {
                    inputUser = inputUser + currentName[pos];
                }

                // If the passport is an empty passport OR (the user id and the domain match)
                if ((domain.Length == 0 && winUserID.Length == 0) || (String.Compare(domain, inputDomain, true) == 0 && String.Compare(winUserID, inputUser, true) == 0))
                {
                    strSid = getSid(inputDomain, inputUser);
                    _sessionInfo = _svrSession.OpenWin(inputDomain, inputUser, password, strSid, companyID, sessionDate, flags, true);
                }
                else
                {
                    _sessionInfo = _svrSession.OpenWin(domain, winUserID, password, strSid, companyID, sessionDate, flags, true);
                }
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            if (!_encrypt)
            {
                _trace.Write("Low encryption setting, turning off encryption from now on.");
                ClientChannelSink.UseEncryption = false;
            }
        }

        private string getSid(string domain, string user)
        {
            try
            {
                IntPtr sidBytes = IntPtr.Zero;
                Int32 cbSid = 0;
                Int32 cbDomainLength = 0;
                Int32 use = 0;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string qual = domain.Trim() + @"\" + user.Trim();
                LookupAccountName(string.Empty, qual, sidBytes, ref cbSid, sb, ref cbDomainLength, ref use);

                sb = new System.Text.StringBuilder(cbDomainLength);
                sidBytes = Marshal.AllocHGlobal(cbSid);

                if (!LookupAccountName(string.Empty, qual, sidBytes, ref cbSid, sb, ref cbDomainLength, ref use))
                {
                    Marshal.FreeHGlobal(sidBytes);
                    throw new SessionException(SessionExceptionReason.ErrorInSecurity);
                }
                IntPtr sidstring = IntPtr.Zero;
                if (!ConvertSidToStringSid(sidBytes, ref sidstring))
                {
                    Marshal.FreeHGlobal(sidBytes);
                    throw new SessionException(SessionExceptionReason.ErrorInSecurity);
                }
                if (sidBytes != IntPtr.Zero)
                    Marshal.FreeHGlobal(sidBytes);
                if (sidstring == IntPtr.Zero)
                {
                    throw new SessionException(SessionExceptionReason.ErrorInSecurity);
                }
                string strSid = Marshal.PtrToStringAuto(sidstring);
                Marshal.FreeHGlobal(sidstring);
                return strSid;
            }
            catch (SessionException ex)
            {
                if (ManagedClient)
                    throw;
                else
                    throw ex.InnerException;
            }
        }

        [DllImport("advapi32.dll", EntryPoint = "LookupAccountName",
             CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LookupAccountName(
             string lpSystemName, string lpAccountName,
             IntPtr psid,
             ref Int32 cbsid,
             StringBuilder domainName, ref Int32 cbdomainLength,
             ref Int32 use);

        [DllImport("advapi32.dll", EntryPoint = "ConvertSidToStringSid",
            CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ConvertSidToStringSid(
            IntPtr Sid,
            ref IntPtr sidString);

        /// <summary>
        /// check whether the session was opened
        /// </summary>
        private void CheckSessionOpened()
        {
            if (!IsOpened)
                throw new SessionException(SessionExceptionReason.NotOpened);
        }

        /// <summary>
        /// opens a data access object using an initialized business logic session
        /// </summary>
        /// <param name="type">DBLink type</param>
        /// <param name="flags">configuration flags for the DBLink</param>
        /// <returns>the DBLink</returns>
        public DBLink OpenDBLink(DBLinkType type, DBLinkFlags flags)
        {
            CheckSessionOpened();

            Server.DBLink svrDBLink = null;
            try
            {
                svrDBLink = _svrSession.OpenDBLink(type, flags);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new DBLink(this, svrDBLink, type, flags);
        }

        public IDBLink OpenIDBLink(DBLinkType type,DBLinkFlags flags)
        {
            return OpenDBLink(type, flags);
        }

        /// <summary>
        /// sets the return code used by the legacy COBBIT templates
        /// </summary>
        /// <param name="returnCode">legacy code to set</param>
        public void SetLegacyReturnCode(short returnCode)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.SetLegacyReturnCode(returnCode);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// returns the requested currency object
        /// </summary>
        /// <param name="currencyCode">currency code</param>
        /// <returns>the currency object</returns>
        [System.Obsolete("Use the DBLink's GetCurrency method instead.")]
        public Currency GetCurrency(string currencyCode)
        {
            CheckSessionOpened();

            RALTAZA.Advantage.Server.Session.Currency currency;
            try
            {
                currency = _svrSession.CurGetCurrency(currencyCode);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new Currency(this, currency);
        }

        /// <summary>
        /// returns requested currency rate table object
        /// </summary>
        /// <param name="currencyCode">currency code</param>
        /// <param name="rateType">rate type</param>
        /// <returns>the currency rate table object</returns>
        [System.Obsolete("Use the DBLink's GetCurrencyTable method instead.")]
        public CurrencyTable GetCurrencyTable(string currencyCode, string rateType)
        {
            CheckSessionOpened();

            RALTAZA.Advantage.Server.Session.CurrencyTable curTable;
            try
            {
                curTable = _svrSession.CurGetCurrencyTable(currencyCode, rateType);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new CurrencyTable(curTable);
        }

        /// <summary>
        /// gets a currency rate
        /// </summary>
        /// <param name="homeCurrency">home currency</param>
        /// <param name="rateType">rate type</param>
        /// <param name="sourceCurrency">source currency</param>
        /// <param name="date">effective date of rate</param>
        /// <returns>the currency rate object</returns>
        [System.Obsolete("Use the DBLink's GetCurrencyRate method instead.")]
        public CurrencyRate GetCurrencyRate(string homeCurrency, string rateType, string sourceCurrency, DateTime date)
        {
            CheckSessionOpened();

            RALTAZA.Advantage.Server.Session.CurrencyRate curRate;
            try
            {
                curRate = _svrSession.CurGetCurRate(homeCurrency, rateType, sourceCurrency, date, RALTAZA.Advantage.Server.Session.CurrencyRateType.Direct);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new CurrencyRate(curRate);
        }

        /// <summary>
        /// gets a composite currency rate  X -> Y -> HomeCurrency
        /// </summary>
        /// <param name="homeCurrency">home currenyc</param>
        /// <param name="rateType">rate type</param>
        /// <param name="sourceCurrency">source currency</param>
        /// <param name="date">effective date of rate</param>
        /// <returns>the currency rate object</returns>
        [System.Obsolete("Use the DBLink's GetCurrencyRateComposite method instead.")]
        public CurrencyRate GetCurrencyRateComposite(string homeCurrency, string rateType, string sourceCurrency, DateTime date)
        {
            CheckSessionOpened();

            RALTAZA.Advantage.Server.Session.CurrencyRate curRate;
            try
            {
                curRate = _svrSession.CurGetCurRate(homeCurrency, rateType, sourceCurrency, date, RALTAZA.Advantage.Server.Session.CurrencyRateType.Composite);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new CurrencyRate(curRate);
        }

        /// <summary>
        /// gets a floating currency rate  HomeCurrency / Y -> X
        /// </summary>
        /// <param name="homeCurrency">home currency</param>
        /// <param name="rateType">rate type</param>
        /// <param name="sourceCurrency">source currency</param>
        /// <param name="date">effective date of rate</param>
        /// <returns>the currency rate object</returns>
        [System.Obsolete("Use the DBLink's GetCurrencyRateFloating method instead.")]
        public CurrencyRate GetCurrencyRateFloating(string homeCurrency, string rateType, string sourceCurrency, DateTime date)
        {
            CheckSessionOpened();

            RALTAZA.Advantage.Server.Session.CurrencyRate curRate;
            try
            {
                curRate = _svrSession.CurGetCurRate(homeCurrency, rateType, sourceCurrency, date, RALTAZA.Advantage.Server.Session.CurrencyRateType.Floating);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new CurrencyRate(curRate);
        }

        /// <summary>
        /// returns the description of a given rate type
        /// </summary>
        /// <param name="rateType">the rate type</param>
        /// <param name="rateTypeDescription">the rate type's description</param>
        /// <returns></returns>
        [System.Obsolete("Use the DBLink's GetCurrencyRateTypeDescription method instead.")]
        public bool GetCurrencyRateTypeDescription(string rateType, out string rateTypeDescription)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetCurRateTypeDescription(rateType, out rateTypeDescription);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// International enhancement function.  Gets the resource string from the resource hook.
        /// </summary>
        /// <param name="appID">Two letter Application ID to specify which resource hook</param>
        /// <param name="rscID">String Resource ID</param>
        /// <returns></returns>
        public string RscGetString(string appID, int rscID)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.RscGetString(appID, rscID);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Creates an A4W profile
        /// </summary>
        /// <remarks>
        /// This function creates an A4W profile.  Any changes made outside of any of the product Setups must be declared to the security setup by using this method or setting the flag V_ASAVEMENUCUST to 1 in Preferences.
        /// </remarks>
        /// <param name="profileID">New profile to be created</param>
        /// <param name="profileDesc">The profile's description</param>
        [System.Obsolete("Use the DBLink's CreateProfile method instead.")]
        public void CreateProfile(string profileID, string profileDesc)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.CreateProfile(profileID, profileDesc);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Retrieves all profiles in CS.  Normally not used externally.
        /// </summary>
        /// <param name="profileIDs"></param>
        /// <param name="profileDescs"></param>
        [System.Obsolete("Use the DBLink's GetProfiles method instead.")]
        public void GetProfiles(out string[] profileIDs, out string[] profileDescs)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.GetProfiles(out profileIDs, out profileDescs);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
            catch (System.Exception ex)
            {
                if (ManagedClient)
                {
                    throw;
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException(ex.Message);
                }
            }
        }

        /// <summary>
        /// This function retrieves the security customizations saved in CS (Customization Server).
        /// </summary>
        /// <param name="profileID">Profile ID</param>
        /// <param name="uiKey">returns the UI keys for each profile ID</param>
        /// <returns></returns>
        [System.Obsolete("Use the DBLink's GetProfileCustomizations method instead.")]
        public string[] GetProfileCustomizations(string profileID, string uiKey)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetProfileCustomizations(profileID, uiKey);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function allows administrators to save secured customizations of the user interface to the Customization Server (CS).
        /// </summary>
        /// <param name="profileIDs">Profile ID's separated by a pipe (|) character</param>
        /// <param name="uiKey">UIObject + "@" + Keyword = uiKey</param>
        /// <param name="hiddenControls">Controls to save</param>
        [System.Obsolete("Use the DBLink's SaveProfileCustomizations method instead.")]
        public void SaveProfileCustomizations(string[] profileIDs, string uiKey, string[] hiddenControls)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.SaveProfileCustomizations(profileIDs, uiKey, hiddenControls);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function allows you to retrieve the security customizations saved in USR (User File).
        /// </summary>
        /// <param name="uiKey">UIObject + "@" + Keyword = uiKey</param>
        /// <returns>hidden controls</returns>
        [System.Obsolete("Use the DBLink's GetUserCustomizations method instead.")]
        public string[] GetUserCustomizations(string uiKey)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetUserCustomizations(uiKey);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// creates an object handle
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="objectKey"></param>
        /// <param name="objectHandle"></param>
        /// <param name="clsid"></param>
        /// <param name="codebase"></param>
        public void CreateObjectHandle(string objectID, string objectKey, out string objectHandle, out string clsid, out string codebase)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.CreateObjectHandle(objectID, objectKey, out objectHandle, out clsid, out codebase);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// returns the object key for creating an object handle
        /// </summary>
        /// <returns></returns>
        public string GetObjectKey()
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetObjectKey();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// gets the object's GUID
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="reserved"></param>
        /// <param name="clsid">reserved...always null</param>
        /// <param name="codebase">the codebase for the object in the form of a string</param>
        /// <returns></returns>
        public bool GetObjectCLSID(string objectID, int reserved, out string clsid, out string codebase)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetObjectCLSID(objectID, reserved, out clsid, out codebase);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// returns the list of installed reports for the given application
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public string[] GetInstalledReports(string appID)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetInstalledReports(appID);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// returns a client printer setting (now obsolete, use GetBOReportType)
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="primaryKey"></param>
        /// <param name="secondaryKey"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public bool GetIniFileKey(string appID, string primaryKey, string secondaryKey, out string keyData)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.GetIniFileKey(appID, primaryKey, secondaryKey, out keyData);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }


        /// <summary>
        /// sets the password for the current used
        /// </summary>
        /// <param name="userID">the user ID</param>
        /// <param name="oldPW">the old password</param>
        /// <param name="newPW">the new password</param>
        /// <returns></returns>
		public bool SetPW (string userID, string oldPW, string newPW)
		{
            // set password over encrypted channel
            bool oldEnc = ClientChannelSink.UseEncryption;
            ClientChannelSink.UseEncryption = true;
            try
            {
                return _svrSession.SetPW(userID, oldPW, newPW);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
			}
            finally
            {
                ClientChannelSink.UseEncryption = oldEnc;
            }
        }

        /// <summary>
        /// sets the password for the current using with error code
        /// </summary>
        /// <param name="userID">the user ID</param>
        /// <param name="oldPW">the old password</param>
        /// <param name="newPW">the new password</param>
        /// <param name="bChanged">Indicates if the password changed</param>
        /// <returns></returns>
        public int SetPWWithErrorCode(string userID, string oldPW, string newPW, out bool bChanged)
        {
            // set password over encrypted channel
            bool oldEnc = ClientChannelSink.UseEncryption;
            ClientChannelSink.UseEncryption = true;
            int iResult = 0;
            try
            {
                iResult = _svrSession.SetPWWithErrorCode(userID, oldPW, newPW, out bChanged);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
            finally
            {
                ClientChannelSink.UseEncryption = oldEnc;
            }
            return iResult;
		}

        /// <summary>
        /// This function handles does a password expire check.
        /// </summary>
        /// <param name="userID"> The user who is logging in</param>
        /// <param name="PW"> The password</param>
        /// <param name="ExpiresToday"> Does the password expire today</param>
        /// <param name="ExpiresInTwoWeeks"> Does it expire within the next two weeks</param>
        /// <param name="DaysLeft"> How many days are left before it expires.</param>
        public void DoesPWExpireToday(string userID, string PW, out bool ExpiresToday, out bool ExpiresInTwoWeeks, out int DaysLeft )
		{
            CheckSessionOpened();

            // set password over encrypted channel
            bool oldEnc = ClientChannelSink.UseEncryption;
            ClientChannelSink.UseEncryption = true;
            try
            {
                _svrSession.DoesPWExpireToday(userID, PW, out ExpiresToday, out ExpiresInTwoWeeks, out DaysLeft); 
            }
            catch(SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
            catch (System.Exception ex)
            {
                if (ManagedClient)
                {
                    throw;
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException(ex.Message);
                }
            }
            finally
            {
                ClientChannelSink.UseEncryption = oldEnc;
            }
		}

        /// <summary>
        /// This returns the minimum required password length.
        /// </summary>
        /// <returns></returns>
        public int GetMinimumPasswordLength()
        {
            try
            {
                return _svrSession.GetMinimumPasswordLength();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>Macro support - fourth generation</summary>
        public int GetMacroData()
        {
            try
            {
                return _svrSession.GetMacroData();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }


        /// <summary>
        /// transfers messages from the session file to the client
        /// </summary>
        /// <param name="lDataSize">size of the data to transfer</param>
        /// <param name="lNum">message number to retrieve</param>
        /// <param name="data">databuffer to transfer</param>
        /// <param name="DataOut">returned message</param>
        public void GetStatusString (int lDataSize, int lNum, byte [] data, out string DataOut)
		{
            try
            {
                _svrSession.GetStatusString(lDataSize, lNum, data, out DataOut);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// transfer messages from a client to the session file
        /// </summary>
        /// <param name="lDataSize">size of the data to transfer</param>
        /// <param name="lNum">message number</param>
        /// <param name="DataIn">data to transfer</param>
        /// <param name="DataOut">return code</param>
        public void SetStatusString (int lDataSize, int lNum, string DataIn, out byte [] DataOut)
		{
            try
            {
                _svrSession.SetStatusString(lDataSize, lNum, DataIn, out DataOut);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// transfer flag data to the client
        /// </summary>
        /// <param name="lDataSize">size of the data to transfer</param>
        /// <param name="lNum">flag group ID to retrieve</param>
        /// <param name="DataIn">not used</param>
        /// <param name="DataOut">bits for the flag group</param>
        public void GetFlagData(int lDataSize, int lNum, byte [] DataIn, out byte [] DataOut)
		{
            try
            {
                _svrSession.GetFlagData(lDataSize, lNum, DataIn, out DataOut);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// transfer flag data from a client to the Session file
        /// </summary>
        /// <param name="lDataSize">size of the data to transfer</param>
        /// <param name="lNum">flag group ID</param>
        /// <param name="DataIn">bits for the flag group ID</param>
        /// <param name="DataOut">not used</param>
        public void SetFlagData (int lDataSize, int lNum, byte [] DataIn, out byte [] DataOut)
		{
            try
            {
                _svrSession.SetFlagData(lDataSize, lNum, DataIn, out DataOut);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// clones an existing session object into a new session object for multiprocessing.
        /// Use DBLink objects to communicate among multiple sessions.
        /// By design, this .NET wrapper will not allow the Clone method to be executed with a Int64 OrgRecordID
        /// as the Raltaza session file objects are meant to be cloned by CompanyID
        /// Please look up OrgsGetInfo() to retrieve the CompanyID
        /// </summary>
        /// <param name="orgID">Selected CompanyID</param>
        /// <returns>a new session object</returns>
        public Session Clone(string orgID)
		{
			CheckSessionOpened();

            RALTAZA.Advantage.Server.Session svrSession;
            RALTAZA.Advantage.Server.Session.SessionInfo info;
            try
            {
                svrSession = _svrSession.Clone(orgID, out info);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new Session(this, svrSession, info);
		}

        public ISession IClone(string orgID)
        {
            return Clone(orgID);
        }

        /// <summary>
        /// This function returns license details that could be used to determine if the application is running on a trial license or not. 
        /// </summary>
        /// <remarks>
        /// Applications should maintain a valid SessionDate during this method call . Without a valid SessionDate many of the license info will be erroneous .
        /// </remarks>
        /// <param name="appID">Two-letter application ID</param>
        /// <param name="appVersion">Version number</param>
        /// <returns>
        ///ltTerritory     The numerical ID of the license territory data file
        ///ltQualifier     Unused by any product; Future use
        ///ltExpiration    The expiration date of the license in generic days
        ///ltFlags         Contains 1 in the least significant bit if the expiration date is to be ignored
        ///ltMsgID         Contains the rsc string ID for the the ltMsgKey
        ///ltMsgKey        Contains the C string key for the license status
        ///
        ///The five most significant bits of ltStatus define the primary status indicator. The least significant 11 bits define the secondary status indicator. Although they are intended to be independent of each other, any number of  combinations are allowed.
        ///Bit mask values:
        ///Primary status:
        ///0x8000  -  Special license
        ///            Used with exe, COM and ActiveX Object applications. A variation of a regular non-trial license. Bit 0x2000 MUST be cleared. There is no bit to indicate a non-trial or living license; it is the absence of the trial bit and as long as there is no secondary status bits. This product is completely licensed.
        ///0x4000  -  Living license
        ///            'Used by ADV RaltaZa.exe, ADV Setup.exe and up to RALTAZA 5.5, all EXE applications which execute on session startup. Also, used by all OCX applications, e.g. Interapp. This bit MUST be cleared for regular applications like a module of RaltaZa64.ocx (Order Entry, Payroll etc). It is a non-trial license. Secondary bits must be checked for sub-status details like Expiration warning, License violation etc.
        ///0x2000  -  Trialing license
        /// This application is currently operating under a trial license.  Secondary status bits (except for bit 0x800) are valid. Once the product is upgraded from trialing to a Special or Living license this bit can then be cleared.
        ///Secondary status:
        ///0x0001 Obsolete Expiration warning For example if a living LIBAPP.DLL were opened on May 3, 1999, and expires on May 10, 1999, it would be on its seventh day of validity and return the following status: LicenseStatus = 5
        ///0x0002 License will be terminated at next reset
        ///0x0004 License violation, licensed users exceeded
        ///0x0008 Weekend violation
        ///0x0010 Time of day violation
        ///0x0020 This license is restricted and all components are not accessible
        ///0x0040 Seat exceeded absolute
        ///0x0080 Seat exceeded warning
        ///0x0100 Grace Expiration
        ///0x0400 Grace license violation
        ///0x0800 Grace license warning (more than 5 users because the system uploaded the new license in first-of-month)
        ///</returns>
        public LicenseStatus LicenseStatus(string appID, string appVersion)
		{
            try
            {
                return _svrSession.LicenseStatus(appID, appVersion);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        #region Session Maintained Properties

        /// <summary>
        /// PropertyGet retrieves secured properties from the User, Profile, or
        /// System Property Server Table depending on what the value of type is.
        /// </summary>
        /// <param name="objectID">A one or two-letter object ID designating the RaltaZa object in question (i.e. 1 = Session)</param>
        /// <param name="menuID">A one or two-letter brunch of object menu - Publication # (i.e. 6 = 1 6 Language for the Session Object)</param>
        /// <param name="keyword">Property key</param>
        /// <param name="appID">Two-letter application ID</param>
        /// <param name="appVersion">Version number</param>
        /// <param name="type">1=User, 2=Profile, 3=System</param>
        /// <param name="status">status is equal to the return value of PropGet. e.g. returns PPERROR_OK_FOUND if successful property retrieval, returns 0 if not</param>
        /// <returns>
        /// the application-specific value for a given keyword
        /// </returns>
		public object PropertyGet (string objectID, string menuID, string keyword, string appID, string appVersion, PropertyType type, out int status)
        {
            CheckSessionOpened();

            try
            {
                return _svrSession.PropGet(objectID, menuID, keyword, appID, appVersion, type, out status);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// without app ID and version - use with OEHook hooks
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="menuID"></param>
        /// <param name="keyword"></param>
        /// <param name="type"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public object PropertyGet(string objectID, string menuID, string keyword, PropertyType type, out int status)
        {
            return PropertyGet(objectID, menuID, keyword, _sessionInfo.AppID, _sessionInfo.AppVersion, type, out status);
        }

        /// <summary>
        /// saves the property value to the File Server Table based on the type specified for the key.
        /// </summary>
        /// <param name="objectID">A one or two-letter object ID designating the RaltaZa object in question (i.e. 1 = Session)</param>
        /// <param name="menuID">A one or two-letter brunch of object menu - Publication # (i.e. 6 = 1 6 Language for the Session Object)</param>
        /// <param name="keyword">Property key</param>
        /// <param name="appID">Two-letter application ID</param>
        /// <param name="appVersion">Version number</param>
        /// <param name="propertyValue">the value assigned to the property container for a specific keyword</param>
        /// <param name="status">status is equal to the return value of PropPut. e.g. returns PPERROR_OK_FOUND if successful property put, returns others if not</param>
		public void PropertyPut (string objectID, string menuID, string keyword, string appID, string appVersion, object propertyValue, out int status)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.PropPut(objectID, menuID, keyword, appID, appVersion, propertyValue, out status);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// without app ID and version - use with OEHook hooks
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="menuID"></param>
        /// <param name="keyword"></param>
        /// <param name="propertyValue"></param>
        /// <param name="status"></param>
        public void PropertyPut(string objectID, string menuID, string keyword, object propertyValue, out int status)
        {
            PropertyPut(objectID, menuID, keyword, _sessionInfo.AppID, _sessionInfo.AppVersion, propertyValue, out status);
        }

        /// <summary>
        /// Clears the session variable
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="menuID"></param>
        /// <param name="keyword"></param>
        /// <param name="appID"></param>
        /// <param name="appVersion"></param>
		public void PropertyClear (string objectID, string menuID, string keyword, string appID, string appVersion, out int status)
		{
            CheckSessionOpened();

            try
            {
                _svrSession.PropClear(objectID, menuID, keyword, appID, appVersion, out status);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// leaves app ID and version empty - used with OEHook hooks
        /// </summary>
        /// <param name="objectID"></param>
        /// <param name="menuID"></param>
        /// <param name="keyword"></param>
        /// <param name="status"></param>
        public void PropertyClear(string objectID, string menuID, string keyword, out int status)
        {
            PropertyClear(objectID, menuID, keyword, _sessionInfo.AppID, _sessionInfo.AppVersion, out status);
        }

        #endregion

        /// <summary>
        /// to get dependencies for creating object handles for drill downs.
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="pgmName"></param>
        /// <param name="appVersion"></param>
        /// <param name="language"></param>
        /// <param name="codebaseType"></param>
        /// <param name="clsids"></param>
        /// <param name="codebases"></param>
		public void GetDependencies (string appID, string pgmName, string appVersion, string language, Int16 codebaseType,out string [] clsids,out string [] codebases)
		{
            try
            {
                _svrSession.GetDependencies(appID, pgmName, appVersion, language, codebaseType, out clsids, out codebases);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// To stop all macro recording in the session.
        /// </summary>
		public void MacroPause ()
		{
            try
            {
                _svrSession.MacroPause();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// To resume recording macros after it has been paused.
        /// </summary>
		public void MacroResume()
		{
            try
            {
                _svrSession.MacroResume();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// To record an OLE object so\at it can be accessed from a macro.
        /// </summary>
        /// <remarks>A Non-Windows Application can use this SessionCOM function when adding an OLE Object, for instance a DataEntry, using the current Session object to enable recording for the DataEntry object.</remarks>
        /// <param name="hwnd">Can be NULL</param>
        /// <param name="objectName">A logical name of the object</param>
        public void MacroRecordObject(Int32 hwnd, string objectName)
        {
            try
            {
                _svrSession.MacroRecordObject(hwnd, objectName);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// To display the select print dialog to obtain the desired report format.
        /// </summary>
        /// <param name="reportName">Report mask required to check if the Output Type is valid for the report</param>
        /// <param name="programID">Report program identifier, can be NULL</param>
        /// <param name="menuID">Report program identifier</param>
        /// <returns>An initialized Report object.</returns>
        public Report ReportSelect(string reportName, string programID, string menuID)
        {
            CheckSessionOpened();

            Server.Report svrReport;
            Server.Report.ReportInfo info;
            try
            {
                svrReport = _svrSession.ReportSelect(reportName, programID, menuID, out info);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new Report(this, svrReport, info);
        }

        public IReport IReportSelect(string reportName, string programID, string menuID)
        {
            return ReportSelect(reportName, programID, menuID);
        }

        /// <summary>
        /// To return a newly created Meter
        /// </summary>
        /// <returns>A Meter from the Session object</returns>
        public Meter GetMeter()
        {
            CheckSessionOpened();

            Server.Meter svrMeter;
            try
            {
                svrMeter = _svrSession.GetMeter();
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new Meter(this, svrMeter);
        }

        public IMeter GetIMeter()
        {
            return GetMeter();
        }


        /// <summary>
        /// To return an initialized PrintSetup object.
        /// </summary>
        /// <remarks>Until reference to the PrintSetup is removed from this object, any changes are done on this object</remarks>
        /// <param name="programID">Program identifier, can be NULL Should match the program ID passed in with the ReportSelect function</param>
        /// <param name="menuID">Used only with non-window setups, can be NULL</param>
        /// <returns>An initialized PrintSetup object</returns>
        public PrintSetup GetPrintSetup(string programID, string menuID)
        {
            CheckSessionOpened();

            if (_sessionInfo.IsRemote)
            {
                throw new NotSupportedException();
            }

            Server.PrintSetup svrPrintSetup;
            try
            {
                svrPrintSetup = _svrSession.GetPrintSetup(programID, menuID);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new PrintSetup(this, svrPrintSetup);
        }

        public IPrintSetup GetIPrintSetup(string programID, string menuID)
        {
            return GetPrintSetup(programID, menuID);
        }

        /// <summary>
        /// Internal use only Do NOT use externally
        /// </summary>
        /// <param name="key"></param>
        /// <param name="filename"></param>
        /// <param name="root"></param>
        /// <param name="subDir"></param>
        /// <param name="data"></param>
        /// <param name="more"></param>
		public void InternalUpload (System.Int32 key, string filename, System.Int32 root, string subDir, System.Byte [] data, bool more)
		{
            if (key != _sessionInitKey)
                throw new SessionException(SessionExceptionReason.NotSpecified);

            try
            {
                _svrSession.Upload(filename, root, subDir, data, more);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Internal use only Do NOT use externally
        /// </summary>
        /// <param name="key"></param>
        /// <param name="root"></param>
        /// <param name="subPath"></param>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        /// <param name="moreFile"></param>
        /// <param name="moreData"></param>
        public void InternalDownload (System.Int32 key, int root, string subPath, out string filename, out byte[] data, out bool moreFile, out bool moreData)
		{
            if (key != _sessionInitKey)
                throw new SessionException(SessionExceptionReason.NotSpecified);

            try
            {
                _svrSession.Download(root, subPath, out filename, out data, out moreFile, out moreData);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Returns the datestamp on the given file
        /// </summary>
        /// <param name="strFileName">file name</param>
        /// <returns></returns>
		public DateTime GetDateFileLastModified (string strFileName)
		{
            CheckSessionOpened();

            try
            {
                return _svrSession.GetDateFileLastModified(strFileName);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

		//Macro functions for the DLL...
		//Second tier of RaltazaSession functions

        /// <summary>
        /// Allows a program to send a command to the Core Session object.
        /// </summary>
        /// <remarks>This is intended for external programs to manipulate macro recording or for product components to create Admin level macro entries.</remarks>
        /// <param name="cmdInString">Macro command (e.g. "1 6 @ MenuName Recording off")</param>
        public void SessionMacroAppend(string cmdInString)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.SessionMacroAppend(cmdInString);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Returns the RALTAZA UserID that the Windows user is mapped to.
        /// </summary>
        /// <param name="Domain">The Domain and WinUserID are used to determine the RALTAZA UserID.</param>
        /// <param name="WinUserID">The Domain and WinUserID are used to determine the RALTAZA UserID</param>
        /// <param name="RaltazaUserID">the returned RALTAZA userID</param>
        public void GetRaltazaUserID(string Domain, string WinUserID, out string RaltazaUserID)
        {
            this._svrSession.GetRaltazaUserID(Domain, WinUserID, out RaltazaUserID);
        }

        /// <summary>
        /// This function is used only by COBOL templates.  This function has no meaning in the Core Session object
        /// </summary>
        /// <param name="pReturnCode">return code for cobol template</param>
        public void GetLegacyReturnCode (out short pReturnCode)
		{
            CheckSessionOpened();

            try
            {
                _svrSession.GetLegacyReturnCode(out pReturnCode);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function allows you to create an object handle for a registered business logic object.
        /// </summary>
        /// <param name="objectID">Object ID</param>
        /// <param name="objectKey">Object Key from Session</param>
        /// <param name="sExtra">Extra parameters, may be empty ""</param>
        /// <param name="objectHandle">objectHandle</param>
        /// <param name="clsid">Returned Object GUID</param>
        /// <param name="codebase">Returned Codebase</param>
        public void CreateObjectHandle3(string objectID, string objectKey, string sExtra, out string objectHandle, out string clsid, out string codebase)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.CreateObjectHandle3(objectID, objectKey, sExtra, out objectHandle, out clsid, out codebase);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        ///This function creates a user token for logging on an Raltaza user with a mapped windows user without entering a password.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="pUserToken">Unique UserToken.</param>
        public void CreateUserToken(Int32 timeout, out string pUserToken)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.CreateUserToken(timeout, out pUserToken);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function deletes an existing windows user token
        /// </summary>
        /// <param name="UserToken">Valid Windows user token</param>
        public void DeleteUserToken(string UserToken)
        {
            CheckSessionOpened();

            try
            {
                _svrSession.DeleteUserToken(UserToken);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Logs a user to a specific company using a windows user token
        /// </summary>
        /// <remarks>
        /// A Windows user token must exist for this call to work.
        /// Only Windows authenticated users can Open Raltaza using a Token.
        /// If the windows user logs into windows using a local or domain user account, we need a way to get into Raltaza with just the token.
        /// Raltaza does not have some easy means of mapping domain users to Raltaza users.
        /// ** If using a domain account, first Log Onto Raltaza with your user id and password,  establishing the mapping between raltaza and windows accounts.
        /// ** Secondly, do not use the Raltaza User ID parameter in the Unity Connection window.  Simply log on as the windows user, and this Raltaza window will open straight away
        /// without the need for a password or user id.
        /// </remarks>
        /// <param name="userToken">Windows User Token</param>
        /// <param name="sessionDate">session date</param>
        /// <param name="flags">flags as in the Open method</param>
        public void OpenWithToken(string userToken, DateTime sessionDate, int flags)
        {
            if (_svrSession == null)
            {
                // init must be called prior to open
                if (ManagedClient)
                    throw new SessionException(SessionExceptionReason.NotInitialized);
                else
                    throw new COMException();
            }

            try
            {
                // all incoming Open requests should be encrypted, since there is cloning in the AS Session object,
                // and we should not assume that the client is different than the server setting
                ClientChannelSink.UseEncryption = true;
                _sessionInfo = _svrSession.OpenWithToken(userToken, sessionDate, flags, true);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            if (!_encrypt)
            {
                _trace.Write("Low encryption setting, turning off encryption from now on.");
                ClientChannelSink.UseEncryption = false;
            }
        }

        /// <summary>
        /// This function opens a data access object without requiring a business logic session to be created by the program.  
        /// Use this function for stateless applications, mobile applications, silent connections.
        /// </summary>
        /// <param name="type">DBLink type</param>
        /// <param name="flags">configuration flags for the DBLink</param>
        /// <returns>the DBLink</returns>
        public DBLink GetSessionIntDBLink(DBLinkType type, DBLinkFlags flags)
        {
            CheckSessionOpened();

            Server.DBLink svrDBLink = null;
            try
            {
                svrDBLink = _svrSession.GetSessionIntDBLink(type, flags);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }

            return new DBLink(this, svrDBLink, type, flags);
        }

        public IDBLink GetSessionIntIDBLink(DBLinkType type,DBLinkFlags flags) 
        {
            return GetSessionIntDBLink(type, flags);
        }

        /// <summary>
        /// This Function is used to forward an Advisor log request to the underlying AS as per input parameters
        /// </summary>
        /// <param name="eEvent">AdvisorEvent type to be logged</param>
        /// <param name="InfoTypes">Array of InfoTypes to Associate w/ Event in Log</param>
        /// <param name="Values">Array of Object Values Associated with InfoTypes</param>
        public void LogAdvisorEvent(AdvisorEvent eEvent, object[] InfoTypes, object[] Values)
        {
            try
            {
                _svrSession.LogAdvisorEvent(eEvent, InfoTypes, Values);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// To the get color code of a specific company
        /// </summary>
        /// <param name="OrgID">Company ID </param>
        /// <param name="ColorCode">AS returns the bank account color code. If never set by the user, the color code will be 0 Zero (black) by default.</param>
        public void GetCompanyColorCode(string OrgID, out int ColorCode)
        {
            try
            {
                _svrSession.GetCompanyColorCode(OrgID, out ColorCode);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function allows the application to find out the application modernization level as per server settings.
        /// 0 = Unmodernize all applications including .NET, 1 = Unmodernize AR, AP and WE, 2 = Unmodernize all applications except .NET
        /// </summary>
        /// <param name="AppID">Application ID</param>
        /// <param name="Level">Application Modernization Level</param>
        public void GetAppModernizationLevel(string AppID, out int Level)
        {
            try
            {
                _svrSession.GetAppModernizationLevel(AppID, out Level);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Internal Use Only Do NOT use externally
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="password"></param>
        /// <param name="securedOrgsCount"></param>
        /// <param name="orgs">Array of company items which is secured to userID</param>
        public void GetUserListOfCompanies(string userID, string password, out int securedOrgsCount, out Organization[] orgs)
        {
            try
            {
                RALTAZA.Advantage.Server.Session.Organization[] svrOrgs;
                _svrSession.GetUserListOfCompanies(userID, password, out securedOrgsCount, out svrOrgs);

                int orgCount = svrOrgs.Length;
                orgs = new Organization[orgCount];
                for (int i = 0; i < orgCount; i++)
                {
                    orgs[i] = new Organization(svrOrgs[i]);
                }
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        public void GetOffice365UserListOfCompanies(string tenantId, string audience, string token, string account, out int securedOrgsCount, out Organization[] orgs)
        {
            try
            {
                RALTAZA.Advantage.Server.Session.Organization[] svrOrgs;
                _svrSession.GetOffice365UserListOfCompanies(tenantId, audience, token, account, out securedOrgsCount, out svrOrgs);

                int orgCount = svrOrgs.Length;
                orgs = new Organization[orgCount];
                for (int i = 0; i < orgCount; i++)
                {
                    orgs[i] = new Organization(svrOrgs[i]);
                }
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException ?? x;
            }
        }

        /// <summary>
        /// Internal Use Only Do NOT use externally
        /// </summary>
        /// <param name="UserAuthenticatedLoC"></param>
        public void UserAuthenticatedListOfCompanies(out int UserAuthenticatedLoC)
        {
            try
            {
                _svrSession.UserAuthenticatedListOfCompanies(out UserAuthenticatedLoC);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// Internal Use Only Do NOT use externally
        /// </summary>
        /// <param name="outData"></param>
        public void getEngagementInfo(out string outData)
        {
            try
            {
                _svrSession.getEngagementInfo(out outData);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// This function checks if a given Raltaza userid / password is valid in the Raltaza user file.
        /// UserID and a password combination validation is done irrespective of the server settings
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool IsRaltazaUserCrendentialValid(string userId, string password)
        {
            return _svrSession.IsRaltazaUserCrendentialValid(userId, password);
        }

        #endregion

        /// <summary>
        /// to create a session
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="appID"></param>
        /// <param name="programName"></param>
        /// <param name="appVersion"></param>
        /// <param name="userID"></param>
        /// <param name="password"></param>
        /// <param name="companyID"></param>
        /// <param name="sessionDate"></param>
        public void CreateSession(string directory, string appID, string programName, string appVersion, string userID, string password, string companyID, DateTime sessionDate)
        {
            CreateSessionInternalTask(x => x.CreateSession(directory, appID.ToUpper(), programName.ToUpper(), appVersion.ToUpper(), userID, password, companyID, sessionDate));
        }

        /// <summary>
        /// Allows a server-side logoff of a web user. The function gets called internally after a timeout
        /// has passed. This allows us to clean up sessions that were unable to successfully close on a
        /// client break.
        /// </summary>
        public void LogoffWebUser(string sessionID, string userID)
        {
            if (_svrSession == null)
                _svrSession = new Server.Session(_sessionInitKey);

            try
            {
                _svrSession.LogoffWebUser(sessionID, userID);
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        /// <summary>
        /// to create a session with a 64-length character sessionID instead of 32
        /// </summary>
        public void CreateSessionEx(string directory, string appID, string programName, string appVersion, string sessionID, string userID, string password, string companyID, DateTime sessionDate)
        {
            CreateSessionInternalTask(x => x.CreateSessionEx(directory, appID.ToUpper(), programName.ToUpper(), appVersion.ToUpper(), sessionID, userID, password, companyID, sessionDate));
        }

        public void CreateOffice365Session(string directory, string appID, string programName, string appVersion, string tenantId, string audience, string token, string account, string companyID, DateTime sessionDate)
        {
            CreateSessionInternalTask(x => x.CreateOffice365Session(directory, appID.ToUpper(), programName.ToUpper(), appVersion.ToUpper(), tenantId, audience, token, account, companyID, sessionDate));
        }

        private void CreateSessionInternalTask(Func<RALTAZA.Advantage.Server.Session, RALTAZA.Advantage.Server.Session.SessionInfo> func)
        {
            if (_svrSession == null)
            {
                _svrSession = new RALTAZA.Advantage.Server.Session(_sessionInitKey);
                _svrVersion = _svrSession.GetServerVersion();
            }

            try
            {
                _sessionInfo = func.Invoke(_svrSession);
                _ondemandPropertiesLoaded = false;
            }
            catch (SessionException x)
            {
                if (ManagedClient)
                    throw;
                else
                    throw x.InnerException;
            }
        }

        #region Public Properties

        /// <summary>
        /// check whether the session was successfully opened
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return _sessionInfo != null;
            }
        }
        /// <summary>
        /// get the user ID logged on this session (empty string if not logged on)
        /// </summary>
        public string UserID
        {
            get
            {
                return IsOpened ? _sessionInfo.UserID : "";
            }
        }
        /// <summary>
        /// get the company the user is logged on as (empty string if not logged on)
        /// </summary>
        public string CompanyID
        {
            get
            {
                return IsOpened ? _sessionInfo.CompanyID : "";
            }
        }
        /// <summary>
        /// check whether this company is part of a consolidation...of course it should be if the user is logged on otherwise why are you asking?
        /// </summary>
        public bool CompanyIsCombined
        {
            get
            {
                return IsOpened && _sessionInfo.CompanyIsCombined;
            }
        }
        /// <summary>
        /// get the language for the user (empty string if not logged on)
        /// </summary>
        public string UserLanguage
        {
            get
            {
                return IsOpened ? _sessionInfo.UserLanguage : "";
            }
        }

        /// <summary>
        /// session date
        /// </summary>
		public DateTime SessionDate
		{
			get
            {
                if (IsOpened) 
					return _svrSession.SessionDate;
                else
					return DateTime.Now.Date;
            }
			set 
			{
                if (IsOpened)
                    _svrSession.SessionDate = value;
                else
                    throw new SessionException(SessionExceptionReason.NotOpened);
			}
		}
        /// <summary>
        /// application ID used in the creation of this session (empty string if not opened)
        /// </summary>
        public string AppID
        {
            get
            {
                return IsOpened ? _sessionInfo.AppID : "";
            }
        }
        /// <summary>
        /// application version used in the creation of this session (empty string if not opened)
        /// </summary>
        public string AppVersion
        {
            get
            {
                return IsOpened ? _sessionInfo.AppVersion : "";
            }
        }
        /// <summary>
        /// name of program as given in the Init
        /// </summary>
        public string ProgramName
        {
            get
            {
                return IsOpened ? _sessionInfo.ProgramName : "";
            }
        }
        /// <summary>
		/// returns the currently logged on product series only if not logged on to the session
        /// </summary>
        public ProductSeries Product
        {
            get
            {
                return IsOpened ? _sessionInfo.Product : ProductSeries.USAV45;
            }
        }
        /// <summary>
        /// returns the company name as stored in the session file from CMMAST table if not logged in other wise empty
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (IsOpened)
                {
                    if (_sessionInfo.CompanyName == null)
                        _sessionInfo.CompanyName = _svrSession.CompanyName;
                    return _sessionInfo.CompanyName;
                }
                else
                {
                    return "";
                }
            }
        }

        private void EnsureOndemandPropertiesLoaded()
        {
            if (!_ondemandPropertiesLoaded)
            {
                _svrSession.CheckStatus2(ref _sessionInfo);
                _ondemandPropertiesLoaded = true;
            }
        }

        /// <summary>
        /// Is CS activated on login
        /// </summary>
        public bool StatusCSActivated
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.CSActivated;
                }
                return false;
            }
        }
        /// <summary>
        /// the session.sessiondate within the fiscal date range for the company
        /// </summary>
        public bool StatusSessionDateInFiscal
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.DateInFiscal;
                }
                return false;
            }
        }
        /// <summary>
        /// is there a year at all
        /// </summary>
        public bool StatusSessionYearActive
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.PeriodActive;
                }
                return false;
            }
        }
        /// <summary>
        /// check if a default currency code is set
        /// </summary>
        public bool StatusHomeCurrencyExists
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.HomeCurrencyExists;
                }
                return false;
            }
        }
        /// <summary>
        /// are there any reminders for the logged on user 
        /// </summary>
        public bool StatusRemindersExist
        {
            get 
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.RemindersExist;
                }
                return false;
            }
        }
        /// <summary>
        /// are there any orphaned sessions that require clean up
        /// </summary>
        public bool StatusRestartRecsExist
        {
            get 
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.RestartRecsExist;
                }
                return false;
            }
        }
        /// <summary>
        /// The logged on user has admin privilages
        /// </summary>
        public bool StatusUserIsAdmin
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.IsAdmin;
                }
                return false;
            }
        }
        /// <summary>
        /// Is the current session period open
        /// </summary>
        public bool StatusSessionPeriodOpen
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.PeriodOpen;
                }
                return false;
            }
        }
        /// <summary>
        /// Warn if the session period is locked
        /// </summary>
        public bool StatusWarnLockedSessionPeriod
        {
            get
            {
                if (IsOpened)
                {
                    EnsureOndemandPropertiesLoaded();
                    return _sessionInfo.WarnPeriodLocked;
                }
                return false;
            }
        }
        /// <summary>
        /// returns whether connected to remote server
        /// </summary>
        public bool IsRemote
        {
            get
            {
                return IsOpened && _sessionInfo.IsRemote;
            }
        }
        /// <summary>
        /// returns whether the app is a server machine app
        /// </summary>
        public bool IsServerMachine
        {
            get
            {
                return IsOpened && _sessionInfo.IsServerMachine;
            }
        }

        private bool _managedClient = true;
        /// <summary>
        /// enable .NET managed exceptions thrown by .NET - default = true
        /// </summary>
        public bool ManagedClient
        {
            get { return _managedClient; }
            set { _managedClient = value; }
        }

        /// <summary>
        /// the help URL
        /// </summary>
        public string HelpURL
        {
            get
            {
                return IsOpened ? _sessionInfo.HelpURL : null;
            }
        }
        /// <summary>
        /// system help URL...same as helpURL - not used
        /// </summary>
        /// <exclude/>
        public string SystemHelpURL
        {
            get
            {
                return IsOpened ? _sessionInfo.SystemHelpURL : null;
            }
        }
        /// <summary>
        /// description
        /// </summary>
        public string HelpPath
        {
            get
            {
                return IsOpened ? _svrSession.HelpPath : null;
            }
            set 
            {
                CheckSessionOpened();
                _svrSession.HelpPath = value;
            }
        }

        /// <summary>
        /// list of warnings and errors from the session object
        /// </summary>
        public Errors Errors
        {
            get
            {
                return IsOpened ? new Errors(this) : null;
            }
        }
        public IErrors IErrors
        {
            get
            {
                return Errors;
            }
        }

        /// <summary>
        /// list of available organizations
        /// </summary>
        public Organizations Organizations
        {
            get
            {
                if (_svrSession != null)
                {
                    RALTAZA.Advantage.Server.Session.Organization[] orgs;
                    try
                    {
                        orgs = _svrSession.OrgsGetInfo();
                    }
                    catch (SessionException x)
                    {
                        if (ManagedClient)
                            throw;
                        else
                            throw x.InnerException;
                    }
                    catch (System.Exception ex)
                    {
                        if (ManagedClient)
                        {
                            throw;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException(ex.Message);
                        }
                    }
                    return new Organizations(orgs);
                }
                else
                {
                    return null;
                }
            }
        }
        public IOrganizations IOrganizations
        {
            get
            {
                return Organizations;
            }
        }

        /// <summary>
        /// the multiuser object
        /// </summary>
        public Multiuser Multiuser
        {
            get
            {
                return IsOpened ? new Multiuser(this) : null;
            }
        }
        public IMultiuser IMultiuser
        {
            get
            {
                return Multiuser;
            }
        }

        /// <summary>
        /// the codebase for the session object
        /// </summary>
        public string Codebase
        {
            get
            {
                try
                {
                    return _svrSession.Codebase;
                }
                catch (SessionException x)
                {
                    if (ManagedClient)
                        throw;
                    else
                        throw x.InnerException;
                }
            }
        }
        /// <summary>
        /// Forces apps to require that the VERSION of the client SB object is same 
        /// as the server SB object. 
        /// 
        /// newly initialized object are NOT communicable - as in they are unable
        /// to obtain business logic objects via the session object
        /// only opend objecdts are communicable
        /// 
        /// The communicable status is reset once.... so we cannot turn the EnforceAppVersion
        /// off once its associate with the session object.
        /// 
        /// The reason is that .NET objects have no way currently of accessing the process sources for this
        /// such as process ID, or....
        /// 
        /// the default implementation (the CORE)
        /// acts as though the version is the same so all the CREATEOBJECTs are executed very easily
        /// </summary>
        public bool EnforceAppVersion
        {
            get
            {
                try
                {
                    return _svrSession.EnforceAppVersion;
                }
                catch (SessionException x)
                {
                    if (ManagedClient)
                        throw;
                    else
                        throw x.InnerException;
                }
            }
            set 
            {
                try
                {
                    _svrSession.EnforceAppVersion = value;
                }
                catch (SessionException x)
                {
                    if (ManagedClient)
                        throw;
                    else
                        throw x.InnerException;
                }
            }
        }

        /// <summary>
        /// The full RALTAZA Version number either on the client or the server
        /// Remote - server version
        /// Local - Client version
        /// </summary>
        [ComVisible(false)]
        public System.Version RALTAZAVersion
        {
            get
            {
                if (_svrVersion != null)
                    return _svrVersion;
                else
                    return null;
            }
        }

        /// <summary>
        /// The full RALTAZA MAJOR Version number either on the client or the server
        /// Remote - server version
        /// Local - Client version
        /// </summary>
        public int RALTAZAVersionMajor
        {
            get
            {
                if (_svrVersion != null)
                    return _svrVersion.Major;
                else
                    return 0;
            }
        }

        /// <summary>
        /// MINOR Version number either on the client or the server
        /// Remote - server version
        /// Local - Client version
        /// </summary>
        public int RALTAZAVersionMinor
        {
            get
            {
                if (_svrVersion != null)
                    return _svrVersion.Minor;
                else
                    return 0;
            }
        }

        /// <summary>
        /// BUILD Version number either on the client or the server
        /// Remote - server version
        /// Local - Client version
        /// </summary>
        public int RALTAZAVersionBuild
        {
            get
            {
                if (_svrVersion != null)
                    return _svrVersion.Build;
                else
                    return 0;
            }
        }

        /// <summary>
        /// REVISION Version number either on the client or the server
        /// Remote - server version
        /// Local - Client version
        /// </summary>
        public int RALTAZAVersionRevision
        {
            get
            {
                if (_svrVersion != null)
                    return _svrVersion.Revision;
                else
                    return 0;
            }
        }

        /// <summary>
        /// makes no sense for all MFCOM apps which used to support this...no longer supported starting from 5.4 SP1...therefore always returns false
        /// </summary>
        /// <exclude/>
        public bool MsgrInstalled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// the Session handle created by the course session file
        /// </summary>
        public int SessionHandle
        {
            get
            {
                return _svrSession.SessionHandle;
            }
        }

        #endregion
    }
}
