/*
 * Gives a client one database link within a session. It covers opening views, creating and
 * dropping view tables, security checks, transactions, company and currency lookups, and profile
 * and screen customizations, all delegated to a server link that this class owns and disposes.
 * Most calls share one error rule: a DBLinkException from the server is rethrown as-is when the
 * parent session reports a managed client, and replaced by its inner exception otherwise. Members
 * prefixed with I, GetI or GetIntf return the same objects typed as interfaces. The CX routines at
 * the end do no exception wrapping.
 */
using System;
using System.Runtime.InteropServices;
using More = RALTAZA.Advantage;

namespace RALTAZA.Advantage
{
	// *** MIDL_INTERFACE("B15F7147-0FF7-4b05-A578-695349449541") ***
	[Guid("B15F7147-0FF7-4b05-A578-695349449541"),
		ClassInterface(ClassInterfaceType.None)]
	public class DBLink : More.IDBLinkComInterop, More.IDBLink, IDisposable 
    {
        #region Privates

        /// <summary>
        /// Owned by this object: Clear disposes it and then sets it to null.
        /// </summary>
        private Server.DBLink _svrDBLink;
        /// <summary>
        /// Source of the ManagedClient flag and the AppID used by the methods below. Clear also
        /// sets it to null.
        /// </summary>
        private Session _parentSession;
        private DBLinkType _type;
        private DBLinkFlags _flags;
        /// <summary>
        /// Holds the DBSError of the last failed call among CreateViewTables, DropViewTables,
        /// SecCheck and the four Transaction methods. A successful call does not reset it, and no
        /// other method sets it.
        /// </summary>
        private int _lastReturnCode;
        /// <summary>
        /// Created in the constructor and written to by the short OpenView, by Dispose and by the
        /// finalizer.
        /// </summary>
        private SpyLog _trace;
        /// <summary>
        /// Copied from the session once at construction, so later changes to the session's value
        /// are not seen here.
        /// </summary>
        private bool _isRemote;
        /// <summary>
        /// Cache for the Company property; it stays null until a fetch returns a non-null record.
        /// </summary>
        private Server.DBLink.CompanyInfo _companyInfo;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// The session is dereferenced here to read IsRemote, so parent must be non-null.
        /// </summary>
        internal DBLink( Session parent, Server.DBLink dblink, DBLinkType type, DBLinkFlags flags)
        {
            _trace = new SpyLog(this);
            _parentSession = parent;
            _svrDBLink = dblink;
            _type = type;
            _flags = flags;
            _isRemote = _parentSession.IsRemote;
        }
		
        /// <summary>
        /// Shared by Dispose and the finalizer. The null check makes repeated calls harmless,
        /// because the server link is disposed once and then dropped.
        /// </summary>
        private void Clear()
        {
            if (_svrDBLink != null)
            {
                _svrDBLink.Dispose();
                _svrDBLink = null;
            }
            _parentSession = null;
        }
		
