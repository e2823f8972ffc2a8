// Stand-in for an Office application's command bars (Microsoft.Office.Core), in memory; each bar keeps its floating
// window (class "MsoCommandBar", the bar's name) in the user32 stand-in, visible while the bar is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;

namespace OfficeStandIn
{
	public class CommandBarsImpl : Office.CommandBars
	{
		public readonly List<CommandBarImpl> Bars = new List<CommandBarImpl>();
		internal int FaceClipboard;

		/// <summary>
		/// Position, MenuBar and Temporary are ignored and only the name is used; Office docks the
		/// bar by Position, can make it the menu bar, and drops a temporary bar when the
		/// application closes.
		/// </summary>
		Office.CommandBar Office.CommandBars.Add(object Name, object Position, object MenuBar, object Temporary) => Add(Name as string ?? "");

		// A new bar is hidden, as in Office.
		public CommandBarImpl Add(string name)
		{
			CommandBarImpl bar = new CommandBarImpl(this, name);
			Bars.Add(bar);
			return bar;
		}

		public Office.CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null) =>
			Bars.Select(b => b.FindControl(Type, Id, Tag, Visible, true)).FirstOrDefault(c => c != null);

		public IEnumerator GetEnumerator() => new HostEnumerator(Bars);

		internal static bool Given(object criterion) => criterion != null && !(criterion is Missing);
	}

	public class CommandBarImpl : Office.CommandBar
	{
		internal readonly CommandBarsImpl Owner;

		internal CommandBarImpl(CommandBarsImpl owner, string name)
		{
			Owner = owner;
			Name = name;
			Controls = new ControlsImpl(this, null);
		}

		string name;
		bool visible;

		public string Name
		{
			get => name;
			set { Window(false); name = value; Window(visible); }
		}

		public bool Visible
		{
			get => visible;
			set { visible = value; Window(value); }
		}

		[DllImport("user32")]
		static extern IntPtr StandInWindow(string cls, string title, int visible);

		void Window(bool shown)
		{
			if (name != null)
				StandInWindow("MsoCommandBar", name, shown ? 1 : 0);
		}
		public ControlsImpl Controls { get; }
		Office.CommandBarControls Office.CommandBar.Controls => Controls;

		public Office.CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null) =>
			Controls.Find(Type, Id, Tag, Visible, Recursive is bool r && r);

		public void Delete()
		{
			Window(false);
			Owner.Bars.Remove(this);
		}
	}

	public class ControlsImpl : Office.CommandBarControls
	{
		public readonly List<ControlImpl> Items = new List<ControlImpl>();
		readonly CommandBarImpl bar;
		readonly PopupImpl popup;

		internal ControlsImpl(CommandBarImpl bar, PopupImpl popup)
		{
			this.bar = bar;
			this.popup = popup;
		}

		internal CommandBarImpl Bar => bar ?? popup.Owner.Bar;
		internal bool Shown => popup != null ? popup.Usable : bar.Visible;
		public int Count => Items.Count;
		/// <summary>
		/// Only a number is accepted, and it is 1-based; Office also takes a control's caption as
		/// the index, which here fails in Convert.ToInt32.
		/// </summary>
		public Office.CommandBarControl this[object Index] => Items[Convert.ToInt32(Index) - 1];
		public IEnumerator GetEnumerator() => new HostEnumerator(Items);

		// Type defaults to a button, Id to 1 (a custom control); Before is a 1-based position.
		public Office.CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
		{
			Office.MsoControlType type = Type is Office.MsoControlType t ? t : Office.MsoControlType.msoControlButton;
			ControlImpl c = type == Office.MsoControlType.msoControlButton ? new ButtonImpl()
				: type == Office.MsoControlType.msoControlPopup ? (ControlImpl)new PopupImpl() : new ComboImpl();
			c.Type = type;
			// A built-in Id is only recorded; Office instead adds the built-in control with that
			// Id, bringing its own caption, face and action.
			c.Id = Id is int id ? id : 1;
			c.Parameter = Parameter as string ?? "";
			c.Owner = this;
			Items.Insert(Before is int b && b >= 1 && b <= Items.Count ? b - 1 : Items.Count, c);
			return c;
		}

		internal Office.CommandBarControl Find(object type, object id, object tag, object visible, bool recursive)
		{
			foreach (ControlImpl c in Items)
			{
				if ((!CommandBarsImpl.Given(type) || Equals(type, c.Type)) && (!CommandBarsImpl.Given(id) || Equals(id, c.Id))
					&& (!CommandBarsImpl.Given(tag) || Equals(tag, c.Tag)) && (!(visible is bool v && v) || c.Visible))
					return c;
				Office.CommandBarControl inner = recursive && c is PopupImpl p ? p.Controls.Find(type, id, tag, visible, true) : null;
				if (inner != null)
					return inner;
			}
			return null;
		}
	}

	public abstract class ControlImpl : Office.CommandBarControl
	{
		public ControlsImpl Owner { get; internal set; }
		public Office.MsoControlType Type { get; internal set; }
		public int Id { get; internal set; }
		public string Parameter { get; set; }
		public string Tag { get; set; }
		public string Caption { get; set; }
		public string TooltipText { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;

		// What a user can reach: the control and every container up to its bar are visible and enabled.
		public bool Usable => Visible && Enabled && Owner.Shown;

		public Office.CommandBarControl Copy(object Bar = null, object Before = null)
		{
			ControlImpl c = (ControlImpl)((Bar as Office.CommandBar)?.Controls ?? Owner).Add(Type, Id, Parameter, Before, true);
			c.Tag = Tag;
			c.Caption = Caption;
			c.TooltipText = TooltipText;
			c.Enabled = Enabled;
			c.Visible = Visible;
			c.CopyFrom(this);
			return c;
		}

		protected virtual void CopyFrom(ControlImpl source)
		{
		}
	}

	public class ButtonImpl : ControlImpl, Office.CommandBarButton
	{
		public Office.MsoButtonState State { get; set; }
		public Office.MsoButtonStyle Style { get; set; }
		public int FaceId { get; set; }
		// Host-side: a toggle button flips its State when executed; Action is its built-in work (kept by a copy).
		public bool Toggle;
		public Action<ButtonImpl> Action;
		public event Office._CommandBarButtonEvents_ClickEventHandler Click;

		// Click handlers run first; unless one cancels the default, the button toggles and does its built-in work.
		public void Execute()
		{
			bool cancelDefault = false;
			Click?.Invoke(this, ref cancelDefault);
			if (cancelDefault)
				return;
			if (Toggle)
				State = State == Office.MsoButtonState.msoButtonDown ? Office.MsoButtonState.msoButtonUp : Office.MsoButtonState.msoButtonDown;
			Action?.Invoke(this);
		}

		public bool UserClick()
		{
			if (!Usable)
				return false;
			Execute();
			return true;
		}

		/// <summary>
		/// The face is kept as a FaceId on the owning CommandBars, not on the system clipboard as
		/// Office does, so PasteFace gets only what CopyFace last stored there.
		/// </summary>
		public void CopyFace() => Owner.Bar.Owner.FaceClipboard = FaceId;
		public void PasteFace() => FaceId = Owner.Bar.Owner.FaceClipboard;

		protected override void CopyFrom(ControlImpl source)
		{
			ButtonImpl b = (ButtonImpl)source;
			State = b.State;
			Style = b.Style;
			FaceId = b.FaceId;
			Toggle = b.Toggle;
			Action = b.Action;
		}
	}

	// Edit, combo box or drop-down list: ListIndex is 1-based (0 for none); Text follows the chosen item or is free text.
	public class ComboImpl : ControlImpl, Office.CommandBarComboBox
	{
		public readonly List<string> Items = new List<string>();
		int listIndex;
		string text = "";
		public event Office._CommandBarComboBoxEvents_ChangeEventHandler Change;

		public int ListIndex
		{
			get => listIndex;
			set
			{
				listIndex = value >= 1 && value <= Items.Count ? value : 0;
				text = listIndex > 0 ? Items[listIndex - 1] : "";
			}
		}

		public string Text
		{
			get => text;
			set
			{
				text = value ?? "";
				listIndex = Items.IndexOf(text) + 1;
			}
		}

		public void AddItem(string Text, object Index = null)
		{
			int i = Index is int n && n >= 1 && n <= Items.Count ? n - 1 : Items.Count;
			Items.Insert(i, Text);
			if (listIndex > i)
				listIndex++;
		}

		public void Clear()
		{
			Items.Clear();
			ListIndex = 0;
		}

		// A user's choice: an int picks that 1-based item, a string is typed in.
		public bool UserChange(object textOrIndex)
		{
			if (!Usable)
				return false;
			if (textOrIndex is int i)
				ListIndex = i;
			else
				Text = textOrIndex as string;
			Change?.Invoke(this);
			return true;
		}

		protected override void CopyFrom(ControlImpl source)
		{
			Items.AddRange(((ComboImpl)source).Items);
			Text = ((ComboImpl)source).Text;
		}
	}

	public class PopupImpl : ControlImpl, Office.CommandBarPopup
	{
		public PopupImpl()
		{
			Controls = new ControlsImpl(null, this);
		}

		public ControlsImpl Controls { get; }
		Office.CommandBarControls Office.CommandBarPopup.Controls => Controls;
	}
}
