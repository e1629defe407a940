// Stand-in for Microsoft Word's file formats: one plain XHTML form for document contents, which
// SaveAs writes, Documents.Open reads, Range.get_XML writes for a range and InsertXML reads.
// Paragraphs are p (style name in class, spaces as '_'), runs span with CSS, tables table/tr/td with
// rowspan, colspan, align, style and bgcolor, pictures img, field marks empty a elements with
// data-f, bookmarks meta elements in head ("name start end", counted from the exported range).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Turns a document's stories into one XHTML text and back. Save and Export pass a character
	/// range to Blocks, which cuts it into tables (Table) and paragraphs (Para). Para joins
	/// neighbouring characters of equal format into spans, with the CSS built by Css. Characters
	/// that Story.Visible leaves out are still written, but with display:none. Load and Import
	/// parse this form back through Walk, which carries the inherited character and paragraph
	/// format down the element tree, and Apply and ParaOf merge each element's own style into
	/// copies of it. Load rebuilds the main story from the body outside the header and footer divs,
	/// ends every story with a paragraph mark, and restores bookmarks in the main story only.
	/// </summary>
	internal static class Xhtml
	{
		private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		public static string Save(Document d)
		{
			StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"/><title>" + SecurityElement.Escape(d.Name) + "</title>");
			foreach (Bookmark b in d.Bookmarks)
				if (b.mark.story == d.Main) sb.Append(Meta(b.Name, b.mark.start, b.mark.end));
			sb.Append("</head><body><div class=\"header\">" + Blocks(d.HeaderStory, 0, d.HeaderStory.Count) + "</div>");
			sb.Append("<div class=\"footer\">" + Blocks(d.FooterStory, 0, d.FooterStory.Count) + "</div>");
			return sb.Append(Blocks(d.Main, 0, d.Main.Count) + "</body></html>").ToString();
		}

		public static string Export(Story s, int a, int b)
		{
			StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"/>");
			foreach (Bookmark m in s.Doc.Bookmarks)
				if (m.mark.story == s && m.mark.start >= a && m.mark.end <= b) sb.Append(Meta(m.Name, m.mark.start - a, m.mark.end - a));
			return sb.Append("</head><body>" + Blocks(s, a, b) + "</body></html>").ToString();
		}

		private static string Meta(string name, int a, int b)
		{
			return "<meta name=\"bookmark\" content=\"" + SecurityElement.Escape(name) + " " + a + " " + b + "\"/>";
		}

		private static string Blocks(Story s, int a, int b)
		{
			StringBuilder sb = new StringBuilder();
			HashSet<int> shown = new HashSet<int>();
			List<int> map = new List<int>();
			s.Visible(0, s.Count, map);
			shown.UnionWith(map);
			int i = a;
			while (i < b)
			{
				if (s.Chars[i].Cell != null)
				{
					TableInfo t = s.Chars[i].Cell.Table;
					int j = i;
					while (j < b && s.Chars[j].Cell != null && s.Chars[j].Cell.Table == t) j++;
					sb.Append(Table(s, i, j, shown));
					i = j;
					continue;
				}
				int k = i;
				while (k < b && !Ch.IsParaEnd(s.Chars[k].C) && s.Chars[k].Cell == null) k++;
				bool closed = k < b && Ch.IsParaEnd(s.Chars[k].C);
				sb.Append(Para(s, i, k, closed, shown));
				i = closed ? k + 1 : k;
			}
			return sb.ToString();
		}

		private static string Table(Story s, int a, int b, HashSet<int> shown)
		{
			StringBuilder sb = new StringBuilder("<table border=\"1\" style=\"border-collapse:collapse\">");
			int row = -1, i = a;
			while (i < b)
			{
				Cell c = s.Chars[i].Cell;
				if (c.Row != row)
				{
					if (row >= 0) sb.Append("</tr>");
					sb.Append("<tr>");
					row = c.Row;
				}
				sb.Append("<td");
				if (c.RowSpan > 1) sb.Append(" rowspan=\"" + c.RowSpan + "\"");
				if (c.ColSpan > 1) sb.Append(" colspan=\"" + c.ColSpan + "\"");
				if (c.Align != "") sb.Append(" align=\"" + SecurityElement.Escape(c.Align) + "\"");
				if (c.Style != "") sb.Append(" style=\"" + SecurityElement.Escape(c.Style) + "\"");
				if (c.BgColor != "") sb.Append(" bgcolor=\"" + SecurityElement.Escape(c.BgColor) + "\"");
				sb.Append(">");
				while (i < b && s.Chars[i].Cell == c)
				{
					int k = i;
					while (k < b && !Ch.IsParaEnd(s.Chars[k].C)) k++;
					bool closed = k < b;
					sb.Append(Para(s, i, k, closed && s.Chars[k].C != '\a', shown, closed ? s.Chars[k].P : null));
					i = closed ? k + 1 : k;
				}
				sb.Append("</td>");
			}
			return sb.Append(row >= 0 ? "</tr></table>" : "</table>").ToString();
		}

		private static string Para(Story s, int a, int k, bool closed, HashSet<int> shown, ParaFmt cellEnd = null)
		{
			ParaFmt p = cellEnd ?? s.Chars[s.ParaEndAt(k)].P;
			StringBuilder sb = new StringBuilder("<p");
			if (p.Style != "Normal") sb.Append(" class=\"" + SecurityElement.Escape(p.Style.Replace(' ', '_')) + "\"");
			string css = "text-align:" + new[] { "left", "center", "right", "justify" }[(int)p.Alignment] + ";";
			if (p.CharacterUnitLeftIndent != 0) css += "margin-left:" + p.CharacterUnitLeftIndent.ToString(inv) + "ch;";
			if (p.LeftIndent != 0) css += "padding-left:" + p.LeftIndent.ToString(inv) + "pt;";
			sb.Append(" style=\"" + css + "\"");
			if (closed && k < s.Count && s.Chars[k].C == '\f') sb.Append(" data-end=\"f\"");
			if (!closed && cellEnd == null) sb.Append(" data-open=\"1\"");
			sb.Append(">");
			int i = a;
			while (i < k)
			{
				Ch ch = s.Chars[i];
				if (ch.C >= '\u0013' && ch.C <= '\u0015')
				{
					FieldInfo f = ch.Obj as FieldInfo;
					sb.Append("<a data-f=\"" + (int)ch.C + "\"" + (f == null ? "" : " data-type=\"" + (int)f.Type + "\" data-show=\"" + (f.ShowCodes ? 1 : 0) + "\"") + "/>");
					i++;
					continue;
				}
				Pic pic = ch.Obj as Pic;
				if (pic != null)
				{
					sb.Append("<img src=\"" + SecurityElement.Escape(new Uri(pic.Path).AbsoluteUri) + "\" style=\"width:" + pic.Width.ToString(inv) + "pt;height:" + pic.Height.ToString(inv)
						+ "pt\" data-ow=\"" + pic.OrgWidth.ToString(inv) + "\" data-oh=\"" + pic.OrgHeight.ToString(inv) + "\"/>");
					i++;
					continue;
				}
				string run = Css(ch.F, !shown.Contains(i));
				int j = i;
				StringBuilder text = new StringBuilder();
				while (j < k && s.Chars[j].Obj == null && !(s.Chars[j].C >= '\u0013' && s.Chars[j].C <= '\u0015') && Css(s.Chars[j].F, !shown.Contains(j)) == run)
					text.Append(s.Chars[j++].C);
				sb.Append("<span style=\"" + SecurityElement.Escape(run) + "\">" + SecurityElement.Escape(text.ToString()) + "</span>");
				i = j;
			}
			return sb.Append("</p>").ToString();
		}

		private static string Css(Fmt f, bool hidden)
		{
			string css = "font-family:'" + f.Name + "';font-size:" + f.Size.ToString(inv) + "pt;";
			if (f.Bold != 0) css += "font-weight:bold;";
			if (f.Italic != 0) css += "font-style:italic;";
			// Every underline kind is written the same way, and Apply reads it back as
			// wdUnderlineSingle. A double or dotted underline therefore comes back single after a
			// save and load, unlike Word, whose saved files keep the underline kind.
			if (f.Underline != WdUnderline.wdUnderlineNone) css += "text-decoration:underline;";
			if (f.Color != WdColor.wdColorAutomatic) css += "color:#" + ((int)f.Color).ToString("X6") + ";";
			if (f.Superscript != 0) css += "vertical-align:super;";
			if (f.Subscript != 0) css += "vertical-align:sub;";
			return hidden ? css + "display:none;" : css;
		}

		public static void Load(Document d, string text)
		{
			XElement root = XElement.Parse(text);
			List<KeyValuePair<string, int[]>> marks, none;
			d.Main.Chars = Story(Import(root, e => (string)e.Attribute("class") != "header" && (string)e.Attribute("class") != "footer", out marks));
			d.HeaderStory.Chars = Story(Import(Div(root, "header"), e => true, out none));
			d.FooterStory.Chars = Story(Import(Div(root, "footer"), e => true, out none));
			foreach (KeyValuePair<string, int[]> m in marks)
				d.Bookmarks.Put(m.Key, new Range(d.Main, m.Value[0], m.Value[1]));
		}

		private static XElement Div(XElement root, string cls)
		{
			return root.Descendants("div").FirstOrDefault(e => (string)e.Attribute("class") == cls) ?? new XElement("div");
		}

		private static List<Ch> Story(List<Ch> list)
		{
			if (list.Count == 0 || list[list.Count - 1].C != '\r') list.Add(new Ch { C = '\r', F = new Fmt(), P = new ParaFmt() });
			return list;
		}

		public static List<Ch> Import(string xml, out List<KeyValuePair<string, int[]>> marks)
		{
			return Import(XElement.Parse(xml), e => true, out marks);
		}

		private static List<Ch> Import(XElement root, Func<XElement, bool> keep, out List<KeyValuePair<string, int[]>> marks)
		{
			marks = new List<KeyValuePair<string, int[]>>();
			foreach (XElement m in root.Descendants("meta").Where(e => (string)e.Attribute("name") == "bookmark"))
			{
				string[] v = ((string)m.Attribute("content")).Split(' ');
				marks.Add(new KeyValuePair<string, int[]>(string.Join(" ", v.Take(v.Length - 2)), new[] { int.Parse(v[v.Length - 2]), int.Parse(v[v.Length - 1]) }));
			}
			List<Ch> list = new List<Ch>();
			XElement body = root.Name.LocalName == "body" ? root : root.Element("body") ?? root;
			foreach (XNode n in body.Nodes())
				if (!(n is XElement) || (((XElement)n).Name.LocalName != "head" && keep((XElement)n)))
					Walk(n, new Fmt(), new ParaFmt(), null, list);
			return list;
		}

		private static Fmt Apply(Fmt f, string css)
		{
			f = f.Copy();
			foreach (string part in (css ?? "").Split(';'))
			{
				int c = part.IndexOf(':');
				if (c < 0) continue;
				string k = part.Substring(0, c).Trim().ToLowerInvariant(), v = part.Substring(c + 1).Trim();
				float n;
				if (k == "font-family") f.Name = v.Trim('\'', '"');
				if (k == "font-size" && float.TryParse(v.Replace("pt", ""), NumberStyles.Float, inv, out n)) f.Size = n;
				if (k == "font-weight") f.Bold = v == "bold" ? 1 : 0;
				if (k == "font-style") f.Italic = v == "italic" ? 1 : 0;
				if (k == "text-decoration") f.Underline = v.Contains("underline") ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone;
				if (k == "color" && v.StartsWith("#")) f.Color = (WdColor)int.Parse(v.Substring(1), NumberStyles.HexNumber);
				if (k == "vertical-align") { f.Superscript = v == "super" ? 1 : 0; f.Subscript = v == "sub" ? 1 : 0; }
			}
			return f;
		}

		private static ParaFmt ParaOf(ParaFmt p, XElement e)
		{
			p = p.Copy();
			string cls = (string)e.Attribute("class");
			if (cls != null && e.Name.LocalName == "p") p.Style = cls.Replace('_', ' ');
			string align = (string)e.Attribute("align");
			foreach (string part in ((string)e.Attribute("style") ?? "").Split(';'))
			{
				string[] kv = part.Split(':');
				if (kv.Length != 2) continue;
				string k = kv[0].Trim(), v = kv[1].Trim();
				if (k == "text-align") align = v;
				if (k == "margin-left") p.CharacterUnitLeftIndent = float.Parse(v.Replace("ch", ""), inv);
				if (k == "padding-left") p.LeftIndent = float.Parse(v.Replace("pt", ""), inv);
			}
			if (align != null)
			{
				int a = Array.IndexOf(new[] { "left", "center", "right", "justify" }, align.ToLowerInvariant());
				if (a >= 0) p.Alignment = (WdParagraphAlignment)a;
			}
			return p;
		}

		private static void Walk(XNode n, Fmt f, ParaFmt p, Cell cell, List<Ch> list)
		{
			XText t = n as XText;
			if (t != null)
			{
				if (t.Value.Trim() == "" && t.Value.Contains("\n")) return;
				foreach (char c in t.Value)
					list.Add(new Ch { C = c == '\n' ? ' ' : c, F = f.Copy(), Cell = cell });
				return;
			}
			XElement e = n as XElement;
			if (e == null) return;
			string name = e.Name.LocalName.ToLowerInvariant();
			f = Apply(f, (string)e.Attribute("style"));
			if (name == "head" || name == "meta" || name == "title") return;
			if (name == "a" && e.Attribute("data-f") != null)
			{
				Ch mark = new Ch { C = (char)int.Parse((string)e.Attribute("data-f")), F = f.Copy(), Cell = cell };
				if (mark.C == '\u0013') mark.Obj = new FieldInfo { Type = (WdFieldType)(int)e.Attribute("data-type"), ShowCodes = (string)e.Attribute("data-show") == "1" };
				list.Add(mark);
				return;
			}
			if (name == "img")
			{
				string style = (string)e.Attribute("style") ?? "";
				Pic pic = new Pic { Path = new Uri((string)e.Attribute("src")).LocalPath };
				pic.OrgWidth = float.Parse((string)e.Attribute("data-ow"), inv);
				pic.OrgHeight = float.Parse((string)e.Attribute("data-oh"), inv);
				pic.Width = Size(style, "width", pic.OrgWidth);
				pic.Height = Size(style, "height", pic.OrgHeight);
				list.Add(new Ch { C = '\u0001', F = f.Copy(), Cell = cell, Obj = pic });
				return;
			}
			if (name == "table")
			{
				Table(e, f, p, list);
				return;
			}
			bool para = name == "p";
			if (para) p = ParaOf(p, e);
			foreach (XNode c in e.Nodes()) Walk(c, f, p, cell, list);
			if (para && (string)e.Attribute("data-open") != "1")
				list.Add(new Ch { C = (string)e.Attribute("data-end") == "f" ? '\f' : '\r', F = f.Copy(), P = p.Copy(), Cell = cell });
		}

		private static float Size(string style, string key, float orig)
		{
			foreach (string part in style.Split(';'))
			{
				string[] kv = part.Split(':');
				if (kv.Length == 2 && kv[0].Trim() == key) return float.Parse(kv[1].Replace("pt", "").Trim(), inv);
			}
			return orig;
		}

		private static void Table(XElement table, Fmt f, ParaFmt p, List<Ch> list)
		{
			TableInfo info = new TableInfo();
			HashSet<long> taken = new HashSet<long>();
			int row = 0;
			foreach (XElement tr in table.Descendants().Where(e => e.Name.LocalName == "tr"))
			{
				Fmt rf = Apply(f, (string)tr.Attribute("style"));
				ParaFmt rp = ParaOf(p, tr);
				int col = 0;
				foreach (XElement td in tr.Elements().Where(e => e.Name.LocalName == "td" || e.Name.LocalName == "th"))
				{
					while (taken.Contains(row * 10000L + col)) col++;
					Cell cell = new Cell { Table = info, Row = row, Col = col, RowSpan = (int?)td.Attribute("rowspan") ?? 1, ColSpan = (int?)td.Attribute("colspan") ?? 1,
						Align = (string)td.Attribute("align") ?? "", Style = (string)td.Attribute("style") ?? "", BgColor = (string)td.Attribute("bgcolor") ?? (string)tr.Attribute("bgcolor") ?? "" };
					for (int r = 0; r < cell.RowSpan; r++)
						for (int c = 0; c < cell.ColSpan; c++) taken.Add((row + r) * 10000L + col + c);
					ParaFmt cp = ParaOf(rp, td);
					int before = list.Count;
					foreach (XNode n in td.Nodes()) Walk(n, Apply(rf, cell.Style), cp, cell, list);
					if (list.Count > before && list[list.Count - 1].C == '\r') list[list.Count - 1].C = '\a';
					else list.Add(new Ch { C = '\a', F = Apply(rf, cell.Style), P = cp.Copy(), Cell = cell });
					col += cell.ColSpan;
				}
				row++;
			}
		}
	}
}
