// Stand-in for Microsoft Word's Document and what hangs off it: bookmarks, comments, sections with
// their header and footer, page numbers and tables of contents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		internal ApplicationClass App;
		internal Story Main, HeaderStory, FooterStory;
		internal Selection Sel;
		private string name, path = "";
		private int rotEntry;

		internal Document(ApplicationClass app, string docName)
		{
			App = app;
			name = docName;
			Main = new Story(this);
			HeaderStory = new Story(this);
			FooterStory = new Story(this);
			Sel = new Selection(Main);
			Bookmarks = new Bookmarks();
			Comments = new Comments(this);
			TablesOfContents = new TablesOfContents(this);
			Saved = true;
		}

		internal void Touch()
		{
			Saved = false;
			App.Refresh();
		}

		public string Name { get { return name; } }
		public string Path { get { return path; } }
		public string FullName { get { return path == "" ? name : System.IO.Path.Combine(path, name); } }
		public bool Saved { get; set; }
		public Range Content { get { return new Range(Main, 0, Main.Count); } }
		public Application Application { get { return App; } }
		public Bookmarks Bookmarks { get; private set; }
		public Comments Comments { get; private set; }
		public TablesOfContents TablesOfContents { get; private set; }
		public InlineShapes InlineShapes { get { return new InlineShapes(Main, 0, Main.Count); } }

		/// <summary>
		/// Writes XHTML from Xhtml.Save whatever FileFormat and extension are given, and ignores
		/// passwords and the other options, unlike Word, which writes the format asked for.
		/// </summary>
		public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
			ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
			ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
			ref object LineEnding, ref object AddBiDiMarks)
		{
			string file = System.IO.Path.GetFullPath(FileName.ToString().Replace('\\', System.IO.Path.DirectorySeparatorChar));
			File.WriteAllText(file, Xhtml.Save(this), new UTF8Encoding(false));
			Named(file);
			Saved = true;
			App.Refresh();
		}

		// The user's Save: Word asks its handlers first, and saves under the document's name unless one cancels.
		public void Save()
		{
			// For a document never saved, Word shows its Save As dialog. This stub writes the file
			// under the bare name, relative to the current directory.
			bool saveAsUI = path == "", cancel = false;
			App.RaiseBeforeSave(this, ref saveAsUI, ref cancel);
			if (cancel) return;
			object file = FullName, missing = Type.Missing;
			SaveAs(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
		}

		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			App.CloseDocument(this);
		}

		internal void Load(string file)
		{
			Xhtml.Load(this, File.ReadAllText(file));
			Named(file);
			Saved = true;
		}

		// Word enters a document that has a file in the running-object table under its full name.
		private void Named(string file)
		{
			path = System.IO.Path.GetDirectoryName(file);
			name = System.IO.Path.GetFileName(file);
			Revoke();
			rotEntry = BelveToStubs.RunningObjectTable.Table.Register(0, this, new BelveToStubs.FileMoniker(FullName));
		}

		internal void Revoke() { BelveToStubs.RunningObjectTable.Table.Revoke(rotEntry); }
	}

	public class Bookmark
	{
		internal Range mark;
		internal Bookmark(string name, Range r) { Name = name; mark = r; }
		public string Name { get; private set; }
		public Range Range { get { return new Range(mark.story, mark.start, mark.end); } }
	}

	public class Bookmarks : IEnumerable
	{
		private List<Bookmark> list = new List<Bookmark>();

		internal void Put(string name, Range r)
		{
			list.RemoveAll(b => b.Name == name);
			list.Add(new Bookmark(name, r));
			list.Sort((x, y) => x.mark.start - y.mark.start);
		}

		public Bookmark Add(string Name, ref object Range)
		{
			Range r = (Range)Range;
			Put(Name, new Range(r.story, r.start, r.end));
			return list.Find(b => b.Name == Name);
		}

		public bool Exists(string Name) { return list.Exists(b => b.Name == Name); }
		/// <summary>
		/// Index is taken only as a bookmark name, where Word also accepts a number for Index.
		/// </summary>
		public Bookmark get_Item(ref object Index) { object name = Index; return list.Find(b => b.Name == (string)name); }
		public int Count { get { return list.Count; } }
		public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }
	}

	public class Comment
	{
		internal Range scope;
		internal string text;
	}

	public class Comments
	{
		private Document doc;
		private List<Comment> list = new List<Comment>();
		internal Comments(Document d) { doc = d; }

		public Comment Add(Range Range, ref object Text)
		{
			list.Add(new Comment { scope = new Range(Range.story, Range.start, Range.end), text = (Text ?? "").ToString() });
			doc.Touch();
			return list[list.Count - 1];
		}
	}

	public class Section
	{
		private Document doc;
		internal Section(Document d) { doc = d; }
		public HeadersFooters Headers { get { return new HeadersFooters(doc.HeaderStory); } }
		public HeadersFooters Footers { get { return new HeadersFooters(doc.FooterStory); } }
	}

	public class Sections
	{
		private Document doc;
		internal Sections(Document d) { doc = d; }
		/// <summary>
		/// Index is ignored, so every section shares the document's one header and one footer,
		/// where Word gives each section its own.
		/// </summary>
		public Section this[int Index] { get { return new Section(doc); } }
	}

	public class HeadersFooters
	{
		private Story story;
		internal HeadersFooters(Story s) { story = s; }
		public HeaderFooter this[WdHeaderFooterIndex Index] { get { return new HeaderFooter(story); } }
	}

	public class HeaderFooter
	{
		private Story story;
		internal HeaderFooter(Story s) { story = s; }
		public Range Range { get { return new Range(story, 0, story.Count); } }
		public PageNumbers PageNumbers { get { return new PageNumbers(story); } }
	}

	public class PageNumbers
	{
		private Story story;
		internal PageNumbers(Story s) { story = s; }

		// A PAGE field in a paragraph of its own at the end of the header or footer, aligned as asked.
		public void Add(ref object PageNumberAlignment, ref object FirstPage)
		{
			Range r = new Range(story, story.Count - 1, story.Count - 1);
			if (story.Count > 1) { r.InsertParagraphAfter(); r.Set(story.Count - 1, story.Count - 1); }
			object type = WdFieldType.wdFieldPage, text = "PAGE", keep = false;
			new Fields(r).Add(r, ref type, ref text, ref keep);
			WdPageNumberAlignment a = PageNumberAlignment is WdPageNumberAlignment ? (WdPageNumberAlignment)PageNumberAlignment : WdPageNumberAlignment.wdAlignPageNumberRight;
			r.ParagraphFormat.Alignment = (WdParagraphAlignment)(int)a;
		}
	}

	public class TableOfContents
	{
		private Story story;
		private FieldInfo field;
		private int upper, lower;

		internal TableOfContents(Story s, FieldInfo f, int up, int low) { story = s; field = f; upper = up; lower = low; }

		public Range Range
		{
			get
			{
				int a = story.Chars.FindIndex(c => c.Obj == field);
				return new Range(story, a, story.FieldEnd(a) + 1);
			}
		}

		// Lists the text, without pictures, of the paragraphs styled Heading upper..lower outside the table, each with its page.
		public void Update()
		{
			int a = story.Chars.FindIndex(c => c.Obj == field), e = story.FieldEnd(a);
			int sep = a;
			while (story.Chars[sep].C != '\u0014') sep++;
			StringBuilder sb = new StringBuilder();
			int x = 0;
			while (x < story.Count)
			{
				int end = story.ParaEndAt(x);
				string style = story.Chars[end].P.Style;
				for (int level = upper; level <= lower; level++)
					if ((x < a || x > e) && style == "Heading " + level)
					{
						string title = story.Visible(x, end, null).Replace("\u0001", "");
						if (title.Trim() != "") sb.Append(title + "\t" + story.Page(x) + "\r");
					}
				x = end + 1;
			}
			Range result = new Range(story, sep + 1, e);
			result.Replace(story.Make(sb.ToString(), story.FmtAt(sep + 1), sep + 1));
		}
	}

	public class TablesOfContents
	{
		private Document doc;
		private List<TableOfContents> list = new List<TableOfContents>();
		internal TablesOfContents(Document d) { doc = d; }

		public int Count { get { return list.Count; } }
		public TableOfContents this[int Index] { get { return list[Index - 1]; } }

		/// <summary>
		/// Only the heading levels are read. The other options, such as UseHyperlinks and
		/// IncludePageNumbers, are ignored, unlike in Word.
		/// </summary>
		public TableOfContents Add(Range Range, ref object UseHeadingStyles, ref object UpperHeadingLevel, ref object LowerHeadingLevel,
			ref object UseFields, ref object TableID, ref object RightAlignPageNumbers, ref object IncludePageNumbers, ref object AddedStyles,
			ref object UseHyperlinks, ref object HidePageNumbersInWeb, ref object UseOutlineLevels)
		{
			int up = UpperHeadingLevel is int ? (int)UpperHeadingLevel : 1, low = LowerHeadingLevel is int ? (int)LowerHeadingLevel : 9;
			List<Ch> chars = Range.FieldChars(WdFieldType.wdFieldTOC, "TOC \\o \"" + up + "-" + low + "\" ", "", Range.story.FmtAt(Range.start));
			chars.AddRange(Range.story.Make("\r", Range.story.FmtAt(Range.start), Range.start));
			Range.Replace(chars);
			TableOfContents toc = new TableOfContents(Range.story, (FieldInfo)chars[0].Obj, up, low);
			list.Add(toc);
			toc.Update();
			return toc;
		}
	}
}
