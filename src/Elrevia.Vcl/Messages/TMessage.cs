using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// A window message as a window procedure receives it: the message number, its two
	/// parameters and the result the handler gives back. Passed by reference to WndProc and
	/// the message handlers, which read and write its fields.
	/// </summary>
	[ComVisible(false)]
	public class TMessage
	{
		public int Msg;
		public int WParam;
		public int LParam;
		public int Result;

		public TMessage()
		{
		}

		public TMessage(uint Msg, int WParam, int LParam)
		{
			this.Msg = (int)Msg;
			this.WParam = WParam;
			this.LParam = LParam;
			this.Result = 0;
		}
	}
}
