using System.IO;
using System.Threading.Tasks;
using AddinExpress.MSO;
using Microsoft.Win32;
using OfficeStandIn;
using SeldeZa;
using Office = Microsoft.Office.Core;
using Xunit;

namespace GardaLix.Tests
{
	public class AccessTests
	{
		/// <summary>
		/// {0} is filled with each entry of Versions; the tests open the QuadeTia subkey under it.
		/// </summary>
		const string Wizards = "Software\\Microsoft\\Office\\{0}\\Access\\Wizards\\Control Wizards\\BarcodeMaker.QuadeTiaXCtrl.1";
		static readonly string[] Versions = { "9.0", "10.0", "11.0", "12.0" };

		/// <summary>
		/// A random folder name under the temp path keeps each test's BFAddin.mda apart from the
		/// others.
		/// </summary>
		static AccessApplication NewAccess() => new AccessApplication
		{
			AddinsFolder = Path.Combine(Path.GetTempPath(), "GardaLixAccess", Path.GetRandomFileName())
		};

		// Removes the wizard keys (nothing else is kept under the version keys here) and the add-ins folder.
		static void CleanUp(AccessApplication access)
		{
			// The false argument lets the delete pass quietly when a version key was never
			// written.
			foreach (string v in Versions)
				Registry.LocalMachine.DeleteSubKeyTree("Software\\Microsoft\\Office\\" + v, false);
			if (Directory.Exists(access.AddinsFolder))
				Directory.Delete(access.AddinsFolder, true);
		}

		// Connects in a new Access, runs the job, shuts Access down and cleans up.
		static void Run(System.Action<AccessApplication, AddinModule> job)
		{
			AccessApplication access = NewAccess();
			try
			{
				// CleanUp sits in finally, so the keys and folder go even when an assert inside
				// the job throws.
				Harness.Run(access, addin => job(access, addin));
			}
			finally
			{
				CleanUp(access);
			}
		}