        /// <summary>
        /// Runs if the object is collected; it logs before releasing the server link through Clear.
        /// </summary>
        ~DBLink()
        {
            _trace.Write("Finalize" );
            Clear();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// After this, the server link and session fields are both null.
        /// </summary>
        public void Dispose()
        {
            Clear();
            _trace.Write("Disposed");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lets Currency send block queries straight to this link's server object.
        /// </summary>
        internal Server.DBLink SvrDBLink { get { return _svrDBLink; } }
        public Session Parent { get { return _parentSession; } }
        public ISession IParent { get { return Parent; } }
        public DBLinkType Type { get { return _type; } }
        public DBLinkFlags Flags { get { return _flags; } }
        /// <summary>
        /// Meaningful only after one of the methods that record a DBSError has thrown; see the
        /// field.
        /// </summary>
        public int LastReturnCode	{ get { return _lastReturnCode; } }

        #endregion

        // *** HRESULT OpenView([in] BSTR viewID, [out, retval] IView **view) ***
        public More.View OpenView(string viewID)
        {
            // Short form of OpenView. The view ID is upper-cased, so "ab0001" is sent as "AB0001",
            // and zero modes, prefetch and directives are passed with no extra data or process
            // setup. The info the server fills in goes into the View wrapper along with the view.
            Server.View.ViewInfo info;
            Server.View view;
            try
            {
                _trace.Write("Dblink.OpenView");
                view = _svrDBLink.OpenView(viewID.ToUpper(),
                                    0, 0, 0, null, null, out info);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw exc;
                else
                    throw exc.InnerException;
            }
            return new View(this, view, info);
        }
        /// <summary>
        /// Interface form; it returns the same View typed as IView.
        /// </summary>
        public More.IView OpenIView(string viewID)
        {
            return this.OpenView(viewID);
        }
	
        // *** HRESULT OpenView([in] BSTR viewID, [in] ViewOpenModes openModes, [in] int prefetch, [in] ViewOpenDirectives openDirectives, [in] VARIANT *openExtra, [in] IProcessServerSetup *processServerSetup, [out, retval] IView **view) ***
        public View OpenView(string viewID, ViewOpenModes openModes, int prefetch, ViewOpenDirectives openDirectives, object openExtra, ProcessServerSetup processServerSetup)
        {
            // Full form of OpenView. Unlike the short form, it passes viewID without upper-casing.
            Server.View.ViewInfo info;
            // A null setup passes through as null; otherwise the server-side setup is taken from
            // the wrapper.
            Server.ProcessServerSetup svrProcessServerSetup = (processServerSetup!=null)?processServerSetup.SvrProcessServerSetup:null;
            Server.View view;
            try
            {
                view = _svrDBLink.OpenView(viewID, openModes, prefetch, openDirectives, openExtra, svrProcessServerSetup, out info);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw exc;
                else
                    throw exc.InnerException;
            }
			
            return new View(this, view, info);
        }
        /// <summary>
        /// The as-cast turns an IProcessServerSetup that is not a ProcessServerSetup into null, so
        /// the view then opens with no process setup.
        /// </summary>
        public More.IView OpenIView(string viewID, ViewOpenModes openModes, int prefetch, ViewOpenDirectives openDirectives, object openExtra, More.IProcessServerSetup processServerSetup)
        {
            return this.OpenView(viewID, openModes, prefetch, openDirectives, openExtra, processServerSetup as ProcessServerSetup);
        }
	
        // *** HRESULT CreateViewTables([in] BSTR viewID) ***
        public void CreateViewTables(string viewID)
        {
            // Records the DBSError before rethrowing, so LastReturnCode still reports the failure
            // code once the exception has been handled.
            try
            {
                _svrDBLink.CreateViewTables(viewID);
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }
		
        // *** HRESULT DropViewTables([in] BSTR viewID) ***
        public void DropViewTables(string viewID)
        {
            // Same error handling as CreateViewTables, including the LastReturnCode update.
            try
            {
                _svrDBLink.DropViewTables(viewID);
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }
	
        // *** HRESULT SecCheck([in] BSTR resourceID, [out, retval] VARIANT_BOOL *infoVal) ***
        public bool SecCheck(string resourceID)
        {
            try
            {
                // Checks resourceID against the parent session's AppID.
                return _svrDBLink.SecCheckForApp(_parentSession.AppID, resourceID);
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }
		
        // *** HRESULT TransactionBegin([out, retval] int *lastSQLError) ***
        public int TransactionBegin()
        {
            // Returns the server's int result unchanged. A failure arrives as an exception, and
            // its DBSError is also kept in LastReturnCode.
            try
            {
                return _svrDBLink.TransactionBegin();
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT TransactionCommit([out, retval] int *lastSQLError) ***
        public int TransactionCommit()
        {
            // Commits through the server link; a failure updates LastReturnCode before the
            // exception is rethrown or unwrapped.
            try
            {
                return _svrDBLink.TransactionCommit();
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT TransactionRollback([out, retval] int *lastSQLError) ***
        public int TransactionRollback()
        {
            // Rollback follows the same path, and LastReturnCode keeps the error even if a later
            // call succeeds.
            try
            {
                return _svrDBLink.TransactionRollback();
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT TransactionGetLevel([out, retval] int *lastSQLError) ***
        public int TransactionGetLevel()
        {
            // Reports the server's current transaction level. Like the other transaction calls, it
            // records DBSError on failure.
            try
            {
                return _svrDBLink.TransactionGetLevel();
            }
            catch (DBLinkException exc)
            {
                _lastReturnCode = exc.DBSError;
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT CpGetActiveApps([out, retval] IActiveApplications **activeApps) ***
        public More.ActiveApplications ActiveApplications
        {
            // Each read queries the server again and wraps the returned array in a new collection;
            // unlike Company, nothing is cached.
            get
            {
                Server.DBLink.AppInfo[] svrApps;
                try
                {
                    svrApps = _svrDBLink.CpGetActiveApps();
                }
                catch (DBLinkException exc)
                {
                    if (_parentSession.ManagedClient)
                        throw;
                    else
                        throw exc.InnerException;
                }
                return new ActiveApplications(svrApps);
            }
        }
        /// <summary>
        /// Interface form; it also triggers a fresh server query.
        /// </summary>
        public More.IActiveApplications IActiveApplications { get { return this.ActiveApplications; } }

        // *** HRESULT CpGetFiscalCalendar([out, retval] IFiscalCalendar **fs) ***
        public FiscalCalendar FiscalCalendar { get { return new FiscalCalendar(this); } }
        /// <summary>
        /// Each read of FiscalCalendar, or of this property, builds a new calendar object bound to
        /// this link.
        /// </summary>
        public More.IFiscalCalendar IFiscalCalendar { get { return this.FiscalCalendar; } }

        // *** HRESULT CpGetCompany([out, retval] ICompany **company) ***
        public Company Company 
        {
            // The company record is fetched on first use and reused afterwards, but each read
            // still returns a new Company wrapper over that shared record. If the server returns
            // null, the next read asks again.
            get 
            {
                if (_companyInfo == null)
                {
                    try
                    {
                        _companyInfo = _svrDBLink.CpGetCompany();
                    }
                    catch (DBLinkException exc)
                    {
                        if (_parentSession.ManagedClient)
                            throw;
                        else
                            throw exc.InnerException;
                    }
                }
                return new Company(this, _companyInfo);
            }
        }
        /// <summary>
        /// Interface form of Company, with the same caching.
        /// </summary>
        public More.ICompany ICompany { get { return this.Company; } }

        // *** HRESULT ParamGet([in] BSTR viewID, [in] VARIANT *fieldIDs, [out, retval] VARIANT *val) ***
        public object[] ParamGet(string viewID, int[] fieldIDs)
        {
            // Passes viewID and the field ID array to the server and returns the server's array
            // unchanged.
            try
            {
                object[] obj = _svrDBLink.ParamGet(viewID, fieldIDs);
                return obj;
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT GetProcessServerSetup([in] BSTR viewID, [out, retval] IProcessServerSetup **setup) ***
        public ProcessServerSetup GetProcessServerSetup(string viewID)
        {
            // Wraps the server's setup so it can later be passed into the full OpenView overload,
            // which unwraps it again.
            Server.ProcessServerSetup svrSetup;
            try
            {
                svrSetup = _svrDBLink.GetProcessServerSetup(viewID);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new ProcessServerSetup(svrSetup);
        }
        /// <summary>
        /// Interface form of GetProcessServerSetup.
        /// </summary>
        public More.IProcessServerSetup GetIProcessServerSetup(string viewID)
        {
            return GetProcessServerSetup(viewID);
        }

        // *** HRESULT CurGetCurrency([in] BSTR currencyCode, [out, retval] ICurrency **val) ***
        public Currency GetCurrency(string currencyCode)
        {
            // The returned Currency is tied to this link, so its block queries go through this
            // link's server object rather than the session's.
            Server.Session.Currency svrCurrency;
            try
            {
                svrCurrency = _svrDBLink.CurGetCurrency(currencyCode);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new Currency(this, svrCurrency);
        }
        public More.ICurrency GetICurrency(string currencyCode)
        {
            return GetCurrency(currencyCode);
        }
        
        // *** HRESULT CurGetCurrencyTable([in] BSTR currencyCode, [in] BSTR rateType, [out, retval] ICurrencyTable **val) ***
        public CurrencyTable GetCurrencyTable(string currencyCode, string rateType)
        {
            // The table wrapper keeps no reference back to this link.
            Server.Session.CurrencyTable svrCurTable;
            try
            {
                svrCurTable = _svrDBLink.CurGetCurrencyTable(currencyCode, rateType);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new CurrencyTable(svrCurTable);
        }
        public More.ICurrencyTable GetICurrencyTable(string currencyCode, string rateType)
        {
            return GetCurrencyTable(currencyCode, rateType);
        }

        #region CurGetCurrencyRate*

        // *** HRESULT CurGetCurrencyRate([in] BSTR homeCurrency, [in] BSTR rateType, [in] BSTR sourceCurrency, [in] DATE date, [out, retval] BSTR *currencyRate) ***
        public CurrencyRate GetCurrencyRate(string homeCurrency, 
                                                string rateType,
                                                string sourceCurrency,
                                                System.DateTime date)
        {
            // The three rate getters differ only in the rate type passed to CurGetCurRate: Direct
            // here, Composite and Floating below.
            Server.Session.CurrencyRate svrRate;
            try
            {
                svrRate = _svrDBLink.CurGetCurRate(homeCurrency, rateType,
                                    sourceCurrency, date, Server.Session.CurrencyRateType.Direct);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new CurrencyRate(svrRate);
        }
        /// <summary>
        /// Interface form of GetCurrencyRate.
        /// </summary>
        public More.ICurrencyRate GetICurrencyRate(string homeCurrency,
                                                    string rateType,
                                                    string sourceCurrency,
                                                    System.DateTime date)
        {
            return GetCurrencyRate(homeCurrency, rateType, sourceCurrency, date);
        }

        // *** HRESULT CurGetCurrencyRateComposite([in] BSTR homeCurrency, [in] BSTR rateType, [in] BSTR sourceCurrency, [in] DATE date, [out, retval] BSTR *currencyRate) ***
        public CurrencyRate GetCurrencyRateComposite(string homeCurrency, 
														string rateType,
														string sourceCurrency,
														System.DateTime date)
        {
            // Composite lookup, with the same arguments and error handling as GetCurrencyRate.
            Server.Session.CurrencyRate svrRate;
            try
            {
                svrRate = _svrDBLink.CurGetCurRate(homeCurrency, rateType,
                    sourceCurrency, date, Server.Session.CurrencyRateType.Composite);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new CurrencyRate(svrRate);
        }		
        /// <summary>
        /// Unlike its siblings, this form is typed as ICurrencyRateComInterop.
        /// GetIntfCurrencyRateComposite below returns the ICurrencyRate form of the same lookup.
        /// </summary>
        public More.ICurrencyRateComInterop GetICurrencyRateComposite(string homeCurrency, 
            string rateType,
            string sourceCurrency,
            System.DateTime date)
        {
            return GetCurrencyRateComposite(homeCurrency, rateType, sourceCurrency, date);
        }
        public More.ICurrencyRate GetIntfCurrencyRateComposite(string homeCurrency, 
            string rateType,
            string sourceCurrency,
            System.DateTime date)
        {
            return GetCurrencyRateComposite(homeCurrency, rateType, sourceCurrency, date);
        }

        // *** HRESULT CurGetCurrencyRateFloating([in] BSTR homeCurrency, [in] BSTR rateType, [in] BSTR sourceCurrency, [in] DATE date, [out, retval] BSTR *currencyRate) ***
        public CurrencyRate GetCurrencyRateFloating(string homeCurrency, 
														string rateType,
														string sourceCurrency,
														System.DateTime date)
        {
            // Floating lookup, following the same flow as the other two.
            Server.Session.CurrencyRate svrRate;
            try
            {
                svrRate = _svrDBLink.CurGetCurRate(homeCurrency, rateType,
                                    sourceCurrency, date, Server.Session.CurrencyRateType.Floating);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            return new CurrencyRate(svrRate);
        }
        public More.ICurrencyRate GetICurrencyRateFloating(string homeCurrency, 
																	string rateType,
																	string sourceCurrency,
																	System.DateTime date)
        {
            return GetCurrencyRateFloating(homeCurrency, rateType, sourceCurrency, date);
        }
        #endregion

        // *** HRESULT CurGetCurrencyRateTypeDescription([in] BSTR rateType, [out] BSTR *rateTypeDescription, [out, retval] VARIANT_BOOL *success) ***
        public bool GetCurrencyRateTypeDescription(string rateType, out string rateTypeDescription)
        {
            // The bool comes from the server, and the description is filled in through the out
            // parameter. When an exception escapes, no value is returned.
            try
            {
                return _svrDBLink.GetCurRateTypeDescription(rateType, out rateTypeDescription);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT CreateProfile([in] BSTR profileID, [in] BSTR profileDesc) ***
        public void CreateProfile(string profileID, string profileDesc)
        {
            try
            {
                // Unlike the view-table methods, profile creation does not touch LastReturnCode.
                _svrDBLink.CreateProfile(profileID, profileDesc);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT GetProfiles([out] VARIANT *profileIDs, [out] VARIANT *profileDescs) ***
        public void GetProfiles(out string[] profileIDs, out string[] profileDescs)
        {
            // The DBLinkException catch comes first, so the general catch below sees only other
            // exception types. For non-managed clients, those become a COMException that carries
            // only the message.
            try
            {
                _svrDBLink.GetProfiles(out profileIDs, out profileDescs);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
            catch (Exception exc)
            {
                // For .Net remoting, this exception cannot be serialized
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw new COMException(exc.Message);
            }
        }

        // *** HRESULT GetProfileCustomizations([in] BSTR profileID, [in] BSTR uiKey, [out, retval] VARIANT *hiddenControls)
        public string[] GetProfileCustomizations(string profileID, string uiKey)
        {
            // Returns the server's array for this profile and UI key unchanged.
            try
            {
                return _svrDBLink.GetProfileCustomizations(profileID, uiKey);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        // *** HRESULT SaveProfileCustomizations([in] VARIANT *profileIDs, [in] BSTR uiKey, [in] VARIANT *hiddenControls) ***
        public void SaveProfileCustomizations(string[] profileIDs, string uiKey, string[] hiddenControls)
        {
            try
            {
                // Passes all three arguments through, so one call can save the same customizations
                // for several profile IDs.
                _svrDBLink.SaveProfileCustomizations(profileIDs, uiKey, hiddenControls);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        /// <summary>
        /// Per-user counterpart of GetProfileCustomizations, keyed only by uiKey, with the same
        /// exception handling.
        /// </summary>
        public string[] GetUserCustomizations(string uiKey)
        {
            try
            {
                return _svrDBLink.GetUserCustomizations(uiKey);
            }
            catch (DBLinkException exc)
            {
                if (_parentSession.ManagedClient)
                    throw;
                else
                    throw exc.InnerException;
            }
        }

        public DatabaseSeries Database
        {
            get
            {
                // Read straight from the server link, with no exception wrapping.
                return _svrDBLink.Database;
            }
        }

        #region CX Routines

		/// <summary>
		/// *** HRESULT CxUsrPutProp([in]BSTR PropID, [in]BSTR PropVal) ***
		/// </summary>
        public void UsrPutProp(string PropID, string PropVal)
        {
            // The CX routines from here down call the server link without try/catch. Server
            // exceptions therefore reach every caller unchanged, and LastReturnCode is not
            // updated.
            _svrDBLink.UsrPutProp(PropID, PropVal);
        }

        // *** HRESULT CxUsrGetProp([in]BSTR PropID, [out]BSTR *PropVal, [out,retval]VARIANT_BOOL *Found) ***
        public bool UsrGetProp(string PropID, out string PropVal)
        {
            // Returns whether the property was found; PropVal comes back through the out
            // parameter.
            return _svrDBLink.UsrGetProp(PropID, out PropVal);
        }

        // *** HRESULT CxScreenCustomizationPut([in]BSTR ProfileID, [in]BSTR ScreenKey, [in]BSTR CustomizationDefinition) ***
        public void ScreenCustomizationPut(string ProfileID, string ScreenKey, string CustomizationDefinition)
        {
            // Stores the definition under the given profile and screen key; the result of the
            // server call is not checked here.
            _svrDBLink.ScreenCustomizationPut(ProfileID, ScreenKey, CustomizationDefinition);
        }

        // *** HRESULT CxScreenCustomizationGet([in]BSTR ProfileID, [in]BSTR ScreenKey, [out]BSTR *CustomizationDefinition) ***
        public bool ScreenCustomizationGet(string ProfileID, string ScreenKey, out string CustomizationDefinition)
        {
            // Returns whether a customization was found; the definition comes back through the out
            // parameter.
            return _svrDBLink.ScreenCustomizationGet(ProfileID, ScreenKey, out CustomizationDefinition);
        }

        /// <summary>
        /// *** HRESULT CxLockApplicationCompany([out, retval] VARIANT_BOOL *Success) ***
        /// </summary>
        public void LockCompanyAndApplication()
        {
            // This object does not track whether a lock is held, so pairing it with
            // UnlockCompanyAndApplication is left to the caller.
            _svrDBLink.LockCompanyAndApplication();
        }

        /// <summary>
        /// *** HRESULT CxUnlockApplicationCompany([out, retval] VARIANT_BOOL *Success)
        /// </summary>
        public void UnlockCompanyAndApplication()
        {
            // Clear does not call this, so disposing the link does not unlock anything.
            _svrDBLink.UnlockCompanyAndApplication();
        }

        #endregion

    }
}
