// Stand-in for Office's shared command bar types (Microsoft.Office.Core): the members the add-in and the Add-in Express stand-in call.
using System.Collections;

namespace Microsoft.Office.Core
{
	public enum MsoControlType { msoControlButton = 1, msoControlEdit = 2, msoControlDropdown = 3, msoControlComboBox = 4, msoControlPopup = 10 }
	public enum MsoButtonState { msoButtonUp = 0, msoButtonDown = -1, msoButtonMixed = 2 }
	public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
	public delegate void _CommandBarComboBoxEvents_ChangeEventHandler(CommandBarComboBox Ctrl);

	public interface CommandBars : IEnumerable
	{
		CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
		CommandBarControl FindControl(object Type, object Id, object Tag, object Visible);
	}

	public interface CommandBar
	{
		string Name { get; set; }
		bool Visible { get; set; }
		CommandBarControls Controls { get; }
		CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive);
		void Delete();
	}

	public interface CommandBarControls : IEnumerable
	{
		CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary);
		int Count { get; }
		CommandBarControl this[object Index] { get; }
	}

	public interface CommandBarControl
	{
		MsoControlType Type { get; }
		int Id { get; }
		string Parameter { get; set; }
		string Tag { get; set; }
		string Caption { get; set; }
		string TooltipText { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		CommandBarControl Copy(object Bar, object Before);
	}

	public interface CommandBarButton : CommandBarControl
	{
		MsoButtonState State { get; set; }
		MsoButtonStyle Style { get; set; }
		int FaceId { get; set; }
		void Execute();
		void CopyFace();
		void PasteFace();
		event _CommandBarButtonEvents_ClickEventHandler Click;
	}

	public interface _CommandBarComboBox : CommandBarControl
	{
		string Text { get; set; }
		int ListIndex { get; set; }
		void AddItem(string Text, object Index);
		void Clear();
	}

	public interface CommandBarComboBox : _CommandBarComboBox
	{
		event _CommandBarComboBoxEvents_ChangeEventHandler Change;
	}

	public interface CommandBarPopup : CommandBarControl
	{
		CommandBarControls Controls { get; }
	}
}
