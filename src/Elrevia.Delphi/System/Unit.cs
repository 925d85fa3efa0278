using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Elrevia.Delphi.System
{
	/// <summary>The System unit: the routines and variables every unit uses.</summary>
	public class Unit
	{
		/// <summary>The exception being handled (Delphi's ExceptObject).</summary>
		public static object FExceptObject;
		public static Encoding AnsiEncoding;
		public static bool IsConsole;
		public static bool TraditionalClassNames;
		public static TVCLInitLocaleOverride VCLInitLocaleOverride;

		private static Thread FMainThread;
		private static readonly ArrayList FFinalizations = new ArrayList();
		private static Hashtable FResourceStrings;

		static Unit()
		{
			// BytesOf and StringOf use this encoding, so changing it changes how every ANSI string
			// converts.
			AnsiEncoding = Encoding.Default;
			FMainThread = Thread.CurrentThread;
			// Finalizations run when the process exits, because this class constructor hooks
			// ProcessExit.
			AppDomain.CurrentDomain.ProcessExit += (Sender, Args) => Finalization();
		}

		public static void Initialize()
		{
		}

		private static void Finalization()
		{
			// Handlers run in reverse order of registration. If one throws, the handlers
			// registered before it do not run and the list is not cleared.
			for (int I = FFinalizations.Count - 1; I >= 0; I--)
				((_FinalizeHandler)FFinalizations[I])();
			// After clearing, a second call runs nothing.
			FFinalizations.Clear();
		}

		/// <summary>Registers a unit's finalization, run at the end of the program, last registered first.</summary>
		public static void AddFinalization(_FinalizeHandler AHandler)
		{
			FFinalizations.Add(AHandler);
		}

		public static object ExceptObject()
		{
			return FExceptObject;
		}

		public static void SetLastException(object E)
		{
			FExceptObject = E;
		}

		public static object CreateOverflowError()
		{
			return new OverflowException();
		}

		public static void InvalidCastError(string Msg)
		{
			throw new InvalidCastException(Msg);
		}

		public static void AssertFailure(string Message, string Filename, int LineNumber)
		{
			EAssertionFailed E = new EAssertionFailed(string.Format("{0} ({1}, line {2})", Message, Filename, LineNumber));
			E.ShortMessage = Message;
			E.Filename = Filename;
			E.LineNumber = LineNumber;
			throw E;
		}

		public static int GetLastError()
		{
			return Marshal.GetLastWin32Error();
		}

		public static Thread MainThread()
		{
			return FMainThread;
		}

		/// <summary>True when the running program is not this assembly (it was loaded as a library).</summary>
		public static bool IsLibrary()
		{
			// GetEntryAssembly is null when the host is unmanaged code, which also counts as a
			// library here.
			return Assembly.GetEntryAssembly() != typeof(Unit).Assembly;
		}

		public static string ParamStr(int Index)
		{
			if (Index == 0)
				return (Assembly.GetEntryAssembly() ?? typeof(Unit).Assembly).Location;
			string[] Args = Environment.GetCommandLineArgs();
			// An index past the last argument gives "".
			return Index < Args.Length ? Args[Index] : "";
		}

		/// <summary>
		/// Loads a resource string: AKey is "Namespace:Name"; the texts ship in ResourceStrings.txt,
		/// one "Namespace:Name=Text" a line. A key with no text stands for itself.
		/// </summary>
		public static string LoadResString(Type AUnit, string AKey)
		{
			if (FResourceStrings == null)
			{
				Hashtable Strings = new Hashtable();
				Stream S = typeof(Unit).Assembly.GetManifestResourceStream("ResourceStrings.txt");
				if (S != null)
					using (StreamReader Reader = new StreamReader(S, Encoding.UTF8))
					{
						string Line;
						while ((Line = Reader.ReadLine()) != null)
						{
							int Eq = Line.IndexOf('=');
							// Lines with no '=' or starting with '=' are skipped. The first '='
							// splits the line, so the text may itself contain '='. When a key
							// repeats, the later line wins.
							if (Eq > 0)
								Strings[Line.Substring(0, Eq)] = Line.Substring(Eq + 1).Replace("\\n", "\n");
						}
					}
				// The table is published only once it is complete, so a reader never sees it half
				// filled; if two threads build it at the same time, one result simply replaces the
				// other.
				FResourceStrings = Strings;
			}
			// An unknown key returns the key itself.
			return FResourceStrings[AKey] as string ?? AKey;
		}

		// -- classes --

		public static TMetaClass TypeHandleToClass(RuntimeTypeHandle AHandle)
		{
			return TMetaClass.ClassOf(Type.GetTypeFromHandle(AHandle));
		}

		/// <summary>The class of an object (Delphi's ClassType).</summary>
		public static TMetaClass GetMetaFromObject(object AObject)
		{
			return AObject == null ? null : TMetaClass.ClassOf(AObject.GetType());
		}

		/// <summary>The class helper of AHelperType bound to AInstance.</summary>
		public static object GetClassHelper(object AInstance, Type AHelperType)
		{
			// AHelperType needs a public parameterless constructor and must derive from
			// TClassHelperBase, or the cast throws.
			TClassHelperBase Helper = (TClassHelperBase)Activator.CreateInstance(AHelperType);
			Helper.FInstance = AInstance;
			return Helper;
		}

		// -- strings --

		/// <summary>Compares two strings ordinally, nil as empty.</summary>
		public static int WStrCmp(string S1, string S2)
		{
			// Because nil is treated as "", null and "" compare as equal. The property setters
			// rely on this to skip no-change updates.
			return string.CompareOrdinal(S1 ?? "", S2 ?? "");
		}

		/// <summary>Delphi's Copy: Count characters from the 1-based Index, clipped to the string.</summary>
		public static string Copy(string S, int Index, int Count)
		{
			int Len = S == null ? 0 : S.Length;
			// Example: Copy("Hello", 2, 3) is "ell", Copy("Hello", 4, 10) is "lo", and
			// Copy("Hello", 0, 2) is "He".
			if (Index < 1)
				Index = 1;
			if (Count <= 0 || Index > Len)
				return "";
			if (Count > Len - Index + 1)
				Count = Len - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>Delphi's Delete: removes Count characters from the 1-based Index.</summary>
		public static void Delete(ref string S, int Index, int Count)
		{
			int Len = S == null ? 0 : S.Length;
			// An index outside 1..Length, or a Count of 0 or less, leaves S unchanged.
			if (Index < 1 || Index > Len || Count <= 0)
				return;
			if (Count > Len - Index + 1)
				Count = Len - Index + 1;
			S = S.Remove(Index - 1, Count);
		}

		/// <summary>Delphi's Insert: puts Source into S before the 1-based Index.</summary>
		public static void Insert(string Source, ref string S, int Index)
		{
			string Dest = S ?? "";
			if (Index < 1)
				Index = 1;
			// An index past the end appends Source, and an index below 1 prepends it.
			if (Index > Dest.Length + 1)
				Index = Dest.Length + 1;
			S = Dest.Insert(Index - 1, Source ?? "");
		}

		/// <summary>Delphi's Pos: the 1-based position of SubStr in S, 0 when absent.</summary>
		public static int Pos(string SubStr, string S)
		{
			if (string.IsNullOrEmpty(SubStr) || S == null)
				return 0;
			// A missing substring gives IndexOf -1, and adding 1 turns that into Delphi's 0.
			return S.IndexOf(SubStr, StringComparison.Ordinal) + 1;
		}

		public static string CharToStr(char C)
		{
			return new string(C, 1);
		}

		public static char UpCase(char C)
		{
			// Only ASCII a..z change: 'a' (97) minus 32 is 'A' (65).
			return C >= 'a' && C <= 'z' ? (char)(C - 32) : C;
		}

		public static string StringOfChar(char C, int Count)
		{
			return Count > 0 ? new string(C, Count) : "";
		}

		// -- byte strings --

		/// <summary>A string's bytes in the ANSI encoding.</summary>
		public static byte[] BytesOf(string S)
		{
			return AnsiEncoding.GetBytes(S ?? "");
		}

		/// <summary>A string from bytes in the ANSI encoding.</summary>
		public static string StringOf(byte[] B)
		{
			return B == null ? "" : AnsiEncoding.GetString(B);
		}

		public static byte[] WideBytesOf(string S)
		{
			return Encoding.Unicode.GetBytes(S ?? "");
		}

		public static string WideStringOf(byte[] B)
		{
			return B == null ? "" : Encoding.Unicode.GetString(B);
		}

		/// <summary>A string's bytes as the platform's API takes them (one or two bytes a character).</summary>
		public static byte[] PlatformBytesOf(string S)
		{
			// SystemDefaultCharSize is 1 on ANSI platforms and 2 where the API takes UTF-16.
			return Marshal.SystemDefaultCharSize == 1 ? BytesOf(S) : WideBytesOf(S);
		}

		public static string PlatformStringOf(byte[] B)
		{
			return Marshal.SystemDefaultCharSize == 1 ? StringOf(B) : WideStringOf(B);
		}

		/// <summary>AnsiString from a char.</summary>
		public static byte[] AnsiStrFromWChar(char C)
		{
			return BytesOf(CharToStr(C));
		}

		/// <summary>AnsiString from an AnsiChar.</summary>
		public static byte[] AnsiStrFromChar(AnsiChar C)
		{
			// The byte is stored as it is, with no encoding.
			return new byte[] { (byte)C };
		}

		/// <summary>An AnsiChar as a string.</summary>
		public static string AnsiCharToStr(AnsiChar C)
		{
			return StringOf(AnsiStrFromChar(C));
		}

		/// <summary>AnsiString length.</summary>
		public static int AnsiStrLength(byte[] B)
		{
			return B == null ? 0 : B.Length;
		}

		/// <summary>AnsiString concatenation.</summary>
		public static byte[] AnsiStrCat(byte[] Left, byte[] Right)
		{
			byte[] Result = new byte[AnsiStrLength(Left) + AnsiStrLength(Right)];
			if (Left != null)
				Left.CopyTo(Result, 0);
			if (Right != null)
				Right.CopyTo(Result, AnsiStrLength(Left));
			return Result;
		}

		/// <summary>AnsiString comparison, byte by byte.</summary>
		public static int AnsiStrCmp(byte[] Left, byte[] Right)
		{
			int L1 = AnsiStrLength(Left), L2 = AnsiStrLength(Right);
			for (int I = 0; I < L1 && I < L2; I++)
				if (Left[I] != Right[I])
					return Left[I] - Right[I];
			return L1 - L2;
		}

		/// <summary>Sets the 1-based character At of an AnsiString, copying it first.</summary>
		public static void AnsiStrSetChar(ref byte[] Data, int At, AnsiChar Value)
		{
			// The array is cloned so that other holders of the same array keep the old value. Data
			// must not be null, and At is 1-based.
			byte[] Copy = (byte[])Data.Clone();
			Copy[At - 1] = (byte)Value;
			Data = Copy;
		}

		/// <summary>ShortString as a string: the length byte, then the characters.</summary>
		public static string ShortStrToStr(byte[] Data)
		{
			// Byte 0 is the length, clipped to the bytes present: {5, 'a', 'b'} gives "ab".
			return Data == null || Data.Length == 0 ? "" : AnsiEncoding.GetString(Data, 1, Math.Min(Data[0], Data.Length - 1));
		}

		public static string ShortStrFormat(byte[] Data, string AFormat, IFormatProvider AProvider)
		{
			string S = ShortStrToStr(Data);
			return AFormat != null ? string.Format(AProvider, AFormat, S) : S;
		}

		// -- Val: a string as an integer, with Delphi's error position --

		/// <summary>Delphi's Val for an Integer: Code is 0, else the 1-based position of the first bad character.</summary>
		public static int ValLong(string S, ref int Code)
		{
			// For an Integer, uint.MaxValue is passed as HexMax so that all 32-bit hex patterns
			// are accepted.
			return unchecked((int)ValSigned(S, ref Code, int.MinValue, int.MaxValue, uint.MaxValue));
		}

		/// <summary>Delphi's Val for a Cardinal (LongWord).</summary>
		public static uint ValLongWord(string S, ref int Code)
		{
			return unchecked((uint)ValUnsigned(S, ref Code, uint.MaxValue));
		}

		/// <summary>Delphi's Val for an Int64.</summary>
		public static long ValInt64(string S, ref int Code)
		{
			return ValSigned(S, ref Code, long.MinValue, long.MaxValue, ulong.MaxValue);
		}

		/// <summary>Delphi's Val for a UInt64.</summary>
		public static ulong ValUInt64(string S, ref int Code)
		{
			return ValUnsigned(S, ref Code, ulong.MaxValue);
		}

		private static long ValSigned(string S, ref int Code, long Min, long Max, ulong HexMax)
		{
			bool Negative, Hex;
			ulong Magnitude = ValDigits(S, ref Code, out Negative, out Hex);
			if (Code != 0)
				return 0;
			long Result;
			if (Hex && !Negative && Magnitude <= HexMax)
				// $FFFFFFFF is -1 as an Integer: hex digits give the bits.
				Result = HexMax == uint.MaxValue ? unchecked((int)(uint)Magnitude) : unchecked((long)Magnitude);
			else if (Negative ? Magnitude <= (ulong)(-(Min + 1)) + 1 : Magnitude <= (ulong)Max)
				Result = Negative ? unchecked(-(long)Magnitude) : (long)Magnitude;
			else
			{
				// An out-of-range number sets Code to the length of S, which is the position of
				// its last character.
				Code = S.Length;
				return 0;
			}
			return Result;
		}

		private static ulong ValUnsigned(string S, ref int Code, ulong Max)
		{
			bool Negative, Hex;
			ulong Magnitude = ValDigits(S, ref Code, out Negative, out Hex);
			if (Code != 0)
				return 0;
			// "-0" is accepted and gives 0, while any other negative number is out of range for an
			// unsigned type.
			if (Magnitude > Max || (Negative && Magnitude != 0))
			{
				Code = S.Length;
				return 0;
			}
			return Magnitude;
		}

		/// <summary>Leading blanks, a sign, then decimal digits or $/0x and hex digits, to the end of S.</summary>
		private static ulong ValDigits(string S, ref int Code, out bool Negative, out bool Hex)
		{
			int Len = S == null ? 0 : S.Length;
			int I = 0;
			ulong Result = 0;
			Negative = false;
			Hex = false;
			// Only spaces are skipped here, so a leading tab is a bad character at position 1.
			while (I < Len && S[I] == ' ')
				I++;
			if (I < Len && (S[I] == '-' || S[I] == '+'))
			{
				Negative = S[I] == '-';
				I++;
			}
			if (I < Len && S[I] == '$')
			{
				Hex = true;
				I++;
			}
			else if (I + 1 < Len && S[I] == '0' && (S[I + 1] == 'x' || S[I + 1] == 'X'))
			{
				Hex = true;
				I += 2;
			}
			int Start = I;
			ulong Base = Hex ? 16UL : 10UL;
			for (; I < Len; I++)
			{
				char C = S[I];
				int Digit;
				if (C >= '0' && C <= '9')
					Digit = C - '0';
				else if (Hex && C >= 'a' && C <= 'f')
					Digit = C - 'a' + 10;
				else if (Hex && C >= 'A' && C <= 'F')
					Digit = C - 'A' + 10;
				else
					break;
				// This checks for overflow before multiplying, so Result * Base + Digit never
				// wraps; Code then points at the digit that would overflow.
				if (Result > (ulong.MaxValue - (ulong)Digit) / Base)
				{
					Code = I + 1;
					return 0;
				}
				Result = Result * Base + (ulong)Digit;
			}
			// Code is 0 only when at least one digit was read and the digits reach the end of S;
			// otherwise it is the 1-based position of the first unread character. For example
			// "12a" gives 3, and "" or "   " gives the position just past the blanks.
			Code = I == Start || I < Len ? I + 1 : 0;
			return Code == 0 ? Result : 0;
		}

		/// <summary>Sets the character at the 0-based Index of S (SysUtils: Msg[Length(Msg)] := ':' is StrSetChar(ref Msg, Msg.Length - 1, ':')).</summary>
		public static void StrSetChar(ref string S, int Index, char C)
		{
			// S must not be null, and Index is 0-based.
			char[] Chars = S.ToCharArray();
			Chars[Index] = C;
			S = new string(Chars);
		}

		/// <summary>Include(ASet, AElement) on a set held as ASize bytes (bit AElement mod 8 of byte AElement div 8).</summary>
		public static void SetInclude(ref byte[] ASet, byte AElement, int ASize)
		{
			// The set grows to ASize bytes and keeps the bytes it already had.
			if (ASet == null || ASet.Length < ASize)
			{
				byte[] NewSet = new byte[ASize];
				if (ASet != null)
					Array.Copy(ASet, NewSet, ASet.Length);
				ASet = NewSet;
			}
			// AElement must be below ASize * 8. Element 10 sets bit 2 of byte 1.
			ASet[AElement >> 3] |= (byte)(1 << (AElement & 7));
		}

		/// <summary>The exception of a failed "as" cast of AInstance to AType (thrown by the caller).</summary>
		public static object CreateInvalidCastError(object AInstance, Type AType)
		{
			return new InvalidCastException(LoadResString(typeof(Unit), "Elrevia.Delphi.System:SInvalidCastString"));
		}

		/// <summary>The I/O result check after a Write: Text raises its own errors, so nothing is pending.</summary>
		public static void IOTest()
		{
		}

		// -- numbers --

		/// <summary>The integral part of a real (Delphi's Int).</summary>
		public static double Int(double X)
		{
			return Math.Truncate(X);
		}

		public static long TruncToInt64(double X)
		{
			// A value outside the range of long throws OverflowException.
			return checked((long)Math.Truncate(X));
		}

		/// <summary>Moves the elements of a set value between set types of other sizes and lower bounds.</summary>
		public static uint SetConvert(uint Value, int DestSize, int DestLow, int SourceSize, int SourceLow)
		{
			// An element e sits at bit e - Low. With SourceLow 0 and DestLow 8 the shift is -8, so
			// bit 8 moves to bit 0.
			int Shift = SourceLow - DestLow;
			ulong Bits = Shift >= 0 ? (ulong)Value << Shift : (ulong)Value >> -Shift;
			if (DestSize < 4)
				Bits &= (1UL << (DestSize * 8)) - 1;
			return (uint)Bits;
		}

		/// <summary>An 80-bit extended real (10 bytes, little endian) as a double.</summary>
		public static double ExtendedAsBytesToDouble(byte[] Bytes)
		{
			// The extended format stores the integer bit as bit 63, so dividing by 2^63 gives a
			// value between 1 and 2.
			ulong Mantissa = BitConverter.ToUInt64(Bytes, 0);
			int SignExp = BitConverter.ToUInt16(Bytes, 8);
			int Exp = SignExp & 0x7FFF;
			double Sign = (SignExp & 0x8000) != 0 ? -1.0 : 1.0;
			if (Exp == 0 && Mantissa == 0)
				return Sign * 0.0;
			if (Exp == 0x7FFF)
				return (Mantissa << 1) == 0 ? Sign * double.PositiveInfinity : double.NaN;
			// Example: 1.0 has Exp 16383 and Mantissa 0x8000000000000000. Exponents beyond the
			// range of double give 0 or infinity.
			return Sign * (Mantissa / 9223372036854775808.0) * Math.Pow(2, Exp - 16383);
		}

		/// <summary>A double as an 80-bit extended real (10 bytes, little endian).</summary>
		public static byte[] DoubleToExtendedAsBytes(double Value)
		{
			byte[] Result = new byte[10];
			long Bits = BitConverter.DoubleToInt64Bits(Value);
			int Sign = Bits < 0 ? 0x8000 : 0;
			// The double exponent bias is 1023 and the extended bias is 16383.
			int Exp = (int)((Bits >> 52) & 0x7FF);
			ulong Fraction = (ulong)Bits & 0xFFFFFFFFFFFFFUL;
			ulong Mantissa;
			int ExtExp;
			if (Exp == 0 && Fraction == 0)
			{
				Mantissa = 0;
				ExtExp = 0;
			}
			else if (Exp == 0x7FF)
			{
				Mantissa = 0x8000000000000000UL | (Fraction << 11);
				ExtExp = 0x7FFF;
			}
			else if (Exp == 0)
			{
				int Shift = 0;
				// A subnormal is shifted until implicit bit 52 is set, and its exponent is lowered
				// by the same amount.
				while ((Fraction & 0x10000000000000UL) == 0)
				{
					Fraction <<= 1;
					Shift++;
				}
				Mantissa = Fraction << 11;
				ExtExp = 1 - 1023 - Shift + 16383;
			}
			else
			{
				// The implicit leading 1 of a double becomes explicit bit 63, and the 52 fraction
				// bits are moved up by 11.
				Mantissa = 0x8000000000000000UL | (Fraction << 11);
				ExtExp = Exp - 1023 + 16383;
			}
			BitConverter.GetBytes(Mantissa).CopyTo(Result, 0);
			// The sign is the top bit of the final two bytes.
			BitConverter.GetBytes((ushort)(ExtExp | Sign)).CopyTo(Result, 8);
			return Result;
		}
	}

	/// <summary>Delphi's AnsiChar: one byte character.</summary>
	[TSubrange()]
	[TUnsignedSubrange(0, 255, typeof(AnsiChar))]
	public enum AnsiChar : byte
	{
		MinValue = 0,
		MaxValue = 255
	}
}

namespace Elrevia.Delphi.System
{
	/// <summary>A Delphi text file, writing to a .NET text writer.</summary>
	public class Text
	{
		private global::System.IO.TextWriter FWriter;

		public Text(global::System.IO.TextWriter AWriter)
		{
			FWriter = AWriter;
		}

		/// <summary>Writes S right-aligned in Width characters.</summary>
		public Text WriteWideString(string S, int Width)
		{
			// PadLeft never truncates, so a string longer than Width is written whole.
			FWriter.Write((S ?? "").PadLeft(Width));
			return this;
		}

		public Text WriteLn()
		{
			FWriter.WriteLine();
			// Each line is flushed so that output shows at once.
			FWriter.Flush();
			return this;
		}
	}

	/// <summary>The standard text files.</summary>
	public class TextOutput
	{
		public static Text Output = new Text(global::System.Console.Out);
	}
}
