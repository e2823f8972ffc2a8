// Stand-in for Add-in Express's application event components (AddinExpress.MSO); the host raises each event through Raise<Event>.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
	public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
	public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);
	public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);
	public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);
	public delegate void ADXWordMailMerge_EventHandler(object sender, object document);
	public delegate void ADXWordMailBeforeMerge_EventHandler(object sender, ADXWordMailBeforeMergeEventArgs e);

	public class ADXHostBeforeActionEventArgs : EventArgs
	{
		public ADXHostBeforeActionEventArgs(object hostObject)
		{
			HostObject = hostObject;
		}

		public object HostObject { get; }
		public bool Cancel { get; set; }

		internal bool Raise(object sender, ADXHostBeforeAction_EventHandler handler)
		{
			handler?.Invoke(sender, this);
			return Cancel;
		}
	}

	public class ADXWordMailBeforeMergeEventArgs : ADXHostBeforeActionEventArgs
	{
		public ADXWordMailBeforeMergeEventArgs(object doc) : base(doc)
		{
		}
	}

	/// <summary>
	/// Handlers run only when a caller invokes these Raise methods, synchronously and with this
	/// component as sender; the Add-in Express component instead passes on the running host
	/// application's own events.
	/// </summary>
	public class ADXExcelAppEvents : Component
	{
		public ADXExcelAppEvents(IContainer container)
		{
			container?.Add(this);
		}

		public event ADXHostActiveObject_EventHandler SheetCalculate;
		public event ADXExcelSheet_EventHandler SheetChange;
		public event ADXExcelSheet_EventHandler SheetSelectionChange;
		public event EventHandler AfterCalculate;
		public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;
		public event ADXHostBeforeAction_EventHandler WorkbookBeforePrint;

		public void RaiseSheetCalculate(object sheet) => SheetCalculate?.Invoke(this, sheet);
		public void RaiseSheetChange(object sheet, object range) => SheetChange?.Invoke(this, sheet, range);
		public void RaiseSheetSelectionChange(object sheet, object range) => SheetSelectionChange?.Invoke(this, sheet, range);
		public void RaiseAfterCalculate() => AfterCalculate?.Invoke(this, EventArgs.Empty);
		public bool RaiseWorkbookBeforeClose(object workbook) => new ADXHostBeforeActionEventArgs(workbook).Raise(this, WorkbookBeforeClose);
		public bool RaiseWorkbookBeforePrint(object workbook) => new ADXHostBeforeActionEventArgs(workbook).Raise(this, WorkbookBeforePrint);
	}

	public class ADXWordAppEvents : Component
	{
		public ADXWordAppEvents(IContainer container)
		{
			container?.Add(this);
		}

		public event EventHandler Startup;
		public event ADXHostActiveObject_EventHandler NewDocument;
		public event ADXHostActiveObject_EventHandler DocumentOpen;
		public event ADXHostBeforeAction_EventHandler DocumentBeforeClose;
		public event ADXHostWindow_EventHandler WindowActivate;
		public event ADXWordMailBeforeMerge_EventHandler MailMergeBeforeMerge;
		public event ADXHostBeforeAction_EventHandler MailMergeBeforeRecordMerge;
		public event ADXWordMailMerge_EventHandler MailMergeWizardSendToCustom;

		public void RaiseStartup() => Startup?.Invoke(this, EventArgs.Empty);
		public void RaiseNewDocument(object doc) => NewDocument?.Invoke(this, doc);
		public void RaiseDocumentOpen(object doc) => DocumentOpen?.Invoke(this, doc);
		public void RaiseWindowActivate(object doc, object window) => WindowActivate?.Invoke(this, doc, window);
		public void RaiseMailMergeWizardSendToCustom(object doc) => MailMergeWizardSendToCustom?.Invoke(this, doc);

		public bool RaiseDocumentBeforeClose(object doc) => new ADXHostBeforeActionEventArgs(doc).Raise(this, DocumentBeforeClose);
		public bool RaiseMailMergeBeforeRecordMerge(object doc) => new ADXHostBeforeActionEventArgs(doc).Raise(this, MailMergeBeforeRecordMerge);

		public bool RaiseMailMergeBeforeMerge(object doc)
		{
			ADXWordMailBeforeMergeEventArgs e = new ADXWordMailBeforeMergeEventArgs(doc);
			MailMergeBeforeMerge?.Invoke(this, e);
			return e.Cancel;
		}
	}

	public class ADXAccessAppEvents : Component
	{
		public ADXAccessAppEvents(IContainer container)
		{
			container?.Add(this);
		}

		public event EventHandler OpenDatabase;

		public void RaiseOpenDatabase() => OpenDatabase?.Invoke(this, EventArgs.Empty);
	}
}
