using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using OfficeStandIn;
using SeldeZa;
using Xunit;

namespace GardaLix.Tests
{
	// Jobs 2-5 in the stand-in Excel: the ActiveX bar, creating barcodes over cells, selecting, link, format paint, undo.
	public class ExcelActiveXTests
	{
		const ADXMsoButtonState Down = ADXMsoButtonState.msoButtonDown, Up = ADXMsoButtonState.msoButtonUp;
		static ADXCommandBarListControl List(AddinModule a, string name) => Harness.Get<ADXCommandBarListControl>(a, name);
		static ADXCommandBarButton Button(AddinModule a, string name) => Harness.Get<ADXCommandBarButton>(a, name);
		/// <summary>
		/// The cast throws if the object holds another control, which is how an insertion of the
		/// wrong kind would show up.
		/// </summary>
		static QuadeTiaXClass Barcode(ExcelOLEObject obj) => (QuadeTiaXClass)obj.Object;

		// A single cell makes one barcode without asking.
		static ExcelOLEObject Create(ExcelApplication excel, AddinModule addin, string cell, string text)
		{
			excel.Range(cell).Value = text;
			excel.Select(cell);
			Harness.Click(addin, "adxCommandBarButtonCreate");
			// Last() takes the newest object, so callers rely on the click having added exactly
			// one.
			return excel.Sheet.Objects.Last();
		}

		static void Run(System.Action<ExcelApplication, AddinModule> job)
		{
			ExcelApplication excel = new ExcelApplication();
			Harness.Run(excel, addin => job(excel, addin));
		}

		[Fact]
		public void CreateMakesOneLinkedBarcodePerNonEmptyCellAndUndoDeletesTheSelection() => Run((excel, addin) =>
		{
			// A2 is left empty: the three-cell selection must give two barcodes, for A1 and A3,
			// none for the blank cell.
			excel.Range("A1").Value = "ABC";
			excel.Range("A3").Value = "1234567";
			excel.Select("A1:A3");
			// Yes answers the question asked when more than one cell is selected.
			Harness.Answer("Yes");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			Assert.Equal(new[] { "$A$1", "$A$3" }, excel.Sheet.Objects.Select(o => o.LinkedCell));
			Assert.Equal(new[] { "ABC", "1234567" }, excel.Sheet.Objects.Select(o => Barcode(o).Value));
			ExcelOLEObject last = excel.Sheet.Objects[1];
			// The second barcode is placed at its own cell's Top, but with the same width as the
			// first.
			Assert.Equal(excel.Range("A3").Top, last.Top);
			Assert.Equal(excel.Sheet.Objects[0].Width, last.Width);
			// The toolbar's Code 128 at Medium resolution, and the demo control invalidated.
			Assert.All(excel.Sheet.Objects.Select(Barcode), b => Assert.True(b.Symbology == 11 && b.Resolution == 20 && b.Invalidated));
			Assert.Same(last, excel.Selection);
			// Undo removes only the selection, which is the last barcode, so the one linked to
			// $A$1 stays.
			addin.Undo();
			Assert.Equal(new[] { "$A$1" }, excel.Sheet.Objects.Select(o => o.LinkedCell));
		});

		[Fact]
		public void WithNoBarcodeTheBarFollowsTheSymbologyAndAClickShowsTheBarcodesSettings() => Run((excel, addin) =>
		{
			ExcelOLEObject obj = Create(excel, addin, "B2", "12345");
			// Selecting a cell and clicking at 400, 400, away from the barcode, leaves no barcode
			// current and brings up the fonts bar.
			excel.Select("D8");
			excel.Click(400, 400);
			Assert.True(Harness.Get<ADXCommandBar>(addin, "adxCommandBarFontware").Visible);
			Assert.True(Harness.Click(addin, "adxCommandBarFontwareButtonSwitchToActiveX"));
			// PostNet allows only a size change, so caption, check digit and density are disabled
			// while size stays enabled. With no barcode current, the change reaches the bar only
			// and the control keeps 11.
			Assert.True(Harness.Change(addin, "adxCommandBarDropDownListSym", "PostNet"));
			Assert.False(Button(addin, "adxCommandBarButtonCaption").Enabled);
			Assert.False(Button(addin, "adxCommandBarButtonCD").Enabled);
			Assert.True(List(addin, "adxCommandBarComboBoxSize").Enabled);
			Assert.False(List(addin, "adxCommandBarComboBoxDensity").Enabled);
			Assert.Equal(11, Barcode(obj).Symbology);

			// Clicking the barcode loads its own settings onto the bar: Code 128, and Resolution
			// 20 shown as Medium.
			excel.Click(obj);
			Assert.Equal("Code 128", List(addin, "adxCommandBarDropDownListSym").Text);
			Assert.Equal("Medium", List(addin, "adxCommandBarDropDownListRes").Text);
			Assert.True(Button(addin, "adxCommandBarButtonCaption").Enabled);
			Assert.True(Harness.Click(addin, "adxCommandBarButtonEdit"));
			Assert.True(Barcode(obj).UIActive());
		});

