// Stand-in for Office loading the add-in: registers it, opens a stand-in Excel, Word or Access, connects GardaLix.AddinModule,
// prints the bars it shows and shuts it down.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using GardaLix;
using OfficeStandIn;

namespace OfficeHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			string app = args.Length == 1 ? args[0].ToLowerInvariant() : "";
			if (app != "excel" && app != "word" && app != "access")
			{
				Console.Error.WriteLine("usage: OfficeHost excel|word|access");
				return 2;
			}
			// As regasm does: each type's COM register function.
			foreach (Type t in typeof(AddinModule).Assembly.GetExportedTypes())
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.IsDefined(typeof(ComRegisterFunctionAttribute))))
					m.Invoke(null, new object[] { t });

			HostApplication host = app == "excel" ? new ExcelApplication() : app == "word" ? (HostApplication)new WordApplication() : new AccessApplication();
			if (host is WordApplication word)
				word.NewDocument();
			AddinModule addin = new AddinModule();
			host.Connect(addin);
			if (host is AccessApplication access)
				access.OpenDatabase("db1.mdb");

			Console.WriteLine("GardaLix in " + app + ":");
			foreach (ADXCommandBar bar in addin.GetContainer().Components.OfType<ADXCommandBar>())
			{
				Console.WriteLine("bar \"{0}\": {1}, Visible {2}, SupportedApps {3}", bar.CommandBarName,
					bar.CommandBarObj != null ? "shown" : "hidden", bar.Visible, bar.SupportedApps);
				foreach (ADXCommandBarControl c in bar.Controls)
					Print(c, "  ");
			}
			host.Shutdown();
			return 0;
		}

		static void Print(ADXCommandBarControl c, string indent)
		{
			string line = indent + (string.IsNullOrEmpty(c.Caption) ? c.TooltipText : c.Caption) + ": Enabled " + c.Enabled;
			if (c is ADXCommandBarButton button)
				line += ", State " + button.State;
			if (c is ADXCommandBarListControl list)
				line += ", ListIndex " + list.ListIndex + ", Text \"" + list.Text + "\"";
			Console.WriteLine(line);
			if (c is ADXCommandBarPopup popup)
				foreach (ADXCommandBarControl sub in popup.Controls)
					Print(sub, indent + "  ");
		}
	}
}
