// Stand-in for the native engine's COM server: the session object. It signs on against the
// users and organizations of RaltazaCOMSVR.xml and keeps its state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using RALTAZA.Advantage;

namespace RaltazaCOMSVR
{
    public interface IRaltazaSvrSession
    {
        void CreateSession(string directory, string appID, string pgmName, string appVersion, string userID, string password, string orgID, DateTime sessionDate);
        void CreateSessionEx(string directory, string appID, string pgmName, string appVersion, string sessionID, string userID, string password, string orgID, DateTime sessionDate);
        void CreateOffice365Session(string directory, string appID, string pgmName, string appVersion, string tenantId, string audience, string token, string account, string orgID, DateTime sessionDate);
    }

    public class RaltazaSvrSessionClass : RaltazaSvrSession
    {
    }

    public class RaltazaSvrSession : IRaltazaSvrSession
    {
        const uint BAD_OPEN_PARAMS = 0xE0000001;
        const uint BAD_SIGNON = 0xE0000004;
        const uint BAD_USERID = 0xE0000008;
        const uint NOT_OPENED = 0x80004005;

        static readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
        static readonly Dictionary<string, string> _objectKeys = new Dictionary<string, string>();
        static readonly Dictionary<string, Tuple<string, string>> _tokens = new Dictionary<string, Tuple<string, string>>();

        readonly List<object[]> _errors = new List<object[]>();
        readonly Dictionary<int, byte[]> _statusData = new Dictionary<int, byte[]>();
        readonly Dictionary<int, byte[]> _flagData = new Dictionary<int, byte[]>();
        readonly StringBuilder _macro = new StringBuilder();
        string _objectHandle = "";
        short _legacyReturnCode;
        bool _macroPaused;
        XElement _user;
        XElement _org;
        static int _lastHandle;

        public int SessionHandle { get; } = System.Threading.Interlocked.Increment(ref _lastHandle);

        public string AppID { get; private set; } = "";
        public string AppVersion { get; private set; } = "";
        public string ProgramName { get; private set; } = "";
        public DateTime SessionDate { get; set; }
        public string HelpPath { get; set; } = "";
        public bool EnforceAppVersion { get; set; }
        public string Codebase { get { return ""; } }
        public int ProductSeries { get { return (int)RALTAZA.Advantage.ProductSeries.Enterprise; } }
        public string UserLanguage { get { return _user == null ? "" : Engine.Attr(_user, "Language", "ENG"); } }
        public bool IsServerMachine { get { return true; } }
        public string HelpURL { get { return HelpPath; } }
        public string SystemHelpURL { get { return HelpPath; } }
        public bool CompanyIsCombined { get { return _org != null && Engine.Attr(_org, "Type") == "2"; } }
        public string UserID { get { return _user == null ? "" : Engine.Attr(_user, "ID"); } }
        public string CompanyID { get { return _org == null ? "" : Engine.Attr(_org, "ID"); } }
        public string CompanyName { get { return _org == null ? "" : Engine.Attr(_org, "Name"); } }

        internal XElement Org { get { return _org; } }

        void CheckOpened()
        {
            if (_org == null)
                throw Engine.Fail(NOT_OPENED, "The session is not open.");
        }

        public void Close()
        {
            lock (Engine.Locks)
            {
                foreach (var l in Engine.Locks.Where(l => l.Value.Item1.Remove(this) && l.Value.Item1.Count == 0).ToList())
                    Engine.Locks.Remove(l.Key);
            }
            _user = null;
            _org = null;
        }

        public void InitEx2(string directory, int key, string objectHandle, string appID, string pgmName, string appVersion, string clientID,
            bool checkStatus, int behavior, out bool isOpen, out byte[] returnData)
        {
            AppID = appID;
            ProgramName = pgmName;
            AppVersion = appVersion;
            _objectHandle = objectHandle ?? "";
            isOpen = _org != null;
            returnData = new byte[0];
        }

