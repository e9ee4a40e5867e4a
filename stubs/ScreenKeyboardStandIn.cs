// Stand-in for PRIVONIA's TouchKeyboard ActiveX control, which can't be had here, and for the part of
// Windows' ActiveX host that attaches it to an AxScreenKeyboard. Its licence registration always refuses.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using AxTouchKeyboard;
using TouchKeyboard;

namespace TouchKeyboardStubs
{
	public class ScreenKeyboardStandIn : IScreenKeyboard, IConnectionPointContainer, IConnectionPoint
	{
		private readonly Dictionary<int, IScreenKeyboardEvents> sinks = new Dictionary<int, IScreenKeyboardEvents>();
		private int lastCookie;

		public string ImeName { get; set; } = "";
		public string UserId => "";
		public string UserName => "";
		public string UserKey => "";

		public void Register(string Name, string Key)
		{
			foreach (IScreenKeyboardEvents sink in sinks.Values)
				sink.OnErrorHappen("Licence registration refused for " + Name + ".");
		}

		public void Unregister()
		{
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			// An unknown IID gives null here with no error, whereas a COM container returns
			// CONNECT_E_NOCONNECTION, which .NET raises as a COMException.
			ppCP = riid == typeof(IScreenKeyboardEvents).GUID ? this : null;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++lastCookie;
			sinks.Add(pdwCookie, (IScreenKeyboardEvents)pUnkSink);
		}

		public void Unadvise(int dwCookie)
		{
			sinks.Remove(dwCookie);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
		public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
		public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();

		// The host's part: hand this control to the wrapper and connect its events, as AxHost does on Windows.
		public void AttachTo(AxScreenKeyboard control)
		{
			const BindingFlags instanceMember = BindingFlags.NonPublic | BindingFlags.Instance;
			typeof(AxHost).GetField("instance", instanceMember).SetValue(control, this);
			typeof(AxScreenKeyboard).GetMethod("AttachInterfaces", instanceMember).Invoke(control, null);
			Advise(new AxScreenKeyboardEventMulticaster(control), out _);
		}
	}
}
