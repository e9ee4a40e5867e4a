/*
 * Drives AxScreenKeyboard through ScreenKeyboardStandIn. The third argument sets ImeName, and the
 * first two are the name and key passed to Register.
 */
using System;
using AxTouchKeyboard;
using TouchKeyboardStubs;

class Program
{
	static void Main(string[] args)
	{
		var keyboard = new AxScreenKeyboard();
		new ScreenKeyboardStandIn().AttachTo(keyboard);
		// The handler is added before Register, so the error event that Register raises gets
		// printed.
		keyboard.OnErrorHappen += (sender, e) => Console.WriteLine("Error: " + e.msg);

		keyboard.ImeName = args[2];
		Console.WriteLine("ImeName: " + keyboard.ImeName);
		keyboard.Register(args[0], args[1]);
		Console.WriteLine("UserId: '" + keyboard.UserId + "', UserName: '" + keyboard.UserName + "', UserKey: '" + keyboard.UserKey + "'");
		keyboard.Unregister();
	}
}
