// The host program's part, and no more: shows the window that Word is embedded into, then runs the
// script named on the command line, one WordControl call a line ("Call|arg|arg"), printing what each
// call returns. It answers Word's WM_USER/WU_TEMPLETE by exporting the table template, and, standing
// in for the user, closes each message box and dialog that a call shows, printing its text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelveTo;

namespace Example
{
	public class HostForm : Form
	{
		private const int WM_USER = 0x400;
		private const int WU_TEMPLETE = 0x401;
		private string[] script;
		private Timer closer = new Timer();

		public HostForm(string scriptFile)
		{
			script = File.ReadAllLines(scriptFile);
			Text = "Host";
			Size = new System.Drawing.Size(900, 700);
			closer.Interval = 100;
			closer.Tick += delegate { CloseModals(); };
		}

		// Items file: one item a line, the ITEM_TAG fields in the struct's order separated by '|'
		// (sContents may hold '|': the two fields after it are taken from the end).
		public static ImportCompareForm.ITEM_TAG[] ReadItems(string file)
		{
			List<ImportCompareForm.ITEM_TAG> items = new List<ImportCompareForm.ITEM_TAG>();
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.Trim() == "") continue;
				string[] f = line.Split('|');
				int n = f.Length;
				ImportCompareForm.ITEM_TAG item = new ImportCompareForm.ITEM_TAG();
				item.sProductInfo = f[0];
				item.sCaption = f[1];
				item.sType = f[2];
				item.sFullPath = f[3];
				item.sExtInfo = f[4];
				item.sContents = string.Join("|", f, 5, n - 7).Replace("\\n", "\n");
				item.iAppendFlag = int.Parse(f[n - 2]);
				item.sExt = f[n - 1];
				items.Add(item);
			}
			return items.ToArray();
		}

		public static void Print(ImportCompareForm.ITEM_TAG[] items)
		{
			Console.WriteLine("  " + items.Length + " item(s)");
			foreach (ImportCompareForm.ITEM_TAG t in items)
				Console.WriteLine("  " + string.Join("|", t.sProductInfo, t.sCaption, t.sType, t.sFullPath, t.sExtInfo, t.sContents, t.iAppendFlag.ToString(), t.sExt));
		}

		public static List<string> Messages = new List<string>();

		// The user's click: a message box is read and closed, a dialog accepted.
		public static void CloseModals()
		{
			foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
			{
				if (!f.Modal) continue;
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
				Console.WriteLine("  [" + f.Text + "] " + Messages[Messages.Count - 1]);
				if (text == null && f.AcceptButton != null) f.AcceptButton.PerformClick();
				else f.Close();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			closer.Start();
			foreach (string line in script)
			{
				if (line.Trim() == "" || line.StartsWith("#")) continue;
				Console.WriteLine(line);
				Run(line.Split('|'));
				Application.DoEvents();
			}
			closer.Stop();
			Close();
		}

		private void Run(string[] a)
		{
			switch (a[0])
			{
				case "TestMethod": WordControl.TestMethod(a[1]); break;
				case "CreateWord": Console.WriteLine("  " + WordControl.CreateWord(Handle.ToInt64(), a[1], a[2], a[3], a[4])); break;
				case "LoadDocument": Console.WriteLine("  " + WordControl.LoadDocument(Handle.ToInt64(), a[1], int.Parse(a[2]))); break;
				case "CloseControl": Console.WriteLine("  " + WordControl.CloseControl(Handle.ToInt32())); break;
				case "LoadAtVSTO": WordControl.LoadAtVSTO(a[1]); break;
				case "KillWordProcess": WordControl.KillWordProcess(); break;
				case "DocumentSave": WordControl.DocumentSave(a[1]); break;
				case "ReDrawWord": WordControl.ReDrawWord(Handle.ToInt32()); break;
				case "EmbedWordInside":
					ImportCompareForm.ITEM_TAG[] items = ReadItems(a[1]);
					Console.WriteLine("  " + WordControl.EmbedWordInside(items.Length, items));
					break;
				case "ExportWordInside":
					ImportCompareForm.ITEM_TAG[] parts = ReadItems(a[1]);
					Print(WordControl.ExportWordInside(parts.Length, int.Parse(a[2]), parts));
					break;
				case "ExportTemplete": Print(WordControl.ExportTemplete()); break;
				case "PageBreak": WordControl.PageBreak(); break;
				case "LeftIndent": WordControl.LeftIndent(float.Parse(a[1])); break;
				case "Header": WordControl.Header(a[1]); break;
				case "Footer": WordControl.Footer(a[1]); break;
				case "InsertText": WordControl.InsertText(a[1], a[2]); break;
				case "ChangeText": WordControl.ChangeText(a[1], bool.Parse(a[2]), int.Parse(a[3])); break;
				case "SetupStyle": WordControl.SetupStyle(int.Parse(a[1])); break;
				case "InsertContents": WordControl.InsertContents(int.Parse(a[1])); break;
				case "UpdateContents": WordControl.UpdateContents(); break;
				case "InsertPageNumber": WordControl.InsertPageNumber(int.Parse(a[1]), int.Parse(a[2]), bool.Parse(a[3])); break;
				case "ExecuteWord": WordControl.ExecuteWord(a[1]); break;
				default: Console.WriteLine("  unknown call"); break;
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_USER && m.WParam.ToInt32() == WU_TEMPLETE)
				Print(WordControl.ExportTemplete());
			base.WndProc(ref m);
		}

		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new HostForm(args[0]));
		}
	}
}
