// Stand-in for Windows: the managed part behind libuser32.so (user32.c). It does the window work
// with Windows Forms on this process's windows, Word's OpusApp form included; a window's class
// name is its form's type name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace BelveToStubs
{
	internal static class Win32
	{
		private delegate IntPtr FindFn(string cls, string title);
		private delegate IntPtr ParentFn(IntPtr child, IntPtr parent);
		private delegate int MoveFn(IntPtr wnd, int x, int y, int w, int h, int repaint);
		private delegate int RectFn(IntPtr wnd, IntPtr rect);
		private delegate int MenuFn(IntPtr wnd, int revert);
		private delegate int DrawFn(IntPtr wnd);
		private delegate IntPtr PostFn(IntPtr wnd, int msg, int wParam, int lParam);
		private delegate uint PidFn(IntPtr wnd, IntPtr pid);

		[DllImport("user32.dll")]
		private static extern void StubRegister(IntPtr[] fns);

		private static Delegate[] keep;

		// Windows that exist before they are shown, as Word's does.
		public static List<Form> Windows = new List<Form>();

		// A window keeps the handle that FindWindow gave out, though Windows Forms makes a new one when it is reparented.
		private static Dictionary<IntPtr, Control> handles = new Dictionary<IntPtr, Control>();

		private static IntPtr HandleOf(Control c)
		{
			foreach (KeyValuePair<IntPtr, Control> h in handles)
				if (h.Value == c) return h.Key;
			handles[c.Handle] = c;
			return c.Handle;
		}

		private static Control Of(IntPtr h)
		{
			Control c;
			return handles.TryGetValue(h, out c) && !c.IsDisposed ? c : Control.FromHandle(h);
		}

		public static void Start()
		{
			if (keep != null) return;
			keep = new Delegate[] { new FindFn(FindWindow), new ParentFn(SetParent), new MoveFn(MoveWindow), new RectFn(GetWindowRect),
				new MenuFn((w, r) => 0), new DrawFn(DrawMenuBar), new PostFn(PostMessage), new PidFn(GetWindowThreadProcessId) };
			StubRegister(Array.ConvertAll(keep, d => Marshal.GetFunctionPointerForDelegate(d)));
		}

		private static IntPtr FindWindow(string cls, string title)
		{
			List<Form> forms = new List<Form>(Windows);
			foreach (Form f in System.Windows.Forms.Application.OpenForms) forms.Add(f);
			foreach (Form f in forms)
				if (f.GetType().Name == cls && (title == null || f.Text == title)) return HandleOf(f);
			return IntPtr.Zero;
		}

		private static IntPtr SetParent(IntPtr child, IntPtr parent)
		{
			Control c = Of(child), p = Of(parent);
			if (c == null || p == null) return IntPtr.Zero;
			IntPtr old = c.Parent == null ? IntPtr.Zero : HandleOf(c.Parent);
			// Here a reparented form also loses its border and stops being top-level, which
			// SetParent in Windows does not do.
			Form f = c as Form;
			if (f != null)
			{
				f.TopLevel = false;
				f.FormBorderStyle = FormBorderStyle.None;
			}
			p.Controls.Add(c);
			return old;
		}

		private static int MoveWindow(IntPtr wnd, int x, int y, int w, int h, int repaint)
		{
			Control c = Of(wnd);
			if (c == null) return 0;
			c.Bounds = new System.Drawing.Rectangle(x, y, w, h);
			if (repaint != 0) c.Refresh();
			return 1;
		}

		private static int GetWindowRect(IntPtr wnd, IntPtr rect)
		{
			Control c = Of(wnd);
			if (c == null) return 0;
			System.Drawing.Rectangle r = c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
			Marshal.WriteInt32(rect, 0, r.Left);
			Marshal.WriteInt32(rect, 4, r.Top);
			Marshal.WriteInt32(rect, 8, r.Right);
			Marshal.WriteInt32(rect, 12, r.Bottom);
			return 1;
		}

		private static int DrawMenuBar(IntPtr wnd)
		{
			Control c = Of(wnd);
			if (c != null) c.Invalidate();
			return c == null ? 0 : 1;
		}

		// Queued: the message reaches the control's WndProc later, on the control's own thread.
		private static IntPtr PostMessage(IntPtr wnd, int msg, int wParam, int lParam)
		{
			Control c = Of(wnd);
			if (c == null) return IntPtr.Zero;
			MethodInfo proc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			c.BeginInvoke(new MethodInvoker(() =>
			{
				object[] args = { Message.Create(wnd, msg, new IntPtr(wParam), new IntPtr(lParam)) };
				proc.Invoke(c, args);
			}));
			return new IntPtr(1);
		}

		/// <summary>
		/// pid is written without a null check, though Windows accepts a null pointer there; the id
		/// returned is the calling thread's managed id, not the id of the window's thread as in
		/// Windows.
		/// </summary>
		private static uint GetWindowThreadProcessId(IntPtr wnd, IntPtr pid)
		{
			OpusApp word = Of(wnd) as OpusApp;
			Marshal.WriteInt32(pid, word != null ? word.process.Id : Process.GetCurrentProcess().Id);
			return (uint)System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
	}
}
