// Stand-in for Microsoft Word's Application: its documents, its window (a Windows Forms form of
// Word's window class OpusApp showing the active document's text), its events, command bars and
// dialogs, and a placeholder child process standing for Word's own process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
	public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
	public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
	public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
	public delegate void ApplicationEvents4_QuitEventHandler();

	public interface ApplicationEvents4_Event
	{
		event ApplicationEvents4_QuitEventHandler Quit;
	}

	public interface _Application
	{
		Selection Selection { get; }
		Dialogs Dialogs { get; }
		CommandBars CommandBars { get; }
	}

	public interface Application : _Application
	{
	}

	public class ApplicationClass : Application, ApplicationEvents4_Event
	{
		internal List<Document> docs = new List<Document>();
		internal Document active;
		internal OpusApp window;
		private int newCount;
		private CommandBars bars = new CommandBars();

		public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
		public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
		public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
		public event ApplicationEvents4_NewDocumentEventHandler NewDocument;
		private ApplicationEvents4_QuitEventHandler quit;
		event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit { add { quit += value; } remove { quit -= value; } }

		public ApplicationClass()
		{
			BelveToStubs.Win32.Start();
			Documents = new Documents(this);
			ActiveWindow = new Window(this);
			Dialogs = new Dialogs(this);
			window = new OpusApp(this);
		}

		/// <summary>
		/// Gives a fixed "16.0" in this stub, where Word reports the version of the copy that is
		/// installed.
		/// </summary>
		public string Version { get { return "16.0"; } }
		public bool Visible { get { return window.Visible; } set { if (value) window.Show(); else window.Hide(); } }
		public Documents Documents { get; private set; }
		public Document ActiveDocument { get { return active; } }
		public Selection Selection { get { return active == null ? null : active.Sel; } }
		public Application Application { get { return this; } }
		public Window ActiveWindow { get; private set; }
		public CommandBars CommandBars { get { return bars; } }
		public Dialogs Dialogs { get; private set; }

		public void Activate()
		{
			window.Activate();
		}

		/// <summary>
		/// SaveChanges and the other arguments are ignored here, so the documents close without
		/// saving or prompting, where Word saves, prompts or discards as SaveChanges asks.
		/// </summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			docs.ForEach(d => d.Revoke());
			docs.Clear();
			active = null;
			if (quit != null) quit();
			window.End();
		}

		internal string NextName() { return "Document" + (++newCount); }

		internal void Add(Document d, bool show)
		{
			docs.Add(d);
			if (show) active = d;
			Refresh();
		}

		internal void CloseDocument(Document d)
		{
			bool cancel = false;
			if (DocumentBeforeClose != null) DocumentBeforeClose(d, ref cancel);
			if (cancel) return;
			d.Revoke();
			docs.Remove(d);
			if (active == d) active = docs.Count > 0 ? docs[docs.Count - 1] : null;
			Refresh();
		}

		internal void RaiseNew(Document d) { if (NewDocument != null) NewDocument(d); }
		internal void RaiseOpen(Document d) { if (DocumentOpen != null) DocumentOpen(d); }
		internal void RaiseBeforeSave(Document d, ref bool saveAsUI, ref bool cancel) { if (DocumentBeforeSave != null) DocumentBeforeSave(d, ref saveAsUI, ref cancel); }

		internal void Refresh()
		{
			if (window != null) window.ShowText();
		}
	}

	public class Documents
	{
		private ApplicationClass app;
		internal Documents(ApplicationClass a) { app = a; }

		public int Count { get { return app.docs.Count; } }

		/// <summary>
		/// Template, NewTemplate and DocumentType are ignored, so every new document starts empty,
		/// while Word builds it from the named template.
		/// </summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			Document d = new Document(app, app.NextName());
			app.Add(d, !(Visible is bool) || (bool)Visible);
			app.RaiseNew(d);
			return d;
		}

		/// <summary>
		/// Only FileName is used. ReadOnly, passwords, Format and Visible are ignored, and the
		/// document is always made active, unlike Word, which honours them.
		/// </summary>
		public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
			ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
			ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
			ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
		{
			string file = System.IO.Path.GetFullPath(FileName.ToString().Replace('\\', System.IO.Path.DirectorySeparatorChar));
			Document d = new Document(app, "");
			d.Load(file);
			app.Add(d, true);
			app.RaiseOpen(d);
			return d;
		}

		/// <summary>
		/// SaveChanges is ignored and nothing is saved, where Word saves changed documents or
		/// prompts for them as SaveChanges asks.
		/// </summary>
		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			foreach (Document d in app.docs.ToArray()) app.CloseDocument(d);
		}
	}

	public class View
	{
		public WdViewType Type { get; set; }
		public bool ShowFieldCodes { get; set; }
	}

	public class Pane
	{
		internal Pane(View v) { View = v; }
		public bool DisplayRulers { get; set; }
		public View View { get; private set; }
	}

	public class Window
	{
		private ApplicationClass app;
		private bool ribbonFolded;

		internal Window(ApplicationClass a)
		{
			app = a;
			View = new View();
			ActivePane = new Pane(View);
		}

		public string Caption { get { return app.active == null ? "" : app.active.Name; } }
		public bool DisplayScreenTips { get; set; }
		public bool DisplayVerticalRuler { get; set; }
		public bool DisplayRightRuler { get; set; }
		public Pane ActivePane { get; private set; }
		public View View { get; private set; }
		public Application Application { get { return app; } }

		public void ToggleRibbon()
		{
			ribbonFolded = !ribbonFolded;
			app.CommandBars[3].Height = ribbonFolded ? 30 : 150;
		}

		/// <summary>
		/// Does nothing in this stub. Word switches between showing the revisions of all reviewers
		/// and only some of them.
		/// </summary>
		public void ToggleShowAllReviewers() { }

		public void SetFocus()
		{
			app.window.Focus();
		}
	}

	public class Dialog
	{
		private ApplicationClass app;
		internal Dialog(ApplicationClass a) { app = a; }

		public string Name { get; set; }

		// The user accepting the dialog: the active document is saved under Name, as a .docx when Name has no extension.
		public int Show(ref object TimeOut)
		{
			object file = System.IO.Path.HasExtension(Name) ? Name : Name + ".docx", missing = Type.Missing;
			app.ActiveDocument.SaveAs(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			return -1;
		}
	}

	public class Dialogs
	{
		private ApplicationClass app;
		internal Dialogs(ApplicationClass a) { app = a; }

		/// <summary>
		/// Index is ignored, so each dialog asked for acts as Save As on the active document, where
		/// Word returns the dialog that Index names.
		/// </summary>
		public Dialog this[WdWordDialog Index]
		{
			get
			{
				Dialog d = new Dialog(app);
				d.Name = app.ActiveDocument == null ? "" : app.ActiveDocument.Name;
				return d;
			}
		}
	}

	// Word's window: its class name is its type's name, and it shows the active document's text.
	public class OpusApp : Form
	{
		private ApplicationClass app;
		private TextBox text = new TextBox();
		internal Process process;

		internal OpusApp(ApplicationClass a)
		{
			app = a;
			text.Multiline = true;
			text.ReadOnly = true;
			Controls.Add(text);
			Size = new System.Drawing.Size(800, 600);
			CreateControl();
			IntPtr h = Handle;
			BelveToStubs.Win32.Windows.Add(this);
			// cat waits on its input, so it also ends with this process
			process = Process.Start(new ProcessStartInfo("cat") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
		}

		private bool pending;

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			text.Bounds = ClientRectangle;
		}

		// The title and text follow the active document once the window's messages run.
		internal void ShowText()
		{
			Text = app.ActiveWindow.Caption + " - Word";
			if (pending || IsDisposed) return;
			pending = true;
			BeginInvoke(new MethodInvoker(() =>
			{
				pending = false;
				if (IsDisposed) return;
				Document d = app.active;
				text.Text = d == null ? "" : d.Main.Visible(0, d.Main.Count, null).Replace('\a', '\t').Replace("\r", "\r\n");
			}));
		}

		internal void End()
		{
			try { if (!process.HasExited) process.Kill(); } catch (InvalidOperationException) { }
			BelveToStubs.Win32.Windows.Remove(this);
			Close();
			Dispose();
		}
	}
}
