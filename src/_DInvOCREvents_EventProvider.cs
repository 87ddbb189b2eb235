/*
 * Wraps a COM object as a connection point container and looks up its connection point for the
 * _DInvOCREvents interface. Init creates that connection point and the list of sink helpers.
 * Disposal unadvises each listed sink by its cookie and then releases the connection point.
 */
namespace INVOCRLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    internal sealed partial class _DInvOCREvents_EventProvider : _DInvOCREvents_Event, IDisposable
    {
        //Keep a reference to the connection point container
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds _DInvOCREvents_SinkHelper objects, whose cookies Disconnect passes to Unadvise; it
        /// stays null until Init runs.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        // ************************************************************************
        // Initialization
        // ************************************************************************
        private void Init()
        {
            // The connection point is looked up by the interface ID of the event interface.
            Guid eventsIid = typeof(_DInvOCREvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out m_ConnectionPoint);

            m_aEventSinkHelpers = new ArrayList();
        }

        // ************************************************************************
        // Constructor
        // ************************************************************************
        public _DInvOCREvents_EventProvider(object obj)
        {
            // The cast throws InvalidCastException if obj does not implement
            // IConnectionPointContainer; no connection point is looked up yet.
            m_ConnectionPointContainer = (IConnectionPointContainer)obj;     
        }

        // ************************************************************************
        // IDisposable
        // ************************************************************************
        public void Dispose()
        {
            Disconnect();
        }

        // Unadvises every sink and releases the connection point; without Init there is none.
        private void Disconnect()
        {
            if (m_ConnectionPoint == null)
                return;
            foreach (_DInvOCREvents_SinkHelper sink in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(sink.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }
    }
}
