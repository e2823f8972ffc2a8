// Stand-in for Access: a database, forms and reports with controls, the Toolbox, WizHook, references and BFAddin.mda's part, in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Office = Microsoft.Office.Core;
using Access = Pelmevia.Access9.Interop.Access;

namespace OfficeStandIn
{
	public class AccessApplication : HostApplication, Access._Application, Access.WizHook, Access.References
	{
		public readonly AccessObjects Forms = new AccessObjects(), Reports = new AccessObjects();
		public readonly List<string> ReferencedFiles = new List<string>();
		// What BFAddin.CacheQuadeTiaObject keeps (the add-in), and the folder WizHook gives as Office's add-ins folder.
		public object CachedAddin { get; private set; }
		public string AddinsFolder { get; set; } = Path.Combine(Path.GetTempPath(), "OfficeStandIn", "AddIns");
		public string DatabaseName { get; private set; }
		public AccessForm Current { get; private set; }
		Access.AcObjectType currentType = Access.AcObjectType.acDefault;
		bool placing;
		int wizKey;

		// The Toolbox's More Controls popup holds the barcode control's button; executing it (or a copy) starts placing one.
		public AccessApplication()
		{
			PopupImpl more = (PopupImpl)CommandBars.Add("Toolbox").Controls.Add(Office.MsoControlType.msoControlPopup);
			more.Caption = "More Controls";
			((ButtonImpl)more.Controls.Add(Office.MsoControlType.msoControlButton, 642, "{C6468E88-B328-4AA1-B1BD-351439BADCC6}")).Action = b => placing = true;
		}

		Office.CommandBars Access._Application.CommandBars => CommandBars;
		Access.Forms Access._Application.Forms => Forms;
		Access.Reports Access._Application.Reports => Reports;
		Access.WizHook Access._Application.WizHook => this;
		Access.References Access._Application.References => this;
		public Access.AcObjectType CurrentObjectType => currentType;
		public string CurrentObjectName => Current?.Name ?? "";
		/// <summary>
		/// CurrentDb gives the name passed to OpenDatabase, or null before any call, where Access
		/// returns a DAO Database object for the open database.
		/// </summary>
		public object CurrentDb() => DatabaseName;

		/// <summary>
		/// Any nonzero Key unlocks OfficeAddInDir in this stub; Access's WizHook answers only after
		/// one particular Key value has been set.
		/// </summary>
		int Access.WizHook.Key { set => wizKey = value; }

		string Access.WizHook.OfficeAddInDir() => wizKey == 0 ? "" : Directory.CreateDirectory(AddinsFolder).FullName + Path.DirectorySeparatorChar;

		Access.Reference Access.References.AddFromFile(string FileName)
		{
			if (!File.Exists(FileName))
				throw new COMException("File not found: " + FileName);
			if (ReferencedFiles.Any(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileNameWithoutExtension(FileName)))
				throw new COMException("Name conflicts with existing module, project, or object library.");
			ReferencedFiles.Add(FileName);
			return new AccessReference();
		}

		// Only BFAddin.mda's CacheQuadeTiaObject, which keeps its argument, and only while BFAddin is referenced.
		public object Run(string Procedure, ref object Arg1, ref object Arg2, ref object Arg3, ref object Arg4, ref object Arg5,
			ref object Arg6, ref object Arg7, ref object Arg8, ref object Arg9, ref object Arg10,
			ref object Arg11, ref object Arg12, ref object Arg13, ref object Arg14, ref object Arg15,
			ref object Arg16, ref object Arg17, ref object Arg18, ref object Arg19, ref object Arg20,
			ref object Arg21, ref object Arg22, ref object Arg23, ref object Arg24, ref object Arg25,
			ref object Arg26, ref object Arg27, ref object Arg28, ref object Arg29)
		{
			if (!string.Equals(Procedure, "BFAddin.CacheQuadeTiaObject", StringComparison.OrdinalIgnoreCase)
				|| !ReferencedFiles.Any(f => string.Equals(Path.GetFileNameWithoutExtension(f), "BFAddin", StringComparison.OrdinalIgnoreCase)))
				throw new COMException("Microsoft Access can't find the procedure '" + Procedure + ".'", unchecked((int)0x800A09D5));
			CachedAddin = Arg1;
			return null;
		}

		public void OpenDatabase(string name)
		{
			DatabaseName = name;
			RaiseEvents<ADXAccessAppEvents>(a => a.RaiseOpenDatabase());
		}

		public AccessForm OpenForm(string name) => Open(Forms, name, Access.AcObjectType.acForm);

		public AccessForm OpenReport(string name) => Open(Reports, name, Access.AcObjectType.acReport);

		AccessForm Open(AccessObjects list, string name, Access.AcObjectType type)
		{
			AccessForm form = list.Items.Find(f => f.Name == name);
			if (form == null)
				list.Items.Add(form = new AccessForm(name));
			Current = form;
			currentType = type;
			return form;
		}

		// The user draws the control being placed on the current form or report; BFAddin.mda's CreateBarcode wizard
		// then calls the cached add-in back, late-bound as VBA does. Null when nothing is being placed.
		public AccessControl PlaceControl()
		{
			if (!placing || Current == null)
				return null;
			placing = false;
			AccessControl control = new AccessControl("ActiveXCtl" + Current.Controls.Count, new SeldeZa.QuadeTiaXClass());
			Current.Controls.Add(control);
			Current.ActiveControl = control;
			CachedAddin?.GetType().InvokeMember("AccessCreateCallback", BindingFlags.InvokeMethod, null, CachedAddin, new object[] { control.Name });
			return control;
		}

		// The user clicks a control: its form or report becomes current with the control active; true if the hook swallowed it.
		public bool ClickControl(AccessForm form, AccessControl control, int x = 0, int y = 0)
		{
			Current = form;
			currentType = Reports.Items.Contains(form) ? Access.AcObjectType.acReport : Access.AcObjectType.acForm;
			form.ActiveControl = control;
			return Click(x, y);
		}
	}

	public class AccessObjects : Access.Forms, Access.Reports
	{
		public readonly List<AccessForm> Items = new List<AccessForm>();

		public int Count => Items.Count;

		public AccessForm this[object Item] => Item is string name
			? Items.Find(f => f.Name == name) ?? throw new COMException("The form or report name '" + name + "' is misspelled or refers to one that isn't open.", unchecked((int)0x800A0992))
			: Items[Convert.ToInt32(Item)];

		Access.Form Access.Forms.this[object Item] => this[Item];
		Access.Report Access.Reports.this[object Item] => this[Item];
	}

	public class AccessForm : Access.Form, Access.Report
	{
		public readonly List<AccessControl> Controls = new List<AccessControl>();
		public string Name { get; }
		public AccessControl ActiveControl { get; set; }

		public AccessForm(string name)
		{
			Name = name;
		}

		Access._Control Access.Form.ActiveControl => ActiveControl ?? throw new COMException("There is no active control.", unchecked((int)0x800A09AA));
		Access._Control Access.Report.ActiveControl => ((Access.Form)this).ActiveControl;
	}

	public class AccessControl : Access._Control
	{
		public string Name { get; }
		public object Object { get; }

		public AccessControl(string name, object obj)
		{
			Name = name;
			Object = obj;
		}
	}

	public class AccessReference : Access.Reference
	{
	}
}
