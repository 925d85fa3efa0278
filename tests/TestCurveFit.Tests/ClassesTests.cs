/*
 * Tests the string lists and the component-stream reader of Elrevia.Vcl.Classes. ClassesTests
 * checks how TStringList indexes, sorts, finds without regard to case, reports bad indexes, and
 * splits and joins Text. ReaderTests builds a component stream byte by byte with Stream and the
 * value-tag fields. Read passes that stream through TStream.ReadComponent, and the tests check the
 * properties set, the event bound and the EReadError messages raised. ReaderTests sits in the "1
 * windows" collection, so xUnit does not run it in parallel with the other tests of that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using Elrevia.Vcl.Classes;
using Xunit;

namespace TestCurveFit.Tests
{
	/// <summary>
	/// The reader sets Shape from the vaIdent value "tsSquare" by name, so these member names must
	/// match the identifiers the stream carries.
	/// </summary>
	public enum TTestShape { tsCircle, tsSquare }

	/// <summary>A component with a property of each kind the program's form stream sets, and an event.</summary>
	public class TTestPanel : Component
	{
		/// <summary>
		/// Each of the three properties takes one value tag (vaInt16, vaString, vaIdent), and the
		/// reader finds it by the name written in the stream. A stream naming a property that isn't
		/// here raises EReadError, as the refusal test shows.
		/// </summary>
		public int Size { get; set; }
		public string Title { get; set; }
		public TTestShape Shape { get; set; }
		public event TNotifyEvent OnClick;
		public readonly List<object> Clicks = new List<object>();

		/// <summary>
		/// Click calls the delegate with no null check, so OnClick must be bound before it is
		/// called, here by reading the stream.
		/// </summary>
		public void Click() { OnClick(this); }

		// The handler the stream names, found on the root by its name as the form's OnShow = FormShow is.
		public void PanelClick(object Sender) { Clicks.Add(Sender); }
	}

	public class ClassesTests
	{
		/// <summary>
		/// Copies the list through its indexer so that Assert.Equal can compare whole arrays; an
		/// empty list gives an empty array.
		/// </summary>
		static string[] Items(TStrings List)
		{
			string[] Result = new string[List.Count];
			for (int I = 0; I < Result.Length; I++)
				Result[I] = List[I];
			return Result;
		}

		[Fact]
		public void StringListAddsInsertsAndDeletesInPlace()
		{
			TStringList List = new TStringList();
			// Add returns the new index. Insert(3, "d") on three items is allowed because an index
			// equal to Count appends. Deleting 0 and then 2 from [b,c,a,d] leaves [c,a,d] and then
			// [c,a]. IndexOf("A") returning 1 shows that lookups ignore case. The index is valid
			// up to Count - 1 for Delete and up to Count for Insert, so Delete(2) and Insert(3) on
			// two items fail with the index in the message.
			Assert.Equal(0, List.Add("b"));
			Assert.Equal(1, List.Add("a"));
			List.Insert(1, "c");
			List.Insert(3, "d");
			Assert.Equal(new[] { "b", "c", "a", "d" }, Items(List));
			List.Delete(0);
			List.Delete(2);
			Assert.Equal(new[] { "c", "a" }, Items(List));
			Assert.Equal(1, List.IndexOf("A"));
			Assert.Equal("List index out of bounds (2)", Assert.Throws<EListError>(() => List.Delete(2)).Message);
			Assert.Equal("List index out of bounds (3)", Assert.Throws<EListError>(() => List.Insert(3, "x")).Message);
		}

		[Fact]
		public void SortedStringListKeepsOrderAndFinds()
		{
			TStringList List = new TStringList();
			List.Add("pear");
			List.Add("Fig");
			// Setting Sorted reorders the existing items without regard to case, so "Fig" comes
			// before "pear". Add then returns the sorted position. "APPLE" returns 0 and the list
			// keeps four items, so an entry equal to one already there except for case is not
			// added again.
			List.Sorted = true;
			Assert.Equal(new[] { "Fig", "pear" }, Items(List));
			Assert.Equal(0, List.Add("apple"));
			Assert.Equal(3, List.Add("plum"));
			Assert.Equal(0, List.Add("APPLE"));
			Assert.Equal(new[] { "apple", "Fig", "pear", "plum" }, Items(List));
			int Index = -1;
			// On a miss, Find sets Index to the place the item would go: "grape" gives 2, between
			// Fig and pear, and "zucchini" gives 4, which is Count.
			Assert.True(List.Find("PEAR", ref Index));
			Assert.Equal(2, Index);
			Assert.False(List.Find("grape", ref Index));
			Assert.Equal(2, Index);
			Assert.False(List.Find("zucchini", ref Index));
			Assert.Equal(4, Index);
			Assert.Equal(-1, List.IndexOf("grape"));
			Assert.Equal("This operation is not allowed on a sorted list", Assert.Throws<EListError>(() => List.Insert(0, "x")).Message);
		}

		[Fact]
		public void StringListTextSplitsAtEachLineBreakAndJoinsWithCrLf()
		{
			TStringList List = new TStringList();
			// CR, LF and CRLF each count as one break. "\r\n\r\n" makes an empty item, and the
			// final break adds no item. Reading Text puts CRLF after every item, including the
			// last.
			List.Text = "one\rtwo\nthree\r\n\r\nfive\r\n";
			Assert.Equal(new[] { "one", "two", "three", "", "five" }, Items(List));
			Assert.Equal("one\r\ntwo\r\nthree\r\n\r\nfive\r\n", List.Text);
			List.Text = "last";
			Assert.Equal(new[] { "last" }, Items(List));
			List.Text = "";
			Assert.Equal(0, List.Count);
		}
	}

	// The reader names the root as a form is named, unique among the Screen's forms: it runs while Screen lives.
	[Collection("1 windows")]
	public class ReaderTests
	{
		public ReaderTests()
		{
			// Forces the Controls unit's static initialisation before each test, whichever test
			// touches the unit first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
		}

		// A component stream as the program's form resource is made (see /work/notes/mknfm.py).
		static byte[] Stream(params object[] Parts)
		{
			MemoryStream Result = new MemoryStream();
			foreach (object Part in Parts)
			{
				// A string part is written as a one-byte length and then its ASCII bytes, so
				// "Panel1" becomes 6 followed by six characters. A string part must therefore be
				// shorter than 256 bytes. A byte-array part is copied as it is.
				byte[] Bytes = Part is string ? Encoding.ASCII.GetBytes((string)Part) : (byte[])Part;
				if (Part is string)
					Result.WriteByte((byte)Bytes.Length);
				Result.Write(Bytes, 0, Bytes.Length);
			}
			return Result.ToArray();
		}

		/// <summary>
		/// One-byte tags that come before each property value. TPF0 is the signature the reader
		/// checks first. In a stream, the first closing vaNull ends the property list and the
		/// second ends the empty child list.
		/// </summary>
		static readonly byte[] vaInt16 = { 3 }, vaString = { 6 }, vaIdent = { 7 }, vaNull = { 0 }, TPF0 = Encoding.ASCII.GetBytes("TPF0");

		// Reads it as Unit.InitInheritedComponent reads a form resource: TStream.ReadComponent over a .NET stream.
		static void Read(byte[] Bytes, Component Instance)
		{
			// Adapts the .NET stream to TStream. The finally frees the wrapper even when
			// ReadComponent throws, which the refusal test depends on.
			TStream Stream = new TCLRStreamWrapper(new MemoryStream(Bytes));
			try
			{
				Stream.ReadComponent(Instance);
			}
			finally
			{
				Stream.Free();
			}
		}

		[Fact]
		public void ReaderReadsPropertiesAndBindsEventsByMethodName()
		{
			TTestPanel Panel = new TTestPanel();
			// The Size value is the two bytes of -1000 in host byte order from BitConverter. The
			// OnClick identifier "PanelClick" is resolved to the root's public method of that
			// name.
			Read(Stream(TPF0, "TTestPanel", "Panel1",
				"Size", vaInt16, BitConverter.GetBytes((short)-1000),
				"Title", vaString, "Data set",
				"Shape", vaIdent, "tsSquare",
				"OnClick", vaIdent, "PanelClick",
				vaNull, vaNull), Panel);
			Assert.Equal("Panel1", TComponentHelper.get_Name(Panel));
			Assert.Equal(-1000, Panel.Size);
			Assert.Equal("Data set", Panel.Title);
			Assert.Equal(TTestShape.tsSquare, Panel.Shape);
			// Once the read ends, neither the loading flag nor the reading flag is left set in the
			// component state.
			Assert.Equal((TComponentState)0, TComponentHelper.get_ComponentState(Panel) & (TComponentState.csLoading | TComponentState.csReading));
			Panel.Click();
			Assert.Equal(new object[] { Panel }, Panel.Clicks);
		}

		[Fact]
		public void ReaderRefusesABadSignatureAndAnUnknownProperty()
		{
			TTestPanel Panel = new TTestPanel();
			// A wrong signature fails before the name is read, so the panel keeps its empty Name.
			EReadError E = Assert.Throws<EReadError>(() => Read(Stream(Encoding.ASCII.GetBytes("TPF1"), "TTestPanel", "Panel2", vaNull, vaNull), Panel));
			Assert.Equal("Invalid stream format", E.Message);
			Assert.Equal("", TComponentHelper.get_Name(Panel));
			// The same panel is reused. The error message names the component from the stream and
			// the property that could not be found.
			E = Assert.Throws<EReadError>(() => Read(Stream(TPF0, "TTestPanel", "Panel2", "Colour", vaString, "red", vaNull, vaNull), Panel));
			Assert.Equal("Error reading Panel2.Colour: Property Colour does not exist", E.Message);
		}
	}
}
