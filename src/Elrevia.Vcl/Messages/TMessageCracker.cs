/*
 * A cracker built on a TMessage shares that object with its caller, so every write through the
 * cracker shows up in the message that is passed on. The word accessors split a 32-bit parameter
 * into its low and high 16 bits and rebuild it without touching the other half; the signed and
 * WordBool variants reinterpret those words, and the handle accessors cast the whole parameter to
 * an unsigned handle. SetLParamLPSTR keeps the native string it allocated so the next call can
 * free it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Messages
{
	/// <summary>
	/// Base of the message records (TWMNoParams, TWM*, TCM*): a typed view over a TMessage.
	/// The accessors read and write the original message's WParam, LParam and Result as the
	/// message defines them (whole, low/high word, signed word, bool, handle, string pointer).
	/// </summary>
	public class TMessageCracker
	{
		internal TMessage FMessage;
		/// <summary>
		/// Native copy of the last string given to SetLParamLPSTR; zero until the first call and
		/// freed when replaced.
		/// </summary>
		private IntPtr FLParamText;

		static TMessageCracker()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TMessageCracker()
		{
			// The parameterless form wraps a fresh message whose fields are all 0.
			FMessage = new TMessage();
		}

		public TMessageCracker(TMessage Message)
		{
			// Keeps the reference, not a copy, so changes go straight to Message.
			FMessage = Message;
		}

		[Browsable(false)]
		public TMessage OriginalMessage
		{
			get { return FMessage; }
		}

		[Browsable(false)]
		public uint Msg
		{
			get { return (uint)FMessage.Msg; }
			[param: In]
			set { FMessage.Msg = (int)value; }
		}

		[Browsable(false)]
		public int WParam
		{
			get { return GetWParam(); }
			[param: In]
			set { SetWParam(value); }
		}

		[Browsable(false)]
		public int LParam
		{
			get { return GetLParam(); }
			[param: In]
			set { SetLParam(value); }
		}

		[Browsable(false)]
		public int Result
		{
			get { return GetResult(); }
			[param: In]
			set { SetResult(value); }
		}

		[Browsable(false)]
		public ushort WParamLo
		{
			get { return GetWParamLo(); }
			[param: In]
			set { SetWParamLo(value); }
		}

		[Browsable(false)]
		public ushort WParamHi
		{
			get { return GetWParamHi(); }
			[param: In]
			set { SetWParamHi(value); }
		}

		[Browsable(false)]
		public ushort LParamLo
		{
			get { return GetLParamLo(); }
			[param: In]
			set { SetLParamLo(value); }
		}

		[Browsable(false)]
		public ushort LParamHi
		{
			get { return GetLParamHi(); }
			[param: In]
			set { SetLParamHi(value); }
		}

		private static ushort LoOf(int Value)
		{
			// Low 16 bits: 0x12345678 gives 0x5678.
			return (ushort)(Value & 0xFFFF);
		}

		private static ushort HiOf(int Value)
		{
			// High 16 bits: 0x12345678 gives 0x1234.
			return (ushort)((uint)Value >> 16);
		}

		private static int WithLo(int Value, ushort Lo)
		{
			// Replaces the low word and keeps the high one: WithLo(0x12345678, 0xABCD) gives
			// 0x1234ABCD.
			return (int)(((uint)Value & 0xFFFF0000) | Lo);
		}

		private static int WithHi(int Value, ushort Hi)
		{
			// WithHi(0x12345678, 0xABCD) gives 0xABCD5678, which is negative as an int because the
			// new high word has its top bit set.
			return (int)(((uint)Value & 0x0000FFFF) | ((uint)Hi << 16));
		}

		// Whole parameters
		protected internal int GetWParam()
		{
			return FMessage.WParam;
		}

		protected internal void SetWParam([In] int Value)
		{
			FMessage.WParam = Value;
		}

		protected internal int GetLParam()
		{
			return FMessage.LParam;
		}

		protected internal void SetLParam([In] int Value)
		{
			FMessage.LParam = Value;
		}

		protected internal int GetResult()
		{
			return FMessage.Result;
		}

		protected internal void SetResult([In] int Value)
		{
			FMessage.Result = Value;
		}

		// Words
		protected internal ushort GetWParamLo()
		{
			return LoOf(FMessage.WParam);
		}

		protected internal void SetWParamLo([In] ushort Value)
		{
			FMessage.WParam = WithLo(FMessage.WParam, Value);
		}

		protected internal ushort GetWParamHi()
		{
			return HiOf(FMessage.WParam);
		}

		protected internal void SetWParamHi([In] ushort Value)
		{
			FMessage.WParam = WithHi(FMessage.WParam, Value);
		}

		protected internal ushort GetLParamLo()
		{
			return LoOf(FMessage.LParam);
		}

		protected internal void SetLParamLo([In] ushort Value)
		{
			FMessage.LParam = WithLo(FMessage.LParam, Value);
		}

		protected internal ushort GetLParamHi()
		{
			return HiOf(FMessage.LParam);
		}

		protected internal void SetLParamHi([In] ushort Value)
		{
			FMessage.LParam = WithHi(FMessage.LParam, Value);
		}

		// Signed words (coordinates)
		protected internal short GetWParamLoSmall()
		{
			// Reinterprets the word as signed: 0xFFFF reads as -1 and 0x8000 as -32768.
			return (short)GetWParamLo();
		}

		protected internal void SetWParamLoSmall([In] short Value)
		{
			// Setting -1 stores 0xFFFF in the low word and leaves the high word as it was.
			SetWParamLo((ushort)Value);
		}

		protected internal short GetWParamHiSmall()
		{
			return (short)GetWParamHi();
		}

		protected internal void SetWParamHiSmall([In] short Value)
		{
			SetWParamHi((ushort)Value);
		}

		protected internal short GetLParamLoSmall()
		{
			return (short)GetLParamLo();
		}

		protected internal void SetLParamLoSmall([In] short Value)
		{
			SetLParamLo((ushort)Value);
		}

		protected internal short GetLParamHiSmall()
		{
			return (short)GetLParamHi();
		}

		protected internal void SetLParamHiSmall([In] short Value)
		{
			SetLParamHi((ushort)Value);
		}

		// Booleans
		protected internal LongBool GetWParamBool()
		{
			return (LongBool)FMessage.WParam;
		}

		protected internal void SetWParamBool([In] LongBool Value)
		{
			FMessage.WParam = (int)Value;
		}

		protected internal LongBool GetLParamBool()
		{
			return (LongBool)FMessage.LParam;
		}

		protected internal void SetLParamBool([In] LongBool Value)
		{
			FMessage.LParam = (int)Value;
		}

		protected internal WordBool GetWParamLoWordBool()
		{
			return (WordBool)(short)GetWParamLo();
		}

		protected internal void SetWParamLoWordBool([In] WordBool Value)
		{
			SetWParamLo((ushort)(short)Value);
		}

		protected internal WordBool GetWParamHiWordBool()
		{
			return (WordBool)(short)GetWParamHi();
		}

		protected internal void SetWParamHiWordBool([In] WordBool Value)
		{
			SetWParamHi((ushort)(short)Value);
		}

		protected internal WordBool GetLParamLoWordBool()
		{
			return (WordBool)(short)GetLParamLo();
		}

		protected internal void SetLParamLoWordBool([In] WordBool Value)
		{
			SetLParamLo((ushort)(short)Value);
		}

		protected internal WordBool GetLParamHiWordBool()
		{
			return (WordBool)(short)GetLParamHi();
		}

		protected internal void SetLParamHiWordBool([In] WordBool Value)
		{
			SetLParamHi((ushort)(short)Value);
		}

		// Handles (32-bit)
		[return: HWND]
		protected internal uint GetWParamHWND()
		{
			// The int is reinterpreted as an unsigned 32-bit handle, so -2 comes back as
			// 0xFFFFFFFE rather than a negative number.
			return (uint)FMessage.WParam;
		}

		protected internal void SetWParamHWND([In, HWND] uint Value)
		{
			FMessage.WParam = (int)Value;
		}

		[return: HWND]
		protected internal uint GetLParamHWND()
		{
			return (uint)FMessage.LParam;
		}

		protected internal void SetLParamHWND([In, HWND] uint Value)
		{
			FMessage.LParam = (int)Value;
		}

		[return: HDC]
		protected internal uint GetWParamHDC()
		{
			return (uint)FMessage.WParam;
		}

		protected internal void SetWParamHDC([In, HDC] uint Value)
		{
			FMessage.WParam = (int)Value;
		}

		[return: HRGN]
		protected internal uint GetWParamHRGN()
		{
			return (uint)FMessage.WParam;
		}

		protected internal void SetWParamHRGN([In, HRGN] uint Value)
		{
			FMessage.WParam = (int)Value;
		}

		[return: HMENU]
		protected internal uint GetWParamHMENU()
		{
			return (uint)FMessage.WParam;
		}

		protected internal void SetWParamHMENU([In, HMENU] uint Value)
		{
			FMessage.WParam = (int)Value;
		}

		[return: HMENU]
		protected internal uint GetLParamHMENU()
		{
			return (uint)FMessage.LParam;
		}

		protected internal void SetLParamHMENU([In, HMENU] uint Value)
		{
			FMessage.LParam = (int)Value;
		}

		// Strings: LParam points to a zero-terminated string in the platform's charset
		protected internal string GetLParamLPSTR()
		{
			// A zero LParam gives null rather than an empty string.
			if (FMessage.LParam == 0)
				return null;
			// Reads characters up to the first null terminator.
			return Marshal.PtrToStringAuto((IntPtr)FMessage.LParam);
		}

		/// <summary>
		/// Points LParam at a copy of Value in low native memory (LocalAlloc), which lives until
		/// the next SetLParamLPSTR of this record replaces it.
		/// </summary>
		protected internal void SetLParamLPSTR([In] string Value)
		{
			// Allocates first and frees the previous copy afterwards, so LParam only ever points
			// at the newest copy.
			IntPtr Text = Elrevia.Vcl.Windows.Unit.LocalStringAuto(Value);
			if (FLParamText != IntPtr.Zero)
				Elrevia.Vcl.Windows.Unit.LocalFree(FLParamText);
			FLParamText = Text;
			FMessage.LParam = (int)Text;
		}

		// Meta-data
		[CLSCompliant(false), ComVisible(false)]
		public class MetaTMessageCracker : TMetaClass
		{
			public static MetaTMessageCracker Instance;

			public MetaTMessageCracker()
			{
				FInstanceTypeHandle = typeof(TMessageCracker).TypeHandle;
			}

			static MetaTMessageCracker()
			{
				// Instance is created before the TMessageCracker class constructor is forced to
				// run.
				Instance = new MetaTMessageCracker();
				RuntimeHelpers.RunClassConstructor(typeof(TMessageCracker).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				// Creates a cracker on a fresh, all-zero message.
				return new TMessageCracker();
			}

			public virtual object __n44d8890f883820620ec58307(TMessage Message)
			{
				// Creates a cracker sharing the given message.
				return new TMessageCracker(Message);
			}
		}
	}
}
