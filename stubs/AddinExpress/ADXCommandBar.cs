// Stand-in for Add-in Express's command bars and their controls (AddinExpress.MSO), each kept in step with its Office object while shown.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

namespace AddinExpress.MSO
{
	public enum ADXMsoBarPosition { msoBarTop = 1 }
	public enum ADXMsoBarProtection { msoBarNoVerticalDock = 64 }
	public enum ADXMsoButtonState { msoButtonUp = 0, msoButtonDown = -1, msoButtonMixed = 2 }
	public enum ADXMsoButtonStyle { msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }
	public enum ADXMsoComboStyle { msoComboNormal = 0, msoComboLabel = 1 }
	public enum ADXOLItemTypeAction { msiTypeNotChange = 0 }

	public delegate void ADXClick_EventHandler(object sender);
	public delegate void ADXChange_EventHandler(object sender);

	// A bar has an Office bar in the host's CommandBars while its SupportedApps includes the host;
	// CommandBarObj gives it only while it is also Visible.
	public class ADXCommandBar : Component
	{
		internal ADXAddinModule Module;
		Office.CommandBar bar;
		string name;
		ADXOfficeHostApp supportedApps;
		bool visible = true;

		public ADXCommandBar(IContainer container)
		{
			container?.Add(this);
			Controls = new ADXBaseControlCollection(() => bar?.Controls, () => this);
		}

		public ADXBaseControlCollection Controls { get; }
		public string CommandBarTag { get; set; }
		public string Description { get; set; }
		public ADXMsoBarPosition Position { get; set; }
		/// <summary>
		/// Protection, Description, Top, Left, Width and Height are only stored in this stub and
		/// never reach the Office bar; Add-in Express applies them to the command bar it manages.
		/// </summary>
		public ADXMsoBarProtection Protection { get; set; }
		public bool Temporary { get; set; }
		public int UpdateCounter { get; set; }
		public bool UseForRibbon { get; set; }
		public int Top { get; set; }
		public int Left { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public object CommandBarObj => bar != null && visible ? bar : null;

		public string CommandBarName
		{
			get => name;
			set { name = value; if (bar != null) bar.Name = value; }
		}

		public ADXOfficeHostApp SupportedApps
		{
			get => supportedApps;
			set { supportedApps = value; Update(); }
		}

		public bool Visible
		{
			get => visible;
			set { visible = value; if (bar != null) bar.Visible = value; }
		}

		internal void Update()
		{
			bool want = Module?.HostApplication != null && (supportedApps & Module.HostApp) != 0;
			if (want && bar == null)
			{
				bar = Module.HostCommandBars.Add(name, (int)Position, false, Temporary);
				bar.Visible = visible;
				foreach (ADXCommandBarControl c in Controls)
					c.Create(bar.Controls, Missing.Value);
			}
			else if (!want && bar != null)
			{
				foreach (ADXCommandBarControl c in Controls)
					c.Release();
				bar.Delete();
				bar = null;
			}
		}
	}

	public class ADXBaseControlCollection : Collection<ADXCommandBarControl>
	{
		readonly Func<Office.CommandBarControls> hostControls;
		internal readonly Func<ADXCommandBar> Bar;

		internal ADXBaseControlCollection(Func<Office.CommandBarControls> hostControls, Func<ADXCommandBar> bar)
		{
			this.hostControls = hostControls;
			Bar = bar;
		}

		protected override void InsertItem(int index, ADXCommandBarControl item)
		{
			base.InsertItem(index, item);
			item.Owner = this;
			Office.CommandBarControls host = hostControls();
			if (host != null)
				item.Create(host, index + 1);
		}

		/// <summary>
		/// The id argument is ignored here, so the result is always a new custom control of the
		/// given type; in Add-in Express a nonzero id names a built-in Office control to use
		/// instead.
		/// </summary>
		public ADXCommandBarControl Add(Type controlType, string controlTag, int id, int before, bool temporary)
		{
			ADXCommandBarControl c = (ADXCommandBarControl)Activator.CreateInstance(controlType, new object[] { null });
			c.ControlTag = controlTag;
			c.Temporary = temporary;
			Insert(before > 0 && before <= Count ? before - 1 : Count, c);
			return c;
		}