		[Fact]
		public void LinkRecordsTheActiveCellForTheNextBarcodeClickedThenBreaksTheLink() => Run((excel, addin) =>
		{
			ExcelOLEObject obj = Create(excel, addin, "B2", "12345");
			excel.Range("B5").Value = "LINKED";
			excel.Select("B5");
			excel.Click(400, 400);
			Harness.Click(addin, "adxCommandBarFontwareButtonSwitchToActiveX");
			// OK answers the prompt to click a barcode; the button then stays Down until one is
			// clicked.
			Harness.Answer("OK");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonLink"));
			Assert.Equal(Down, Button(addin, "adxCommandBarButtonLink").State);
			// The clicked barcode is linked to the active cell, B5, takes its text, and the Link
			// button pops back Up.
			excel.Click(obj);
			Assert.Equal("$B$5", obj.LinkedCell);
			Assert.Equal("LINKED", Barcode(obj).Value);
			Assert.Equal(Up, Button(addin, "adxCommandBarButtonLink").State);

			// With a linked barcode current, a second Link click asks whether to break the link,
			// and Yes clears both the cell and sLink.
			Harness.Answer("Yes");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonLink"));
			Assert.Equal("", obj.LinkedCell);
			Assert.Equal("", Barcode(obj).sLink);
			// The button's image is also changed to 13 after the break.
			Assert.Equal(13, Button(addin, "adxCommandBarButtonLink").Image);
		});

		[Fact]
		public void FormatPaintGivesTheNextBarcodeClickedTheCurrentOnesColoursAndCaptionSize() => Run((excel, addin) =>
		{
			ExcelOLEObject source = Create(excel, addin, "B2", "111");
			ExcelOLEObject target = Create(excel, addin, "B4", "222");
			excel.Click(source);
			QuadeTiaXClass s = Barcode(source), t = Barcode(target);
			// The source's colours and caption size are made to differ from the defaults before
			// Paint, so the compare on the target proves that they were copied.
			s.ForeColor = 0xFF; s.BackColor = 0xFF00; s.CaptionColor = 0xFF0000; s.CaptionPtSize = 7;
			Assert.True(Harness.Click(addin, "adxCommandBarButtonPaint"));
			excel.Click(target);
			Assert.Equal((0xFFu, 0xFF00u, 0xFF0000u, (short)7), (t.ForeColor, t.BackColor, t.CaptionColor, t.CaptionPtSize));
			// Paint applies once: after one target it is Up again.
			Assert.Equal(Up, Button(addin, "adxCommandBarButtonPaint").State);
		});

		[Fact]
		public void UndoOfAToolbarChangeRestoresTheToolbarAndTheBarcode() => Run((excel, addin) =>
		{
			ExcelOLEObject obj = Create(excel, addin, "B2", "12345");
			// The B2 barcode is current after Create, so the change applies to it at once (12 for
			// Code 3 of 9 Standard).
			Assert.True(Harness.Change(addin, "adxCommandBarDropDownListSym", "Code 3 of 9 Standard"));
			Assert.Equal(12, Barcode(obj).Symbology);
			// One Undo must restore both the drop-down and the control's symbology.
			addin.Undo();
			Assert.Equal("Code 128", List(addin, "adxCommandBarDropDownListSym").Text);
			Assert.Equal(11, Barcode(obj).Symbology);
		});

		[Fact]
		public void ToolbarChangedSeesAChangeThatResetToolbarTakesBack() => Run((excel, addin) =>
		{
			// SaveToolbarState takes the reference that ToolbarChanged compares with; right after
			// it, nothing counts as changed.
			Harness.Call(addin, "SaveToolbarState");
			Assert.False((bool)Harness.Call(addin, "ToolbarChanged"));
			// A combo box text, a list index and a button state are changed, one of each kind of
			// bar control.
			List(addin, "adxCommandBarComboBoxSize").Text = "36";
			List(addin, "adxCommandBarDropDownListRes").ListIndex = 3;
			Button(addin, "adxCommandBarButtonSHCD").State = Down;
			Assert.True((bool)Harness.Call(addin, "ToolbarChanged"));
			// ResetToolbar must restore the saved 24, Medium and Up, and ToolbarChanged must
			// agree.
			Harness.Call(addin, "ResetToolbar");
			Assert.False((bool)Harness.Call(addin, "ToolbarChanged"));
			Assert.Equal(("24", "Medium", Up), (List(addin, "adxCommandBarComboBoxSize").Text, List(addin, "adxCommandBarDropDownListRes").Text, Button(addin, "adxCommandBarButtonSHCD").State));
		});

