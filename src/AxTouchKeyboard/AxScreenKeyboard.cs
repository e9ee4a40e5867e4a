/*
 * Hosts a COM ActiveX control, identified by its CLSID, as a Windows Forms control through AxHost.
 * AttachInterfaces stores the control's IScreenKeyboard interface in ocx. Every property and
 * method forwards to ocx and throws InvalidActiveXStateException while it is null. CreateSink
 * connects a multicaster to the control's IScreenKeyboardEvents connection point. When the control
 * calls OnErrorHappen, the multicaster wraps the message and raises this host's OnErrorHappen
 * event.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using TouchKeyboard;
namespace AxTouchKeyboard
{
	[System.Windows.Forms.AxHost.ClsidAttribute("{8c358811-5c86-444a-9f51-0e4a782b1a9d}")]
	[DesignTimeVisible(true)]
	public class AxScreenKeyboard : AxHost
	{
		/// <summary>
		/// Stays null until AttachInterfaces casts successfully.
		/// </summary>
		private IScreenKeyboard ocx;
		private AxScreenKeyboardEventMulticaster eventMulticaster;
		/// <summary>
		/// Kept so that DetachSink can disconnect the same connection CreateSink made.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Backing delegate for OnErrorHappen; it is null while nobody is subscribed.
		/// </summary>
		private IScreenKeyboardEvents_OnErrorHappenEventHandler OnOnErrorHappenEvent;
		public AxScreenKeyboard() : base("8c358811-5c86-444a-9f51-0e4a782b1a9d")
		{
		}

		[DispId(229)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string ImeName
		{
			get
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ImeName", AxHost.ActiveXInvokeKind.PropertyGet); 
				return ocx.ImeName;
			}
			set
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ImeName", AxHost.ActiveXInvokeKind.PropertySet); 
				ocx.ImeName = value;
			}
		}

		[DispId(201)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string UserId
		{
			get
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UserId", AxHost.ActiveXInvokeKind.PropertyGet); 
				return ocx.UserId;
			}
		}

		[DispId(202)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string UserName
		{
			get
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UserName", AxHost.ActiveXInvokeKind.PropertyGet); 
				return ocx.UserName;
			}
		}

		[DispId(203)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string UserKey
		{
			get
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UserKey", AxHost.ActiveXInvokeKind.PropertyGet); 
				return ocx.UserKey;
			}
		}

		/// <summary>
		/// Each accessor builds the new combined delegate from a snapshot. CompareExchange stores
		/// it only if the field still holds that snapshot. If another thread changed the field
		/// first, the returned value differs and the loop retries with it, so no handler change is
		/// lost.
		/// </summary>
		public event IScreenKeyboardEvents_OnErrorHappenEventHandler OnErrorHappen
		{
			add
			{
				IScreenKeyboardEvents_OnErrorHappenEventHandler handler = OnOnErrorHappenEvent;
				IScreenKeyboardEvents_OnErrorHappenEventHandler prev;
				do
				{
					prev = handler;
					var newValue = (IScreenKeyboardEvents_OnErrorHappenEventHandler)Delegate.Combine(prev, value);
					handler = Interlocked.CompareExchange(ref OnOnErrorHappenEvent, newValue, prev);
				}
				while (handler != prev);
			}
			remove
			{
				IScreenKeyboardEvents_OnErrorHappenEventHandler handler = OnOnErrorHappenEvent;
				IScreenKeyboardEvents_OnErrorHappenEventHandler prev;
				do
				{
					prev = handler;
					var newValue = (IScreenKeyboardEvents_OnErrorHappenEventHandler)Delegate.Remove(prev, value);
					handler = Interlocked.CompareExchange(ref OnOnErrorHappenEvent, newValue, prev);
				}
				while (handler != prev);
			}
		}
		

		public virtual void Register(string name,string key)
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Register", AxHost.ActiveXInvokeKind.MethodInvoke); 
			ocx.Register(name, key);
		}

		public virtual void Unregister()
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Unregister", AxHost.ActiveXInvokeKind.MethodInvoke); 
			ocx.Unregister();
		}

		/// <summary>
		/// Passes ocx to the connection point, so this relies on AttachInterfaces having set it
		/// first. Any failure is swallowed: cookie stays unset and no events reach the host.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxScreenKeyboardEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(IScreenKeyboardEvents));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// If CreateSink failed, cookie is null and Disconnect throws, which the catch absorbs.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A failed cast is swallowed, leaving ocx null so later calls throw
		/// InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				ocx = (IScreenKeyboard)GetOcx();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Called by the multicaster; without subscribers the event is dropped.
		/// </summary>
		internal void RaiseOnOnErrorHappen(object sender, IScreenKeyboardEvents_OnErrorHappenEvent e)
		{
			if (OnOnErrorHappenEvent != null) OnOnErrorHappenEvent(sender, e);
		}
	}

	public class IScreenKeyboardEvents_OnErrorHappenEvent
	{
		public IScreenKeyboardEvents_OnErrorHappenEvent(string msg)
		{
			this.msg = msg;
		}

		public string msg;
	}

	public delegate void IScreenKeyboardEvents_OnErrorHappenEventHandler(object sender, IScreenKeyboardEvents_OnErrorHappenEvent e);

	/// <summary>
	/// ClassInterfaceType.None makes COM see only the IScreenKeyboardEvents implementation.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxScreenKeyboardEventMulticaster : IScreenKeyboardEvents
	{
		private AxScreenKeyboard parent;

		public AxScreenKeyboardEventMulticaster(AxScreenKeyboard parent)
		{
			this.parent = parent;
		}
      
		/// <summary>
		/// The control invokes this through the connection point. The host control, not the
		/// multicaster, is passed as sender.
		/// </summary>
		public virtual void OnErrorHappen(string msg)
		{
			IScreenKeyboardEvents_OnErrorHappenEvent e = new IScreenKeyboardEvents_OnErrorHappenEvent(msg);
			parent.RaiseOnOnErrorHappen(parent, e);
		}
	}
}
