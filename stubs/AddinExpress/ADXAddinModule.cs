// Stand-in for Add-in Express's add-in modules (AddinExpress.MSO): loading by Office, registration, and the host's command bars.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Extensibility;
using Office = Microsoft.Office.Core;
using Excel = Pelmevia.Excel9.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Access = Pelmevia.Access9.Interop.Access;

namespace AddinExpress.MSO
{
	/// <summary>
	/// This stub names only three hosts, whereas Add-in Express's ADXOfficeHostApp also has others,
	/// such as Outlook and PowerPoint.
	/// </summary>
	[Flags]
	public enum ADXOfficeHostApp { ohaNone = 0, ohaExcel = 1, ohaWord = 2, ohaAccess = 4 }

	public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

	public class ADXAddinModule : Component, IDTExtensibility2
	{
		static readonly (ADXOfficeHostApp app, string name)[] apps = { (ADXOfficeHostApp.ohaExcel, "Excel"), (ADXOfficeHostApp.ohaWord, "Word"), (ADXOfficeHostApp.ohaAccess, "Access") };

		public object HostApplication { get; private set; }
		public string AddinName { get; set; }
		public string Description { get; set; }
		public bool RegisterForAllUsers { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public AppDomain ADXAppDomain => AppDomain.CurrentDomain;

		public event ADXEvents_EventHandler AddinInitialize;
		public event ADXEvents_EventHandler AddinStartupComplete;
		public event ADXEvents_EventHandler AddinBeginShutdown;

		public virtual IContainer GetContainer() => null;

		public T[] GetEventComponents<T>() => GetContainer()?.Components.OfType<T>().ToArray() ?? new T[0];

		internal ADXOfficeHostApp HostApp => HostApplication is Excel._Application ? ADXOfficeHostApp.ohaExcel
			: HostApplication is Word._Application ? ADXOfficeHostApp.ohaWord
			: HostApplication is Access._Application ? ADXOfficeHostApp.ohaAccess : ADXOfficeHostApp.ohaNone;

		internal Office.CommandBars HostCommandBars => (HostApplication as Excel._Application)?.CommandBars
			?? (HostApplication as Word._Application)?.CommandBars ?? (HostApplication as Access._Application)?.CommandBars;

		// The bars are built once AddinInitialize has run; a bar whose SupportedApps changes later follows at once.
		public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
		{
			HostApplication = Application;
			AddinInitialize?.Invoke(this, EventArgs.Empty);
			foreach (ADXCommandBar bar in GetEventComponents<ADXCommandBar>())
			{
				bar.Module = this;
				bar.Update();
			}
		}

		public void OnStartupComplete(ref Array custom) => AddinStartupComplete?.Invoke(this, EventArgs.Empty);

		public void OnBeginShutdown(ref Array custom) => AddinBeginShutdown?.Invoke(this, EventArgs.Empty);

		public void OnAddInsUpdate(ref Array custom)
		{
		}

		public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
		{
			UninstallControls();
			HostApplication = null;
		}

		public virtual void UninstallControls()
		{
			foreach (ADXCommandBar bar in GetEventComponents<ADXCommandBar>())
			{
				bar.Module = null;
				bar.Update();
			}
		}

		internal static string ProgId(Type t) => t.GetCustomAttribute<ProgIdAttribute>()?.Value ?? t.FullName;

		// Office's COM add-in entries: Software\Microsoft\Office\<App>\Addins\<ProgId>, in HKLM when registered for all users.
		public static void ADXRegister(Type t)
		{
			using (ADXAddinModule m = (ADXAddinModule)Activator.CreateInstance(t))
			{
				RegistryKey root = m.RegisterForAllUsers ? Registry.LocalMachine : Registry.CurrentUser;
				foreach (var a in apps.Where(a => (m.SupportedApps & a.app) != 0))
					using (RegistryKey key = root.CreateSubKey(@"Software\Microsoft\Office\" + a.name + @"\Addins\" + ProgId(t)))
					{
						key.SetValue("LoadBehavior", 3);
						key.SetValue("FriendlyName", m.AddinName ?? "");
						key.SetValue("Description", m.Description ?? "");
					}
			}
		}

		public static void ADXUnregister(Type t)
		{
			foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
				foreach (var a in apps)
					root.DeleteSubKeyTree(@"Software\Microsoft\Office\" + a.name + @"\Addins\" + ProgId(t), false);
		}
	}

	// An Excel automation add-in is listed as a value named by its ProgId under HKCU\Software\Microsoft\Office\Excel\AutomationAddins.
	public class ADXExcelAddinModule : Component
	{
		internal const string AutomationAddins = @"Software\Microsoft\Office\Excel\AutomationAddins";

		public static void ADXExcelAddinRegister(Type t)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AutomationAddins))
				key.SetValue(ADXAddinModule.ProgId(t), t.AssemblyQualifiedName);
		}

		public static void ADXExcelAddinUnregister(Type t)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AutomationAddins, true))
				key?.DeleteValue(ADXAddinModule.ProgId(t), false);
		}
	}
}
