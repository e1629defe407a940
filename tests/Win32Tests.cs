/*
 * Drives WordControl's static entry points against a live Word embedded in a form: loading,
 * resizing, killing, closing and saving, attaching to a user-opened Word, and a menu button that
 * posts to the host. Each test builds a Word fixture, which creates Word and loads a new document.
 * It then checks the host form, the Word document, files in the fixture's temp folder and
 * HostForm.Messages. All tests share WordControl's static state, so they rely on each fixture's
 * disposal and on the assembly-wide disabled parallelization. FindWord uses reflection on a
 * non-public WordControl method to map Word's window to its process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BelveTo;
using Example;
using ApplicationClass = Microsoft.Office.Interop.Word.ApplicationClass;
using Document = Microsoft.Office.Interop.Word.Document;
using Xunit;

namespace BelveTo.Tests
{
	public class Win32Tests
	{
		/// <summary>
		/// Counts messages whose Msg is 0x400 and whose WParam is 0x401, so a test can see whether
		/// and when such a message reached the host.
		/// </summary>
		private class Recorder : Form
		{
			public int Received;

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == 0x400 && m.WParam.ToInt32() == 0x401) Received++;
				// The count happens before base handling, so the form still processes every
				// message normally.
				base.WndProc(ref m);
			}
		}

		[Fact]
		public void LoadDocumentEmbedsWordInTheHostWindow()
		{
			using (Word w = new Word())
			{
				// The handle LoadDocument returned must be the same window found by class
				// "OpusApp" and the new document's title.
				Assert.Equal(w.Wnd, WordControl.FindWindow("OpusApp", "Document1 - Word"));
				Control word = Word.Window(w.Host);
				Assert.Equal("OpusApp", word.GetType().Name);
				Assert.Equal(w.Host.Size, word.Size);
				Assert.True(WordControl.wd.Visible);
				Assert.Equal("Document1", w.Doc.Name);

				w.Doc.Content.InsertAfter("kept");
				// Loading a missing file still returns the current window and reports a message,
				// while the new document and its text stay untouched; Content.Text ends with
				// Word's paragraph mark, hence "kept\r".
				Assert.Equal(w.Wnd, WordControl.LoadDocument(w.Host.Handle.ToInt64(), Path.Combine(w.Model, "missing.docx"), 0));
				Assert.Contains("The file was not found.", HostForm.Messages);
				Assert.Equal("Document1", w.Doc.Name);
				Assert.Equal("kept\r", w.Text);
			}
		}

		[Fact]
		public void ReDrawWordFitsWordToTheResizedHost()
		{
			using (Word w = new Word())
			{
				w.Host.Size = new System.Drawing.Size(500, 300);
				// The host is resized first, so ReDrawWord must stretch the embedded child to the
				// new 500 by 300 size.
				WordControl.ReDrawWord(0);
				Assert.Equal(new System.Drawing.Size(500, 300), Word.Window(w.Host).Size);
			}
		}

		[Fact]
		public void KillWordProcessEndsWordsProcessOnly()
		{
			using (Word w = new Word())
			{
				Process word = FindWord(w.Wnd);
				WordControl.KillWordProcess();
				// The wait succeeds only if Word's process ends within 5 seconds, and the next
				// check proves the test process itself survived.
				Assert.True(word.WaitForExit(5000));
				Assert.False(Process.GetCurrentProcess().HasExited);
			}
		}

		private static Process FindWord(IntPtr wnd)
		{
			// Reflection writes the out parameter back into args[1] as a uint; comparing it with
			// the current process id proves Word runs out of process.
			object[] args = { wnd, 0u };
			typeof(WordControl).GetMethod("GetWindowThreadProcessId", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, args);
			Assert.NotEqual(Process.GetCurrentProcess().Id, (int)(uint)args[1]);
			return Process.GetProcessById((int)(uint)args[1]);
		}

		[Fact]
		public void CloseControlSavesTheNewDocumentAndEndsWord()
		{
			// There is no using block here: Dispose runs after CloseControl has left
			// WordControl.wd null, so Dispose skips a second close.
			Word w = new Word();
			w.Doc.Content.InsertAfter("unsaved");
			Process word = FindWord(w.Wnd);
			Assert.True(WordControl.CloseControl(0));

			// The unsaved new document is expected to land in the fixture's folder under its own
			// name.
			string saved = Path.Combine(w.Model, "Document1.docx");
			Assert.True(File.Exists(saved));
			Assert.Contains("unsaved", File.ReadAllText(saved));
			Assert.Contains(HostForm.Messages, m => m.StartsWith("The document was saved as ") && m.Contains("Document1.docx"));
			Assert.True(word.WaitForExit(5000));
			Assert.Null(WordControl.wd);
			w.Dispose();
		}

		[Fact]
		public void CloseControlSavesAnOpenedDocumentAsItsTempCopy()
		{
			Word w = new Word(1);
			w.Embed(Word.Item("TXT", "Body", " ", "first"));
			string file = Path.Combine(w.Model, "report.docx");
			WordControl.DocumentSave(file);
			WordControl.LoadDocument(w.Host.Handle.ToInt64(), file, 1);
			w.Embed(Word.Item("TXT", "More", " ", "second"));
			// The file was saved with "first", reloaded, then edited, so closing must leave
			// report.docx unchanged and write the edit to report_temp.docx beside it.
			Assert.True(WordControl.CloseControl(0));
			Assert.DoesNotContain("second", File.ReadAllText(file));
			Assert.Contains("second", File.ReadAllText(Path.Combine(w.Model, "report_temp.docx")));
			w.Dispose();
		}

		[Fact]
		public void LoadAtVSTOFindsTheDocumentThatTheUserOpenedInWord()
		{
			// A fresh GUID keeps the temp file name unique across runs.
			object file = Path.Combine(Path.GetTempPath(), "vsto-" + Guid.NewGuid().ToString("N") + ".docx"), missing = Type.Missing;
			ApplicationClass user = new ApplicationClass();
			Document saved = user.Documents.Add(ref missing, ref missing, ref missing, ref missing);
			saved.SaveAs(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			saved.Close(ref missing, ref missing, ref missing);
			Document opened = user.Documents.Open(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

			// Only the file name is passed; a name that matches no open document leaves MyDocument
			// null.
			WordControl.LoadAtVSTO(Path.GetFileName((string)file));
			Assert.Same(opened, WordControl.MyDocument);
			Assert.Same(user, WordControl.wd);
			Assert.True(user.Visible);
			WordControl.LoadAtVSTO("none-" + Path.GetFileName((string)file));
			Assert.Null(WordControl.MyDocument);
			// Word quits before the file is deleted, since the open document still holds it.
			user.Quit(ref missing, ref missing, ref missing);
			File.Delete((string)file);
		}

		[Fact]
		public void TheTableMenuButtonPostsWuTempleteToTheHost()
		{
			Recorder host = new Recorder { Size = new System.Drawing.Size(640, 480) };
			using (Word w = new Word(0, host))
			{
				WordControl.sendTemplete.Execute();
				// Nothing arrives until DoEvents pumps the queue, which shows the message is
				// queued rather than handled inside Execute.
				Assert.Equal(0, host.Received);
				Application.DoEvents();
				Assert.Equal(1, host.Received);
				Assert.Equal("Whole Table", WordControl.wd.CommandBars[2].Name);
				// The button is looked up on the third command bar by tag "0" and must be the very
				// object WordControl exposes.
				Assert.Same(WordControl.sendTemplete, WordControl.wd.CommandBars[2].FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, null, "0", null, null));
			}
		}
	}
}
