// Stand-in for Microsoft Word: the text of a story (the main text, a header or a footer) as a run of
// characters, each with its font, the paragraph format on each paragraph mark, the table cell it
// lies in and the object it holds (picture or field). Ranges on a story move as Word's do when text
// before them changes.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
	internal class Fmt
	{
		public string Name = "Calibri";
		public float Size = 11;
		public int Bold, Italic, Superscript, Subscript;
		public WdUnderline Underline;
		public WdColor Color = WdColor.wdColorAutomatic;
		public Fmt Copy() { return (Fmt)MemberwiseClone(); }
	}

	internal class ParaFmt
	{
		public string Style = "Normal";
		public WdParagraphAlignment Alignment;
		public float CharacterUnitLeftIndent, LeftIndent;
		public ParaFmt Copy() { return (ParaFmt)MemberwiseClone(); }
	}

	internal class TableInfo { }

	internal class Cell
	{
		public TableInfo Table;
		public int Row, Col, RowSpan = 1, ColSpan = 1;
		public string Align = "", Style = "", BgColor = "";
		public Cell Copy(TableInfo t) { Cell c = (Cell)MemberwiseClone(); c.Table = t; return c; }
	}

	internal class FieldInfo
	{
		public WdFieldType Type;
		public bool ShowCodes;
	}

	internal class Pic
	{
		public string Path;
		public float OrgWidth, OrgHeight, Width, Height;
		public Microsoft.Office.Core.MsoTriState Lock = Microsoft.Office.Core.MsoTriState.msoTrue;
	}

	// One character: '\r' ends a paragraph, '\a' a table cell, '\f' a section; '\u0001' is a picture;
	// '\u0013', '\u0014' and '\u0015' open a field, part its code from its result and close it.
	internal class Ch
	{
		public char C;
		public Fmt F;
		public ParaFmt P;
		public Cell Cell;
		public object Obj;

		public static bool IsParaEnd(char c) { return c == '\r' || c == '\a' || c == '\f'; }
	}

	internal class Story
	{
		public Document Doc;
		public List<Ch> Chars = new List<Ch>();
		private List<WeakReference> ranges = new List<WeakReference>();

		public Story(Document doc)
		{
			Doc = doc;
			Chars.Add(new Ch { C = '\r', F = new Fmt(), P = new ParaFmt() });
		}

		public int Count { get { return Chars.Count; } }

		public void Track(Range r) { ranges.Add(new WeakReference(r)); }

		private IEnumerable<Range> Live()
		{
			ranges.RemoveAll(w => !w.IsAlive);
			foreach (WeakReference w in ranges.ToArray())
			{
				Range r = w.Target as Range;
				if (r != null) yield return r;
			}
		}

		public int Clamp(int p) { return Math.Max(0, Math.Min(p, Count - 1)); }

		// The format that text typed at p takes: the character before it in the same paragraph, else the paragraph mark's.
		public Fmt FmtAt(int p)
		{
			if (p > 0 && p <= Count && !Ch.IsParaEnd(Chars[p - 1].C)) return Chars[p - 1].F;
			return Chars[ParaEndAt(p)].F;
		}

		public int ParaEndAt(int p)
		{
			int b = Clamp(p);
			while (!Ch.IsParaEnd(Chars[b].C)) b++;
			return b;
		}

		public int ParaStartAt(int p)
		{
			int a = Clamp(p);
			while (a > 0 && !Ch.IsParaEnd(Chars[a - 1].C)) a--;
			return a;
		}

		public List<Ch> Make(string text, Fmt f, int p)
		{
			List<Ch> list = new List<Ch>();
			ParaFmt pf = Chars[ParaEndAt(p)].P;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\n' && i > 0 && text[i - 1] == '\r') continue;
				if (c == '\n') c = '\r';
				Ch ch = new Ch { C = c, F = f.Copy() };
				if (Ch.IsParaEnd(c)) ch.P = pf.Copy();
				list.Add(ch);
			}
			return list;
		}

		// Inserts chars at p and returns where they went; a range that starts at p takes them in unless it is collapsed.
		public int Insert(int p, List<Ch> list)
		{
			if (list.Count == 0) return p;
			if (p >= Count && !Ch.IsParaEnd(list[list.Count - 1].C)) p = Count - 1;
			Cell context = p > 0 && p < Count && Chars[p].Cell != null && Chars[p - 1].Cell != null && Chars[p - 1].Cell.Table == Chars[p].Cell.Table ? Chars[p].Cell : null;
			foreach (Ch ch in list)
				if (ch.Cell == null) ch.Cell = context;
			Chars.InsertRange(p, list);
			int n = list.Count;
			foreach (Range r in Live())
			{
				if (p < r.start || (p == r.start && r.start == r.end)) { r.start += n; r.end += n; }
				else if (p < r.end || p == r.start) r.end += n;
			}
			Changed();
			return p;
		}

		// Removes n characters at p; the story's last paragraph mark stays.
		public void Remove(int p, int n)
		{
			n = Math.Min(n, Count - 1 - p);
			if (n <= 0) return;
			Chars.RemoveRange(p, n);
			foreach (Range r in Live())
			{
				r.start = r.start >= p + n ? r.start - n : Math.Min(r.start, p);
				r.end = r.end >= p + n ? r.end - n : Math.Min(r.end, p);
			}
			Changed();
		}

		public void Changed()
		{
			if (Doc != null) Doc.Touch();
		}

		public List<Ch> Copy(int a, int b)
		{
			return Copy(Chars, a, b);
		}

		// A copy of [a, b): tables in it become new tables, pictures and fields new objects.
		public static List<Ch> Copy(List<Ch> Chars, int a, int b)
		{
			Dictionary<TableInfo, TableInfo> tables = new Dictionary<TableInfo, TableInfo>();
			Dictionary<Cell, Cell> cells = new Dictionary<Cell, Cell>();
			List<Ch> list = new List<Ch>();
			for (int i = a; i < b && i < Chars.Count; i++)
			{
				Ch s = Chars[i];
				Ch c = new Ch { C = s.C, F = s.F.Copy(), P = s.P == null ? null : s.P.Copy() };
				if (s.Cell != null)
				{
					if (!tables.ContainsKey(s.Cell.Table)) tables[s.Cell.Table] = new TableInfo();
					if (!cells.ContainsKey(s.Cell)) cells[s.Cell] = s.Cell.Copy(tables[s.Cell.Table]);
					c.Cell = cells[s.Cell];
				}
				Pic pic = s.Obj as Pic;
				FieldInfo fi = s.Obj as FieldInfo;
				if (pic != null) c.Obj = new Pic { Path = pic.Path, OrgWidth = pic.OrgWidth, OrgHeight = pic.OrgHeight, Width = pic.Width, Height = pic.Height };
				if (fi != null) c.Obj = new FieldInfo { Type = fi.Type, ShowCodes = fi.ShowCodes };
				list.Add(c);
			}
			return list;
		}

		// The text as shown: field marks hidden, and of each field its code or its result.
		public string Visible(int a, int b, List<int> map)
		{
			StringBuilder sb = new StringBuilder();
			Stack<bool[]> fields = new Stack<bool[]>();
			int hidden = 0;
			for (int i = 0; i < b && i < Count; i++)
			{
				Ch ch = Chars[i];
				if (ch.C == '\u0013')
				{
					bool show = ((FieldInfo)ch.Obj).ShowCodes;
					fields.Push(new bool[] { show, true });
					if (!show) hidden++;
					continue;
				}
				if (ch.C == '\u0014' && fields.Count > 0)
				{
					bool[] f = fields.Peek();
					f[1] = false;
					hidden += f[0] ? 1 : -1;
					continue;
				}
				if (ch.C == '\u0015' && fields.Count > 0)
				{
					bool[] f = fields.Pop();
					if (f[0] != f[1]) hidden--;
					continue;
				}
				if (i >= a && hidden == 0)
				{
					sb.Append(ch.C);
					if (map != null) map.Add(i);
				}
			}
			return sb.ToString();
		}

		// The bounds of the table that the character at i lies in.
		public int[] TableAt(int i)
		{
			TableInfo t = Chars[i].Cell.Table;
			int a = i, b = i;
			while (a > 0 && Chars[a - 1].Cell != null && Chars[a - 1].Cell.Table == t) a--;
			while (b < Count && Chars[b].Cell != null && Chars[b].Cell.Table == t) b++;
			return new[] { a, b };
		}

		public int FieldEnd(int begin)
		{
			int depth = 0;
			for (int i = begin; i < Count; i++)
			{
				if (Chars[i].C == '\u0013') depth++;
				if (Chars[i].C == '\u0015' && --depth == 0) return i;
			}
			return Count - 1;
		}

		public int Page(int p)
		{
			int page = 1;
			for (int i = 0; i < p && i < Count; i++)
				if (Chars[i].C == '\f') page++;
			return page;
		}
	}
}
