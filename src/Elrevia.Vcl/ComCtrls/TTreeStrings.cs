/*
 * Loads a tree from text and saves it back through the FOwner node collection set by the
 * constructor. LoadTreeFromStream reads the rest of the stream, splits it into lines and rebuilds
 * the nodes, placing each one by the count of its leading whitespace. SaveTreeToStream walks the
 * nodes in order and writes each text after one tab per level.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.ComCtrls
{
	/// <summary>
	/// Tree nodes as lines of text, one line per node in tree order, each line indented by one tab per level:
	/// what TCustomTreeView.LoadFromStream reads and SaveToStream writes.
	/// </summary>
	internal class TTreeStrings
	{
		internal TTreeNodes FOwner;

		static TTreeStrings()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TTreeStrings(TTreeNodes AOwner)
		{
			FOwner = AOwner;
		}

		public void LoadTreeFromStream(TStream Stream)
		{
			// Reads from the current position to the end. A stream already at its end gives an
			// empty buffer, and the tree is only cleared.
			int size = (int) (Stream.Size - Stream.Position);
			byte[] buffer = new byte[size > 0 ? size : 0];
			if (size > 0)
				Stream.ReadBuffer(buffer, size);
			// CRLF and then lone CR become LF, so all three line endings split alike.
			string[] lines = Elrevia.Delphi.System.Unit.PlatformStringOf(buffer).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			TTreeNode node = null;
			int level = 0;
			FOwner.BeginUpdate();
			try
			{
				FOwner.Clear();
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i];
					int newLevel = 0;
					// A tab and a space each count as one level, so a line indented by two spaces
					// is at level 2.
					while (newLevel < line.Length && (line[newLevel] == '\t' || line[newLevel] == ' '))
						newLevel++;
					string text = line.Substring(newLevel);
					// Blank and whitespace-only lines are skipped and leave the level unchanged.
					if (text.Length == 0)
						continue;
					if (node == null)
					{
						// An indented first line is passed to TreeViewErrorFmt.
						if (newLevel != 0)
							Unit.TreeViewErrorFmt(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInvalidLevelEx"), newLevel, line);
						node = FOwner.AddChild(null, text);
					}
					else if (newLevel == level)
						node = FOwner.AddChild(node.Parent, text);
					else if (newLevel == level + 1)
						node = FOwner.AddChild(node, text);
					else if (newLevel < level)
					{
						// Climbs level - newLevel steps above node's parent. Example: node at
						// level 3, next line at level 1: two steps from the level-2 parent reach
						// the level-0 node, whose child the new node becomes. For level 0 the
						// climb ends at null, which adds a root.
						TTreeNode parent = node.Parent;
						for (int up = level - newLevel; up > 0; up--)
							parent = parent.Parent;
						node = FOwner.AddChild(parent, text);
					}
					else
						Unit.TreeViewErrorFmt(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.ComStrs.Unit), "Elrevia.Vcl.ComStrs:sInvalidLevelEx"), newLevel, line);
					level = newLevel;
				}
			}
			finally
			{
				FOwner.EndUpdate();
			}
		}

		public void SaveTreeToStream(TStream Stream)
		{
			StringBuilder text = new StringBuilder();
			TTreeNode node = FOwner.GetFirstNode();
			while (node != null)
			{
				// Every line ends in CRLF, which LoadTreeFromStream splits on.
				text.Append('\t', node.Level);
				text.Append(node.Text);
				text.Append("\r\n");
				node = node.GetNext();
			}
			byte[] buffer = Elrevia.Delphi.System.Unit.PlatformBytesOf(text.ToString());
			// Nothing is written for an empty tree.
			if (buffer != null && buffer.Length > 0)
				Stream.WriteBuffer(buffer, buffer.Length);
		}

		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}
	}
}
