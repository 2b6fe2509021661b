// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine) and the
// a4wcrInterop bridge: no report engine here, only the types the project's code hands on.
using System.Runtime.InteropServices;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
    }
}

namespace a4wcrInterop
{
    using CrystalDecisions.CrystalReports.Engine;

    [ComVisible(true)]
    public interface ICrInterop
    {
        ReportDocument GetReportDocumentObject();
    }

    [ComVisible(true)]
    public class CrInterop : ICrInterop
    {
        readonly ReportDocument _document = new ReportDocument();

        public ReportDocument GetReportDocumentObject() { return _document; }
    }
}
