/*
 * Wraps a COM object as a connection-point container and, once Init runs, holds the connection
 * point for the _DQuadeTiaXEvents interface. Dispose or the finalizer releases that connection
 * point's runtime-callable wrapper.
 */
namespace SeldeZa
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class _DQuadeTiaXEvents_EventProvider : _DQuadeTiaXEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            Guid eventsIid = typeof(_DQuadeTiaXEvents).GUID;
            // The container looks up the connection point by the events interface GUID and returns
            // it through the out parameter.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public _DQuadeTiaXEvents_EventProvider(object RCWObj)
        {
            // The cast throws InvalidCastException if the object does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) RCWObj;
        }

        ~_DQuadeTiaXEvents_EventProvider()
        {
            this.Release();
        }

        private void Release()
        {
            if (this.m_ConnectionPoint != null)
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
            // Clearing the field makes a repeated Release, such as a second Dispose, skip the
            // release call.
            this.m_ConnectionPoint = null;
        }

        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }
    }
}
