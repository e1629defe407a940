/*
 * Embeds items of each kind through the Word helper and checks where they land and which fonts the
 * setup item gives them. It also covers captions, merged tables, templates, replace mode, bad
 * modes and the image and math markers in text. A SET item carrying a setup string goes first so
 * that the items after it take its properties. Embed is expected to answer 0 when every item is
 * added.
 */
using System.IO;
using BelveTo;
using Example;
using Xunit;

namespace BelveTo.Tests
{
	public class EmbedTests
	{
		/// <summary>
		/// One setup string of bracketed property parts; the family names come back upper-cased, as
		/// SERIF, CAPFONT, TCAP, HEAD and CELL.
		/// </summary>
		private const string Setup = "[DRG_SETUP APPLYALL=TRUE][/DRG_SETUP][DRG_TXT_PROPERTY FAMILY=Serif SIZE=13][/DRG_TXT_PROPERTY]"
			+ "[DRG_IMGCAP_PROPERTY FAMILY=Capfont SIZE=8 ITALIC=TRUE POS=BOTTOM][/DRG_IMGCAP_PROPERTY][DRG_TBLCAP_PROPERTY FAMILY=Tcap BOLD=TRUE POS=TOP][/DRG_TBLCAP_PROPERTY]"
			+ "[DRG_TBLHEAD_PROPERTY FAMILY=Head BOLD=TRUE][/DRG_TBLHEAD_PROPERTY][DRG_TBLCELL_PROPERTY FAMILY=Cell SIZE=9][/DRG_TBLCELL_PROPERTY]";

		[Fact]
		public void EveryItemTypeIsAppendedWithTheSetupFonts()
		{
			using (Word w = new Word())
			{
				Assert.Equal(0, w.Embed(Word.Item("SET", "Setup", " ", Setup),
					Word.Item("TXT", "Intro", " ", "Intro text"),
					Word.Item("IMG", "Picture", Word.Data("picture.png"), " ", 0, "Pic"),
					Word.Item("IFL", "File", Word.Data("chart.png")),
					Word.Item("TBL", "Sales Table", Word.Data("sales.xml"), " ", 0, "Sales"),
					Word.Item("CHT", "Chart", Word.Data("chart.png"), " ", 0, "Trend")));

				Assert.Equal("Intro text", w.Mark("Report_TXT_Intro").Text);
				Assert.Equal("SERIF", w.Mark("Report_TXT_Intro").Font.Name);
				Assert.Equal(13f, w.Mark("Report_TXT_Intro").Font.Size);
				Assert.Equal(1, w.Mark("Report_IMG_Picture").InlineShapes.Count);
				Assert.Equal(1, w.Mark("Report_IFL_File").InlineShapes.Count);
				Assert.Equal(1, w.Mark("Report_CHT_Chart").InlineShapes.Count);
				// Three inline shapes: one each from the IMG, IFL and CHT items; IFL has no
				// caption text, and the others are captioned.
				Assert.Equal(3, w.Doc.InlineShapes.Count);
				// Image and chart captions share one Figure count, Pic 1 and Trend 2, while the
				// table caption counts apart as Table 1.
				Assert.Equal("CAPFONT", w.Find("Figure 1 Pic").Font.Name);
				Assert.Equal(1, w.Find("Figure 1 Pic").Font.Italic);
				Assert.NotNull(w.Find("Figure 2 Trend"));
				Assert.Equal("TCAP", w.Find("Table 1 Sales").Font.Name);
				Assert.Equal(1, w.Find("Table 1 Sales").Font.Bold);

				Assert.Equal(1, w.Mark("Report_TBL_Sales_Table").Tables.Count);
				string table = w.Mark("Report_TBL_Sales_Table").Tables[1].Range.get_XML(false);
				// Merged cells of the source show up as rowspan and colspan in the table's XML;
				// the 7 cell is expected to be bold, as its source data sets.
				Assert.Contains("<td rowspan=\"2\"", table);
				Assert.Contains("<td colspan=\"2\"", table);
				Assert.Equal("HEAD", w.Find("Region").Font.Name);
				Assert.Equal(1, w.Find("Region").Font.Bold);
				Assert.Equal("CELL", w.Find("North").Font.Name);
				Assert.Equal(9f, w.Find("North").Font.Size);
				Assert.Equal(1, w.Find("7").Font.Bold);

				w.Mark("Report_TBL_Sales_Table").Tables[1].Range.Select();
				// With the table selected, ExportTemplete writes TableTemplete.xml into the model
				// folder and returns a TPL item whose path is expected with a backslash before the
				// file name.
				ImportCompareForm.ITEM_TAG[] tpl = WordControl.ExportTemplete();
				Assert.Equal("TPL", tpl[0].sType);
				Assert.Equal(w.Model + "\\TableTemplete.xml", tpl[0].sFullPath);
				Assert.Contains("North", File.ReadAllText(Path.Combine(w.Model, "TableTemplete.xml")));

				object story = Microsoft.Office.Interop.Word.WdUnits.wdStory, move = System.Type.Missing;
				WordControl.wd.Selection.EndKey(ref story, ref move);
				// The template is embedded again at the end under the caption Copy: a second table
				// with its merges and bookmark Word_TPL_WordExport, captioned Table 2 as the count
				// goes on.
				tpl[0].sCaption = "Copy";
				Assert.Equal(0, w.Embed(tpl[0]));
				Assert.Equal(2, w.Doc.Content.Tables.Count);
				Assert.Contains("North", w.Mark("Word_TPL_WordExport").Tables[1].Range.Text);
				Assert.Contains("<td rowspan=\"2\"", w.Mark("Word_TPL_WordExport").Tables[1].Range.get_XML(false));
				Assert.NotNull(w.Find("Table 2 Copy"));
			}
		}

