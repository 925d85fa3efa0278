/*
 * Defines a Delphi-style stream hierarchy over byte arrays and .NET streams. Abstract TStream
 * declares Read, Write and Seek, derives Position and Size from Seek, and packs each typed
 * overload's value into or out of a byte array before calling the abstract byte methods.
 * TCLRStreamWrapper and TFileStream forward to a .NET Stream, and TFileStream opens its file from
 * Delphi mode bits. TCustomMemoryStream and TMemoryStream keep the bytes in an array, with FSize,
 * FPosition and FCapacity tracked separately from the array's length. TStreamToCLRStream adapts
 * any TStream back into a .NET Stream, and ReadComponent and WriteDescendent hand the stream to a
 * TReader or TWriter that is freed afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// The base stream: reads and writes bytes at a position. The typed Read/Write overloads move values as
	/// little-endian bytes (Count bytes of them); ReadBuffer/WriteBuffer raise EReadError/EWriteError when
	/// fewer bytes than asked could be moved.
	/// </summary>
	public abstract class TStream : IDisposable
	{
		/// <summary>
		/// Set by Dispose; TCLRStreamWrapper.Dispose checks it so that its handle is closed only
		/// once.
		/// </summary>
		protected internal bool Disposed_;

		public abstract int Read(ref byte[] Buffer, int Offset, int Count);

		public abstract int Write(byte[] Buffer, int Offset, int Count);

		public abstract long Seek(long Offset, TSeekOrigin Origin);

		/// <summary>
		/// A zero move from the current offset leaves the position where it is and returns it.
		/// </summary>
		protected internal virtual long GetPosition()
		{
			return Seek(0, TSeekOrigin.soCurrent);
		}

		protected internal virtual void SetPosition(long Pos)
		{
			Seek(Pos, TSeekOrigin.soBeginning);
		}

		/// <summary>
		/// Learns the length by seeking to the end and then seeks back, so reading Size does not
		/// move the position. With position 10 and 50 bytes, Pos is 10, Result is 50, and the
		/// stream returns to 10.
		/// </summary>
		protected internal virtual long GetSize()
		{
			long Pos = Seek(0, TSeekOrigin.soCurrent);
			long Result = Seek(0, TSeekOrigin.soEnd);
			Seek(Pos, TSeekOrigin.soBeginning);
			return Result;
		}

		/// <summary>
		/// Does nothing here, so assigning Size has no effect unless a subclass overrides this, as
		/// TCLRStreamWrapper and TMemoryStream do.
		/// </summary>
		protected internal virtual void SetSize(long NewSize)
		{
		}

		[Browsable(false)]
		public long Position
		{
			get { return GetPosition(); }
			set { SetPosition(value); }
		}

		[Browsable(false)]
		public long Size
		{
			get { return GetSize(); }
			set { SetSize(value); }
		}

		// -- bytes --

		public int Read(ref byte[] Buffer, int Count)
		{
			return Read(ref Buffer, 0, Count);
		}

		public int Write(byte[] Buffer, int Count)
		{
			return Write(Buffer, 0, Count);
		}

		/// <summary>Reads Count bytes into a value of Size bytes, little-endian; returns the bytes read.</summary>
		private int ReadValue(out ulong Value, int Count, int Size)
		{
			byte[] Bytes = new byte[Count < 0 ? 0 : Count];
			int Result = Read(ref Bytes, 0, Count);
			Value = 0;
			for (int I = System.Math.Min(System.Math.Min(Result, Size), 8) - 1; I >= 0; I--)
				Value = (Value << 8) | Bytes[I];
			return Result;
		}

		/// <summary>Writes Count bytes of a value, little-endian, zeros past its Size bytes.</summary>
		private int WriteValue(ulong Value, int Count, int Size)
		{
			// Fills at most min(Count, Size, 8) bytes from the low byte of Value upwards and
			// leaves the rest zero. An int 0x01020304 with Count 6 is written as 04 03 02 01 00
			// 00.
			byte[] Bytes = new byte[Count < 0 ? 0 : Count];
			for (int I = 0; I < Bytes.Length && I < Size && I < 8; I++)
				Bytes[I] = (byte)(Value >> (8 * I));
			return Write(Bytes, 0, Count);
		}

		private int ReadBytes(out byte[] Bytes, int Count)
		{
			Bytes = new byte[Count < 0 ? 0 : Count];
			return Read(ref Bytes, 0, Count);
		}

		public int Read(ref byte Buffer, [DefaultParameterValue(1)] int Count)
		{
			ulong V;
			// A Count above 1 still consumes that many bytes, but only the first one lands in
			// Buffer.
			int Result = ReadValue(out V, Count, 1);
			Buffer = (byte)V;
			return Result;
		}

		public int Read(ref bool Buffer, [DefaultParameterValue(1)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 1);
			// Any nonzero first byte reads as true.
			Buffer = V != 0;
			return Result;
		}

		public int Read(ref char Buffer, [DefaultParameterValue(2)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 2);
			Buffer = (char)V;
			return Result;
		}

		public int Read(ref AnsiChar Buffer, [DefaultParameterValue(1)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 1);
			Buffer = (AnsiChar)(byte)V;
			return Result;
		}

		public int Read(ref sbyte Buffer, [DefaultParameterValue(1)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 1);
			// The unchecked casts keep the low bits. The sign comes out right only when all Size
			// bytes arrive: a short read of one 0xFF byte gives 255, not -1.
			Buffer = unchecked((sbyte)V);
			return Result;
		}

		public int Read(ref short Buffer, [DefaultParameterValue(2)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 2);
			Buffer = unchecked((short)V);
			return Result;
		}

		public int Read(ref ushort Buffer, [DefaultParameterValue(2)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 2);
			Buffer = unchecked((ushort)V);
			return Result;
		}

		public int Read(ref int Buffer, [DefaultParameterValue(4)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 4);
			Buffer = unchecked((int)V);
			return Result;
		}

		public int Read(ref uint Buffer, [DefaultParameterValue(4)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 4);
			Buffer = unchecked((uint)V);
			return Result;
		}

		public int Read(ref long Buffer, [DefaultParameterValue(8)] int Count)
		{
			ulong V;
			int Result = ReadValue(out V, Count, 8);
			Buffer = unchecked((long)V);
			return Result;
		}

		public int Read(ref ulong Buffer, [DefaultParameterValue(8)] int Count)
		{
			return ReadValue(out Buffer, Count, 8);
		}

		public int Read(ref float Buffer, [DefaultParameterValue(4)] int Count)
		{
			byte[] Bytes;
			int Result = ReadBytes(out Bytes, Count);
			// With fewer than 4 bytes the value is 0, yet Result still reports how many bytes were
			// consumed.
			Buffer = Result >= 4 ? BitConverter.ToSingle(Bytes, 0) : 0;
			return Result;
		}

		/// <summary>Reads a double of 8 bytes, or of 10 bytes as an extended.</summary>
		public int Read(ref double Buffer, [DefaultParameterValue(8)] int Count)
		{
			byte[] Bytes;
			int Result = ReadBytes(out Bytes, Count);
			// Chooses the format by how many bytes were read: 10 or more as an extended through
			// the library helper, 8 or 9 as a double, 4 to 7 as a single that is widened, and
			// fewer as 0.
			if (Result >= 10)
				Buffer = Elrevia.Delphi.System.Unit.ExtendedAsBytesToDouble(Bytes);
			else if (Result >= 8)
				Buffer = BitConverter.ToDouble(Bytes, 0);
			else if (Result >= 4)
				Buffer = BitConverter.ToSingle(Bytes, 0);
			else
				Buffer = 0;
			return Result;
		}

		public int Write(byte Buffer, [DefaultParameterValue(1)] int Count)
		{
			return WriteValue(Buffer, Count, 1);
		}

		public int Write(bool Buffer, [DefaultParameterValue(1)] int Count)
		{
			return WriteValue(Buffer ? 1UL : 0UL, Count, 1);
		}

		public int Write(char Buffer, [DefaultParameterValue(2)] int Count)
		{
			return WriteValue(Buffer, Count, 2);
		}

		public int Write(AnsiChar Buffer, [DefaultParameterValue(1)] int Count)
		{
			return WriteValue((byte)Buffer, Count, 1);
		}

		public int Write(sbyte Buffer, [DefaultParameterValue(1)] int Count)
		{
			// The unchecked cast sign-extends to 64 bits, but WriteValue takes only Size bytes, so
			// any padding past Size is zero rather than 0xFF.
			return WriteValue(unchecked((ulong)Buffer), Count, 1);
		}

		public int Write(short Buffer, [DefaultParameterValue(2)] int Count)
		{
			return WriteValue(unchecked((ulong)Buffer), Count, 2);
		}

		public int Write(ushort Buffer, [DefaultParameterValue(2)] int Count)
		{
			return WriteValue(Buffer, Count, 2);
		}

		public int Write(int Buffer, [DefaultParameterValue(4)] int Count)
		{
			return WriteValue(unchecked((ulong)Buffer), Count, 4);
		}

		public int Write(uint Buffer, [DefaultParameterValue(4)] int Count)
		{
			return WriteValue(Buffer, Count, 4);
		}

		public int Write(long Buffer, [DefaultParameterValue(8)] int Count)
		{
			return WriteValue(unchecked((ulong)Buffer), Count, 8);
		}

		public int Write(ulong Buffer, [DefaultParameterValue(8)] int Count)
		{
			return WriteValue(Buffer, Count, 8);
		}

		public int Write(float Buffer, [DefaultParameterValue(4)] int Count)
		{
			// BitConverter yields the float's 4 bytes in the machine's byte order. Resized then
			// cuts them or pads them with zeros to Count, so Count 2 writes only the first two
			// bytes.
			return Write(Resized(BitConverter.GetBytes(Buffer), Count), 0, Count);
		}

		/// <summary>Writes a double as 8 bytes, or as a 10 byte extended.</summary>
		public int Write(double Buffer, [DefaultParameterValue(8)] int Count)
		{
			// Count 10 or more switches to the extended encoding; smaller counts cut or pad the 8
			// bytes of the double.
			byte[] Bytes = Count >= 10 ? Elrevia.Delphi.System.Unit.DoubleToExtendedAsBytes(Buffer) : BitConverter.GetBytes(Buffer);
			return Write(Resized(Bytes, Count), 0, Count);
		}

		/// <summary>
		/// Returns the same array when its length already matches. Otherwise it copies the common
		/// prefix into a zero-filled array of Count bytes, or into an empty array for a negative
		/// Count.
		/// </summary>
		private static byte[] Resized(byte[] Bytes, int Count)
		{
			if (Bytes.Length == Count)
				return Bytes;
			byte[] Result = new byte[Count < 0 ? 0 : Count];
			Array.Copy(Bytes, Result, System.Math.Min(Bytes.Length, Result.Length));
			return Result;
		}

		// -- whole buffers --

		private static void ReadFailed()
		{
			throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SReadError"));
		}

		private static void WriteFailed()
		{
			throw new EWriteError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SWriteError"));
		}

		public void ReadBuffer(byte[] Buffer, int Count)
		{
			ReadBuffer(Buffer, 0, Count);
		}

		public void ReadBuffer(byte[] Buffer, int Offset, int Count)
		{
			// A Count of 0 skips the read, so empty requests never raise. Otherwise any shortfall
			// in the bytes Read reports raises EReadError.
			if (Count != 0 && Read(ref Buffer, Offset, Count) != Count)
				ReadFailed();
		}

		/// <summary>
		/// Each typed overload compares the byte count its typed Read returns with Count, so asking
		/// for 4 bytes of an int at 2 bytes from the end raises.
		/// </summary>
		public void ReadBuffer(ref byte Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref bool Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref char Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref AnsiChar Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref sbyte Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref short Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref ushort Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref int Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref uint Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref long Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref ulong Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref float Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }
		public void ReadBuffer(ref double Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Read(ref Buffer, Count) != Count) ReadFailed(); }

		public void WriteBuffer(byte[] Buffer, int Count)
		{
			WriteBuffer(Buffer, 0, Count);
		}

		public void WriteBuffer(byte[] Buffer, int Offset, int Count)
		{
			if (Count != 0 && Write(Buffer, Offset, Count) != Count)
				WriteFailed();
		}

		public void WriteBuffer(byte Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(bool Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(char Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(AnsiChar Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(sbyte Buffer, [DefaultParameterValue(1)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(short Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(ushort Buffer, [DefaultParameterValue(2)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(int Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(uint Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(long Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(ulong Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(float Buffer, [DefaultParameterValue(4)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }
		public void WriteBuffer(double Buffer, [DefaultParameterValue(8)] int Count) { if (Count != 0 && Write(Buffer, Count) != Count) WriteFailed(); }

		/// <summary>Copies Count bytes from Source (all of it, from its start, when Count is 0); returns the bytes copied.</summary>
		public long CopyFrom(TStream Source, long Count)
		{
			// The copy moves through one buffer capped at 0xF000 bytes. Copying 100000 bytes goes
			// in chunks of 61440 and 38560.
			const int MaxBufSize = 0xF000;
			// Count 0 means the whole source: it is rewound, and its Size becomes the count, so an
			// empty source copies nothing and returns 0.
			if (Count == 0)
			{
				Source.Position = 0;
				Count = Source.Size;
			}
			long Result = Count;
			byte[] Buffer = new byte[Count > MaxBufSize ? MaxBufSize : (int)Count];
			while (Count != 0)
			{
				int N = Count > Buffer.Length ? Buffer.Length : (int)Count;
				// The ReadBuffer and WriteBuffer calls raise on a short transfer, so the result is
				// either the full count or an exception, never a partial count.
				Source.ReadBuffer(Buffer, N);
				WriteBuffer(Buffer, N);
				Count -= N;
			}
			return Result;
		}

		// -- components --

		/// <summary>Reads a component stream ("TPF0") into Instance, or creates the component it describes when Instance is nil.</summary>
		public Component ReadComponent(Component Instance)
		{
			// The reader buffers 4096 bytes and is freed in the finally block even when reading
			// throws.
			TReader Reader = new TReader(this, 4096);
			try
			{
				return Reader.ReadRootComponent(Instance);
			}
			finally
			{
				Reader.Free();
			}
		}

		public void WriteComponent(Component Instance)
		{
			WriteDescendent(Instance, null);
		}

		public void WriteDescendent(Component Instance, Component Ancestor)
		{
			// The writer, like the reader in ReadComponent, is freed even when writing fails.
			TWriter Writer = new TWriter(this, 4096);
			try
			{
				Writer.WriteDescendent(Instance, Ancestor);
			}
			finally
			{
				Writer.Free();
			}
		}

		/// <summary>
		/// Only sets the flag, because the base class holds nothing to release.
		/// </summary>
		public virtual void Dispose()
		{
			Disposed_ = true;
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		static TStream()
		{
			// Forces the class constructor of Unit to run before TStream's members are first used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>A stream over a .NET stream: a file, a manifest resource ...</summary>
	public class TCLRStreamWrapper : TStream
	{
		internal Stream FHandle;

		public TCLRStreamWrapper(Stream AHandle)
		{
			FHandle = AHandle;
		}

		[Browsable(false)]
		public Stream Handle
		{
			get { return FHandle; }
		}

		/// <summary>
		/// Loops because a .NET Stream.Read may return fewer bytes than asked and stops at a result
		/// of 0 or less. Asking for 10 gets 6 and then 4 for 10, or 6 and then 0 at the end for 6.
		/// </summary>
		public override int Read(ref byte[] Buffer, int Offset, int Count)
		{
			int Result = 0;
			while (Count > 0)
			{
				int N = FHandle.Read(Buffer, Offset, Count);
				if (N <= 0)
					break;
				Result += N;
				Offset += N;
				Count -= N;
			}
			return Result;
		}

		public override int Write(byte[] Buffer, int Offset, int Count)
		{
			// Reports the full Count as written once the .NET Write returns; a zero or negative
			// Count returns 0 without calling it.
			if (Count <= 0)
				return 0;
			FHandle.Write(Buffer, Offset, Count);
			return Count;
		}

		public override long Seek(long Offset, TSeekOrigin Origin)
		{
			// The cast maps by numeric value, so soBeginning, soCurrent and soEnd must stay in the
			// order of SeekOrigin's Begin, Current and End. TStreamToCLRStream.Seek relies on the
			// same match in reverse.
			return FHandle.Seek(Offset, (SeekOrigin)Origin);
		}

		protected internal override long GetSize()
		{
			// Takes the length straight from the handle instead of the three seeks of the base
			// GetSize.
			return FHandle.Length;
		}

		protected internal override void SetSize(long NewSize)
		{
			FHandle.SetLength(NewSize);
		}

		/// <summary>
		/// Closes the handle on the first call only, because base.Dispose then sets Disposed_.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				FHandle.Close();
				base.Dispose();
			}
		}
	}

	/// <summary>A stream over a file.</summary>
	public class TFileStream : TCLRStreamWrapper
	{
		internal string FFileName;

		public TFileStream([In] string FileName, int Mode)
			: base(OpenFile(FileName, Mode))
		{
			FFileName = FileName;
		}

		[Browsable(false)]
		public string FileName
		{
			get { return FFileName; }
		}

		/// <summary>Opens the file as the Delphi mode asks: fmCreate, or fmOpenRead/Write/ReadWrite (low bits) with a fmShare... mode.</summary>
		private static Stream OpenFile(string FileName, int Mode)
		{
			FileShare Share;
			// The share bits 0xF0 choose what other openers may do: 0x10 nothing, 0x20 read, 0x30
			// write, and any other value both.
			switch (Mode & 0xF0)
			{
				case 0x10: Share = FileShare.None; break;
				case 0x20: Share = FileShare.Read; break;
				case 0x30: Share = FileShare.Write; break;
				default: Share = FileShare.ReadWrite; break;
			}
			try
			{
				// The whole Mode is compared with fmCreate before the access bits are examined.
				// Creation truncates or makes the file, opens it read-write and lets others read,
				// whatever share bits were asked.
				if (Mode == Unit.fmCreate)
					return new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
				// The two low bits choose access: 1 write, 2 read-write, and 0 or 3 read.
				switch (Mode & 3)
				{
					case 1: return new FileStream(FileName, FileMode.Open, FileAccess.Write, Share);
					case 2: return new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite, Share);
					default: return new FileStream(FileName, FileMode.Open, FileAccess.Read, Share);
				}
			}
			catch (Exception E)
			{
				// Only these .NET failures become EFCreateError or EFOpenError, carrying the file
				// name and the .NET message; any other exception is rethrown unchanged by the bare
				// throw.
				if (E is IOException || E is UnauthorizedAccessException || E is ArgumentException || E is NotSupportedException)
				{
					if (Mode == Unit.fmCreate)
						throw EStreamError.CreateFmt(EFCreateError.MetaEFCreateError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SFCreateErrorEx"), new object[] { FileName, E.Message });
					throw EStreamError.CreateFmt(EFOpenError.MetaEFOpenError.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SFOpenErrorEx"), new object[] { FileName, E.Message });
				}
				throw;
			}
		}
	}

	/// <summary>A stream over a byte array it does not own the growth of.</summary>
	public abstract class TCustomMemoryStream : TStream
	{
		/// <summary>
		/// FMemory may be longer than FSize, the count of bytes in use. Seek can move FPosition
		/// past FSize or below zero, and Read and Write check for that.
		/// </summary>
		internal byte[] FMemory;
		internal long FSize;
		internal long FPosition;

		/// <summary>The bytes of the stream (the array may be longer than Size).</summary>
		[Browsable(false)]
		public byte[] Memory
		{
			get { return FMemory; }
		}

		/// <summary>
		/// Replaces the array and size together and leaves FPosition untouched.
		/// </summary>
		protected internal void SetPointer(byte[] Ptr, long Size)
		{
			FMemory = Ptr;
			FSize = Size;
		}

		public override int Read(ref byte[] Buffer, int Offset, int Count)
		{
			// A negative position or Count reads nothing. Otherwise it copies min(Count, FSize -
			// FPosition) bytes: with FSize 10, position 7 and Count 5, it copies 3 bytes and the
			// position becomes 10.
			if (FPosition >= 0 && Count >= 0)
			{
				long Available = FSize - FPosition;
				if (Available > 0)
				{
					if (Available > Count)
						Available = Count;
					Array.Copy(FMemory, FPosition, Buffer, Offset, Available);
					FPosition += Available;
					return (int)Available;
				}
			}
			return 0;
		}

		public override long Seek(long Offset, TSeekOrigin Origin)
		{
			// No clamping is done. An origin outside the three cases leaves the position as it
			// was, and the position is returned either way.
			switch (Origin)
			{
				case TSeekOrigin.soBeginning: FPosition = Offset; break;
				case TSeekOrigin.soCurrent: FPosition += Offset; break;
				case TSeekOrigin.soEnd: FPosition = FSize + Offset; break;
			}
			return FPosition;
		}

		protected internal override long GetSize()
		{
			return FSize;
		}

		public void SaveToStream(TStream Stream)
		{
			// Writes the first FSize bytes from index 0, whatever the current position, and writes
			// nothing when the stream is empty.
			if (FSize != 0)
				Stream.WriteBuffer(FMemory, (int)FSize);
		}

		public void SaveToFile([In] string FileName)
		{
			TStream Stream = new TFileStream(FileName, Unit.fmCreate);
			try
			{
				SaveToStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}
	}

	/// <summary>A stream in memory that grows as it is written.</summary>
	public class TMemoryStream : TCustomMemoryStream
	{
		/// <summary>
		/// Tracks the length chosen by the last SetCapacity; TMemoryStream starts with an empty
		/// array and a capacity of 0.
		/// </summary>
		internal long FCapacity;

		public TMemoryStream()
		{
			FMemory = new byte[0];
		}

		protected internal void SetCapacity(long NewCapacity)
		{
			// Realloc may round NewCapacity through its ref parameter, so the rounded value is
			// what gets stored, while FSize is kept.
			SetPointer(Realloc(ref NewCapacity), FSize);
			FCapacity = NewCapacity;
		}

		/// <summary>The array for the capacity asked, rounded up to 8 KB, keeping the bytes there are.</summary>
		protected internal virtual byte[] Realloc(ref long NewCapacity)
		{
			// A positive request other than the current FSize is rounded up to a multiple of
			// 0x2000, so 100 becomes 8192 and 8193 becomes 16384.
			const long MemoryDelta = 0x2000;
			if (NewCapacity > 0 && NewCapacity != FSize)
				NewCapacity = (NewCapacity + (MemoryDelta - 1)) & ~(MemoryDelta - 1);
			byte[] Result = FMemory;
			// A new array is allocated only when the capacity changes, and the common prefix of
			// the old bytes is copied into it, so shrinking drops the tail.
			if (NewCapacity != FCapacity)
			{
				Result = new byte[NewCapacity < 0 ? 0 : NewCapacity];
				if (FMemory != null)
					Array.Copy(FMemory, Result, System.Math.Min(FMemory.Length, Result.Length));
			}
			return Result;
		}

		[Browsable(false)]
		public long Capacity
		{
			get { return FCapacity; }
			set { SetCapacity(value); }
		}

		public void Clear()
		{
			// A capacity of 0 is not rounded, so the array becomes empty before the size and
			// position are reset.
			SetCapacity(0);
			FSize = 0;
			FPosition = 0;
		}

		public void LoadFromStream(TStream Stream)
		{
			// The source is rewound and read whole. SetSize grows the array first so that
			// ReadBuffer can fill it from index 0, and this stream's own position is kept unless
			// it lies past the new size.
			Stream.Position = 0;
			long Count = Stream.Size;
			SetSize(Count);
			if (Count != 0)
				Stream.ReadBuffer(FMemory, (int)Count);
		}

		public void LoadFromFile([In] string FileName)
		{
			// Mode 0x20 has low bits 0, so the file is opened for reading, and the share bits let
			// others read it.
			TStream Stream = new TFileStream(FileName, 0x20);
			try
			{
				LoadFromStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}

		protected internal override void SetSize(long NewSize)
		{
			long OldPosition = FPosition;
			// Capacity goes through SetCapacity and is therefore rounded. A position beyond the
			// new size is pulled back to the end: shrinking from 100 to 50 with the position at 80
			// leaves the position at 50.
			SetCapacity(NewSize);
			FSize = NewSize;
			if (OldPosition > NewSize)
				Seek(0, TSeekOrigin.soEnd);
		}

		public override int Write(byte[] Buffer, int Offset, int Count)
		{
			// A negative position or Count writes nothing, and so does an empty write at position
			// 0, because the end position is then 0.
			if (FPosition >= 0 && Count >= 0)
			{
				long Pos = FPosition + Count;
				if (Pos > 0)
				{
					// Capacity grows only when the end passes it. With capacity 8192 and position
					// 8190, writing 10 bytes asks for 8200, which rounds to 16384, and FSize
					// becomes 8200.
					if (Pos > FSize)
					{
						if (Pos > FCapacity)
							SetCapacity(Pos);
						FSize = Pos;
					}
					Array.Copy(Buffer, Offset, FMemory, FPosition, Count);
					FPosition = Pos;
					return Count;
				}
			}
			return 0;
		}
	}

	/// <summary>A .NET stream over a TStream, for the .NET classes that read or write streams (images, icons).</summary>
	public class TStreamToCLRStream : Stream
	{
		internal TStream FStream;

		public TStreamToCLRStream(TStream AStream)
		{
			FStream = AStream;
		}

		/// <summary>The .NET stream for a TStream: its own stream when it wraps one.</summary>
		public static Stream GetStream(TStream AStream)
		{
			// A stream that already wraps a .NET stream hands back that stream instead of wrapping
			// it a second time.
			if (AStream is TCLRStreamWrapper)
				return (AStream as TCLRStreamWrapper).Handle;
			return new TStreamToCLRStream(AStream);
		}

		/// <summary>
		/// These report true whatever the TStream beneath can actually do.
		/// </summary>
		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return true; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return FStream.Size; } }

		public override long Position
		{
			get { return FStream.Position; }
			set { FStream.Position = value; }
		}

		/// <summary>
		/// Has nothing to flush, because writes go straight to the TStream.
		/// </summary>
		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// May return fewer bytes than asked, as a .NET Read is allowed to, and callers loop.
			return FStream.Read(ref buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			// Uses WriteBuffer because the .NET Write returns no count, so a short write surfaces
			// as EWriteError.
			FStream.WriteBuffer(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return FStream.Seek(offset, (TSeekOrigin)origin);
		}

		public override void SetLength(long value)
		{
			// Goes through Size to SetSize, which does nothing on a TStream that does not override
			// it.
			FStream.Size = value;
		}
	}
}
