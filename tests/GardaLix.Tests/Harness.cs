// Test helpers: connecting the add-in as the host does, reaching its parts, pressing its bars and answering its dialogs.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using OfficeStandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GardaLix.Tests
{
	static class Harness
	{
		// Connects the add-in; between its initialization (the licence is refused) and its startup, the test sets the
		// bars' SupportedApps as AddinInit's licensed branch does.
		public static AddinModule Connect(HostApplication host)
		{
			AddinModule addin = new AddinModule();
			host.Connect(addin, () =>
			{
				Get<ADXCommandBar>(addin, "adxWBCCommandBar").SupportedApps = ADXOfficeHostApp.ohaWord | ADXOfficeHostApp.ohaExcel | ADXOfficeHostApp.ohaAccess;
				Get<ADXCommandBar>(addin, "adxCommandBarFontware").SupportedApps = ADXOfficeHostApp.ohaExcel;
			});
			return addin;
		}

		// Connects the add-in, runs the job and shuts the host down (which also removes the mouse hook).
		public static void Run(HostApplication host, Action<AddinModule> job)
		{
			AddinModule addin = Connect(host);
			try
			{
				job(addin);
			}
			finally
			{
				host.Shutdown();
			}
		}

		public static T Get<T>(object o, string field) =>
			(T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

		public static object Call(object o, string method, params object[] args) =>
			o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);

		// The user clicks a button of a bar, or picks an item (1-based index) or types text in a list.
		public static bool Click(AddinModule addin, string button) => ((ButtonImpl)Get<ADXCommandBarControl>(addin, button).ControlObj).UserClick();
		public static bool Change(AddinModule addin, string list, object value) => ((ComboImpl)Get<ADXCommandBarControl>(addin, list).ControlObj).UserChange(value);

		// Answers the next modal dialog with the button of that text, once it is open.
		public static void Answer(string button)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				Button b = dialog?.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == button);
				if (b == null)
					return;
				timer.Dispose();
				b.PerformClick();
			};
			timer.Start();
		}
	}
}
