// Stand-in for Microsoft Word's Range and Selection, with the font, paragraph, table, picture, field
// and find objects that hang off them. Positions count characters of the story, field marks and
// codes included, as Word's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public class Range
	{
		internal Story story;
		internal int start, end;
		internal bool found;
		internal static List<Ch> clipboard = new List<Ch>();

		internal Range(Story s, int a, int b)
		{
			story = s;
			start = a;
			end = b;
			s.Track(this);
		}

		internal void Set(int a, int b)
		{
			start = Math.Max(0, Math.Min(a, story.Count));
			end = Math.Max(start, Math.Min(b, story.Count));
			found = false;
		}

		public int Start { get { return start; } set { Set(value, Math.Max(value, end)); } }
		public Application Application { get { return story.Doc.App; } }
		public Font Font { get { return new Font(this); } }
		public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(this); } }
		public Find Find { get { return new Find(this); } }
		public Paragraphs Paragraphs { get { return new Paragraphs(this); } }
		public Tables Tables { get { return new Tables(this); } }
		public InlineShapes InlineShapes { get { return new InlineShapes(story, start, end); } }
		public Fields Fields { get { return new Fields(this); } }

		public string Text
		{
			get { return story.Visible(start, end, null); }
			set { Replace(story.Make(value ?? "", story.FmtAt(start < end ? start + 1 : start), start)); }
		}

		// Puts chars in place of the range's contents; the range then covers them.
		internal void Replace(List<Ch> list)
		{
			int a = start;
			story.Remove(start, end - start);
			int p = story.Insert(a, list);
			Set(p, p + list.Count);
		}

		public void Select()
		{
			story.Doc.Sel.Set(start, end);
		}

		public void InsertAfter(string Text)
		{
			List<Ch> list = story.Make(Text, story.FmtAt(end), end);
			int a = start;
			int p = story.Insert(end, list);
			Set(Math.Min(a, p), p + list.Count);
		}

		public void InsertParagraphAfter()
		{
			InsertAfter("\r");
		}

		/// <summary>
		/// Unit is ignored, so a collapsed range loses Count characters, where Word deletes Count
		/// of the given unit, such as words.
		/// </summary>
		public int Delete(ref object Unit, ref object Count)
		{
			if (start == end)
			{
				int n = Count is int ? (int)Count : 1;
				story.Remove(start, n);
				return n;
			}
			story.Remove(start, end - start);
			return 1;
		}

		/// <summary>
		/// The cut text goes to a static list in this process, not to the system clipboard that
		/// Word uses.
		/// </summary>
		public void Cut()
		{
			clipboard = story.Copy(start, Math.Min(end, story.Count - 1));
			story.Remove(start, end - start);
		}

		public void Paste()
		{
			Replace(Clip());
		}

		internal static List<Ch> Clip()
		{
			return Story.Copy(clipboard, 0, clipboard.Count);
		}

		internal static bool Extends(object Extend)
		{
			return Extend is WdMovementType && (WdMovementType)Extend == WdMovementType.wdExtend;
		}

		/// <summary>
		/// Only wdStory is told apart. Every other unit, words included, moves to the paragraph's
		/// end, unlike Word.
		/// </summary>
		public int EndOf(ref object Unit, ref object Extend)
		{
			int target = end;
			if (Unit is WdUnits && (WdUnits)Unit == WdUnits.wdStory) target = story.Count;
			else if (!(end > 0 && Ch.IsParaEnd(story.Chars[Math.Min(end, story.Count) - 1].C))) target = story.ParaEndAt(end) + 1;
			if (Extends(Extend)) Set(start, target);
			else Set(target, target);
			return target;
		}

		/// <summary>
		/// A style name is set without checking that it exists, where Word raises an error for an
		/// unknown style.
		/// </summary>
		public void set_Style(ref object Style)
		{
			string name = Style as string ?? "Normal";
			if (Style is WdBuiltinStyle)
			{
				int n = -1 - (int)(WdBuiltinStyle)Style;
				name = n >= 1 && n <= 9 ? "Heading " + n : "Normal";
			}
			foreach (int e in ParaEnds()) story.Chars[e].P.Style = name;
		}

		public object get_Style()
		{
			return story.Chars[story.ParaEndAt(start)].P.Style;
		}

		internal List<int> ParaEnds()
		{
			List<int> list = new List<int>();
			int x = start;
			do
			{
				int e = story.ParaEndAt(x);
				list.Add(e);
				x = e + 1;
			} while (x < end && x < story.Count);
			return list;
		}

		/// <summary>
		/// TitleAutoText and ExcludeLabel are ignored, so the label is always typed, where Word
		/// leaves it out when ExcludeLabel is true.
		/// </summary>
		public void InsertCaption(ref object Label, ref object Title, ref object TitleAutoText, ref object Position, ref object ExcludeLabel)
		{
			if (!(Position is WdCaptionPosition)) return;
			string label = Label is WdCaptionLabelID ? ((WdCaptionLabelID)Label == WdCaptionLabelID.wdCaptionTable ? "Table" : "Figure") : Label.ToString();
			bool above = (WdCaptionPosition)Position == WdCaptionPosition.wdCaptionPositionAbove;
			Cell cell = story.Chars[story.Clamp(start)].Cell;
			int p;
			if (cell != null) p = story.TableAt(story.Clamp(start))[above ? 0 : 1];
			else p = above ? story.ParaStartAt(start) : story.ParaEndAt(Math.Max(start, end - 1));
			int n = 1;
			for (int i = 0; i < p; i++)
				if (story.Chars[i].C == '\u0013' && ((FieldInfo)story.Chars[i].Obj).Type == WdFieldType.wdFieldSequence
					&& CodeOf(i).Contains(" " + label + " ")) n++;
			List<Ch> list = new List<Ch>();
			Fmt f = story.FmtAt(p);
			if (!above && cell == null) list.AddRange(story.Make("\r", f, p));
			list.AddRange(story.Make(label + " ", f, p));
			list.AddRange(FieldChars(WdFieldType.wdFieldSequence, "SEQ " + label + " \\* ARABIC ", n.ToString(), f));
			list.AddRange(story.Make((Title ?? "").ToString(), f, p));
			if (above || cell != null) list.AddRange(story.Make("\r", f, p));
			foreach (Ch ch in list)
				if (ch.C == '\r') ch.P.Style = "Caption";
			if (!above && cell == null)
			{
				// the caption paragraph takes the mark in front of it, so the picture's paragraph keeps its own
				list[0].P = story.Chars[p].P.Copy();
				story.Chars[p].P = new ParaFmt { Style = "Caption" };
			}
			int at = story.Insert(p, list);
			int capStart = !above && cell == null ? at + 1 : at;
			story.Doc.Sel.Set(capStart, capStart);
		}

		internal string CodeOf(int begin)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = begin + 1; i < story.Count && story.Chars[i].C != '\u0014' && story.Chars[i].C != '\u0015'; i++) sb.Append(story.Chars[i].C);
			return sb.ToString();
		}

		internal List<Ch> FieldChars(WdFieldType type, string code, string result, Fmt f)
		{
			List<Ch> list = new List<Ch>();
			list.Add(new Ch { C = '\u0013', F = f.Copy(), Obj = new FieldInfo { Type = type } });
			list.AddRange(story.Make(code, f, 0));
			list.Add(new Ch { C = '\u0014', F = f.Copy() });
			list.AddRange(story.Make(result, f, 0));
			list.Add(new Ch { C = '\u0015', F = f.Copy() });
			return list;
		}

		/// <summary>
		/// Returns XHTML from Xhtml.Export and ignores DataOnly, where Word returns its own XML
		/// markup for the range.
		/// </summary>
		public string get_XML(bool DataOnly)
		{
			return Xhtml.Export(story, start, end);
		}

		public void InsertXML(string XML, ref object Transform)
		{
			string path = Transform as string;
			if (!string.IsNullOrEmpty(path))
			{
				System.Xml.Xsl.XslCompiledTransform xsl = new System.Xml.Xsl.XslCompiledTransform();
				xsl.Load(path.Replace('\\', Path.DirectorySeparatorChar));
				StringWriter sw = new StringWriter();
				using (System.Xml.XmlReader xr = System.Xml.XmlReader.Create(new StringReader(XML)))
					xsl.Transform(xr, null, sw);
				XML = sw.ToString();
			}
			List<KeyValuePair<string, int[]>> marks;
			Replace(Xhtml.Import(XML, out marks));
			foreach (KeyValuePair<string, int[]> m in marks)
				story.Doc.Bookmarks.Put(m.Key, new Range(story, start + m.Value[0], start + m.Value[1]));
		}
	}

	public class Selection : Range
	{
		internal Fmt typing;
		internal int typingAt = -1;

		internal Selection(Story s) : base(s, 0, 0) { }

		public Range Range { get { return new Range(story, start, end); } }
		public Sections Sections { get { return new Sections(story.Doc); } }

		internal Fmt Typing()
		{
			return typing != null && typingAt == start && start == end ? typing : start < end ? story.Chars[start].F : story.FmtAt(start);
		}

		private void Type(List<Ch> list)
		{
			if (start != end) story.Remove(start, end - start);
			Fmt f = typing != null && typingAt == start ? typing : null;
			int p = story.Insert(start, list);
			Set(p + list.Count, p + list.Count);
			if (f != null) { typing = f; typingAt = start; }
		}

		public void TypeText(string Text)
		{
			Type(story.Make(Text, Typing(), start));
		}

		public void InsertSymbol(int CharacterNumber, ref object Font, ref object Unicode, ref object Bias)
		{
			Fmt f = Typing().Copy();
			if (Font is string && (string)Font != "") f.Name = (string)Font;
			Type(new List<Ch> { new Ch { C = (char)CharacterNumber, F = f } });
		}

		/// <summary>
		/// The break type is ignored, so a section break is typed as the same character as a page
		/// break and no new section begins, unlike Word.
		/// </summary>
		public void InsertBreak(ref object Type)
		{
			this.Type(story.Make("\f", Typing(), start));
		}

		public void TypeBackspace()
		{
			if (start != end) story.Remove(start, end - start);
			else if (start > 0 && story.Chars[start - 1].C != '\a') story.Remove(start - 1, 1);
		}

		public new void Paste()
		{
			PasteAndFormat(WdRecoveryType.wdPasteDefault);
		}

		/// <summary>
		/// Type is ignored, and the stub's own clipboard list is pasted as it is.
		/// </summary>
		public void PasteAndFormat(WdRecoveryType Type)
		{
			this.Type(Clip());
		}

		private int Move(int target, object Extend, bool right)
		{
			target = Math.Max(0, Math.Min(target, story.Count - 1));
			if (Extends(Extend))
			{
				if (right) Set(start, Math.Max(start, target)); else Set(target, end);
			}
			else Set(target, target);
			return target;
		}

		public int EndKey(ref object Unit, ref object Extend)
		{
			int target = Unit is WdUnits && (WdUnits)Unit == WdUnits.wdStory ? story.Count - 1 : story.ParaEndAt(end > start ? end - 1 : end);
			return Move(target, Extend, true);
		}

		private int Steps(object Unit, int n, int from, int dir)
		{
			// Words and other units not handled below move one character per step, and wdLine
			// moves by paragraph, where Word moves by word or by display line.
			WdUnits u = Unit is WdUnits ? (WdUnits)Unit : WdUnits.wdCharacter;
			int x = from;
			for (int i = 0; i < n; i++)
			{
				if (u == WdUnits.wdStory) x = dir > 0 ? story.Count - 1 : 0;
				else if (u == WdUnits.wdParagraph || u == WdUnits.wdLine) x = dir > 0 ? story.ParaEndAt(x) + 1 : story.ParaStartAt(Math.Max(0, x - 1));
				else x += dir;
			}
			return x;
		}

		// A move by Count units; moving from a selection spends the first unit on collapsing it.
		private int Shift(object Unit, object Count, object Extend, int dir)
		{
			int n = Count is int ? (int)Count : 1;
			if (!Extends(Extend) && start != end) n--;
			return Move(Steps(Unit, n, dir > 0 ? end : start, dir), Extend, dir > 0);
		}

		public int MoveRight(ref object Unit, ref object Count, ref object Extend)
		{
			return Shift(Unit, Count, Extend, 1);
		}

		public int MoveLeft(ref object Unit, ref object Count, ref object Extend)
		{
			return Shift(Unit, Count, Extend, -1);
		}
	}

	public class Font
	{
		private Range r;
		internal Font(Range r) { this.r = r; }

		/// <summary>
		/// Reads the first character's format, where Word reports a mixed range as undefined.
		/// </summary>
		private Fmt First { get { Selection s = r as Selection; return s != null ? s.Typing() : r.story.FmtAt(r.start < r.end ? r.start + 1 : r.start); } }

		private void Apply(Action<Fmt> set)
		{
			Selection s = r as Selection;
			if (r.start == r.end)
			{
				if (s == null) return;
				Fmt f = s.Typing().Copy();
				set(f);
				s.typing = f;
				s.typingAt = s.start;
				return;
			}
			for (int i = r.start; i < r.end && i < r.story.Count; i++)
			{
				Fmt f = r.story.Chars[i].F.Copy();
				set(f);
				r.story.Chars[i].F = f;
			}
			r.story.Changed();
		}

		public string Name { get { return First.Name; } set { Apply(f => f.Name = value); } }
		public float Size { get { return First.Size; } set { Apply(f => f.Size = value); } }
		public int Bold { get { return First.Bold; } set { Apply(f => f.Bold = value); } }
		public int Italic { get { return First.Italic; } set { Apply(f => f.Italic = value); } }
		public WdUnderline Underline { get { return First.Underline; } set { Apply(f => f.Underline = value); } }
		public WdColor Color { get { return First.Color; } set { Apply(f => f.Color = value); } }
		public int Superscript { get { return First.Superscript; } set { Apply(f => f.Superscript = value); } }
		public int Subscript { get { return First.Subscript; } set { Apply(f => f.Subscript = value); } }
	}

	public class ParagraphFormat
	{
		private Range r;
		internal ParagraphFormat(Range r) { this.r = r; }

		private ParaFmt First { get { return r.story.Chars[r.story.ParaEndAt(r.start)].P; } }

		private void Apply(Action<ParaFmt> set)
		{
			foreach (int e in r.ParaEnds()) set(r.story.Chars[e].P);
			r.story.Changed();
		}

		public WdParagraphAlignment Alignment { get { return First.Alignment; } set { Apply(p => p.Alignment = value); } }
		public float CharacterUnitLeftIndent { get { return First.CharacterUnitLeftIndent; } set { Apply(p => p.CharacterUnitLeftIndent = value); } }
		public float LeftIndent { get { return First.LeftIndent; } set { Apply(p => p.LeftIndent = value); } }
	}

	public class Paragraph
	{
		internal Paragraph(Range r) { Range = r; }
		public Range Range { get; private set; }
	}

	public class Paragraphs
	{
		private List<Paragraph> list = new List<Paragraph>();

		internal Paragraphs(Range r)
		{
			foreach (int e in r.ParaEnds())
				list.Add(new Paragraph(new Range(r.story, r.story.ParaStartAt(e), e + 1)));
		}

		public int Count { get { return list.Count; } }
		public Paragraph this[int Index] { get { return list[Index - 1]; } }
		public Paragraph First { get { return list[0]; } }
		public Paragraph Last { get { return list[list.Count - 1]; } }
	}

	public class Table
	{
		internal Table(Range r) { Range = r; }
		public Range Range { get; private set; }
	}

	public class Tables
	{
		private List<Table> list = new List<Table>();

		internal Tables(Range r)
		{
			List<TableInfo> seen = new List<TableInfo>();
			Story s = r.story;
			for (int i = r.start; i < Math.Max(r.end, r.start + 1) && i < s.Count; i++)
			{
				Cell c = s.Chars[i].Cell;
				if (c == null || seen.Contains(c.Table)) continue;
				seen.Add(c.Table);
				int[] bounds = s.TableAt(i);
				list.Add(new Table(new Range(s, bounds[0], bounds[1])));
			}
		}

		public int Count { get { return list.Count; } }
		public Table this[int Index] { get { return list[Index - 1]; } }
	}

	public class InlineShape
	{
		private Story story;
		internal Pic pic;
		internal InlineShape(Story s, Pic p) { story = s; pic = p; }

		public Range Range
		{
			get
			{
				int i = story.Chars.FindIndex(c => c.Obj == pic);
				return new Range(story, i, i + 1);
			}
		}

		public MsoTriState LockAspectRatio { get { return pic.Lock; } set { pic.Lock = value; } }
		public float Width { get { return pic.Width; } set { Scale(value / pic.Width, 1); } }
		public float Height { get { return pic.Height; } set { Scale(1, value / pic.Height); } }
		public float ScaleWidth { get { return 100 * pic.Width / pic.OrgWidth; } set { Scale(value * pic.OrgWidth / 100 / pic.Width, 1); } }
		public float ScaleHeight { get { return 100 * pic.Height / pic.OrgHeight; } set { Scale(1, value * pic.OrgHeight / 100 / pic.Height); } }

		private void Scale(float w, float h)
		{
			if (pic.Lock == MsoTriState.msoTrue) { if (w == 1) w = h; else h = w; }
			pic.Width *= w;
			pic.Height *= h;
			story.Changed();
		}
	}

	public class InlineShapes
	{
		private Story story;
		private List<InlineShape> list = new List<InlineShape>();

		internal InlineShapes(Story s, int a, int b)
		{
			story = s;
			for (int i = a; i < b && i < s.Count; i++)
				if (s.Chars[i].Obj is Pic) list.Add(new InlineShape(s, (Pic)s.Chars[i].Obj));
		}

		public int Count { get { return list.Count; } }
		public InlineShape this[int Index] { get { return list[Index - 1]; } }

		/// <summary>
		/// LinkToFile and SaveWithDocument are ignored, so the picture is always read in and its
		/// path kept, unlike Word, which can link the file instead.
		/// </summary>
		public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
		{
			Range r = Range as Range ?? new Range(story, 0, 0);
			string path = Path.GetFullPath(FileName.Replace('\\', Path.DirectorySeparatorChar));
			Pic pic = new Pic { Path = path };
			using (FileStream fs = File.OpenRead(path))
			using (Image img = Image.FromStream(fs))
			{
				pic.OrgWidth = pic.Width = img.Width * 72f / img.HorizontalResolution;
				pic.OrgHeight = pic.Height = img.Height * 72f / img.VerticalResolution;
			}
			r.story.Insert(r.start, new List<Ch> { new Ch { C = '\u0001', F = r.story.FmtAt(r.start).Copy(), Obj = pic } });
			return new InlineShape(r.story, pic);
		}
	}

	public class Field
	{
		private Story story;
		internal FieldInfo info;
		internal Field(Story s, FieldInfo f) { story = s; info = f; }

		public WdFieldType Type { get { return info.Type; } }
		public bool ShowCodes { get { return info.ShowCodes; } set { info.ShowCodes = value; story.Changed(); } }
	}

	public class Fields
	{
		private Range r;
		private List<Field> list = new List<Field>();

		internal Fields(Range r)
		{
			this.r = r;
			for (int i = r.start; i < r.end && i < r.story.Count; i++)
				if (r.story.Chars[i].C == '\u0013') list.Add(new Field(r.story, (FieldInfo)r.story.Chars[i].Obj));
		}

		public int Count { get { return list.Count; } }
		public Field this[int Index] { get { return list[Index - 1]; } }

		/// <summary>
		/// PreserveFormatting is ignored, and only a PAGE field gets a result. Any other field
		/// starts with an empty result, where Word updates the new field.
		/// </summary>
		public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting)
		{
			WdFieldType type = Type is int ? (WdFieldType)(int)Type : Type is WdFieldType ? (WdFieldType)Type : WdFieldType.wdFieldEmpty;
			string code = (Text ?? "").ToString();
			if (type == WdFieldType.wdFieldPage) code = "PAGE";
			List<Ch> list = Range.FieldChars(type, code, type == WdFieldType.wdFieldPage ? Range.story.Page(Range.start).ToString() : "", Range.story.FmtAt(Range.start));
			Range.Replace(list);
			return new Field(Range.story, (FieldInfo)list[0].Obj);
		}

		public void ToggleShowCodes()
		{
			foreach (Field f in list) f.ShowCodes = !f.ShowCodes;
		}
	}

	public class Find
	{
		private Range r;
		private static string last = "";
		internal Find(Range r) { this.r = r; }

		public string Text { get { return last; } set { last = value; } }

		/// <summary>
		/// Only FindText is read. Matching is always case-sensitive and ordinal, and Forward, Wrap
		/// and replacement are ignored, where Word by default ignores case and can replace.
		/// </summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike,
			ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace,
			ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
		{
			string what = FindText as string ?? last;
			last = what;
			int a = r.found ? r.end : r.start;
			int b = r.found || r.start == r.end ? r.story.Count : r.end;
			List<int> map = new List<int>();
			string text = r.story.Visible(a, b, map);
			int i = what == "" ? -1 : text.IndexOf(what, StringComparison.Ordinal);
			if (i < 0) return false;
			r.Set(map[i], map[i + what.Length - 1] + 1);
			r.found = true;
			return true;
		}
	}
}
