// Starts Word in a host window as a host does (CreateWord, LoadDocument), stands in for the user
// who closes message boxes and answers dialogs, and ends Word after the test.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelveTo;
using Example;
using Document = Microsoft.Office.Interop.Word.Document;
using Range = Microsoft.Office.Interop.Word.Range;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelveTo.Tests
{
	/// <summary>
	/// The constructor resets WordControl statics, clears messages, makes the temp folder, shows
	/// the host and starts the closer timer before creating Word. Dispose closes Word if needed,
	/// stops the timer and removes the host and folder.
	/// </summary>
	public class Word : IDisposable
	{
		public Form Host;
		/// <summary>
		/// Each fixture gets its own temp folder, which is passed to CreateWord and deleted
		/// recursively in Dispose.
		/// </summary>
		public string Model = Path.Combine(Path.GetTempPath(), "belveto-" + Guid.NewGuid().ToString("N"));
		public IntPtr Wnd;
		public Action<Form> OnDialog;
		/// <summary>
		/// As a Windows Forms timer, it ticks only while a message loop runs, including the loops
		/// of modal dialogs, which lets it close them.
		/// </summary>
		private Timer closer = new Timer { Interval = 50 };

		public static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
		public static string Data(string file) { return Path.Combine(Dir, "data", file); }

		public Word(int visible = 0, Form host = null)
		{
			// Resets two non-public static flags, so values set by an earlier test do not carry
			// over.
			foreach (string name in new[] { "bSetupStatus", "bSetupApplyAll" })
				typeof(WordControl).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			HostForm.Messages.Clear();
			Directory.CreateDirectory(Model);
			Host = host ?? new Form { Size = new System.Drawing.Size(640, 480) };
			Host.Show();
			Application.DoEvents();
			closer.Tick += delegate
			{
				// OpenForms is copied first because handlers may close forms and change the
				// collection while it is being enumerated.
				foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Form>(Application.OpenForms)))
					if (f is ImportCompareForm && OnDialog != null && f.Visible) { Action<Form> a = OnDialog; OnDialog = null; a(f); }
				HostForm.CloseModals();
			};
			closer.Start();
			WordControl.CreateWord(Host.Handle.ToInt64(), Dir, "Report", Model, "US");
			// An empty path opens a new document.
			Wnd = WordControl.LoadDocument(Host.Handle.ToInt64(), "", visible);
		}

		public static Control Window(Form host)
		{
			// Single throws unless the host has exactly one Form child.
			return System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<Form>(host.Controls));
		}

		public Document Doc { get { return WordControl.MyDocument; } }
		public string Text { get { return Doc.Content.Text; } }

		public Range Mark(string name)
		{
			object n = name;
			return Doc.Bookmarks.get_Item(ref n).Range;
		}

		public Range Find(string text)
		{
			Range r = Doc.Content;
			object what = text, m = Type.Missing;
			// On a match, Execute narrows r to the found text; otherwise the method returns null.
			return r.Find.Execute(ref what, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m) ? r : null;
		}

		public static ImportCompareForm.ITEM_TAG Item(string type, string ext, string path = " ", string contents = " ", int flag = 0, string caption = "", string sExt = " ")
		{
			ImportCompareForm.ITEM_TAG t = new ImportCompareForm.ITEM_TAG();
			t.sProductInfo = "Report";
			t.sType = type;
			t.sExtInfo = ext;
			t.sFullPath = path;
			t.sContents = contents;
			t.iAppendFlag = flag;
			t.sCaption = caption;
			t.sExt = sExt;
			return t;
		}

		public int Embed(params ImportCompareForm.ITEM_TAG[] items)
		{
			return WordControl.EmbedWordInside(items.Length, items);
		}

		public void Dispose()
		{
			if (WordControl.wd != null) WordControl.CloseControl(0);
			// The timer stops only after CloseControl, so dialogs raised while closing are still
			// answered.
			closer.Stop();
			Host.Close();
			Host.Dispose();
			Directory.Delete(Model, true);
		}
	}
}
