/*
 * Checks how the control answers what a user does in its Word: adding or opening a document,
 * closing the control's document, saving a new one and quitting. Each test acts through
 * WordControl.wd, the Word application, and then checks that one document is still open and
 * active, or that WordControl's state has been cleared.
 */
using System;
using System.IO;
using BelveTo;
using Example;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace BelveTo.Tests
{
	public class EventsTests
	{
		private static object missing = Type.Missing;

		[Fact]
		public void ADocumentTheUserAddsOrOpensIsReloadedIntoTheControl()
		{
			using (Word w = new Word())
			{
				Document first = w.Doc;
				// A document the user adds is expected to be replaced: the count stays 1 and w.Doc
				// is neither the first nor the added document.
				Document user = WordControl.wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);
				Assert.Equal(1, WordControl.wd.Documents.Count);
				Assert.NotSame(first, w.Doc);
				Assert.NotSame(user, w.Doc);
				Assert.Same(w.Doc, WordControl.wd.ActiveDocument);

				w.Embed(Word.Item("TXT", "Body", " ", "on disk"));
				object file = Path.Combine(w.Model, "report.docx");
				w.Doc.SaveAs(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
					ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
				// Opening the saved file is handled the same way; the control's document then has
				// the file's full name and still holds the bookmark text.
				Document opened = WordControl.wd.Documents.Open(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
					ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
				Assert.Equal(1, WordControl.wd.Documents.Count);
				Assert.NotSame(opened, w.Doc);
				Assert.Equal((string)file, w.Doc.FullName);
				Assert.Equal("on disk", w.Mark("Report_TXT_Body").Text);
			}
		}

		[Fact]
		public void EventsAreActiveAgainAfterAFailedTemplateItem()
		{
			using (Word w = new Word())
			{
				// A TPL item in mode 2 with no bookmark fails with 1; adding a document after it
				// must still be handled, so the failure must not leave events off.
				Assert.Equal(1, w.Embed(Word.Item("TPL", "Missing", " ", " ", 2)));
				Assert.Contains("The contents were not found in the document. Check the data.", HostForm.Messages);
				Document first = w.Doc;
				WordControl.wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);
				Assert.NotSame(first, w.Doc);
				Assert.Same(w.Doc, WordControl.wd.ActiveDocument);
			}
		}

		[Fact]
		public void TheUsersCloseOfTheControlsDocumentIsRefused()
		{
			using (Word w = new Word())
			{
				Document doc = w.Doc;
				object keep = null;
				// Close is called with all three arguments null; the document must stay open and
				// active.
				doc.Close(ref keep, ref keep, ref keep);
				Assert.Equal(1, WordControl.wd.Documents.Count);
				Assert.Same(doc, WordControl.wd.ActiveDocument);
			}
		}

		[Fact]
		public void TheUsersSaveOfANewDocumentGoesIntoTheModelFolder()
		{
			using (Word w = new Word())
			{
				w.Embed(Word.Item("TXT", "Body", " ", "saved by the user"));
				w.Doc.Save();
				// A document never saved before is expected in the model folder as Document1.docx,
				// and Saved is true afterwards.
				string file = Path.Combine(w.Model, "Document1.docx");
				Assert.Contains("saved by the user", File.ReadAllText(file));
				Assert.Equal(file, w.Doc.FullName);
				Assert.True(w.Doc.Saved);
			}
		}

		[Fact]
		public void QuittingWordClearsTheControlsState()
		{
			using (Word w = new Word())
			{
				object no = false;
				// Quit without saving; WordControl's application, document and window handle must
				// all be cleared afterwards.
				WordControl.wd.Quit(ref no, ref missing, ref missing);
				Assert.Null(WordControl.wd);
				Assert.Null(WordControl.MyDocument);
				Assert.Equal(IntPtr.Zero, WordControl.wordWnd);
			}
		}
	}
}
