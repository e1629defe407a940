/*
 * Runs WordControl's static calls against a Word helper that each test opens in a using block and
 * disposes at its end, then checks the document, its sections and HostForm.Messages. Items go into
 * the document through Embed, and Mark selects a bookmark wherever a call works on the selection.
 * WordControl.wd's Selection moves the cursor between steps. The last test needs no Word: it
 * checks that ExecuteWord hands a script to the system, which runs it apart from the test.
 */
using System.IO;
using System.Threading;
using BelveTo;
using Example;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace BelveTo.Tests
{
	public class CallsTests
	{
		[Fact]
		public void TestMethodShowsTwoMessages()
		{
			using (Word w = new Word())
			{
				// Cleared first because Assert.Equal compares the whole list, so any message left
				// over from earlier would break the match with exactly these two.
				HostForm.Messages.Clear();
				WordControl.TestMethod("hello host");
				Assert.Equal(new[] { "Receive Message success - BelveTo.dll", "hello host" }, HostForm.Messages);
			}
		}

		[Fact]
		public void PageBreakIndentStyleAndContents()
		{
			using (Word w = new Word())
			{
				// Embedded items get a bookmark named from the product, the type and the item
				// name, with spaces made underscores, so this one is Report_TXT_Title.
				w.Embed(Word.Item("TXT", "Title", " ", "Overview"));
				w.Mark("Report_TXT_Title").Select();
				WordControl.SetupStyle(1);
				Assert.Equal("Heading 1", w.Mark("Report_TXT_Title").get_Style());
				// LeftIndent(2) is expected to set the indent in character units to 2 and leave
				// the indent in points at 0.
				WordControl.LeftIndent(2);
				Assert.Equal(2f, w.Mark("Report_TXT_Title").ParagraphFormat.CharacterUnitLeftIndent);
				Assert.Equal(0f, w.Mark("Report_TXT_Title").ParagraphFormat.LeftIndent);
				WordControl.SetupStyle(0);
				Assert.Equal("Normal", w.Mark("Report_TXT_Title").get_Style());
				// Style 2 stays on the title, so the table of contents inserted next lists its
				// text, Overview, with page 1.
				WordControl.SetupStyle(2);

				// wdStory makes MoveLeft and EndKey jump to the start or end of the whole
				// document; Missing leaves Count and Extend at Word's defaults.
				object start = WdUnits.wdStory, move = System.Type.Missing;
				WordControl.wd.Selection.MoveLeft(ref start, ref move, ref move);
				WordControl.InsertContents(3);
				Assert.Contains("Overview\t1", w.Doc.TablesOfContents[1].Range.Text);

				WordControl.wd.Selection.EndKey(ref start, ref move);
				// The page break at the end puts a form feed into the text, so the item embedded
				// after it starts on page 2.
				WordControl.PageBreak();
				Assert.Contains("\f", w.Text);
				w.Embed(Word.Item("TXT", "Second", " ", "Details"));
				w.Mark("Report_TXT_Second").Select();
				WordControl.SetupStyle(3);
				// A new heading is not listed until UpdateContents rebuilds the table, which then
				// holds both entries with their pages.
				Assert.DoesNotContain("Details", w.Doc.TablesOfContents[1].Range.Text);
				WordControl.UpdateContents();
				Assert.Contains("Overview\t1", w.Doc.TablesOfContents[1].Range.Text);
				Assert.Contains("Details\t2", w.Doc.TablesOfContents[1].Range.Text);

				WordControl.wd.Selection.EndKey(ref start, ref move);
				// This heading's text carries an image marker after Logo; its entry must still
				// read Logo, with page 2, the page after the break.
				w.Embed(Word.Item("TXT", "Logo", " ", "Logo[DRG_IMAGE:Width=30|Height=30|" + Word.Data("picture.png") + "[/DRG_IMAGE]"));
				w.Mark("Report_TXT_Logo").Select();
				WordControl.SetupStyle(3);
				WordControl.UpdateContents();
				Assert.Contains("Logo\t2", w.Doc.TablesOfContents[1].Range.Text);
			}
		}

		[Fact]
		public void HeaderFooterAndPageNumbers()
		{
			using (Word w = new Word())
			{
				// The setup item sets only footer properties, yet the test expects the header font
				// to be FOOT, the family upper-cased, and the footer to be size 8 and right
				// aligned.
				w.Embed(Word.Item("SET", "Setup", " ", "[DRG_FOOTER_PROPERTY FAMILY=Foot SIZE=8 ALIGN=RIGHT][/DRG_FOOTER_PROPERTY]"));
				WordControl.Header("Monthly report");
				WordControl.Footer("Company");
				Range header = WordControl.wd.Selection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
				Range footer = WordControl.wd.Selection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
				Assert.Equal("Monthly report\r", header.Text);
				Assert.Equal("FOOT", header.Font.Name);
				Assert.Equal(8f, footer.Font.Size);
				Assert.Equal(WdParagraphAlignment.wdAlignParagraphRight, footer.ParagraphFormat.Alignment);

				// Expected result: the page number goes into a second, centred footer paragraph as
				// a PAGE field, after the existing Company line.
				WordControl.InsertPageNumber(1, 1, true);
				footer = WordControl.wd.Selection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
				Assert.Equal("Company\r1\r", footer.Text);
				Assert.Equal(WdFieldType.wdFieldPage, footer.Fields[1].Type);
				Assert.Equal(WdParagraphAlignment.wdAlignParagraphCenter, footer.Paragraphs[2].Range.ParagraphFormat.Alignment);

				// With REPEAT=FALSE, later Header and Footer calls must leave the header and
				// footer as they were.
				w.Embed(Word.Item("SET", "Setup", " ", "[DRG_FOOTER_PROPERTY REPEAT=FALSE][/DRG_FOOTER_PROPERTY]"));
				WordControl.Header("Ignored");
				WordControl.Footer("Ignored");
				Assert.Equal("Monthly report\r", WordControl.wd.Selection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text);
				Assert.DoesNotContain("Ignored", WordControl.wd.Selection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text);
			}
		}

		[Fact]
		public void TextAndFormatAtABookmark()
		{
			using (Word w = new Word())
			{
				w.Embed(Word.Item("TXT", "Name", " ", "Total:"));
				// InsertText adds its text right after the bookmark's text, giving Total: 42.
				WordControl.InsertText("Report_TXT_Name", " 42");
				Assert.Contains("Total: 42", w.Text);
				WordControl.ChangeText("Report_TXT_Name", true, 1);
				Assert.Equal(1, w.Mark("Report_TXT_Name").Font.Bold);
				Assert.Equal(WdUnderline.wdUnderlineSingle, w.Mark("Report_TXT_Name").Font.Underline);

				// Each call on a missing bookmark is expected to report the message once and
				// insert nothing, hence a count of 2.
				WordControl.InsertText("Report_TXT_None", "x");
				WordControl.ChangeText("Report_TXT_None", true, 1);
				Assert.Equal(2, HostForm.Messages.FindAll(m => m == "Cannot find the bookmark.").Count);
				Assert.DoesNotContain("x", w.Text);
			}
		}

		[Fact]
		public void DocumentSaveWritesTheHiddenDocument()
		{
			// Word(1) gives a Word whose application is not visible, as the first assertion
			// checks; saving must still work on it.
			using (Word w = new Word(1))
			{
				Assert.False(WordControl.wd.Visible);
				w.Embed(Word.Item("TXT", "Body", " ", "hidden text"));
				string file = Path.Combine(w.Model, "hidden.docx");
				WordControl.DocumentSave(file);
				Assert.Contains("hidden text", File.ReadAllText(file));
				Assert.True(w.Doc.Saved);
			}
		}

		[Fact]
		public void ExecuteWordHandsTheFileToTheSystem()
		{
			// GetTempFileName creates the marker file, so it is deleted at once; only the script,
			// run through ExecuteWord, can bring it back.
			string marker = Path.GetTempFileName(), script = marker + ".sh";
			File.Delete(marker);
			File.WriteAllText(script, "#!/bin/sh\necho opened > " + marker + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
			WordControl.ExecuteWord(script);
			// The script runs apart from the test, so the file is polled up to 50 times at 100 ms,
			// about 5 seconds, before the test fails.
			for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
			Assert.True(File.Exists(marker));
		}
	}
}
