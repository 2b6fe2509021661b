// Stand-in for the native engine's COM server: reports, print setup, process server setup and
// the meter. Printing to a file writes a plain text file naming the report and its parameters;
// there is no report engine, printer or process server behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RALTAZA.Advantage;

namespace RaltazaCOMSVR
{
    public class RaltazaSvrReport
    {
        readonly Dictionary<string, string> _params = new Dictionary<string, string>();

        internal RaltazaSvrReport(string name)
        {
            Name = name;
            ReInit();
        }

        public string Name { get; private set; }
        public PrintDestination Destination { get; set; }
        public int NumOfCopies { get; set; }
        public string PrintDir { get; set; }
        public bool Collate { get; set; }
        public PrintFormat Format { get; set; }
        public bool RequiresProcessServerSettings { get { return false; } }

        public void ReInit()
        {
            _params.Clear();
            Destination = PrintDestination.Printer;
            NumOfCopies = 1;
            PrintDir = Path.GetTempPath();
            Collate = false;
            Format = PrintFormat.None;
        }

        public bool SetParam(string name, string value)
        {
            _params[name] = value;
            return true;
        }

        public void PrintReport(out bool webReportGenerated, out string webReportURL)
        {
            webReportGenerated = true;
            webReportURL = "";
            if (Destination != PrintDestination.File)
                return;
            Directory.CreateDirectory(PrintDir);
            string file = Path.Combine(PrintDir, Path.GetFileNameWithoutExtension(Name) + ".txt");
            File.WriteAllLines(file, new[] { "Report: " + Name, "Copies: " + NumOfCopies }
                .Concat(_params.Select(p => p.Key + " = " + p.Value)));
        }

        public void InitializeReportDocumentObject(int crInterop) { }
        public bool Confirm(bool showDialog, int hwnd) { return true; }
        public RaltazaSvrProcessServerSetup GetProcessServerSetup() { return new RaltazaSvrProcessServerSetup(); }
        public int CompleteProcessServerSettings() { return 0; }

        public void PrinterSetup(RaltazaSvrPrintSetup setup)
        {
            Destination = setup.Destination;
            PrintDir = setup.PrintDir;
        }
    }

    public class RaltazaSvrPrintSetup
    {
        public string DeviceName { get; set; } = "";
        public string DriverName { get; set; } = "";
        public string OutputName { get; set; } = "";
        public int PaperSize { get; set; }
        public int Orientation { get; set; } = 1;
        public int PaperSource { get; set; }
        public PrintDestination Destination { get; set; } = PrintDestination.Printer;
        public string PrintDir { get; set; } = Path.GetTempPath();
        public bool Duplex { get; set; }
        public bool Query(int hwnd) { return true; }
        public void Save() { }
    }

    public class RaltazaSvrProcessServerSetup
    {
        public bool UseProcessServer { get; set; }
        public bool RunImmediately { get; set; } = true;
        public bool IsScheduledOnce { get; set; }
        public bool IsScheduledDaily { get; set; }
        public string SelectedHostName { get; set; } = "";
        public DateTime ScheduleDate { get; set; }
        public string JobComment { get; set; } = "";
        public bool IsProcessServerOptional { get { return true; } }
        public bool IsViewImmediatelyOnly { get { return false; } }
        public bool IsViewScheduleOnly { get { return false; } }
        public int HostCount { get { return 0; } }
        public bool HostMaySchedule { get { return false; } }
        public bool HostMayDoImmediately { get { return false; } }
        public string ClientComputerName { get { return Environment.MachineName; } }
        public bool IsReportType { get { return true; } }
        public bool IsViewType { get { return false; } }
        public bool IsRemoteSession { get { return false; } }

        public void GetProcessServerHostList(out string[] hostNames, out string[] hostDescs, out int[] flags)
        {
            hostNames = new string[0];
            hostDescs = new string[0];
            flags = new int[0];
        }

        public int GetHostDetail(out string hostDesc, out string hostAddress)
        {
            hostDesc = "";
            hostAddress = "";
            return 0;
        }

        public DateTime BeginCall(string viewCall) { return DateTime.Now; }

        public DateTime EndCall(string viewCall, out string data)
        {
            data = "";
            return DateTime.Now;
        }
    }

    public class RaltazaSvrMeter
    {
        public bool IsRunning { get; private set; }
        public string Label { get; private set; } = "";
        public int Percent { get; private set; }
        public string Caption { get; private set; } = "";
        public bool ShowGauge { get; private set; } = true;
        public bool ShowCancel { get; private set; } = true;

        public void Cancel()
        {
            IsRunning = false;
        }

        public void GetCurrentStatus(out bool isRunning, out string label, out int percent)
        {
            isRunning = IsRunning;
            label = Label;
            percent = Percent;
        }
    }
}
