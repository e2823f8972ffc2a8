/*
 * Checks how the add-in starts in Excel and how a double-click on an embedded barcode is handled.
 * The first test connects by itself, so it can look at both bars inside the callback that runs
 * between initialization, where the licence is refused, and startup. It then sets SupportedApps
 * the way Harness.Connect does. The second test runs inside Harness.Run.
 */
using System.Linq;
using AddinExpress.MSO;
using OfficeStandIn;
using SeldeZa;
using Xunit;

namespace GardaLix.Tests
{
	public class StartTests
	{
		[Fact]
		public void ExcelStartsBehindTheLicenceCheckWithCode128AndTheFontsDefaults()
		{
			ExcelApplication excel = new ExcelApplication();
			AddinModule addin = new AddinModule();
			ADXCommandBar activeX = Harness.Get<ADXCommandBar>(addin, "adxWBCCommandBar");
			ADXCommandBar fonts = Harness.Get<ADXCommandBar>(addin, "adxCommandBarFontware");
			excel.Connect(addin, () =>
			{
				// Inside the callback the ActiveX bar has no command bar object yet, and the fonts
				// bar supports no host.
				Assert.Null(activeX.CommandBarObj);
				Assert.Equal(ADXOfficeHostApp.ohaNone, fonts.SupportedApps);
				activeX.SupportedApps = ADXOfficeHostApp.ohaWord | ADXOfficeHostApp.ohaExcel;
				fonts.SupportedApps = ADXOfficeHostApp.ohaExcel;
			});
			try
			{
				// Once SupportedApps is set, startup builds the ActiveX bar with 13 symbologies,
				// Code 128 selected, and the fonts defaults of Medium and 36.
				Assert.NotNull(activeX.CommandBarObj);
				ADXCommandBarDropDownList sym = Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarDropDownListSym");
				Assert.Equal(13, sym.Items.Count);
				Assert.Equal("Code 128", sym.Text);
				Assert.Equal("Medium", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListResolutions").Text);
				Assert.Equal("36", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListSizes").Text);
				// ListIndex is 1-based, so 1 is the first symbology in the fonts list.
				Assert.Equal(1, Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListSymbologies").ListIndex);
			}
			finally
			{
				excel.Shutdown();
			}
		}

		[Fact]
		public void DoubleClickOnTheCurrentBarcodeActivatesItAndIsSwallowed()
		{
			ExcelApplication excel = new ExcelApplication();
			Harness.Run(excel, addin =>
			{
				excel.Range("B2").Value = "12345";
				excel.Select("B2");
				Harness.Click(addin, "adxCommandBarButtonCreate");
				ExcelOLEObject obj = excel.Sheet.Objects.Single();
				QuadeTiaXClass bc = (QuadeTiaXClass)obj.Object;
				bc.DoVerb(-3, null, null, 0, System.IntPtr.Zero, null);
				// A double-click at 0,0 misses the object, returns false and leaves it inactive;
				// one at the object's centre returns true and makes the barcode UI-active.
				Assert.False(excel.DoubleClick(0, 0));
				Assert.False(bc.UIActive());
				Assert.True(excel.DoubleClick((int)(obj.Left + obj.Width / 2), (int)(obj.Top + obj.Height / 2)));
				Assert.True(bc.UIActive());
			});
		}
	}
}