		[Fact]
		public void StartUpWritesTheWizardKeysAndCopiesTheDatabaseOnce()
		{
			AccessApplication access = NewAccess();
			string mda = Path.Combine(access.AddinsFolder, "BFAddin.mda");
			try
			{
				// One Connect followed by Shutdown is a whole start-up; it must leave the database
				// copied and the keys written for all four versions.
				Harness.Connect(access);
				access.Shutdown();
				Assert.True(File.Exists(mda));
				foreach (string v in Versions)
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Format(Wizards, v) + "\\QuadeTia"))
					{
						Assert.Equal("", key.GetValue("Default"));
						// "Can Edit" must read back as the int 1 (a DWORD value), not as the
						// string "1".
						Assert.Equal(1, key.GetValue("Can Edit"));
						Assert.Equal("QuadeTia Wizard", key.GetValue("Description"));
						Assert.Equal("CreateBarcode", key.GetValue("Function"));
						Assert.Equal(mda, key.GetValue("Library"));
					}
				// A copy already there is never overwritten.
				File.WriteAllText(mda, "user's copy");
				// A second start-up runs against the same folder, which now holds a changed file.
				Harness.Connect(access);
				access.Shutdown();
				Assert.Equal("user's copy", File.ReadAllText(mda));
			}
			finally
			{
				CleanUp(access);
			}
		}

		[Fact]
		public void OpeningADatabaseCachesTheAddin() => Run((access, addin) =>
		{
			// Before any database is open nothing is cached. Opening one must cache this very
			// add-in instance and add exactly one referenced file.
			Assert.Null(access.CachedAddin);
			access.OpenDatabase("Orders.mdb");
			Assert.Same(addin, access.CachedAddin);
			Assert.Single(access.ReferencedFiles);
		});

		[Fact]
		public void CreateThenPlacingAControlGivesABarcodeWithTheToolbarsSymbologyAndTheAccessBit() => Run((access, addin) =>
		{
			access.OpenDatabase("Orders.mdb");
			access.OpenForm("Labels");
			// The symbology is picked on the bar before Create, so the new control must take it.
			Harness.Change(addin, "adxCommandBarDropDownListSym", "Code 93");
			Harness.Click(addin, "adxCommandBarButtonCreate");
			Assert.False(Harness.Get<ADXCommandBarButton>(addin, "adxCommandBarButtonCreate").Visible);
			QuadeTiaXClass first = (QuadeTiaXClass)access.PlaceControl().Object;
			Assert.Equal(5, first.Symbology);
			// 0x4400000 is DefaultReserved (0x400000) with 0x4000000 also set; the low licensed
			// bit stays clear.
			Assert.Equal(0x4400000u, first.dwReserved);
			// The Toolbox button copied onto the bar places the next one; the wizard applies the toolbar only once.
			Office.CommandBar bar = (Office.CommandBar)Harness.Get<ADXCommandBar>(addin, "adxWBCCommandBar").CommandBarObj;
			// UserClick must report that the click was taken for the button found on the bar by
			// its Id.
			Assert.True(((ButtonImpl)bar.FindControl(Office.MsoControlType.msoControlButton, 642, null, null, null)).UserClick());
			AccessControl second = access.PlaceControl();
			QuadeTiaXClass bc = (QuadeTiaXClass)second.Object;
			Assert.Equal(5, bc.Symbology);
			// The control's symbology is changed after placing, so a wizard callback that
			// re-applied the toolbar would set it back to 5.
			bc.Symbology = 1;
			// With the symbology kept at 1, the bar's drop-down must now follow the control
			// instead.
			Harness.Call(addin, "AccessCreateCallback", second.Name);
			Assert.Equal(1, bc.Symbology);
			Assert.Equal("Code 3 of 9 Full ASCII", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarDropDownListSym").Text);
			Assert.Equal(0x4400000u, bc.dwReserved);
		});

		[Fact]
		public void AClickSelectsAFormsBarcode() => Run((access, addin) =>
		{
			AccessForm form = access.OpenForm("Labels");
			// Two barcodes sit on Labels, and a second form, Other, is opened afterwards. The
			// click must therefore find the barcode on a form that is not the one opened last.
			QuadeTiaXClass bc = new QuadeTiaXClass { Symbology = 1 }, other = new QuadeTiaXClass();
			AccessControl control = new AccessControl("ActiveXCtl0", bc), otherControl = new AccessControl("ActiveXCtl1", other);
			form.Controls.Add(control);
			form.Controls.Add(otherControl);
			access.OpenForm("Other");
			access.ClickControl(form, control);
			Assert.Same(bc, Harness.Get<object>(addin, "CurrentBarcode"));
			Assert.Equal("Code 3 of 9 Full ASCII", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarDropDownListSym").Text);
			// Edit activates it in place; while it is UI-active a click selects nothing else.
			Harness.Click(addin, "adxCommandBarButtonEdit");
			Assert.True(bc.UIActive());
			// A click on the other control while bc is UI-active must leave bc current.
			access.ClickControl(form, otherControl);
			Assert.Same(bc, Harness.Get<object>(addin, "CurrentBarcode"));
		});

		[Fact]
		public void EditBeforeAnyClickLeavesTheQueryBarcodeForShutdown()
		{
			AccessApplication access = NewAccess();
			// Connect is called directly instead of through Run so that Shutdown can be run with a
			// time limit in finally.
			AddinModule addin = Harness.Connect(access);
			try
			{
				access.OpenDatabase("Orders.mdb");
				// Edit with a database open but no barcode clicked yet must still report the click
				// as taken.
				Assert.True(Harness.Click(addin, "adxCommandBarButtonEdit"));
			}
			finally
			{
				// Bounded: a release loop spinning on an already released wrapper fails the test, not the run.
				Assert.True(Task.Run(() => access.Shutdown()).Wait(30000));
				CleanUp(access);
			}
		}
	}
}
