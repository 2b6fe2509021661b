/*
 * Declares the contracts for a session and its views in pairs: interfaces marked ComVisible(false)
 * link to each other through other interfaces (IView, IViewFields, IViewKeys), while Guid-tagged
 * counterparts expose the same members to COM through concrete classes (View, ViewFields,
 * ViewKey). A view has fields and keys, each with a parent link back to its container. Each
 * navigation or edit operation comes as a bare call plus an overload that also takes field ID and
 * value arrays and returns field values through out parameters. IViewInternal carries the same
 * operations as VARIANT-style ref object arguments and returns its results as byte arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace RALTAZA.Advantage;

/// <summary>
/// The Guid fixes the interface identifier that COM clients bind to, so changing it stops existing
/// clients from finding the interface. COM slots and dispatch IDs follow declaration order, so
/// reordering or inserting members shifts every later slot for early-bound callers.
/// </summary>
[Guid("3506A885-BF5A-4e1d-A101-B851D834BD8C")]
public interface ISessionComInterop : IDisposable
{
    string UserID { get; }

    string CompanyID { get; }

    string CompanyName { get; }

    string UserLanguage { get; }

    DateTime SessionDate { get; }

    string AppID { get; }

    string AppVersion { get; }

    string ProgramName { get; }

    ProductSeries Product { get; }

    bool StatusCSActivated { get; }

    bool StatusHomeCurrencyExists { get; }

    bool StatusRemindersExist { get; }

    bool StatusRestartRecsExist { get; }

    bool StatusUserIsAdmin { get; }

    bool StatusSessionDateInFiscal { get; }

    bool StatusSessionYearActive { get; }

    bool StatusSessionPeriodOpen { get; }

    bool StatusWarnLockedSessionPeriod { get; }

    bool IsRemote { get; }

    bool IsServerMachine { get; }

    /// <summary>
    /// The only settable status-style property here; the other session flags above are read-only.
    /// </summary>
    bool ManagedClient { get; set; }

    Errors Errors { get; }

    Organizations Organizations { get; }

    Multiuser Multiuser { get; }

    string Codebase { get; }

    bool EnforceAppVersion { get; set; }

    string HelpURL { get; }

    string SystemHelpURL { get; }

    string HelpPath { get; set; }

    int RALTAZAVersionMajor { get; }

    int RALTAZAVersionMinor { get; }

    int RALTAZAVersionBuild { get; }

    int RALTAZAVersionRevision { get; }

    bool MsgrInstalled { get; }

    /// <summary>
    /// IDisposable's Dispose is declared again because members inherited from a base interface are
    /// not exported as part of a COM interface; without this line COM clients could not reach it
    /// through this interface.
    /// </summary>
    void Dispose();

    bool Init(string objectHandle, string appID, string programName, string appVersion);

    void RemoteConnect(string hostname, string username, string domain, string password);

    void Open(string userID, string password, string companyID, DateTime sessionDate, int flags);

    void OpenWin(string domain, string winUserID, string password, string companyID, DateTime sessionDate, int flags);

    Currency GetCurrency(string currencyCode);

    CurrencyTable GetCurrencyTable(string currencyCode, string rateType);

    CurrencyRate GetCurrencyRate(string homeCurrency, string rateType, string sourceCurrency, DateTime date);

    CurrencyRate GetCurrencyRateComposite(string homeCurrency, string rateType, string sourceCurrency, DateTime date);

    CurrencyRate GetCurrencyRateFloating(string homeCurrency, string rateType, string sourceCurrency, DateTime date);

    DBLink OpenDBLink(DBLinkType type, DBLinkFlags flags);

    void SetLegacyReturnCode(short returnCode);

    /// <summary>
    /// The value comes back through an out parameter rather than a return value, mirroring the
    /// short taken by SetLegacyReturnCode.
    /// </summary>
    void GetLegacyReturnCode(out short returnCode);

    bool GetCurrencyRateTypeDescription(string rateType, out string rateTypeDescription);

    string RscGetString(string appID, int rscID);

    void CreateProfile(string profileID, string profileDesc);

    /// <summary>
    /// Both arrays are returned through out parameters, so callers get the IDs and descriptions
    /// from one call.
    /// </summary>
    void GetProfiles(out string[] profileIDs, out string[] profileDescs);

    string[] GetProfileCustomizations(string profileID, string uiKey);

    void SaveProfileCustomizations(string[] profileIDs, string uiKey, string[] hiddenControls);

    string[] GetUserCustomizations(string uiKey);

    void CreateObjectHandle(string objectID, string objectKey, out string objectHandle, out string clsid, out string codebase);

    /// <summary>
    /// Same out parameters as CreateObjectHandle, with one extra string input; overloading was not
    /// used, so COM sees two distinct names.
    /// </summary>
    void CreateObjectHandle3(string objectID, string objectKey, string sExtra, out string objectHandle, out string clsid, out string codebase);

    string GetObjectKey();

    bool GetObjectCLSID(string objectID, int reserved, out string clsid, out string codebase);

    string[] GetInstalledReports(string appID);

    bool GetIniFileKey(string appID, string primaryKey, string secondaryKey, out string keyData);

    bool SetPW(string userID, string oldPW, string newPW);

    void DoesPWExpireToday(string userID, string PW, out bool ExpiresToday, out bool ExpiresInTwoWeeks, out int DaysLeft);

    int GetMinimumPasswordLength();

    /// <summary>
    /// Returns the concrete Session class, not this interface, so COM clients receive the class's
    /// default interface.
    /// </summary>
    Session Clone(string orgID);

    LicenseStatus LicenseStatus(string appID, string appVersion);

    /// <summary>
    /// Failure is reported through the out status value rather than an exception, so callers must
    /// check status as well as the returned object.
    /// </summary>
    object PropertyGet(string objectID, string menuID, string keyword, string appID, string appVersion, PropertyType type, out int status);

    void PropertyPut(string objectID, string menuID, string keyword, string appID, string appVersion, object propertyValue, out int status);

    void PropertyClear(string objectID, string menuID, string keyword, string appID, string appVersion, out int status);

    void GetDependencies(string appID, string pgmName, string appVersion, string language, short codebaseType, out string[] clsids, out string[] codebases);

    void MacroPause();

    void MacroResume();

    void MacroRecordObject(int hwnd, string objectName);

    Report ReportSelect(string reportName, string programID, string menuID);

    Meter GetMeter();

    PrintSetup GetPrintSetup(string programID, string menuID);

    void InternalUpload(int key, string filename, int root, string subDir, byte[] data, bool more);

    void InternalDownload(int key, int root, string subPath, out string filename, out byte[] data, out bool moreFile, out bool moreData);
    /// <summary>
    /// Unlike SetPW, which only returns a bool, this variant returns an int and reports the change
    /// through a separate out flag.
    /// </summary>
    int SetPWWithErrorCode(string userID, string oldPW, string newPW, out bool bChanged);

    /// <summary>
    /// These four members share the lDataSize and lNum pair; the Get and Set forms convert in
    /// opposite directions between a byte array and a string or byte array.
    /// </summary>
    void GetStatusString(int lDataSize, int lNum, byte[] data, out string DataOut);
    void SetStatusString(int lDataSize, int lNum, string DataIn, out byte[] DataOut);
    void GetFlagData(int lDataSize, int lNum, byte[] DataIn, out byte[] DataOut);
    void SetFlagData(int lDataSize, int lNum, byte[] DataIn, out byte[] DataOut);

    DateTime GetDateFileLastModified(string strFileName);
    void SessionMacroAppend(string cmdInString);
    void GetRaltazaUserID(string Domain, string WinUserID, out string RaltazaUserID);
    int GetMacroData();
    void GetASVersion(out string Version);
    void ActivateASCS();

    void CreateUserToken(int timeout, out string pUserToken);

    void DeleteUserToken(string UserToken);

    void OpenWithToken(string userToken, DateTime sessionDate, int flags);

    DBLink GetSessionIntDBLink(DBLinkType type, DBLinkFlags flags);

    void LogAdvisorEvent(AdvisorEvent eEvent, object[] InfoTypes, object[] Values);

    void GetCompanyColorCode(string OrgID, out int ColorCode);

    void GetAppModernizationLevel(string AppID, out int Level);

    /// <summary>
    /// A property placed after methods: because COM layout follows declaration order, it stays in
    /// this position rather than being grouped with the properties above.
    /// </summary>
    bool CompanyIsCombined { get; }

    void GetUserListOfCompanies(string userID, string password, out int securedOrgsCount, out Organization[] orgs);

    void UserAuthenticatedListOfCompanies(out int UserAuthenticatedLoC);

    void getEngagementInfo(out string outData);
}

/// <summary>
/// Managed view contract hidden from COM: it returns IViewFields, IViewKeys and IView where
/// IViewComInterop returns concrete classes, and adds IParent and IClone. Bare navigation methods
/// return a bool; their overloads take put ID and value arrays plus an ID list of fields to return,
/// and hand back an object array and, for most of them, a record number.
/// </summary>
[ComVisible(false)]
public interface IView : IDisposable
{
    string ViewID { get; }

    string Description { get; }

    DateTime TemplateDate { get; }

    string TemplateVersion { get; }

    string[] CompositeNames { get; }

    bool Dirty { get; }

    bool Exists { get; }

    bool UnpostedRevisions { get; }

    ViewSystemAccess SystemAccess { get; set; }

    ViewSecurity Security { get; }

    ViewRotoType Type { get; }

    ViewReferentialIntegrity ReferentialIntegrity { get; set; }

    int LastReturnCode { get; }

    object RecordBookmark { get; }

    bool UseRecordNumbering { get; set; }

    int RecordNumber { get; }

    int Order { get; set; }

    short HeaderLinkedKeyFieldCount { get; set; }

    IViewFields IFields { get; }

    IViewKeys IKeys { get; }

    /// <summary>
    /// Takes other views as IView, so composition stays within the managed interfaces; the COM
    /// counterpart takes View instances instead.
    /// </summary>
    void Compose(IView[] views);

    object[] BlkGet(int[] fieldIDs);

    void BlkPut(int[] fieldIDs, object[] fieldValues, bool verifyValues);

    void Browse(string filter, bool ascending);

    void BrowseWithOffset(string filter, int offset, bool ascending);

    bool GoTop();

    /// <summary>
    /// Navigation to an end position takes only the IDs of fields to return, with no values to put.
    /// </summary>
    bool GoTop(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoNext();

    /// <summary>
    /// Relative moves accept put IDs and values as well as the IDs to return, so one call can both
    /// write fields and move.
    /// </summary>
    bool GoNext(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoPrev();

    bool GoPrev(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoBottom();

    bool GoBottom(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool Fetch(bool lockRecord);

    bool Fetch(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool Read(bool lockRecord);

    bool Read(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GotoBookmark(object bookmark);

    bool GotoBookmark(object bookmark, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GotoRecordNumber(int recordNumber);

    /// <summary>
    /// Unlike the other navigation overloads, this one has no recordNumber out parameter, since the
    /// caller already supplies it.
    /// </summary>
    bool GotoRecordNumber(int recordNumber, int[] inFieldIDs, out object[] outFieldValues);

    void Insert();

    void Insert(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Update();

    void Update(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Init();

    void Init(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Cancel();

    /// <summary>
    /// Cancel writes no values, so its overload only takes the IDs to return.
    /// </summary>
    void Cancel(int[] inFieldIDs, out object[] outFieldValues);

    void Post();

    /// <summary>
    /// Post, Process and Verify overloads return field values but no record number.
    /// </summary>
    void Post(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Process();

    void Process(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Verify();

    void Verify(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Delete();

    void Unlock();

    /// <summary>
    /// The bookmark is passed by ref, so the implementation can replace the caller's object.
    /// </summary>
    void InitPrimaryKeyFields(ref object bookmark);

    void ResetRecordNumbers();

    void MacroAppend(string command);

    void RecordClear();

    void RecordGenerate(bool insertRecord);

    void RecordCreate(ViewRecordCreate flags);

    int FilterCount(string filter, int flags);

    ViewProtocol InstanceProtcol { get; }

    void TableEmpty();

    void RevisionCancel(int level);

    void RevisionPost(int level);

    bool RevisionExists(int level);

    bool RevisionUnposted(int level);

    void FilterDelete(string filter, ViewFilterStrictness strictness);

    void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin);

    bool FilterFetch(bool lockRecord);

    bool InstanceReadonly { get; }

    bool InstanceUnrevisioned { get; }

    bool InstanceUnvalidated { get; }

    bool InstanceRawPut { get; }

    bool InstanceNoncascading { get; }

    int InstancePrefetch { get; }

    bool InstanceNonheritable { get; }

    ViewSecurity InstanceSecurity { get; }

    bool CheckDuplicateKeys { get; set; }

    /// <summary>
    /// The parent is exposed as an IDBLink rather than a view.
    /// </summary>
    IDBLink IParent { get; }

    /// <summary>
    /// The int key selects access to the byte-array based IViewInternal for this view.
    /// </summary>
    IViewInternal GetIViewInternal(int key);

    /// <summary>
    /// Named IClone so it can sit beside the COM counterpart's Clone, which returns View.
    /// </summary>
    IView IClone();

    string GetETag();
}

/// <summary>
/// COM-visible twin of IView: same members and order, but fields, keys, clones and composed views
/// are concrete classes. The type library exporter renames overloads for COM, appending a numeric
/// suffix such as _2 to the later ones, so COM callers see GoTop and GoTop_2.
/// </summary>
[Guid("2400BA52-28C5-43a8-8EAA-DACFBF13D844")]
public interface IViewComInterop : IDisposable
{
    string ViewID { get; }

    string Description { get; }

    DateTime TemplateDate { get; }

    string TemplateVersion { get; }

    string[] CompositeNames { get; }

    bool Dirty { get; }

    bool Exists { get; }

    bool UnpostedRevisions { get; }

    ViewSystemAccess SystemAccess { get; set; }

    ViewSecurity Security { get; }

    ViewRotoType Type { get; }

    ViewReferentialIntegrity ReferentialIntegrity { get; set; }

    int LastReturnCode { get; }

    object RecordBookmark { get; }

    bool UseRecordNumbering { get; set; }

    int RecordNumber { get; }

    int Order { get; set; }

    short HeaderLinkedKeyFieldCount { get; set; }

    /// <summary>
    /// Returns concrete ViewFields and ViewKeys where IView returns IViewFields and IViewKeys.
    /// </summary>
    ViewFields Fields { get; }

    ViewKeys Keys { get; }

    /// <summary>
    /// Declared here so Dispose is part of this interface's own COM member list.
    /// </summary>
    void Dispose();

    /// <summary>
    /// Takes concrete View instances, matching what COM clients can pass.
    /// </summary>
    void Compose(View[] views);

    object[] BlkGet(int[] fieldIDs);

    void BlkPut(int[] fieldIDs, object[] fieldValues, bool verifyValues);

    void Browse(string filter, bool ascending);

    void BrowseWithOffset(string filter, int offset, bool ascending);

    bool GoTop();

    bool GoTop(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoNext();

    bool GoNext(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoPrev();

    bool GoPrev(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GoBottom();

    bool GoBottom(int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool Fetch(bool lockRecord);

    bool Fetch(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool Read(bool lockRecord);

    bool Read(bool lockRecord, int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GotoBookmark(object bookmark);

    bool GotoBookmark(object bookmark, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    bool GotoRecordNumber(int recordNumber);

    bool GotoRecordNumber(int recordNumber, int[] inFieldIDs, out object[] outFieldValues);

    void Insert();

    void Insert(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Update();

    void Update(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Init();

    void Init(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues, out int recordNumber);

    void Cancel();

    void Cancel(int[] inFieldIDs, out object[] outFieldValues);

    void Post();

    void Post(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Process();

    void Process(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Verify();

    void Verify(int[] putFieldIDs, object[] putFieldValues, int[] inFieldIDs, out object[] outFieldValues);

    void Delete();

    void Unlock();

    void InitPrimaryKeyFields(ref object bookmark);

    void ResetRecordNumbers();

    void MacroAppend(string command);

    void RecordClear();

    void RecordGenerate(bool insertRecord);

    void RecordCreate(ViewRecordCreate flags);

    int FilterCount(string filter, int flags);

    ViewProtocol InstanceProtcol { get; }

    void TableEmpty();

    void RevisionCancel(int level);

    void RevisionPost(int level);

    bool RevisionExists(int level);

    bool RevisionUnposted(int level);

    void FilterDelete(string filter, ViewFilterStrictness strictness);

    void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin);

    bool FilterFetch(bool lockRecord);

    bool InstanceReadonly { get; }

    bool InstanceUnrevisioned { get; }

    bool InstanceUnvalidated { get; }

    bool InstanceRawPut { get; }

    bool InstanceNoncascading { get; }

    int InstancePrefetch { get; }

    bool InstanceNonheritable { get; }

    ViewSecurity InstanceSecurity { get; }

    bool CheckDuplicateKeys { get; set; }

    /// <summary>
    /// The concrete ViewInternal counterpart to IView.GetIViewInternal, selected by the same kind
    /// of int key.
    /// </summary>
    ViewInternal GetViewInternal(int key);

    View Clone();

    string GetETag();
}

/// <summary>
/// Managed field contract, linked to its IViewFields container and its IView; Value has no setter,
/// so writes go through SetValue, SetToMin or SetToMax.
/// </summary>
[ComVisible(false)]
public interface IViewField
{
    IViewFields IParent { get; }

    IView IView { get; }

    int Index { get; }

    int ID { get; }

    string Name { get; }

    string Description { get; }

    ViewFieldType Type { get; }

    short Size { get; }

    ViewFieldAttributes Attributes { get; }

    short Precision { get; }

    ViewFieldPresentationType PresentationType { get; }

    /// <summary>
    /// Returns the list as IViewFieldPresentationList; the COM twin returns the concrete class.
    /// </summary>
    IViewFieldPresentationList IPresentationList { get; }

    string PresentationMask { get; }

    object MinValue { get; }

    object MaxValue { get; }

    object Value { get; }

    void SetToMin();

    void SetToMax();

    bool IsVirtual { get; }

    /// <summary>
    /// The verify flag is passed through on each call, letting callers choose per write.
    /// </summary>
    void SetValue(object newValue, bool verify);
}

/// <summary>
/// COM twin of IViewField without the parent and view links, so COM clients reach a field only from
/// its collection or key.
/// </summary>
[Guid("3DE677FA-852D-4817-9C43-F82484FF6D1F")]
public interface IViewFieldComInterop
{
    int Index { get; }

    int ID { get; }

    string Name { get; }

    string Description { get; }

    ViewFieldType Type { get; }

    short Size { get; }

    ViewFieldAttributes Attributes { get; }

    short Precision { get; }

    ViewFieldPresentationType PresentationType { get; }

    ViewFieldPresentationList PresentationList { get; }

    string PresentationMask { get; }

    object MinValue { get; }

    object MaxValue { get; }

    object Value { get; }

    bool IsVirtual { get; }

    void SetToMin();

    void SetToMax();

    void SetValue(object newValue, bool verify);
}

/// <summary>
/// Managed contract for a field's presentation list, holding a link back to the owning IViewField;
/// values and strings are both addressed by an int index.
/// </summary>
[ComVisible(false)]
public interface IViewFieldPresentationList
{
    IViewField IParent { get; }

    int Count { get; }

    object PredefinedValue(int index);

    string PredefinedString(int index);

    string this[int i] { get; }

    void Refresh();

    string FieldString { get; }

    /// <summary>
    /// Takes a list index, not a value, so callers pick one of the predefined entries.
    /// </summary>
    void SetFieldValue(int index);
}

/// <summary>
/// Same members as IViewFieldPresentationList minus the parent link.
/// </summary>
[Guid("C2135EEA-A69C-4bdb-ABDE-A716181555F1")]
public interface IViewFieldPresentationListComInterop
{
    int Count { get; }

    object PredefinedValue(int index);

    string PredefinedString(int index);

    string this[int i] { get; }

    void Refresh();

    string FieldString { get; }

    void SetFieldValue(int index);
}

/// <summary>
/// Managed field collection: fields are reached by position, by ID or by name, each returning
/// IViewField.
/// </summary>
[ComVisible(false)]
public interface IViewFields : IDisposable
{
    IView IParent { get; }

    int Count { get; }

    IViewField IFieldByIndex(int index);

    IViewField IFieldByID(int fieldID);

    IViewField IFieldByName(string fieldName);
}

/// <summary>
/// COM-facing field collection: the indexer reaches fields by position, while ID and name lookups
/// are separate methods returning the concrete ViewField.
/// </summary>
public interface IViewFieldsComInterop : IDisposable
{
    View Parent { get; }

    int Count { get; }

    /// <summary>
    /// The C# indexer is exposed to COM as a property named Item.
    /// </summary>
    ViewField this[int i] { get; }

    /// <summary>
    /// Declared here so Dispose appears in this interface's own COM member list.
    /// </summary>
    void Dispose();

    ViewField FieldByID(int fieldID);

    ViewField FieldByName(string fieldName);
}

/// <summary>
/// Low-level view contract where field IDs, values and bookmarks travel as ref object arguments,
/// which COM marshals as VARIANT pointers. Most operations return their result through an out byte
/// array, including the read-only navigation calls, alongside any bool or int return.
/// </summary>
[Guid("39DBB993-B345-43cc-809E-51D54A9AC814")]
public interface IViewInternal
{
    /// <summary>
    /// Takes the field identifiers by ref object array and returns the info as bytes rather than
    /// typed objects.
    /// </summary>
    byte[] GetViewInfo(ref object[] fieldIdentifiers);

    /// <summary>
    /// fieldIDType tells the call how to read the fieldID argument.
    /// </summary>
    byte[] GetFieldInfo(ref object fieldID, int fieldIDType);

    byte[] Put(int fieldID, ref object fieldValue, bool verify);

    /// <summary>
    /// Each call that moves or edits takes getFieldIDs and fills updatedInfo, so the caller
    /// receives state in one round trip.
    /// </summary>
    bool GoNext(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    bool GoPrev(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    bool GoTop(ref object getFieldIDs, out byte[] updatedInfo);

    bool GoBottom(ref object getFieldIDs, out byte[] updatedInfo);

    bool GotoBookmark(ref object bookmark, ref object getFieldIDs, out byte[] updatedInfo);

    bool GotoRecordNumber(int recordNumber, ref object getFieldIDs, out byte[] updatedInfo);

    bool Read(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, bool lockRecord, out byte[] updatedInfo);

    bool Fetch(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, bool lockRecord, out byte[] updatedInfo);

    void Init(ref object getFieldIDs, out byte[] updatedInfo);

    void Cancel(ref object getFieldIDs, out byte[] updatedInfo);

    void Insert(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    void Update(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    void Post(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    void Process(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    void Verify(ref object putFieldIDs, ref object putFieldValues, ref object getFieldIDs, out byte[] updatedInfo);

    void SetOrder(int order, bool unique, ref object getFieldIDs, out byte[] updatedInfo);

    /// <summary>
    /// BlkGet returns nothing but the updatedInfo bytes, unlike IView.BlkGet, which returns an
    /// object array.
    /// </summary>
    void BlkGet(ref object fieldIDs, out byte[] updatedInfo);
    void BlkPut(ref object fieldIDs, ref object fieldValues, bool verify, out byte[] updatedInfo);
    void RefreshPresentation(ref object fieldIDs, out byte[] updatedInfo);
    void SetSystemAccess(int systemAccess, ref object getFieldIDs, out byte[] updatedInfo);
    void RecordClear(ref object fieldIDs, out byte[] updatedInfo);
    void RecordGenerate(bool insert, ref object fieldIDs, out byte[] updatedInfo);
    void RecordCreate(ViewRecordCreate flags, ref object fieldIDs, out byte[] updatedInfo);
    /// <summary>
    /// Returns the count directly and still fills updatedInfo.
    /// </summary>
    int FilterCount(string filter, int flags, ref object fieldIDs, out byte[] updatedInfo);
    ViewProtocol InstanceProtocol(ref object fieldIDs, out byte[] updatedInfo);
    void RevisionCancel(int level, ref object fieldIDs, out byte[] updatedInfo);

    void RevisionPost(int level, ref object putFieldIDs, ref object putFieldValues, ref object fieldIDs, out byte[] updatedInfo);

    bool FilterFetch(bool lockRecord, ref object putFieldIDs, ref object putFieldValues, ref object fieldIDs, out byte[] updatedInfo);

    void FilterSelect(string filter, bool ascending, int order, ViewFilterOrigin origin, ref object fieldIDs, out byte[] updatedInfo);

    /// <summary>
    /// Two Compose overloads take the parent either as a concrete View or as IView, so both the COM
    /// and managed sides can compose through this interface.
    /// </summary>
    void Compose(string[] viewIDs, View parentView);

    void Compose(string[] viewIDs, IView parentView);

    /// <summary>
    /// GetComposedView and GetComposedIView return the same composed view as the class or as the
    /// managed interface.
    /// </summary>
    View GetComposedView(string viewID);

    IView GetComposedIView(string viewID);

    /// <summary>
    /// Returns an object rather than filling a byte array, and takes the order and target field ID
    /// as plain ints.
    /// </summary>
    object LookupValue(ref object fieldIDs, ref object fieldValues, int order, int targetFieldID);

}

/// <summary>
/// Managed key contract: a key has an ID, a name and a count of fields, each reachable by index as
/// IViewField.
/// </summary>
[ComVisible(false)]
public interface IViewKey
{
    IViewKeys IParent { get; }

    int ID { get; }

    string Name { get; }

    int FieldCount { get; }

    IViewField IField(int index);
}

/// <summary>
/// COM twin of IViewKey without the parent link; fields come back as concrete ViewField.
/// </summary>
[Guid("CFF6B770-7A68-4233-B64A-7E2CE7E33797")]
public interface IViewKeyComInterop
{
    int ID { get; }

    string Name { get; }

    int FieldCount { get; }

    ViewField Field(int index);
}

/// <summary>
/// Managed key collection reached by index, with a link back to its IView.
/// </summary>
[ComVisible(false)]
public interface IViewKeys
{
    int Count { get; }

    IView IParent { get; }

    IViewKey IViewKeyByIndex(int index);
}

/// <summary>
/// COM key collection: keys are reached only through the indexer, which COM sees as the Item
/// property.
/// </summary>
[Guid("8AE0C9B7-FD8B-4382-A023-7EE3BB6C6B64")]
public interface IViewKeysComInterop
{
    int Count { get; }

    ViewKey this[int i] { get; }
}
