/*
 * Defines two views of an application collection. The managed one, hidden from COM, offers a
 * count, an enumerator and lookup by index; the dual COM one offers a count and an indexer
 * returning ActiveApplication.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace RALTAZA.Advantage
{
    [ComVisible(false)]
    public interface IActiveApplications
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IActiveApplication IActiveApplicationByIndex(int index);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("81007C04-116B-47e9-A628-8C7F20568B21")]
    public interface IActiveApplicationsComInterop
    {
        int Count { get; }
        ActiveApplication this[int i] { get; }
    }
}
