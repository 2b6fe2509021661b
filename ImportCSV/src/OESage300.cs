/*
 * Loads a versioned set of RALTAZA.Advantage assemblies at run time from a Version subfolder of
 * the application directory, resolves the session, link and view types from them by name, and
 * keeps a table of error messages. The constructor must load the assemblies before it resolves
 * types, because every type lookup reads one of the loaded assemblies. GetErrorString turns a
 * numeric code into a message, and for unknown codes it falls back to the entries under keys -1
 * and -2.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ImportCSV
{
    partial class OESage300
    {



        private Assembly Advantage;
        private Assembly AdvantageTypes;
        private Assembly AdvantageServer;
        private Assembly AdvantageServerRemoting;
        private Assembly AdvantageCOMSVR;

        public Type typeSession;
        private Type typeDbLink;
        private Type typeDbLinkType;
        private Type typeDbLinkFlags;
        private Type typeView;
        private Type typeViewRecordCreate;
        private Type typeViewFields;
        private Type typeViewField;


        public object sessionOE;
        public object headerView;
        public object detailsView;

        public Response response;
        public dynamic getLastReturnCode;


        private void LoadAssembly()
        {
            // Each path is BaseDirectory + "Version\" + version + file name, so version picks the
            // subfolder. Assembly.LoadFrom throws if a file is missing, which aborts construction.
            Advantage = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Version\\" + version + "\\RALTAZA.Advantage.dll");
            AdvantageTypes = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Version\\" + version + "\\RALTAZA.Advantage.Types.dll");
            AdvantageServer = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Version\\" + version + "\\RALTAZA.Advantage.Server.dll");
            AdvantageServerRemoting = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Version\\" + version + "\\RALTAZA.Advantage.Server.RemotingManager.dll");
            AdvantageCOMSVR = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Version\\" + version + "\\RALTAZA.Advantage.COMSVR.Interop.dll");

        }

        /// <summary>
        /// Field initializers run before the constructor body, so int.Parse throws here on a
        /// non-numeric version before any assembly is loaded.
        /// </summary>
        private int versionConversion = (int.Parse(version) - 1953);

        public Dictionary<int, string> errorMap = new Dictionary<int, string>();

        public OESage300()
        {
            // InitializeTypes reads the Assembly fields that LoadAssembly sets, so this order is
            // required.
            LoadAssembly();
            InitializeTypes();

            errorMap.Add(1023, "Duplicate Order with ID: ");
            errorMap.Add(1024, "Record level validation failed.");
            errorMap.Add(6666, "Order failed on insert. Usually due to a validation failure on one of the header details of the order.");
            errorMap.Add(1000, "Unspecified failure.");
            // Keys -1 and -2 are not real codes: GetErrorString uses them as fallback text for
            // codes with no entry.
            errorMap.Add(-1, "Unknown error code: ");
            errorMap.Add(-2, "Please visit: https://docplayer.net/201136777-Sage-300-erp-raltaza-com-api.html");


        }

        private string GetErrorString(int errorCode, string extraInfoID, string extraInfoValue, string exception = "")
        {
            string result;
            // A mapped code gives value - message - ID: code 1024 with ID "A1" and value "Order"
            // gives "Order - Record level validation failed. - A1". An unmapped code such as 5
            // uses the -1 text and then appends the -2 entry.
            if (errorMap.ContainsKey(errorCode))
            {
                result = extraInfoValue + " - " + errorMap[errorCode] + " - " + extraInfoID;
            }
            else
            {
                result = extraInfoValue + " - " + errorMap[-1] + " - " + extraInfoID;
                result += ". " + errorMap[-2];
            }
            return result;
        }



        /// <summary>
        /// Initializes types and checks for possible invalid Sage 300 DLL instances.
        /// </summary>
        private void InitializeTypes()
        {
            typeSession = Advantage.GetType("RALTAZA.Advantage.Session");
            typeDbLink = Advantage.GetType("RALTAZA.Advantage.DBLink");
            typeDbLinkType = AdvantageTypes.GetType("RALTAZA.Advantage.DBLinkType");
            typeDbLinkFlags = AdvantageTypes.GetType("RALTAZA.Advantage.DBLinkFlags");
            typeView = Advantage.GetType("RALTAZA.Advantage.View");
            typeViewRecordCreate = AdvantageTypes.GetType("RALTAZA.Advantage.ViewRecordCreate");
            typeViewFields = Advantage.GetType("RALTAZA.Advantage.ViewFields");
            typeViewField = Advantage.GetType("RALTAZA.Advantage.ViewField");

            // GetMethod with an empty Type array matches only the parameterless getter of
            // LastReturnCode. It returns null when no such method exists rather than throwing, so
            // the check below is needed.
            getLastReturnCode = typeView.GetMethod("get_LastReturnCode", new Type[] { });

            if (getLastReturnCode == null)
            {
                throw new Exception("get_LastReturnCode method not found for View type.");
            }
        }
    }
}