		[Fact]
		public void PastTwentyCellsTheFontsAdviceCancelledSwitchesBarsAndCreatesNothing() => Run((excel, addin) =>
		{
			// 21 cells is one more than twenty, enough to bring up the advice about fonts.
			excel.Range("A1:A21").Value = "7";
			// Selected with the mouse: no barcode is current, and the bar is switched back from fonts to ActiveX.
			excel.Select("A1:A21");
			excel.Click(5, 5);
			Harness.Click(addin, "adxCommandBarFontwareButtonSwitchToActiveX");
			// Cancel on that advice switches back to the fonts bar and must create nothing.
			Harness.Answer("Cancel");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			Assert.Empty(excel.Sheet.Objects);
			Assert.False(Harness.Get<ADXCommandBar>(addin, "adxWBCCommandBar").Visible);
			Assert.True(Harness.Get<ADXCommandBar>(addin, "adxCommandBarFontware").Visible);
		});

		[Fact]
		public void SeveralCellsAnsweredNoCreateNothing() => Run((excel, addin) =>
		{
			excel.Range("A1:A2").Value = "7";
			excel.Select("A1:A2");
			// No to the several-cells question must create nothing, though the click still counts
			// as handled.
			Harness.Answer("No");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			Assert.Empty(excel.Sheet.Objects);
		});

		[Fact]
		public void AFailedInsertionShowsPromptNoDataAndHidesTheProgressDialog() => Run((excel, addin) =>
		{
			excel.Range("B2:B4").Value = "7";
			excel.Select("B2:B4");
			// The sheet inserts a control of another ProgID, so each insertion fails. Yes answers
			// the several-cells question and OK the no-data prompt that follows.
			excel.Sheet.InsertableProgId = "Another.Control.1";
			Harness.Answer("Yes");
			Harness.Answer("OK");
			Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			Assert.Empty(excel.Sheet.Objects);
			// The progress dialog may still exist as a form, but none may be left visible.
			Assert.DoesNotContain(Application.OpenForms.OfType<ProgressDialog>(), f => f.Visible);
		});

		[Fact]
		public void LinkWithAnUnlinkedBarcodeCurrentAsksForACellAndLeavesTheButtonUp() => Run((excel, addin) =>
		{
			ExcelOLEObject other = Create(excel, addin, "B2", "111");
			Create(excel, addin, "B4", "222");
			// The B4 barcode is current; the first Link click, answered Yes, breaks its link so
			// that the second click finds it unlinked.
			Harness.Answer("Yes");
			Harness.Click(addin, "adxCommandBarButtonLink");
			Harness.Answer("OK");
			// The second click asks for a cell (OK) and, unlike the no-barcode case, leaves the
			// button Up.
			Assert.True(Harness.Click(addin, "adxCommandBarButtonLink"));
			Assert.Equal(Up, Button(addin, "adxCommandBarButtonLink").State);
			// A click on the other barcode must still give it $B$2 and its own text.
			excel.Click(other);
			Assert.Equal("$B$2", other.LinkedCell);
			Assert.Equal("111", Barcode(other).Value);
		});

		[Fact]
		public void InExcel2000ClicksOnTheSheetAreHandledOnlyWhileTheActiveXBarIsShown()
		{
			ExcelApplication excel = new ExcelApplication { Version = "9.0" };
			Harness.Run(excel, addin =>
			{
				ExcelOLEObject first = Create(excel, addin, "C4", "ZX-81"), second = Create(excel, addin, "E6", "C64");
				Barcode(first).Symbology = 5;
				excel.Click(first);
				Assert.Same(Barcode(first), Harness.Get<object>(addin, "CurrentBarcode"));
				Assert.Equal("Code 93", List(addin, "adxCommandBarDropDownListSym").Text);
				// Once switched to the fonts bar, a click on the second barcode must leave the
				// first one current.
				Assert.True(Harness.Click(addin, "adxCommandBarButtonSwitchToFonts"));
				excel.Click(second);
				Assert.Same(Barcode(first), Harness.Get<object>(addin, "CurrentBarcode"));
			});
		}
	}
}