        void SignOn(string userID, string password, string orgID, DateTime sessionDate)
        {
            XElement user = Engine.Find("User", "ID", userID);
            if (user == null)
                throw Engine.Fail(BAD_USERID, "Invalid user ID.");
            if (Engine.Attr(user, "Password") != password)
                throw Engine.Fail(BAD_SIGNON, "Invalid sign-on.");
            OpenOrg(user, orgID, sessionDate);
        }

        void OpenOrg(XElement user, string orgID, DateTime sessionDate)
        {
            XElement org = Engine.Find("Organization", "ID", orgID);
            if (org == null || AppID == "")
                throw Engine.Fail(BAD_OPEN_PARAMS, "Invalid open parameters.");
            _user = user;
            _org = org;
            SessionDate = sessionDate.Date;
        }

        public void Open(string userID, string password, string orgID, DateTime sessionDate, int flags, string clientID, bool checkStatus, out byte[] returnData)
        {
            SignOn(userID, password, orgID, sessionDate);
            returnData = new byte[0];
        }

        public void OpenWin(string domain, string winUserID, string password, string sid, string orgID, DateTime sessionDate, int flags, string clientID,
            bool checkStatus, out byte[] returnData)
        {
            // Windows sign-on's stand-in: the data maps a Windows user and its password to an engine user.
            XElement user = WindowsUser(domain, winUserID);
            if (user == null || Engine.Attr(user, "WindowsPassword") != password)
                throw Engine.Fail(BAD_SIGNON, "Invalid Windows sign-on.");
            OpenOrg(user, orgID, sessionDate);
            returnData = new byte[0];
        }

        static XElement WindowsUser(string domain, string winUserID)
        {
            return Engine.All("User").FirstOrDefault(u => Engine.Attr(u, "WindowsUser").Equals(domain + "\\" + winUserID, StringComparison.OrdinalIgnoreCase));
        }

        public void CreateSession(string directory, string appID, string pgmName, string appVersion, string userID, string password, string orgID, DateTime sessionDate)
        {
            bool isOpen;
            byte[] data;
            InitEx2(directory, 0, "", appID, pgmName, appVersion, "", false, 0, out isOpen, out data);
            SignOn(userID, password, orgID, sessionDate);
        }

        public void CreateSessionEx(string directory, string appID, string pgmName, string appVersion, string sessionID, string userID, string password, string orgID, DateTime sessionDate)
        {
            CreateSession(directory, appID, pgmName, appVersion, userID, password, orgID, sessionDate);
        }

        public void CreateOffice365Session(string directory, string appID, string pgmName, string appVersion, string tenantId, string audience, string token, string account, string orgID, DateTime sessionDate)
        {
            // Office 365 sign-on is not available to the stand-in: it always refuses.
            throw Engine.Fail(BAD_SIGNON, "Office 365 sign-on is not available.");
        }

        public void LogoffWebUser(string sessionID, string userID)
        {
        }

        public bool IsRaltazaUserCrendentialValid(string userId, string password)
        {
            XElement user = Engine.Find("User", "ID", userId);
            return user != null && Engine.Attr(user, "Password") == password;
        }

        public void GetSignonInfo(out string userID, out string companyID, out string companyName)
        {
            userID = UserID;
            companyID = CompanyID;
            companyName = CompanyName;
        }

        public void CheckStatus2(out bool csActivated, out bool dateInFiscal, out bool periodActive, out bool homeCurrencyExists, out bool remindersExist,
            out bool restartRecsExist, out bool isAdmin, out bool periodOpen, out bool warnPeriodLocked)
        {
            csActivated = true;
            dateInFiscal = true;
            periodActive = true;
            homeCurrencyExists = _org != null && Engine.Attr(_org, "HomeCurrency") != "";
            remindersExist = false;
            restartRecsExist = false;
            isAdmin = _user != null && Engine.Attr(_user, "Admin") == "1";
            periodOpen = true;
            warnPeriodLocked = false;
        }