		[Fact]
		public void ReplaceModeWorksAtTheItemsBookmark()
		{
			using (Word w = new Word())
			{
				w.Embed(Word.Item("SET", "Setup"), Word.Item("TXT", "Note", " ", "old text"), Word.Item("TBL", "Sales", Word.Data("sales.xml")));
				// Mode 2 replaces the text at the item's bookmark, so the old text must be gone.
				Assert.Equal(0, w.Embed(Word.Item("TXT", "Note", " ", "new text", 2)));
				Assert.Equal("new text", w.Mark("Report_TXT_Note").Text);
				Assert.DoesNotContain("old text", w.Text);

				// Embedding the table again with mode 9 must still leave one table in the
				// document.
				Assert.Equal(0, w.Embed(Word.Item("TBL", "Sales", Word.Data("sales.xml"), " ", 9)));
				Assert.Equal(1, w.Doc.Content.Tables.Count);
				Assert.Contains("North", w.Doc.Content.Tables[1].Range.Text);
			}
		}

		[Fact]
		public void ABadModeOrAMissingBookmarkIsAnsweredAndCounted()
		{
			using (Word w = new Word())
			{
				// Expected answers: 2 when the second of two items has an undefined mode, 1 for a
				// single failing item, each with its message.
				Assert.Equal(2, w.Embed(Word.Item("TXT", "Ok", " ", "fine"), Word.Item("IMG", "Pic", Word.Data("picture.png"), " ", 5)));
				Assert.Contains("Undefined mode for adding an image [5]", HostForm.Messages);
				Assert.Equal(1, w.Embed(Word.Item("TXT", "Other", " ", "x", 7)));
				Assert.Contains("Undefined mode for adding a text [7]", HostForm.Messages);

				// Mode 2 on an item with no bookmark reports not found and leaves the other text
				// as it was.
				Assert.Equal(1, w.Embed(Word.Item("TXT", "Absent", " ", "new", 2)));
				Assert.Contains("The contents were not found in the document. Check the data.", HostForm.Messages);
				Assert.Equal("fine", w.Mark("Report_TXT_Ok").Text);
			}
		}

		[Fact]
		public void PicturesAndMathMarkersInTextAreResolved()
		{
			// A copy of sales.xml whose North cell holds an image marker of Width=50; the picture
			// is expected in the cell 36 points wide, with no marker text left.
			string table = Path.Combine(Path.GetTempPath(), "cell-picture.xml");
			File.WriteAllText(table, File.ReadAllText(Word.Data("sales.xml")).Replace("<Data>North</Data>",
				"<Data>[DRG_IMAGE:Width=50|" + Word.Data("picture.png") + "[/DRG_IMAGE]</Data>"));
			using (Word w = new Word())
			{
				Assert.Equal(0, w.Embed(Word.Item("SET", "Setup"), Word.Item("TBL", "Pic Table", table), Word.Item("TXT", "Math", " ", "E = [DRG_MATH]mc2[/DRG_MATH] holds")));
				Assert.Equal(1, w.Mark("Report_TBL_Pic_Table").InlineShapes.Count);
				Assert.Equal(36f, w.Mark("Report_TBL_Pic_Table").InlineShapes[1].Width);
				Assert.DoesNotContain("DRG_IMAGE", w.Text);
				Assert.Contains("E = mc2 holds", w.Text);
				Assert.DoesNotContain("DRG_MATH", w.Text);

				// each call of an equation or a symbol text is read by its own handler, and SubSup keeps both values
				Assert.Equal(0, w.Embed(Word.Item("TXT", "Eq", " ", "[DRG_MATH]|EQ|Sup(pp,qq)+Sub(cc,dd)+SubSup(xx,yy)[/DRG_MATH]"),
					Word.Item("TXT", "Sym", " ", "[DRG_MATH]|SB|Sup(gg,hh)+Sub(ii,jj)+Sym(65)[/DRG_MATH]")));
				Assert.Equal(1, w.Find("qq").Font.Superscript);
				Assert.Equal(1, w.Find("dd").Font.Subscript);
				Assert.Equal(1, w.Find("xx").Font.Subscript);
				Assert.Equal(1, w.Find("yy").Font.Superscript);
				Assert.Equal(1, w.Find("hh").Font.Superscript);
				// In the symbol text, the Sym(65) call's result is expected right after jj and the
				// plus sign, found as jj+A.
				Assert.NotNull(w.Find("jj+A"));
			}
		}
	}
}
