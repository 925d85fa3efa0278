/*
 * Keeps an indexed list of strings, each paired with an object, behind an abstract base. A
 * descendant supplies the storage methods (Get, GetCount, Insert, Delete, Clear and the object
 * accessors), and the base builds text and comma-text conversion, searching, moving, streaming and
 * file I/O on top of them. TStringList supplies that storage as an array of string/object pairs
 * plus a live count, and adds binary search, sorting and OnChanging/OnChange notifications. Bulk
 * operations wrap their work in BeginUpdate/EndUpdate, whose nesting count lets only the outermost
 * pair call SetUpdateState; in TStringList the same count silences the per-item events until the
 * batch ends. Component streaming goes through DefineProperties, which registers ReadData and
 * WriteData for a list-valued "Strings" property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
	/// <summary>
	/// A list of strings, each with an associated object. The storage is the descendant's (a string list,
	/// the lines of a memo, the items of a combo box); streams read and write it as the "Strings" property.
	/// </summary>
	public abstract class TStrings : TPersistent
	{
		/// <summary>
		/// Nesting depth of BeginUpdate calls not yet matched by EndUpdate; TStringList suppresses
		/// its change events while it is above zero.
		/// </summary>
		internal int FUpdateCount;
		/// <summary>
		/// Records which settings were set explicitly; the LineBreak setter adds sdLineBreak, and
		/// Assign copies the whole set.
		/// </summary>
		internal TStringsDefined FDefined;
		/// <summary>
		/// The delimiter and quote character drive GetCommaText and SetCommaText; the separator
		/// splits "Name=Value" entries in IndexOfName. Assign copies all three.
		/// </summary>
		internal char FDelimiter = ',';
		internal char FQuoteChar = '"';
		internal char FNameValueSeparator = '=';
		/// <summary>
		/// GetTextStr appends this after every string, but SetTextStr does not read it and always
		/// splits at CR, LF or CR LF.
		/// </summary>
		internal string FLineBreak = "\r\n";

		// -- the storage --

		protected internal abstract string Get(int Index);

		protected internal abstract int GetCount();

		public abstract void Clear();

		public abstract void Delete(int Index);

		/// <summary>
		/// Index may equal GetCount(), because Add inserts there to append.
		/// </summary>
		public abstract void Insert(int Index, [In] string S);

		/// <summary>
		/// Storage without per-item objects reports null for every index, and the matching
		/// PutObject discards its argument, so AddObject and InsertObject still work but the object
		/// is lost.
		/// </summary>
		protected internal virtual object GetObject(int Index)
		{
			return null;
		}

		protected internal virtual void PutObject(int Index, object AObject)
		{
		}

		/// <summary>
		/// Lets a descendant replace a string using only Delete and Insert; the object is read
		/// first because Delete removes it along with the string.
		/// </summary>
		protected internal virtual void Put(int Index, [In] string S)
		{
			object TempObject = GetObject(Index);
			Delete(Index);
			InsertObject(Index, S, TempObject);
		}

		/// <summary>
		/// By default capacity equals the count, and setting it has no effect, for storage that
		/// does not preallocate.
		/// </summary>
		protected internal virtual int GetCapacity()
		{
			return GetCount();
		}

		protected internal virtual void SetCapacity(int NewCapacity)
		{
		}

		/// <summary>Called with true by the first BeginUpdate and with false by the last EndUpdate.</summary>
		protected internal virtual void SetUpdateState(bool Updating)
		{
		}

		/// <summary>Compares two strings as the list does: case-insensitively here.</summary>
		protected internal virtual int CompareStrings([In] string S1, [In] string S2)
		{
			// Nulls count as empty, so null and "" compare equal; with the current culture and
			// case ignored, "abc" and "ABC" give 0.
			return string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCultureIgnoreCase);
		}

		protected internal void Error([In] string Msg, int Data)
		{
			// Always throws, so callers' following lines run only when their check passed; Data,
			// such as the bad index, is formatted into Msg.
			throw EListError.CreateFmt(EListError.MetaEListError.Instance, Msg, new object[] { Data });
		}

		// -- text --

		/// <summary>The strings, each followed by a line break.</summary>
		protected internal virtual string GetTextStr()
		{
			StringBuilder Result = new StringBuilder();
			int Count = GetCount();
			// Every string, the last included, gets a trailing break: ["a","b"] gives
			// "a\r\nb\r\n", and an empty list gives "".
			for (int I = 0; I < Count; I++)
			{
				Result.Append(Get(I));
				Result.Append(FLineBreak);
			}
			return Result.ToString();
		}

		/// <summary>Replaces the strings by the lines of Value (split at CR, LF or CR LF).</summary>
		protected internal virtual void SetTextStr([In] string Value)
		{
			BeginUpdate();
			try
			{
				Clear();
				// A null Value only clears the list.
				string S = Value ?? "";
				int P = 0;
				while (P < S.Length)
				{
					int Start = P;
					// Each pass takes one line up to a break. "a\r\nb\n\nc" yields a, b, "", c,
					// and a trailing break adds no empty line, so "a\r\n" yields just a.
					while (P < S.Length && S[P] != '\r' && S[P] != '\n')
						P++;
					Add(S.Substring(Start, P - Start));
					// A CR followed by an LF is one break, but an LF followed by a CR is two, so
					// "a\n\rb" yields a, "", b.
					if (P < S.Length && S[P] == '\r')
						P++;
					if (P < S.Length && S[P] == '\n')
						P++;
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>The strings separated by commas, those with spaces, commas or quotes quoted.</summary>
		protected internal string GetCommaText()
		{
			StringBuilder Result = new StringBuilder();
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
			{
				string S = Get(I) ?? "";
				// An empty string is quoted only when other items exist: [""] gives an empty text,
				// while ["","x"] gives "",x. Any character up to space, the delimiter or the quote
				// also forces quoting.
				bool Quote = S.Length == 0 && Count > 1;
				for (int J = 0; J < S.Length && !Quote; J++)
					Quote = S[J] <= ' ' || S[J] == FDelimiter || S[J] == FQuoteChar;
				if (I > 0)
					Result.Append(FDelimiter);
				if (Quote)
					Result.Append(FQuoteChar).Append(S.Replace(FQuoteChar.ToString(), new string(FQuoteChar, 2))).Append(FQuoteChar);
				else
					Result.Append(S);
			}
			return Result.ToString();
		}

		/// <summary>Replaces the strings by the items of Value, separated by commas or blanks, quoted items whole.</summary>
		protected internal void SetCommaText([In] string Value)
		{
			BeginUpdate();
			try
			{
				Clear();
				string S = Value ?? "";
				int P = 0;
				// Skips leading characters 1 to 32; a NUL character ends parsing at the loop
				// below.
				while (P < S.Length && S[P] > '\0' && S[P] <= ' ')
					P++;
				while (P < S.Length && S[P] != '\0')
				{
					StringBuilder Item = new StringBuilder();
					// A doubled quote yields one quote and a single quote closes the item; an
					// unclosed quote takes the rest of the text.
					if (S[P] == FQuoteChar)
					{
						P++;
						while (P < S.Length)
						{
							if (S[P] == FQuoteChar)
							{
								if (P + 1 < S.Length && S[P + 1] == FQuoteChar)
								{
									Item.Append(FQuoteChar);
									P += 2;
									continue;
								}
								P++;
								break;
							}
							Item.Append(S[P]);
							P++;
						}
					}
					else
						while (P < S.Length && S[P] > ' ' && S[P] != FDelimiter)
						{
							Item.Append(S[P]);
							P++;
						}
					Add(Item.ToString());
					while (P < S.Length && S[P] > '\0' && S[P] <= ' ')
						P++;
					if (P < S.Length && S[P] == FDelimiter)
					{
						P++;
						// A delimiter that is the very last character adds a trailing empty item,
						// so "a," yields a and "", while "a, " yields only a.
						if (P >= S.Length)
							Add("");
						while (P < S.Length && S[P] > '\0' && S[P] <= ' ')
							P++;
					}
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		// -- list operations --

		public virtual int Add([In] string S)
		{
			int Result = GetCount();
			Insert(Result, S);
			return Result;
		}

		public virtual int AddObject([In] string S, object AObject)
		{
			// Uses the index Add returns rather than the count, so the object lands beside its
			// string wherever a descendant placed it.
			int Result = Add(S);
			PutObject(Result, AObject);
			return Result;
		}

		public void Append([In] string S)
		{
			Add(S);
		}

		public virtual void AddStrings(TStrings Strings)
		{
			BeginUpdate();
			try
			{
				// Copies string/object pairs in source order within one update batch.
				int Count = Strings.Count;
				for (int I = 0; I < Count; I++)
					AddObject(Strings.Get(I), Strings.GetObject(I));
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void InsertObject(int Index, [In] string S, object AObject)
		{
			Insert(Index, S);
			PutObject(Index, AObject);
		}

		public void BeginUpdate()
		{
			// SetUpdateState runs only on the transition from 0 to 1; every BeginUpdate needs one
			// EndUpdate, as the try/finally blocks here ensure.
			if (FUpdateCount == 0)
				SetUpdateState(true);
			FUpdateCount++;
		}

		public void EndUpdate()
		{
			FUpdateCount--;
			// Only the call that brings the count back to zero ends the batch.
			if (FUpdateCount == 0)
				SetUpdateState(false);
		}

		public virtual void Exchange(int Index1, int Index2)
		{
			BeginUpdate();
			try
			{
				// Both pairs are saved before anything is overwritten, and the work goes through
				// Put and PutObject so that it works for any storage.
				string TempString = Get(Index1);
				object TempObject = GetObject(Index1);
				Put(Index1, Get(Index2));
				PutObject(Index1, GetObject(Index2));
				Put(Index2, TempString);
				PutObject(Index2, TempObject);
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex != NewIndex)
			{
				BeginUpdate();
				try
				{
					string TempString = Get(CurIndex);
					object TempObject = GetObject(CurIndex);
					// NewIndex is interpreted in the list after the delete: moving 0 to 2 in
					// [a,b,c] gives [b,c] then [b,c,a].
					Delete(CurIndex);
					InsertObject(NewIndex, TempString, TempObject);
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public virtual int IndexOf([In] string S)
		{
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
				if (CompareStrings(Get(I), S) == 0)
					return I;
			return -1;
		}

		public virtual int IndexOfName([In] string Name)
		{
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
			{
				string S = Get(I) ?? "";
				// Only the text before the first separator is compared, so "Key=Value" matches
				// "key" by default; strings without a separator never match.
				int P = S.IndexOf(FNameValueSeparator);
				if (P >= 0 && CompareStrings(S.Substring(0, P), Name) == 0)
					return I;
			}
			return -1;
		}

		public virtual int IndexOfObject(object AObject)
		{
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
				if (object.Equals(GetObject(I), AObject))
					return I;
			return -1;
		}

		public bool Equals(TStrings Strings)
		{
			int Count = GetCount();
			if (Count != Strings.GetCount())
				return false;
			for (int I = 0; I < Count; I++)
				if (string.CompareOrdinal(Get(I), Strings.Get(I)) != 0)
					return false;
			return true;
		}

		// -- streams and files --

		public virtual void LoadFromStream(TStream Stream)
		{
			BeginUpdate();
			try
			{
				// Reads from the current position to the end, clamping a negative size to zero,
				// then decodes the bytes and splits them into lines via SetTextStr.
				int Size = (int)(Stream.Size - Stream.Position);
				byte[] Buffer = new byte[Size < 0 ? 0 : Size];
				Stream.ReadBuffer(Buffer, Buffer.Length);
				SetTextStr(Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(Buffer));
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void SaveToStream(TStream Stream)
		{
			// Encodes Text with the same encoding used by LoadFromStream and writes it at the
			// stream's current position.
			byte[] Buffer = Elrevia.Delphi.System.Unit.AnsiEncoding.GetBytes(GetTextStr());
			Stream.WriteBuffer(Buffer, Buffer.Length);
		}

		public virtual void LoadFromFile([In] string FileName)
		{
			TStream Stream = new TFileStream(FileName, 0x20);
			try
			{
				LoadFromStream(Stream);
			}
			finally
			{
				// The file stream is freed even when loading throws.
				Stream.Free();
			}
		}

		public virtual void SaveToFile([In] string FileName)
		{
			// fmCreate creates the file or empties an existing one before the text is written.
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

		// -- persistence --

		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TStrings)
			{
				BeginUpdate();
				try
				{
					// Clears and copies inside one batch, so change events fire once; the
					// formatting settings are copied before the strings.
					Clear();
					TStrings S = Source as TStrings;
					FDefined = S.FDefined;
					FDelimiter = S.FDelimiter;
					FQuoteChar = S.FQuoteChar;
					FNameValueSeparator = S.FNameValueSeparator;
					FLineBreak = S.FLineBreak;
					AddStrings(S);
				}
				finally
				{
					EndUpdate();
				}
			}
			else
				base.Assign(Source);
		}

		/// <summary>Streams the strings as the "Strings" property: a list of strings.</summary>
		protected internal override void DefineProperties(TFiler Filer)
		{
			bool DoWrite;
			// Against an ancestor, such as an inherited form, the list is written only when its
			// strings differ by the ordinal Equals; otherwise it is written only when it is
			// non-empty.
			if (Filer.Ancestor is TStrings)
				DoWrite = !Equals(Filer.Ancestor as TStrings);
			else
				DoWrite = GetCount() > 0;
			Filer.DefineProperty("Strings", new TReaderProc(ReadData), new TWriterProc(WriteData), DoWrite);
		}

		internal void ReadData(TReader Reader)
		{
			// The list markers are read outside the update batch; the existing strings are
			// cleared, so streamed strings replace them.
			Reader.ReadListBegin();
			BeginUpdate();
			try
			{
				Clear();
				while (!Reader.EndOfList())
					Add(Reader.ReadString());
			}
			finally
			{
				EndUpdate();
			}
			Reader.ReadListEnd();
		}

		internal void WriteData(TWriter Writer)
		{
			Writer.WriteListBegin();
			int Count = GetCount();
			// Writes strings only; objects are not streamed.
			for (int I = 0; I < Count; I++)
				Writer.WriteString(Get(I));
			Writer.WriteListEnd();
		}

		// -- properties --

		[Browsable(false)]
		public int Count
		{
			get { return GetCount(); }
		}

		[Browsable(false)]
		public int Capacity
		{
			get { return GetCapacity(); }
			set { SetCapacity(value); }
		}

		public string get_Strings(int Index)
		{
			return Get(Index);
		}

		public void set_Strings(int Index, [In] string Value)
		{
			Put(Index, Value);
		}

		public object get_Objects(int Index)
		{
			return GetObject(Index);
		}

		public void set_Objects(int Index, object Value)
		{
			PutObject(Index, Value);
		}

		/// <summary>The strings (Strings[Index]).</summary>
		[Browsable(false)]
		public string this[int Index]
		{
			get { return Get(Index); }
			set { Put(Index, value); }
		}

		[Browsable(false)]
		public string Text
		{
			get { return GetTextStr(); }
			set { SetTextStr(value); }
		}

		[Browsable(false)]
		public string CommaText
		{
			get { return GetCommaText(); }
			set { SetCommaText(value); }
		}

		[Browsable(false)]
		public string LineBreak
		{
			get { return FLineBreak; }
			set
			{
				FLineBreak = value;
				// Marks the break as explicitly set, which Assign carries over.
				FDefined |= TStringsDefined.sdLineBreak;
			}
		}

		[Browsable(false)]
		public int UpdateCount
		{
			get { return FUpdateCount; }
		}

		static TStrings()
		{
			// Makes sure the Classes unit's static constructor, which creates its global lists and
			// locks, has run before this class is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTStrings : TMetaClass
		{
			public static MetaTStrings Instance;

			public MetaTStrings()
			{
				FInstanceTypeHandle = typeof(TStrings).TypeHandle;
			}

			/// <summary>
			/// Creates the shared Instance first, then forces TStrings' own static constructor.
			/// </summary>
			static MetaTStrings()
			{
				Instance = new MetaTStrings();
				RuntimeHelpers.RunClassConstructor(typeof(TStrings).TypeHandle);
			}

			/// <summary>Creates an instance of the class (the list classes have a parameterless constructor).</summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return Activator.CreateInstance(InstanceType());
			}
		}
	}

	/// <summary>A string of a string list with its object.</summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TStringItem
	{
		public string FString;
		public object FObject;
	}

	/// <summary>A list of strings kept in memory, optionally sorted.</summary>
	public class TStringList : TStrings
	{
		/// <summary>
		/// A capacity array in which only the first FCount entries are live.
		/// </summary>
		internal TStringItem[] FList = new TStringItem[0];
		internal int FCount;
		/// <summary>
		/// When true, Add and AddObject place items by Find, while Put, Insert and InsertObject
		/// raise an error.
		/// </summary>
		internal bool FSorted;
		/// <summary>
		/// Consulted by AddItem and Find, and only matters while the list is sorted.
		/// </summary>
		internal TDuplicates FDuplicates;
		internal bool FCaseSensitive;
		internal TNotifyEvent FOnChange;
		internal TNotifyEvent FOnChanging;

		public TStringList()
		{
		}

		protected internal virtual void Changed()
		{
			// Fires only outside an update batch. BeginUpdate calls SetUpdateState before
			// incrementing the count, and EndUpdate after decrementing it, so each batch still
			// raises one Changing and one Changed.
			if (FUpdateCount == 0 && FOnChange != null)
				FOnChange(this);
		}

		protected internal virtual void Changing()
		{
			if (FUpdateCount == 0 && FOnChanging != null)
				FOnChanging(this);
		}

		protected internal override string Get(int Index)
		{
			if (Index < 0 || Index >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			return FList[Index].FString;
		}

		protected internal override int GetCount()
		{
			return FCount;
		}

		protected internal override int GetCapacity()
		{
			return FList.Length;
		}

		protected internal override void SetCapacity(int NewCapacity)
		{
			// May shrink to exactly FCount; anything smaller raises an error, since live items
			// would be lost.
			if (NewCapacity < FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListCapacityError"), NewCapacity);
			TStringItem[] NewList = new TStringItem[NewCapacity];
			Array.Copy(FList, NewList, FCount);
			FList = NewList;
		}

		protected internal override object GetObject(int Index)
		{
			if (Index < 0 || Index >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			return FList[Index].FObject;
		}

		protected internal override void Put(int Index, [In] string S)
		{
			// Refused on a sorted list, because a replaced string could break the order that Find
			// relies on.
			if (FSorted)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SSortedListError"), 0);
			if (Index < 0 || Index >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			Changing();
			FList[Index].FString = S;
			Changed();
		}

		protected internal override void PutObject(int Index, object AObject)
		{
			if (Index < 0 || Index >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			Changing();
			FList[Index].FObject = AObject;
			Changed();
		}

		protected internal override void SetUpdateState(bool Updating)
		{
			if (Updating)
				Changing();
			else
				Changed();
		}

		protected internal override int CompareStrings([In] string S1, [In] string S2)
		{
			if (FCaseSensitive)
				return string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCulture);
			return string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCultureIgnoreCase);
		}

		protected internal virtual void InsertItem(int Index, [In] string S, object AObject)
		{
			Changing();
			if (FCount == FList.Length)
				SetCapacity(FList.Length > 64 ? FList.Length + FList.Length / 4 : FList.Length > 8 ? FList.Length + 16 : FList.Length + 4);
			if (Index < FCount)
				Array.Copy(FList, Index, FList, Index + 1, FCount - Index);
			FList[Index].FString = S;
			FList[Index].FObject = AObject;
			FCount++;
			Changed();
		}

		public override int Add([In] string S)
		{
			return AddItem(S, null);
		}

		public override int AddObject([In] string S, object AObject)
		{
			return AddItem(S, AObject);
		}

		/// <summary>Adds at the end, or at its sorted place; a duplicate of a sorted list is ignored, accepted or an error.</summary>
		private int AddItem([In] string S, object AObject)
		{
			int Result = 0;
			if (!FSorted)
				Result = FCount;
			else if (Find(S, ref Result))
				switch (FDuplicates)
				{
					case TDuplicates.dupIgnore:
						return Result;
					case TDuplicates.dupError:
						Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SDuplicateString"), 0);
						break;
				}
			InsertItem(Result, S, AObject);
			return Result;
		}

		public override void Clear()
		{
			if (FCount != 0)
			{
				Changing();
				FCount = 0;
				// The array itself is dropped, so the capacity falls to zero; an empty list fires
				// no events.
				FList = new TStringItem[0];
				Changed();
			}
		}

		public override void Delete(int Index)
		{
			if (Index < 0 || Index >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			Changing();
			FCount--;
			if (Index < FCount)
				Array.Copy(FList, Index + 1, FList, Index, FCount - Index);
			// Clears the vacated last slot so the removed string and object are no longer
			// referenced.
			FList[FCount] = new TStringItem();
			Changed();
		}

		public override void Insert(int Index, [In] string S)
		{
			InsertObject(Index, S, null);
		}

		public override void InsertObject(int Index, [In] string S, object AObject)
		{
			if (FSorted)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SSortedListError"), 0);
			if (Index < 0 || Index > FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index);
			InsertItem(Index, S, AObject);
		}

		public override void Exchange(int Index1, int Index2)
		{
			if (Index1 < 0 || Index1 >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index1);
			if (Index2 < 0 || Index2 >= FCount)
				Error(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SListIndexError"), Index2);
			// Swaps the pairs in place rather than through Put, so one Changing/Changed pair
			// fires.
			Changing();
			TStringItem Temp = FList[Index1];
			FList[Index1] = FList[Index2];
			FList[Index2] = Temp;
			Changed();
		}

		/// <summary>Searches a sorted list; true when S is there. Index is where S is, or where it would go.</summary>
		public virtual bool Find([In] string S, ref int Index)
		{
			bool Result = false;
			int L = 0;
			int H = FCount - 1;
			while (L <= H)
			{
				int I = (L + H) >> 1;
				// Binary search over FList, assuming it is ordered by CompareStrings. For [a,b,c],
				// "b" gives true with index 1; "bb" gives false with index 2.
				int C = CompareStrings(FList[I].FString, S);
				if (C < 0)
					L = I + 1;
				else
				{
					H = I - 1;
					if (C == 0)
					{
						Result = true;
						// With dupAccept the search keeps going left, ending at the first equal
						// item; otherwise it stops at whichever match it hit.
						if (FDuplicates != TDuplicates.dupAccept)
							L = I;
					}
				}
			}
			Index = L;
			return Result;
		}

		public override int IndexOf([In] string S)
		{
			if (!FSorted)
				return base.IndexOf(S);
			// A sorted list uses the binary search instead of the base class's linear scan.
			int Result = 0;
			if (!Find(S, ref Result))
				Result = -1;
			return Result;
		}

		public virtual void Sort()
		{
			// Compares through CompareStrings, so sorting honours CaseSensitive.
			CustomSort(new TStringListSortCompare(StringListCompareStrings));
		}

		private static int StringListCompareStrings(TStringList List, int Index1, int Index2)
		{
			return List.CompareStrings(List.FList[Index1].FString, List.FList[Index2].FString);
		}

		/// <summary>Sorts the list with Compare (a stable merge of the items, by their indexes).</summary>
		public virtual void CustomSort(TStringListSortCompare Compare)
		{
			// Skipped while FSorted is set, so SetSorted must sort before raising the flag.
			if (!FSorted && FCount > 1)
			{
				Changing();
				int[] Order = new int[FCount];
				for (int I = 0; I < FCount; I++)
					Order[I] = I;
				TStringItem[] Items = new TStringItem[FCount];
				// Sorts a permutation of indexes while FList stays untouched, so Compare keeps
				// reading the original positions; the items are then copied back from this
				// snapshot in the new order.
				Array.Copy(FList, Items, FCount);
				MergeSort(Order, new int[FCount], 0, FCount, Compare);
				for (int I = 0; I < FCount; I++)
					FList[I] = Items[Order[I]];
				Changed();
			}
		}

		private void MergeSort(int[] Order, int[] Temp, int Lo, int Hi, TStringListSortCompare Compare)
		{
			if (Hi - Lo < 2)
				return;
			// Splits into [Lo,Mid) and [Mid,Hi), merges them into the shared Temp, then copies
			// back into Order.
			int Mid = (Lo + Hi) / 2;
			MergeSort(Order, Temp, Lo, Mid, Compare);
			MergeSort(Order, Temp, Mid, Hi, Compare);
			int A = Lo, B = Mid, K = Lo;
			while (A < Mid && B < Hi)
				Temp[K++] = Compare(this, Order[A], Order[B]) <= 0 ? Order[A++] : Order[B++];
			while (A < Mid)
				Temp[K++] = Order[A++];
			while (B < Hi)
				Temp[K++] = Order[B++];
			Array.Copy(Temp, Lo, Order, Lo, Hi - Lo);
		}

		protected internal void SetSorted(bool Value)
		{
			if (FSorted != Value)
			{
				if (Value)
					Sort();
				// Turning sorting off leaves the current order as it is.
				FSorted = Value;
			}
		}

		protected internal void SetCaseSensitive(bool Value)
		{
			if (FCaseSensitive != Value)
			{
				FCaseSensitive = Value;
				if (FSorted)
				{
					// Clearing the flag first makes SetSorted run Sort again under the new
					// comparison.
					FSorted = false;
					SetSorted(true);
				}
			}
		}

		[Browsable(false)]
		public bool Sorted
		{
			get { return FSorted; }
			set { SetSorted(value); }
		}

		[Browsable(false)]
		public TDuplicates Duplicates
		{
			get { return FDuplicates; }
			// Existing duplicates are kept when this changes.
			set { FDuplicates = value; }
		}

		[Browsable(false)]
		public bool CaseSensitive
		{
			get { return FCaseSensitive; }
			set { SetCaseSensitive(value); }
		}

		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			// Handlers combine as a multicast delegate, so several can be attached.
			add { FOnChange = (TNotifyEvent)Delegate.Combine(FOnChange, value); }
			remove { FOnChange = (TNotifyEvent)Delegate.Remove(FOnChange, value); }
		}

		[Browsable(false)]
		public event TNotifyEvent OnChanging
		{
			add { FOnChanging = (TNotifyEvent)Delegate.Combine(FOnChanging, value); }
			remove { FOnChanging = (TNotifyEvent)Delegate.Remove(FOnChanging, value); }
		}

		static TStringList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTStringList : TStrings.MetaTStrings
		{
			public static MetaTStringList Instance;

			public MetaTStringList()
			{
				FInstanceTypeHandle = typeof(TStringList).TypeHandle;
				// Links this metaclass to the TStrings metaclass as its parent.
				FClassParent = TStrings.MetaTStrings.Instance;
			}

			static MetaTStringList()
			{
				Instance = new MetaTStringList();
				RuntimeHelpers.RunClassConstructor(typeof(TStringList).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TStringList();
			}
		}
	}
}