        public void GetASVersion(out string version) { version = "1.0A"; }
        public void ActivateASCS() { }
        public void GetVersion(ref int major, ref int minor, ref int build, ref int qfe) { major = 1; minor = 0; build = 0; qfe = 0; }

        public void Clone(string orgID, out RaltazaSvrSession session, out byte[] returnData)
        {
            CheckOpened();
            RaltazaSvrSession clone = new RaltazaSvrSessionClass();
            clone.AppID = AppID;
            clone.ProgramName = ProgramName;
            clone.AppVersion = AppVersion;
            clone.OpenOrg(_user, string.IsNullOrEmpty(orgID) ? CompanyID : orgID, SessionDate);
            session = clone;
            returnData = new byte[0];
        }

        public RaltazaSvrDBLink OpenDBLink(tagSvrDBLinkType type, tagSvrDBLinkFlagsEnum flags)
        {
            CheckOpened();
            XElement org = type == tagSvrDBLinkType.SvrDBLinkSystem ? Engine.Find("Organization", "ID", Engine.Attr(_org, "SystemID")) : _org;
            return new RaltazaSvrDBLink(this, org, (int)type);
        }

        public string RscGetString(string appID, int strID)
        {
            XElement r = Engine.All("Resource").FirstOrDefault(e => Engine.Attr(e, "App") == appID && Engine.Attr(e, "ID") == strID.ToString());
            return r == null ? "" : r.Value;
        }

        #region -- Errors --

        public void ErrGetCount(out int count) { count = _errors.Count; }

        public void ErrGetMessage(uint index, out string message, out tagSvrErrorPriority priority, out string source, out string code, out string helpFile, out int helpID)
        {
            object[] e = _errors[(int)index];
            message = (string)e[0];
            priority = (tagSvrErrorPriority)e[1];
            source = (string)e[2];
            code = (string)e[3];
            helpFile = (string)e[4];
            helpID = (int)e[5];
        }

        public void ErrClear() { _errors.Clear(); }

        public void ErrPutMessage(string message, tagSvrErrorPriority priority, ref object parameters, string source, string code, string helpFile, int helpID)
        {
            object[] args = parameters as object[];
            if (args != null && args.Length > 0)
                message = string.Format(message, args);
            _errors.Add(new object[] { message, priority, source ?? "", code ?? "", helpFile ?? "", helpID });
        }

        public void ErrPutRscMessage(string appID, int rscID, tagSvrErrorPriority priority, ref object parameters, string source, string code, string helpFile, int helpID)
        {
            ErrPutMessage(RscGetString(appID, rscID), priority, ref parameters, source, code, helpFile, helpID);
        }

        public void ErrGenerateFile(out string fileName)
        {
            fileName = Path.Combine(Path.GetTempPath(), "RaltazaErrors-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(fileName, _errors.Select(e => (tagSvrErrorPriority)e[1] + "\t" + e[0]));
        }

        #endregion

        #region -- Organizations --

        internal static byte[] OrgRecords(IEnumerable<XElement> orgs)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            foreach (XElement o in orgs)
            {
                Text(writer, Engine.Attr(o, "ID"), 6);
                Text(writer, Engine.Attr(o, "Name"), 60);
                Text(writer, Engine.Attr(o, "SystemID"), 6);
                writer.Write(short.Parse(Engine.Attr(o, "Type", "1")));
                writer.Write((short)0);
                writer.Write(Engine.Attr(o, "Security") == "1" ? 1 : 0);
            }
            return stream.ToArray();
        }

        internal static void Text(BinaryWriter writer, string text, int size)
        {
            writer.Write(Encoding.Default.GetBytes((text ?? "").PadRight(size).Substring(0, size)));
        }

