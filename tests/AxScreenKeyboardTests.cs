/*
 * Tests the AxScreenKeyboard wrapper in three setups: no control attached, only an
 * AxScreenKeyboardEventMulticaster feeding its event, and ScreenKeyboardStandIn attached through
 * AttachTo. They check that forwarding members throw until a control is attached. They also check
 * that an event reaches exactly the handlers registered when it fires, with the wrapper as sender,
 * and that calls and properties pass through.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxTouchKeyboard;
using TouchKeyboardStubs;
using Xunit;

namespace TouchKeyboard.Tests
{
	public class AxScreenKeyboardTests
	{
		[Fact]
		public void EveryForwardingMemberThrowsWhileNoControlIsAttached()
		{
			var control = new AxScreenKeyboard();
			var members = new (string Name, Action Use)[]
			{
				("Register", () => control.Register("Jane Doe", "ABCD-1234")),
				("Unregister", () => control.Unregister()),
				("ImeName", () => control.ImeName = "Korean"),
				("ImeName", () => { var unused = control.ImeName; }),
				("UserId", () => { var unused = control.UserId; }),
				("UserName", () => { var unused = control.UserName; }),
				("UserKey", () => { var unused = control.UserKey; }),
			};
			foreach (var member in members)
			{
				// Each member must throw the ActiveX-state exception, and the exception text must
				// name that member; ImeName is listed twice to cover the setter and the getter.
				var thrown = Assert.Throws<AxHost.InvalidActiveXStateException>(member.Use);
				Assert.Contains(member.Name, thrown.ToString());
			}
		}

		[Fact]
		public void ControlEventsReachEachHandlerUntilItIsRemoved()
		{
			var control = new AxScreenKeyboard();
			var multicaster = new AxScreenKeyboardEventMulticaster(control);
			// Firing with no handler subscribed must not throw.
			multicaster.OnErrorHappen("before any handler");
			var first = new List<string>();
			var second = new List<string>();
			AxTouchKeyboard.IScreenKeyboardEvents_OnErrorHappenEventHandler firstHandler = (sender, e) => { Assert.Same(control, sender); first.Add(e.msg); };
			control.OnErrorHappen += firstHandler;
			control.OnErrorHappen += (sender, e) => { Assert.Same(control, sender); second.Add(e.msg); };

			multicaster.OnErrorHappen("one");
			control.OnErrorHappen -= firstHandler;
			// After firstHandler is removed, "two" reaches only the second handler.
			multicaster.OnErrorHappen("two");

			Assert.Equal(new[] { "one" }, first);
			Assert.Equal(new[] { "one", "two" }, second);
		}

		[Fact]
		public void RegisterReachesTheControlAndItsRefusalComesBackAsAnEvent()
		{
			var control = new AxScreenKeyboard();
			new ScreenKeyboardStandIn().AttachTo(control);
			var messages = new List<string>();
			control.OnErrorHappen += (sender, e) => { Assert.Same(control, sender); messages.Add(e.msg); };

			// ScreenKeyboardStandIn answers Register by raising OnErrorHappen with a message
			// containing the name, which comes back through the wrapper as exactly one event.
			control.Register("Jane Doe", "ABCD-1234");
			control.Unregister();

			Assert.Contains("Jane Doe", Assert.Single(messages));
			// ScreenKeyboardStandIn returns empty strings for these properties.
			Assert.Equal("", control.UserId);
			Assert.Equal("", control.UserName);
			Assert.Equal("", control.UserKey);
		}

		[Fact]
		public void ImeNameSetThroughTheControlIsReadBack()
		{
			var control = new AxScreenKeyboard();
			new ScreenKeyboardStandIn().AttachTo(control);

			control.ImeName = "Korean";

			Assert.Equal("Korean", control.ImeName);
		}
	}
}