		public ADXCommandBarControl GetControlByControlTag(string controlTag, bool recursive)
		{
			foreach (ADXCommandBarControl c in this)
			{
				ADXCommandBarControl found = c.ControlTag == controlTag ? c : recursive ? (c as ADXCommandBarPopup)?.Controls.GetControlByControlTag(controlTag, true) : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	// Properties the host side can change itself (Enabled, State, Text, ListIndex) are read from the Office control while it exists.
	public abstract class ADXCommandBarControl : Component
	{
		internal ADXBaseControlCollection Owner;
		internal Office.CommandBarControl Host;
		string caption, tooltipText;
		bool enabled = true, visible = true;

		protected ADXCommandBarControl(IContainer container)
		{
			container?.Add(this);
		}

		internal abstract Office.MsoControlType Kind { get; }
		public string ControlTag { get; set; }
		public bool Temporary { get; set; }
		public int UpdateCounter { get; set; }
		/// <summary>
		/// BeginGroup is only stored in this stub and never set on the Office control, so no
		/// separator appears before it; Add-in Express passes it on to the control.
		/// </summary>
		public bool BeginGroup { get; set; }
		public int Top { get; set; }
		public int Left { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public ADXOLItemTypeAction OlItemTypeAction { get; set; }
		public object ControlObj => Host != null && Owner?.Bar()?.CommandBarObj != null ? Host : null;
		public ADXCommandBarButton AsButton => this as ADXCommandBarButton;
		public ADXCommandBarEdit AsEdit => this as ADXCommandBarEdit;
		public ADXCommandBarComboBox AsComboBox => this as ADXCommandBarComboBox;
		public ADXCommandBarDropDownList AsDropDownList => this as ADXCommandBarDropDownList;

		public string Caption
		{
			get => caption;
			set { caption = value; if (Host != null) Host.Caption = value; }
		}

		public string TooltipText
		{
			get => tooltipText;
			set { tooltipText = value; if (Host != null) Host.TooltipText = value; }
		}

		public bool Enabled
		{
			get => Host?.Enabled ?? enabled;
			set { enabled = value; if (Host != null) Host.Enabled = value; }
		}

		public bool Visible
		{
			get => visible;
			set { visible = value; if (Host != null) Host.Visible = value; }
		}

		public void UpdateControlObj(ADXAddinModule module)
		{
		}

		internal virtual void Create(Office.CommandBarControls controls, object before)
		{
			Host = controls.Add(Kind, Missing.Value, Missing.Value, before, Temporary);
			Host.Tag = ControlTag;
			Host.Caption = caption;
			Host.TooltipText = tooltipText;
			Host.Enabled = enabled;
			Host.Visible = visible;
		}

		internal virtual void Release()
		{
			enabled = Enabled;
			Host = null;
		}
	}

	public class ADXCommandBarButton : ADXCommandBarControl
	{
		ADXMsoButtonState state;
		ADXMsoButtonStyle style;
		int image = -1;

		public ADXCommandBarButton(IContainer container) : base(container)
		{
		}

		internal override Office.MsoControlType Kind => Office.MsoControlType.msoControlButton;
		Office.CommandBarButton Button => (Office.CommandBarButton)Host;
		public event ADXClick_EventHandler Click;
		public string DescriptionText { get; set; }
		public ImageList ImageList { get; set; }
		public Color ImageTransparentColor { get; set; }

		public ADXMsoButtonState State
		{
			get => Host != null ? (ADXMsoButtonState)Button.State : state;
			set { state = value; if (Host != null) Button.State = (Office.MsoButtonState)value; }
		}

		public ADXMsoButtonStyle Style
		{
			get => style;
			set { style = value; if (Host != null) Button.Style = (Office.MsoButtonStyle)value; }
		}

		public int Image
		{
			get => image;
			set { image = value; if (Host != null) Button.FaceId = value; }
		}

		internal override void Create(Office.CommandBarControls controls, object before)
		{
			base.Create(controls, before);
			Button.State = (Office.MsoButtonState)state;
			Button.Style = (Office.MsoButtonStyle)style;
			Button.FaceId = image;
			Button.Click += (Office.CommandBarButton ctrl, ref bool cancelDefault) => Click?.Invoke(this);
		}

		internal override void Release()
		{
			state = State;
			base.Release();
		}
	}

	public class ADXCommandBarPopup : ADXCommandBarControl
	{
		public ADXCommandBarPopup(IContainer container) : base(container)
		{
			Controls = new ADXBaseControlCollection(() => (Host as Office.CommandBarPopup)?.Controls, () => Owner?.Bar());
		}

		internal override Office.MsoControlType Kind => Office.MsoControlType.msoControlPopup;
		public ADXBaseControlCollection Controls { get; }

		internal override void Create(Office.CommandBarControls controls, object before)
		{
			base.Create(controls, before);
			foreach (ADXCommandBarControl c in Controls)
				c.Create(((Office.CommandBarPopup)Host).Controls, Missing.Value);
		}

		internal override void Release()
		{
			foreach (ADXCommandBarControl c in Controls)
				c.Release();
			base.Release();
		}
	}

	public class ADXItemCollection : Collection<string>
	{
		readonly ADXCommandBarListControl owner;

		internal ADXItemCollection(ADXCommandBarListControl owner)
		{
			this.owner = owner;
		}

		public void AddRange(string[] items)
		{
			foreach (string s in items)
				Add(s);
		}

		protected override void InsertItem(int index, string item)
		{
			base.InsertItem(index, item);
			owner.ComboBox?.AddItem(item, index + 1);
		}
	}

	// Edit, combo box and drop-down list: ListIndex is 1-based (0 for none), Text follows the chosen item or is free text.
	public abstract class ADXCommandBarListControl : ADXCommandBarControl
	{
		int listIndex;
		string text = "";

		protected ADXCommandBarListControl(IContainer container) : base(container)
		{
			Items = new ADXItemCollection(this);
		}

		internal Office.CommandBarComboBox ComboBox => (Office.CommandBarComboBox)Host;
		public event ADXChange_EventHandler Change;
		public ADXItemCollection Items { get; }
		public int DropDownLines { get; set; }
		public int DropDownWidth { get; set; }

		public int ListIndex
		{
			get => Host != null ? ComboBox.ListIndex : listIndex;
			set
			{
				listIndex = value >= 1 && value <= Items.Count ? value : 0;
				text = listIndex > 0 ? Items[listIndex - 1] : "";
				if (Host != null) ComboBox.ListIndex = value;
			}
		}

		public string Text
		{
			get => Host != null ? ComboBox.Text : text;
			set
			{
				text = value ?? "";
				listIndex = Items.IndexOf(text) + 1;
				if (Host != null) ComboBox.Text = value;
			}
		}

		internal override void Create(Office.CommandBarControls controls, object before)
		{
			base.Create(controls, before);
			foreach (string s in Items)
				ComboBox.AddItem(s, Missing.Value);
			ComboBox.Text = text;
			ComboBox.Change += ctrl => Change?.Invoke(this);
		}

		internal override void Release()
		{
			text = Text;
			listIndex = ListIndex;
			base.Release();
		}
	}

	public class ADXCommandBarEdit : ADXCommandBarListControl
	{
		public ADXCommandBarEdit(IContainer container) : base(container)
		{
		}

		internal override Office.MsoControlType Kind => Office.MsoControlType.msoControlEdit;
	}

	public class ADXCommandBarComboBox : ADXCommandBarListControl
	{
		public ADXCommandBarComboBox(IContainer container) : base(container)
		{
		}

		internal override Office.MsoControlType Kind => Office.MsoControlType.msoControlComboBox;
	}

	public class ADXCommandBarDropDownList : ADXCommandBarListControl
	{
		public ADXCommandBarDropDownList(IContainer container) : base(container)
		{
		}

		internal override Office.MsoControlType Kind => Office.MsoControlType.msoControlDropdown;
		/// <summary>
		/// Style, like DropDownLines and DropDownWidth, is only stored in this stub and never
		/// reaches the Office drop-down; Add-in Express applies it to the control, where
		/// msoComboLabel shows the caption as a label beside the list.
		/// </summary>
		public ADXMsoComboStyle Style { get; set; }
	}
}