        public void OrgsGetInfo(out int count, out byte[] orgInfo)
        {
            count = Engine.All("Organization").Count();
            orgInfo = OrgRecords(Engine.All("Organization"));
        }

        public void GetUserListOfCompanies(string userID, string password, out int securedOrgsCount, out int orgInfoCount, out byte[] orgInfo)
        {
            if (!IsRaltazaUserCrendentialValid(userID, password))
                throw Engine.Fail(BAD_SIGNON, "Invalid sign-on.");
            var orgs = Engine.All("Organization").Where(o => Engine.Attr(o, "Type", "1") != "0").ToList();
            securedOrgsCount = orgs.Count(o => Engine.Attr(o, "Security") == "1");
            orgInfoCount = orgs.Count;
            orgInfo = OrgRecords(orgs);
        }

        public void GetOffice365UserListOfCompanies(string tenantId, string audience, string token, string account, out int securedOrgsCount, out int orgInfoCount, out byte[] orgInfo)
        {
            throw Engine.Fail(BAD_SIGNON, "Office 365 sign-on is not available.");
        }

        public void UserAuthenticatedListOfCompanies(out int count) { count = _user == null ? 0 : 1; }

        #endregion

        #region -- Multiuser locks --

        tagSvrMultiuserStatus Lock(string resource, bool exclusive)
        {
            lock (Engine.Locks)
            {
                Tuple<HashSet<object>, bool> held;
                if (Engine.Locks.TryGetValue(resource, out held))
                {
                    if (held.Item1.Any(s => s != this) && (exclusive || held.Item2))
                        return tagSvrMultiuserStatus.SvrMultiuserDenied;
                    held.Item1.Add(this);
                    Engine.Locks[resource] = Tuple.Create(held.Item1, exclusive || held.Item2);
                }
                else
                    Engine.Locks[resource] = Tuple.Create(new HashSet<object> { this }, exclusive);
                return tagSvrMultiuserStatus.SvrMultiuserSuccess;
            }
        }

        tagSvrMultiuserStatus Unlock(string resource)
        {
            lock (Engine.Locks)
            {
                Tuple<HashSet<object>, bool> held;
                if (!Engine.Locks.TryGetValue(resource, out held) || !held.Item1.Remove(this))
                    return tagSvrMultiuserStatus.SvrMultiuserFailure;
                if (held.Item1.Count == 0)
                    Engine.Locks.Remove(resource);
                return tagSvrMultiuserStatus.SvrMultiuserSuccess;
            }
        }

        tagSvrMultiuserStatus Regrade(string resource, bool upgrade)
        {
            lock (Engine.Locks)
            {
                Tuple<HashSet<object>, bool> held;
                if (!Engine.Locks.TryGetValue(resource, out held) || !held.Item1.Contains(this))
                    return tagSvrMultiuserStatus.SvrMultiuserFailure;
                if (upgrade && held.Item1.Count > 1)
                    return tagSvrMultiuserStatus.SvrMultiuserDenied;
                Engine.Locks[resource] = Tuple.Create(held.Item1, upgrade);
                return tagSvrMultiuserStatus.SvrMultiuserSuccess;
            }
        }

        public tagSvrMultiuserStatus MuLockRsc(string resource, bool exclusive) { return Lock("RSC:" + resource, exclusive); }
        public tagSvrMultiuserStatus MuUnlockRsc(string resource) { return Unlock("RSC:" + resource); }
        public tagSvrMultiuserStatus MuLockApp(string orgID, string appID, bool exclusive) { return Lock("APP:" + orgID + ":" + appID, exclusive); }
        public tagSvrMultiuserStatus MuUnlockApp(string orgID, string appID) { return Unlock("APP:" + orgID + ":" + appID); }
        public tagSvrMultiuserStatus MuLockOrg(string orgID, bool exclusive) { return Lock("ORG:" + orgID, exclusive); }
        public tagSvrMultiuserStatus MuUnlockOrg(string orgID) { return Unlock("ORG:" + orgID); }
        public tagSvrMultiuserStatus MuRegradeApp(string orgID, string appID, bool upgrade) { return Regrade("APP:" + orgID + ":" + appID, upgrade); }
        public tagSvrMultiuserStatus MuRegradeOrg(string orgID, bool upgrade) { return Regrade("ORG:" + orgID, upgrade); }

