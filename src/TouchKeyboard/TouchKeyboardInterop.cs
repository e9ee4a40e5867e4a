/*
 * Declares the managed side of a COM screen-keyboard object: a dual interface for registering a
 * user and reading user and input-method properties, an IDispatch-only source interface carrying a
 * single error callback, and a creatable class that joins them. Subscribing to OnErrorHappen goes
 * through the event provider, which finds the object's connection point on the first subscription,
 * wraps each handler in its own sink helper and passes that helper to Advise. The cookie that
 * Advise returns is stored on the helper so that a later unsubscribe can call Unadvise. Removing
 * the last handler releases the connection point, and the next subscription looks it up again.
 * CS1591 is turned off so the public members need no XML doc comments.
 */
#pragma warning disable CS1591

namespace TouchKeyboard
{
    /// <summary>
    /// Receives calls from the COM source for one handler; ClassInterfaceType.None means COM sees
    /// only the events interface it implements.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IScreenKeyboardEvents_SinkHelper : IScreenKeyboardEvents
    {
        /// <summary>
        /// Stays null from construction until the provider assigns the handler right after Advise,
        /// so a callback that arrives in that short window is silently dropped by the null check
        /// below.
        /// </summary>
        public IScreenKeyboardEvents_OnErrorHappenEventHandler m_OnErrorHappenDelegate;

        /// <summary>
        /// Filled by Advise through an out argument and later handed to Unadvise; 0 means the
        /// helper has not been advised.
        /// </summary>
        public int m_dwCookie;

        public void OnErrorHappen(string message)
        {
            if (m_OnErrorHappenDelegate != null)
            {
                m_OnErrorHappenDelegate(message);
                return;
            }
        }

        internal IScreenKeyboardEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnErrorHappenDelegate = null;
        }
    }

    internal sealed partial class IScreenKeyboardEvents_EventProvider : global::TouchKeyboard.IScreenKeyboardEvents_Event, global::System.IDisposable
    {
        /// <summary>
        /// The COM object passed to the constructor, cast to its connection-point container; it is
        /// kept for the provider's lifetime and is not released here.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per subscribed handler, in subscription order; it is null both
        /// before Init and after the last handler is removed.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;

        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the IID of IScreenKeyboardEvents and starts an empty
        /// helper list; add calls it whenever the connection point is null, which includes after a
        /// full unsubscribe.
        /// </summary>
        private void Init()
        {
            global::System.Guid eventsIid = typeof(global::TouchKeyboard.IScreenKeyboardEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }

        public event global::TouchKeyboard.IScreenKeyboardEvents_OnErrorHappenEventHandler OnErrorHappen
        {
            add
            {
                // Locking this instance serializes add and remove, so the lazy Init and the list
                // changes cannot interleave.
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    global::TouchKeyboard.IScreenKeyboardEvents_SinkHelper sinkHelper = new global::TouchKeyboard.IScreenKeyboardEvents_SinkHelper();
                    // Advise runs before the helper is added to the list, so if it throws, nothing
                    // is recorded and nothing needs undoing.
                    m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                    sinkHelper.m_OnErrorHappenDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
            }
            remove
            {
                lock (this)
                {
                    // A remove that arrives before any add, or after the last handler was removed,
                    // has nothing to do.
                    if (m_aEventSinkHelpers == null)
                    {
                        return;
                    }

                    // The count is read once; this is safe because the loop breaks right after the
                    // one RemoveAt.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        global::TouchKeyboard.IScreenKeyboardEvents_SinkHelper sinkHelper = (global::TouchKeyboard.IScreenKeyboardEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // Delegate Equals compares target and method, so passing an equal handler
                        // finds its helper; only the first match is removed, so a handler added
                        // twice needs two removes.
                        if (sinkHelper.m_OnErrorHappenDelegate == null || !sinkHelper.m_OnErrorHappenDelegate.Equals(value))
                        {
                            continue;
                        }

                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // count is the size before removal, so 1 means the list is now empty: with
                        // two handlers the first remove sees 2 and keeps the connection point, and
                        // the second sees 1 and releases it.
                        if (count <= 1)
                        {
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // Clearing both fields makes the next add run Init again, which
                            // fetches a new connection point.
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The event source must implement IConnectionPointContainer or the cast throws; no
        /// connection point is looked up until the first handler is added.
        /// </summary>
        public IScreenKeyboardEvents_EventProvider(object eventSource)
        {
            m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)eventSource;
        }

        public void Dispose()
        {
            ReleaseEventSinks();
            // Tells the runtime that no finalizer needs to run for this provider once its sinks
            // have been released.
            global::System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// The DispIds must match those on ScreenKeyboardClass, because callers that go through
    /// IDispatch find members by these numbers and not by name.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.Guid("1D62EA6B-A2D2-4564-B055-32E4AD642A2C")]
    public interface IScreenKeyboard
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(204)]
        void Register([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Key);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(205)]
        void Unregister();

        /// <summary>
        /// The only property with a setter; UserId, UserName and UserKey are read-only. All strings
        /// cross the boundary as BSTRs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(229)]
        string ImeName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In][param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [global::System.Runtime.InteropServices.DispId(201)]
        string UserId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [global::System.Runtime.InteropServices.DispId(202)]
        string UserName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [global::System.Runtime.InteropServices.DispId(203)]
        string UserKey
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// InterfaceIsIDispatch means the source raises OnErrorHappen through IDispatch::Invoke with
    /// DispId 201, which is why the sink helper needs no vtable layout of its own.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.Guid("5E7C994B-89B3-46E9-AD5A-F37C64EDAB64")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IScreenKeyboardEvents
    {
        /// <summary>
        /// PreserveSig means no HRESULT is turned into an exception when this is called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [global::System.Runtime.InteropServices.DispId(201)]
        void OnErrorHappen([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Msg);
    }

    /// <summary>
    /// ComVisible(false) keeps the delegate managed-only; COM reaches it only through the sink
    /// helper.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public delegate void IScreenKeyboardEvents_OnErrorHappenEventHandler([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Msg);

    /// <summary>
    /// ComEventInterface tells the runtime which source interface the event maps to and which
    /// provider type to create when a handler is first attached to the COM object.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterface(typeof(global::TouchKeyboard.IScreenKeyboardEvents), typeof(global::TouchKeyboard.IScreenKeyboardEvents_EventProvider))]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IScreenKeyboardEvents_Event
    {
        event global::TouchKeyboard.IScreenKeyboardEvents_OnErrorHappenEventHandler OnErrorHappen;
    }

    /// <summary>
    /// Shares the IID of IScreenKeyboard, and its CoClass attribute lets new ScreenKeyboard() in C#
    /// create an instance of ScreenKeyboardClass.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("1D62EA6B-A2D2-4564-B055-32E4AD642A2C")]
    [global::System.Runtime.InteropServices.CoClass(typeof(global::TouchKeyboard.ScreenKeyboardClass))]
    public interface ScreenKeyboard : global::TouchKeyboard.IScreenKeyboard, global::TouchKeyboard.IScreenKeyboardEvents_Event
    {
    }

    /// <summary>
    /// The Guid here is the class ID used to create the object; ComSourceInterfaces names the event
    /// interface in a list ended by two null characters.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [global::System.Runtime.InteropServices.Guid("8C358811-5C86-444A-9F51-0E4A782B1A9D")]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces("TouchKeyboard.IScreenKeyboardEvents\0\0")]
    public class ScreenKeyboardClass : global::TouchKeyboard.IScreenKeyboard, global::TouchKeyboard.ScreenKeyboard, global::TouchKeyboard.IScreenKeyboardEvents_Event
    {
        /// <summary>
        /// Each extern member has no managed body; the runtime forwards the call to the COM object
        /// with the DispId given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(204)]
        public virtual extern void Register([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Key);

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(205)]
        public virtual extern void Unregister();

        [global::System.Runtime.InteropServices.DispId(229)]
        public virtual extern string ImeName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In][param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        [global::System.Runtime.InteropServices.DispId(201)]
        public virtual extern string UserId
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [global::System.Runtime.InteropServices.DispId(202)]
        public virtual extern string UserName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [global::System.Runtime.InteropServices.DispId(203)]
        public virtual extern string UserKey
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Adding or removing a handler here is routed through IScreenKeyboardEvents_EventProvider
        /// rather than a managed delegate field.
        /// </summary>
        public virtual extern event global::TouchKeyboard.IScreenKeyboardEvents_OnErrorHappenEventHandler OnErrorHappen;
    }
}
