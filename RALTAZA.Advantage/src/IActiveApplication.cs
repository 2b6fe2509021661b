/*
 * Defines two matching read-only sets of six properties describing an application. One is for
 * managed callers and is hidden from COM; the other is a dual COM interface with a fixed GUID.
 */
using System;
using System.Runtime.InteropServices;
namespace RALTAZA.Advantage
{
    [ComVisible(false)]
    public interface IActiveApplication
    {
        string Selector { get; }
        string Sequence { get; }
        string AppID { get; }
        string AppVersion { get; }
        int DataLevel { get; }
        bool IsInstalled { get; }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("A798BF08-8F78-4043-9A67-ED077CABB8A2")]
    public interface IActiveApplicationComInterop
    {
        string Selector { get; }
        string Sequence { get; }
        string AppID { get; }
        string AppVersion { get; }
        int DataLevel { get; }
        bool IsInstalled { get; }
    }
}