        public bool MuTest(string resource, out bool exclusive)
        {
            lock (Engine.Locks)
            {
                Tuple<HashSet<object>, bool> held;
                bool locked = Engine.Locks.TryGetValue("RSC:" + resource, out held);
                exclusive = locked && held.Item2;
                return locked;
            }
        }

        #endregion

        #region -- Currency --

        public bool GetCurRateTypeDescription(string rateTypeCode, out string description)
        {
            return Currencies.RateTypeDescription(rateTypeCode, out description);
        }

        public void CurGetCurrency(string curCode, out byte[] curInfo) { curInfo = Currencies.Currency(curCode); }

        public void CurIsBlockMaster(string curCode, DateTime date, CurrencyBlockDateMatch match, out bool isMaster) { isMaster = false; }

        public void CurIsBlockMember(string curCode, DateTime date, CurrencyBlockDateMatch match, out bool isMember, out byte[] rateInfo)
        {
            isMember = false;
            rateInfo = new byte[0];
        }

        public void CurIsBlockCombination(string homeCurrency, string sourceCurrency, DateTime date, CurrencyBlockDateMatch match, out bool isCombination)
        {
            isCombination = false;
        }

        public void CurGetCurTable(string curCode, string rateType, out string description, out tagSvrDateMatchEnum dateMatch, out tagSvrRateOperatorEnum rateOperator, out string source)
        {
            Currencies.Table(curCode, rateType, out description, out dateMatch, out rateOperator, out source);
        }

        public void CurGetCurRate(string homeCurrency, string rateType, string sourceCurrency, DateTime date, tagSvrRateTypeEnum type, out byte[] rateInfo)
        {
            rateInfo = Currencies.Rate(homeCurrency, rateType, sourceCurrency, date, type);
        }

        #endregion

        #region -- Profiles, customizations and properties --

        public void CreateProfile(string profileID, string profileDesc) { Profiles.Create(profileID, profileDesc); }
        public void GetProfiles(out string[] profileIDs, out string[] profileDescs) { Profiles.Get(out profileIDs, out profileDescs); }
        public string[] GetProfileCustomizations(string profileID, string uiKey) { return Profiles.Customizations(profileID + "|" + uiKey); }
        public void SaveProfileCustomizations(ref string[] profileIDs, string uiKey, ref string[] hiddenControls) { Profiles.Save(profileIDs, uiKey, hiddenControls); }
        public string[] GetUserCustomizations(string uiKey) { return Profiles.Customizations("USER:" + UserID + "|" + uiKey); }

        public LicenseStatus LicenseStatus(string appID, string appVersion)
        {
            // A licence check's stand-in always refuses.
            return RALTAZA.Advantage.LicenseStatus.NotFound;
        }

        static string PropKey(string objectID, string menuID, string keyword, string appID, string appVersion)
        {
            return string.Join("|", objectID, menuID, keyword, appID, appVersion).ToUpperInvariant();
        }

        public int PropGet(string objectID, string menuID, string keyword, string appID, string appVersion, out object value, tagSvrPropertyType type)
        {
            lock (_properties)
                return _properties.TryGetValue(PropKey(objectID, menuID, keyword, appID, appVersion), out value) ? 0 : 1;
        }

        public int PropPut(string objectID, string menuID, string keyword, string appID, string appVersion, ref object value, int dataLen)
        {
            lock (_properties)
                _properties[PropKey(objectID, menuID, keyword, appID, appVersion)] = value;
            return 0;
        }

