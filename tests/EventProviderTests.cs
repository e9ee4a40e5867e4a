/*
 * Tests IScreenKeyboardEvents_EventProvider directly on a ScreenKeyboardStandIn, using Register as
 * the trigger because it raises OnErrorHappen on every advised sink.
 */
using System.Collections.Generic;
using TouchKeyboardStubs;
using Xunit;

namespace TouchKeyboard.Tests
{
	public class EventProviderTests
	{
		[Fact]
		public void EventProviderAdvisesEachHandlerUnadvisesOnRemoveAndReleasesAllOnDispose()
		{
			var standIn = new ScreenKeyboardStandIn();
			var provider = new IScreenKeyboardEvents_EventProvider(standIn);
			var first = new List<string>();
			var second = new List<string>();
			IScreenKeyboardEvents_OnErrorHappenEventHandler firstHandler = first.Add;
			provider.OnErrorHappen += firstHandler;
			provider.OnErrorHappen += second.Add;

			// Both handlers are advised here, so "one" reaches each list.
			standIn.Register("one", "");
			provider.OnErrorHappen -= firstHandler;
			standIn.Register("two", "");
			// After Dispose, "three" must reach neither list.
			provider.Dispose();
			standIn.Register("three", "");

			Assert.Collection(first, message => Assert.Contains("one", message));
			Assert.Collection(second, message => Assert.Contains("one", message), message => Assert.Contains("two", message));
		}

		[Fact]
		public void EventProviderRemovesOnlyAHandlerItHolds()
		{
			var standIn = new ScreenKeyboardStandIn();
			var provider = new IScreenKeyboardEvents_EventProvider(standIn);
			var messages = new List<string>();

			// Removing a handler before it was added, and removing a delegate bound to a different
			// list's Add, must both leave the real handler advised, so exactly one message
			// arrives.
			provider.OnErrorHappen -= messages.Add;
			provider.OnErrorHappen += messages.Add;
			provider.OnErrorHappen -= new List<string>().Add;
			standIn.Register("one", "");

			Assert.Single(messages);
		}
	}
}
