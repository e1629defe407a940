// Stand-in for the Office command bars that Word offers: the bars "Standard", "Whole Table" (the
// table's context menu) and "Ribbon", each holding buttons; a button's Execute is the user's click.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBarControl
	{
		internal CommandBar bar;
		public bool Visible { get; set; }
		public string Tag { get; set; }
		public string Caption { get; set; }

		public void Delete(object Temporary)
		{
			bar.Controls.list.Remove(this);
		}
	}

	public class CommandBarButton : CommandBarControl
	{
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public void Execute()
		{
			bool cancel = false;
			if (Click != null) Click(this, ref cancel);
		}
	}

	public class CommandBarControls
	{
		internal List<CommandBarControl> list = new List<CommandBarControl>();
		private CommandBar bar;
		internal CommandBarControls(CommandBar b) { bar = b; }

		/// <summary>
		/// Type, Id, Before and Temporary are ignored, so a button is always appended, where Office
		/// creates the control type asked for at the given place.
		/// </summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarControl c = new CommandBarButton { bar = bar, Visible = true, Tag = "", Caption = "" };
			list.Add(c);
			return c;
		}
	}

	public class CommandBar
	{
		internal CommandBar(string name, int height) { Name = name; Height = height; Controls = new CommandBarControls(this); }
		public string Name { get; private set; }
		public int Height { get; set; }
		public CommandBarControls Controls { get; private set; }

		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
		{
			return Controls.list.Find(c => object.Equals(c.Tag, Tag) && (!(Type is MsoControlType) || c is CommandBarButton));
		}
	}

	public class CommandBars
	{
		private List<CommandBar> list = new List<CommandBar> { new CommandBar("Standard", 26), new CommandBar("Whole Table", 0), new CommandBar("Ribbon", 150) };

		public int Count { get { return list.Count; } }
		public CommandBar this[int Index] { get { return list[Index - 1]; } }
		public bool LargeButtons { get; set; }
	}
}