        public int PropClear(string objectID, string menuID, string keyword, string appID, string appVersion)
        {
            lock (_properties)
                return _properties.Remove(PropKey(objectID, menuID, keyword, appID, appVersion)) ? 0 : 1;
        }

        #endregion

        #region -- Objects, files and the rest --

        public void CreateObjectHandle(string objectID, string objectKey, out string objectHandle, out string clsid, out string codebase)
        {
            CreateObjectHandle3(objectID, objectKey, "", out objectHandle, out clsid, out codebase);
        }

        public void CreateObjectHandle3(string objectID, string objectKey, string extra, out string objectHandle, out string clsid, out string codebase)
        {
            objectHandle = Guid.NewGuid().ToString("N");
            lock (_objectKeys)
                _objectKeys[objectHandle] = objectKey;
            GetObjectCLSID(objectID, tagSvrDistFileType.SvrDistFileCOM, out clsid, out codebase);
        }

        public string GetObjectKey()
        {
            string key;
            lock (_objectKeys)
                return _objectKeys.TryGetValue(_objectHandle, out key) ? key : "";
        }

        public bool GetObjectCLSID(string objectID, tagSvrDistFileType type, out string clsid, out string codebase)
        {
            XElement o = Engine.Find("Object", "ID", objectID);
            clsid = o == null ? "" : Engine.Attr(o, "Clsid");
            codebase = o == null ? "" : Engine.Attr(o, "Codebase");
            return o != null;
        }

        public string[] GetInstalledReports(string appID)
        {
            return Engine.All("Report").Where(r => Engine.Attr(r, "App") == appID).Select(r => Engine.Attr(r, "Name")).ToArray();
        }

        public bool GetIniFileKey(string appID, string primaryKey, string secondaryKey, out string keyData)
        {
            XElement k = Engine.All("IniKey").FirstOrDefault(e => Engine.Attr(e, "App") == appID && Engine.Attr(e, "Section") == primaryKey && Engine.Attr(e, "Key") == secondaryKey);
            keyData = k == null ? "" : k.Value;
            return k != null;
        }

        public bool SetPW(string userID, string oldPW, string newPW)
        {
            bool changed;
            return SetPWWithErrorCode(userID, oldPW, newPW, out changed) == 0;
        }

        public int SetPWWithErrorCode(string userID, string oldPW, string newPW, out bool changed)
        {
            XElement user = Engine.Find("User", "ID", userID);
            changed = user != null && Engine.Attr(user, "Password") == oldPW && (newPW ?? "").Length >= GetMinimumPasswordLength();
            if (changed)
                user.SetAttributeValue("Password", newPW);
            return changed ? 0 : 1;
        }

        public void DoesPWExpireToday(string userID, string pw, out bool expiresToday, out bool expiresInTwoWeeks, out int daysLeft)
        {
            expiresToday = false;
            expiresInTwoWeeks = false;
            daysLeft = int.MaxValue;
        }

        public int GetMinimumPasswordLength() { return 1; }
        public void SetLegacyReturnCode(short returnCode) { _legacyReturnCode = returnCode; }
        public void GetLegacyReturnCode(out short returnCode) { returnCode = _legacyReturnCode; }

        public void GetAppDependenciesForLanguage(string appID, string pgmName, string appVersion, string language, tagSvrDistFileType type, out string[] clsids, out string[] codebases)
        {
            GetDependencies(type, out clsids, out codebases);
        }

        public void GetDependencies(tagSvrDistFileType type, out string[] clsids, out string[] codebases)
        {
            var objects = Engine.All("Object").ToList();
            clsids = objects.Select(o => Engine.Attr(o, "Clsid")).ToArray();
            codebases = objects.Select(o => Engine.Attr(o, "Codebase")).ToArray();
        }

        public void macroPause() { _macroPaused = true; }
        public void macroResume() { _macroPaused = false; }
        public void macroRecordObject(int hwnd, string objectName) { SessionMacroAppend(objectName); }
        public void SessionMacroAppend(string command) { if (!_macroPaused) _macro.AppendLine(command); }
        public int GetMacroData() { return _macro.Length; }

