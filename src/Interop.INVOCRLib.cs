/*
 * Declares the managed view of a COM ActiveX control so .NET code can create it and call its
 * methods through IDispatch, with CS1591 silenced because the public members carry no XML docs.
 * InvOCRClass is the creatable class bound to the control's CLSID, and _DInvOCR is its dispatch
 * interface. InvOCR lets code write new InvOCR() to get an InvOCRClass. Each method body is
 * supplied by the runtime, which forwards the call to the COM object by the DispId on the member.
 * The event interfaces declare no handlers, so there is no event to subscribe to.
 */
#pragma warning disable CS1591

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INVOCRLib
{
    /// <summary>
    /// Implements the empty event interface, so it has no callbacks to receive; m_dwCookie is its
    /// only state.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DInvOCREvents_SinkHelper : _DInvOCREvents
    {
        /// <summary>
        /// Holds a connection-point cookie, which under COM's connection-point rules is the value
        /// Unadvise needs to disconnect a sink; it is public so code outside the class can read and
        /// set it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only this assembly can create a sink; the cookie starts at 0 until another
        /// value is stored.
        /// </summary>
        internal _DInvOCREvents_SinkHelper() => this.m_dwCookie = 0;
    }

    /// <summary>
    /// The Guid is the CLSID the runtime passes to COM when this class is created. The
    /// ComSourceInterfaces string names the event interface in the null-separated,
    /// double-null-terminated form that attribute expects, and FControl marks the type as an
    /// ActiveX control.
    /// </summary>
    [ComImport]
    [Guid("3C3508C1-5BBC-4C76-9B47-8332397979D3")]
    [ComSourceInterfaces("INVOCRLib._DInvOCREvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class InvOCRClass : _DInvOCR, InvOCR, _DInvOCREvents_Event
    {
        /// <summary>
        /// Each extern member has no managed body: the runtime dispatches it to the COM object and
        /// picks the member by DispId, so these numbers must match the control's type library. The
        /// string goes across as a BSTR, and the result is a 16-bit short.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(1)]
        public virtual extern short FpCheckVersion([MarshalAs(UnmanagedType.BStr)] string currentVersion);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(2)]
        public virtual extern void FpRecoInitialize();

        /// <summary>
        /// Both strings are marshaled as BSTRs; what they hold and what the short result means are
        /// decided by the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        public virtual extern short FpAcquireRecog([MarshalAs(UnmanagedType.BStr)] string Id, [MarshalAs(UnmanagedType.BStr)] string sFileName);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(4)]
        public virtual extern void FpRecoTerminate();

        /// <summary>
        /// index is a short, so values above 32767 cannot be passed; the returned BSTR is turned
        /// into a managed string by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFpRecoFieldName(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFpRecoFieldValue(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFpRecoFieldPos(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFpRecoSerialNumber();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(9)]
        public virtual extern int GetFpRecoIsBarCode();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(10)]
        public virtual extern int GetFpVatType();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFpImageFileName();

        /// <summary>
        /// This Release is dispatch member 12, called through IDispatch, and it is not IUnknown's
        /// Release, so the runtime callable wrapper still holds its reference after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        public virtual extern void Release();

        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX, which ActiveX controls use to show their About
        /// dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// Dispatch-only interface: calls go through IDispatch::Invoke by DispId, so member order here
    /// does not affect which method runs. Its Guid equals InvOCR's, which makes InvOCR stand for
    /// this same interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("8B0DB54E-EE9B-4829-B1EA-44EACAAEA8FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DInvOCR
    {
        /// <summary>
        /// The ids here match those on InvOCRClass one for one, from 1 to 12 plus -552, and both
        /// lists must stay in step when either one changes.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        short FpCheckVersion([MarshalAs(UnmanagedType.BStr)] string currentVersion);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void FpRecoInitialize();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(3)]
        short FpAcquireRecog([MarshalAs(UnmanagedType.BStr)] string Id, [MarshalAs(UnmanagedType.BStr)] string sFileName);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void FpRecoTerminate();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFpRecoFieldName(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFpRecoFieldValue(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFpRecoFieldPos(short index);

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFpRecoSerialNumber();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(9)]
        int GetFpRecoIsBarCode();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(10)]
        int GetFpVatType();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFpImageFileName();

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Release();

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// The component's event dispinterface. It declares no handlers.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("2F09E779-14AA-4F14-9FA8-7BE5D8EB5F9B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DInvOCREvents
    {
    }

    /// <summary>
    /// Coclass interface: new InvOCR() creates an InvOCRClass.
    /// </summary>
    [ComImport]
    [Guid("8B0DB54E-EE9B-4829-B1EA-44EACAAEA8FA")]
    [CoClass(typeof(InvOCRClass))]
    public interface InvOCR : _DInvOCR, _DInvOCREvents_Event
    {
    }

    /// <summary>
    /// Binds the event interface to its provider; it has no members, as _DInvOCREvents has none.
    /// </summary>
    [ComEventInterface(typeof(_DInvOCREvents), typeof(_DInvOCREvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DInvOCREvents_Event
    {
    }
}