        public RaltazaSvrReport ReportSelect2(string reportName, string menuID, string programID)
        {
            CheckOpened();
            return new RaltazaSvrReport(reportName);
        }

        public void GetRaltazaMeter(out RaltazaSvrMeter meter) { meter = new RaltazaSvrMeter(); }

        public RaltazaSvrPrintSetup GetPrintSetup(string menuID, string programID) { return new RaltazaSvrPrintSetup(); }

        static string FileRoot(tagSvrFileLocation root)
        {
            string dir = Path.Combine(Path.GetTempPath(), "RaltazaFiles", root.ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Upload(string filename, tagSvrFileLocation root, string subDir, ref byte[] data, bool more)
        {
            string dir = Path.Combine(FileRoot(root), subDir ?? "");
            Directory.CreateDirectory(dir);
            using (FileStream f = new FileStream(Path.Combine(dir, Path.GetFileName(filename)), FileMode.Append))
                f.Write(data, 0, data.Length);
        }

        public void Download(tagSvrFileLocation root, string subPath, out string filename, out byte[] data, out bool moreFile, out bool moreData)
        {
            string path = Path.Combine(FileRoot(root), subPath);
            filename = Path.GetFileName(path);
            data = File.ReadAllBytes(path);
            moreFile = false;
            moreData = false;
        }

        public DateTime GetDateFileLastModified(string fileName) { return File.GetLastWriteTime(fileName); }

        public void GetStatusString(int dataSize, int num, ref byte[] data, out string dataOut)
        {
            byte[] kept;
            dataOut = _statusData.TryGetValue(num, out kept) ? Encoding.Unicode.GetString(kept) : "";
        }

        public void SetStatusString(int dataSize, int num, string dataIn, out byte[] dataOut)
        {
            _statusData[num] = dataOut = Encoding.Unicode.GetBytes(dataIn ?? "");
        }

        public void GetFlagData(int dataSize, int num, byte[] dataIn, out byte[] dataOut)
        {
            dataOut = _flagData.TryGetValue(num, out byte[] kept) ? kept : new byte[dataSize];
        }

        public void SetFlagData(int dataSize, int num, byte[] dataIn, out byte[] dataOut) { _flagData[num] = dataOut = dataIn; }

        public string GetRaltazaUserID(string domain, string winUserID)
        {
            XElement user = WindowsUser(domain, winUserID);
            return user == null ? "" : Engine.Attr(user, "ID");
        }

        public void CreateUserToken(int timeout, out string token)
        {
            CheckOpened();
            token = Guid.NewGuid().ToString("N");
            lock (_tokens)
                _tokens[token] = Tuple.Create(UserID, CompanyID);
        }

        public void DeleteUserToken(string token) { lock (_tokens) _tokens.Remove(token); }

        public void OpenWithToken(string token, DateTime sessionDate, int flags, string clientID, bool checkStatus, out byte[] returnData)
        {
            Tuple<string, string> signOn;
            lock (_tokens)
                if (!_tokens.TryGetValue(token, out signOn))
                    throw Engine.Fail(BAD_SIGNON, "Invalid user token.");
            OpenOrg(Engine.Find("User", "ID", signOn.Item1), signOn.Item2, sessionDate);
            returnData = new byte[0];
        }

        public void LogAdvisorEvent(AdvisorEvent advisorEvent, ref object infoTypes, ref object values) { }
        public void GetCompanyColorCode(string orgID, out int colorCode) { colorCode = int.Parse(Engine.Attr(Engine.Find("Organization", "ID", orgID), "Color", "0")); }
        public void GetAppModernizationLevel(string appID, out int level) { level = 0; }
        public void getEngagementInfo(out string data) { data = ""; }

        #endregion
    }
}
