using System;
using System.Linq;
using AddinExpress.MSO;
using OfficeStandIn;
using SeldeZa;
using Xunit;

namespace GardaLix.Tests
{
	public class ExcelFontsTests
	{
		// Connects in Excel, switches to the fonts bar, with the automation add-in registered (or not), B2 = "12345", B4 = "AB" and B2:B4 selected.
		static void Run(Action<ExcelApplication, AddinModule> job, bool udf = true)
		{
			// With udf false the function is never registered, which is the path the
			// missing-automation-add-in test needs; the finally block unregisters in both cases.
			if (udf)
				ExcelUDF.AddinRegister(typeof(ExcelUDF));
			ExcelApplication excel = new ExcelApplication();
			try
			{
				AddinModule addin = Harness.Connect(excel);
				Harness.Click(addin, "adxCommandBarButtonSwitchToFonts");
				excel.Range("B2").Value = "12345";
				excel.Range("B4").Value = "AB";
				// B3 stays empty, so every selection has a blank cell between the two filled ones,
				// and the first test checks that this cell is left alone.
				excel.Select("B2:B4");
				job(excel, addin);
			}
			finally
			{
				// Shutdown and unregistering happen even when an assert inside the job throws, so
				// a failed test does not leave the add-in registered for the next one.
				excel.Shutdown();
				ExcelUDF.AddinUnregister(typeof(ExcelUDF));
			}
		}

		/// <summary>
		/// Reads the button field by reflection, so the test sees the same object whose State and
		/// Enabled the add-in's handlers change.
		/// </summary>
		static ADXCommandBarButton Button(AddinModule addin, string name) => Harness.Get<ADXCommandBarButton>(addin, name);

		/// <summary>
		/// Linking starts pressed; with it up, each cell gets its own text wrapped in asterisks
		/// instead of a formula that passes the text, symbology 1 and two FALSE flags.
		/// </summary>
		[Theory]
		[InlineData(true, "=PelmeviaBCString(\"12345\",1,FALSE,FALSE)")]
		[InlineData(false, "*12345*")]
		public void CreateFontBarcodeWritesTheFormulaOrTheTranslation(bool linking, string b2)
		{
			Run((excel, addin) =>
			{
				if (!linking)
					Button(addin, "adxCommandBarFontwareButtonLinking").State = ADXMsoButtonState.msoButtonUp;
				// Click returns the handler's result, so false here would mean the barcode was not
				// created.
				Assert.True(Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt"));
				Assert.Equal(b2, excel.Range("B2").Formula);
				Assert.Equal("PELMEVIA Code 3 of 9 Full ASCII EMC", excel.Range("B2").Font.Name);
				Assert.Equal(36.0, excel.Range("B2").Font.Size);
				Assert.Equal("", excel.Range("B3").Formula);
				Assert.Equal("Arial", excel.Range("B3").Font.Name);
				// Only the start of B4's content is checked, which is enough to tell formula from
				// literal.
				Assert.StartsWith(linking ? "=PelmeviaBCString(\"AB\"," : "*AB*", (string)excel.Range("B4").Formula);
			});
		}

		[Fact]
		public void SymbologyChangeAppliesDefaultsAndRegeneratesOnlyFormulaSelections()
		{
			Run((excel, addin) =>
			{
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				excel.Range("B4").Value = "plain";
				Harness.Click(addin, "adxCommandBarFontwareButtonShowCaption");
				// Pressing Show caption with B2:B4 selected leaves B2's formula at FALSE,FALSE and
				// does not turn B4's plain text into a formula.
				Assert.Equal("=PelmeviaBCString(\"12345\",1,FALSE,FALSE)", excel.Range("B2").Formula);
				Assert.Equal("plain", excel.Range("B4").Formula);
				excel.Select("B2");
				// With B2 alone selected, picking MSI/Plessey rewrites its formula to symbology 4
				// with both flags TRUE and disables the check-digit button.
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSymbologies", "MSI/Plessey");
				Assert.False(Button(addin, "adxCommandBarFontwareButtonHasCheckDigit").Enabled);
				Assert.Equal("=PelmeviaBCString(\"12345\",4,TRUE,TRUE)", excel.Range("B2").Formula);
				// Code 3 of 9 Standard becomes symbology number 12 in the formula; after the
				// check-digit press both flags read TRUE.
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSymbologies", "Code 3 of 9 Standard");
				Harness.Click(addin, "adxCommandBarFontwareButtonHasCheckDigit");
				Assert.Equal("=PelmeviaBCString(\"12345\",12,TRUE,TRUE)", excel.Range("B2").Formula);
			});
		}

		/// <summary>
		/// Undo turns each barcode formula back into the text it was made from, and sets the system
		/// default font rather than the Arial the cells had before.
		/// </summary>
		[Fact]
		public void UndoGivesBackEachCellsInputAndTheDefaultFont()
		{
			Run((excel, addin) =>
			{
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				Harness.Click(addin, "adxCommandBarFontwareButtonUndo");
				Assert.Equal("12345", excel.Range("B2").Formula);
				Assert.Equal("AB", excel.Range("B4").Formula);
				Assert.Equal(System.Drawing.SystemFonts.DefaultFont.Name, excel.Range("B2").Font.Name);
			});
		}

		[Fact]
		public void FormatPainterRecordsThenPlaysAndWarnsWithoutBarcode()
		{
			Run((excel, addin) =>
			{
				excel.Select("B2");
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				// Changing the list with only B2 selected rewrites B2 to symbology 11 (Code 128),
				// which is what the painter later copies to B4.
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSymbologies", "Code 128");
				excel.Range("B2").Font.ColorIndex = 3;
				excel.Select("B4");
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				excel.Select("B2");
				// The first press, with a barcode cell selected, records that cell's settings and
				// leaves the button down until the next press.
				Harness.Click(addin, "adxCommandBarFontwareButtonFormatPainter");
				Assert.Equal(ADXMsoButtonState.msoButtonDown, Button(addin, "adxCommandBarFontwareButtonFormatPainter").State);
				excel.Select("B4");
				// The second press gives B4 the recorded symbology and flags while keeping B4's
				// own text AB, copies the red font colour, and releases the button.
				Harness.Click(addin, "adxCommandBarFontwareButtonFormatPainter");
				Assert.Equal("=PelmeviaBCString(\"AB\",11,TRUE,TRUE)", excel.Range("B4").Formula);
				Assert.Equal(3, excel.Range("B4").Font.ColorIndex);
				Assert.Equal(ADXMsoButtonState.msoButtonUp, Button(addin, "adxCommandBarFontwareButtonFormatPainter").State);
				excel.Select("A1");
				// Answer is armed before the click because the warning is modal and the click does
				// not return until the dialog closes.
				Harness.Answer("OK");
				Harness.Click(addin, "adxCommandBarFontwareButtonFormatPainter");
				Assert.Equal(ADXMsoButtonState.msoButtonUp, Button(addin, "adxCommandBarFontwareButtonFormatPainter").State);
			});
		}

		[Fact]
		public void SelectingAFormulaCellShowsItsSettingsAndClearingResetsTheFont()
		{
			Run((excel, addin) =>
			{
				excel.Select("B2");
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSymbologies", "LOGMARS");
				Harness.Change(addin, "adxCommandBarFontwareDropDownListResolutions", "High");
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSizes", "48");
				// Show caption is pressed here, and B2's font name ends in EH, with no trailing C;
				// the caption-font test below counts a final C as the caption form.
				Harness.Click(addin, "adxCommandBarFontwareButtonShowCaption");
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				Assert.Equal("PELMEVIA LOGMARS EH", excel.Range("B2").Font.Name);
				excel.Select("B4");
				Harness.Change(addin, "adxCommandBarFontwareDropDownListSymbologies", "Code 128");
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				excel.Select("B2");
				// Reselecting B2 reads its formula and font back into the bar, so the lists show
				// LOGMARS, High and 48 again, although B4 was last barcoded with Code 128.
				Assert.Equal("LOGMARS", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListSymbologies").Text);
				Assert.Equal("High", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListResolutions").Text);
				Assert.Equal("48", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarFontwareDropDownListSizes").Text);
				Assert.Equal(ADXMsoButtonState.msoButtonUp, Button(addin, "adxCommandBarFontwareButtonShowCaption").State);
				// Deleting a barcode cell's contents puts the system default font back in place of
				// the barcode font.
				excel.SendKeys("{DEL}", true);
				Assert.Equal(System.Drawing.SystemFonts.DefaultFont.Name, excel.Range("B2").Font.Name);
				// A number in the selection does not stop the check before a cleared barcode cell.
				excel.Range("B3").Value = "7";
				// B3 now holds 7 between the two barcode cells, and the selection spans all three
				// when B4 is cleared through its Value.
				excel.Select("B2:B4");
				excel.Range("B4").Value = null;
				Assert.Equal(System.Drawing.SystemFonts.DefaultFont.Name, excel.Range("B4").Font.Name);
			});
		}

		[Fact]
		public void WithoutTheAutomationAddinAMessageAndNoChange()
		{
			Run((excel, addin) =>
			{
				// Without the registered function, the click shows a message that is answered with
				// OK, and B2 keeps its text and Arial font.
				Harness.Answer("OK");
				Harness.Click(addin, "adxCommandBarFontwareButtonBarcodeIt");
				Assert.Equal("12345", excel.Range("B2").Formula);
				Assert.Equal("Arial", excel.Range("B2").Font.Name);
			}, udf: false);
		}

		[Fact]
		public void Excel2000GetsTheVbaFunctionOnceAndTheControlsReference()
		{
			ExcelApplication excel = new ExcelApplication { Version = "9.0" };
			try
			{
				Harness.Connect(excel);
				// Shutting down between the two connects means the second connect meets a VBA
				// project that already holds the function and the reference; Single checks that
				// neither was added twice.
				excel.Shutdown();
				Harness.Connect(excel);
				Assert.Single(excel.VBProject.Components, c => c.Lines.Any(l => l.StartsWith("Public Function PelmeviaBCString(")));
				Assert.Single(excel.VBProject.References.Items, r => r.FullPath.EndsWith("QuadeTiaMaker.ocx"));
			}
			finally
			{
				excel.Shutdown();
			}
		}

		[Theory]
		[InlineData(0x400001u, "<12345{*}>")]
		[InlineData(0x400000u, "")]
		public void PelmeviaBCStringTranslatesOnlyForTheLicensedControl(uint reserved, string expected)
		{
			// Only the first reserved value makes symbology 11, with check digit and without
			// caption, translate 12345; the other yields an empty string.
			QuadeTiaXClass.DefaultReserved = reserved;
			try
			{
				Assert.Equal(expected, new ExcelUDF().PelmeviaBCString("12345", 11, true, false));
			}
			finally
			{
				// DefaultReserved is static, so it is reset in finally to keep the value from
				// reaching later tests.
				QuadeTiaXClass.DefaultReserved = 0x400000;
			}
		}

		[Fact]
		public void RegisterFunctionsAddAndRemoveTheAutomationAddin()
		{
			Func<bool> listed = () =>
			{
				var e = ((Pelmevia.Excel9.Interop.Excel._Application)new ExcelApplication()).AddIns.GetEnumerator();
				// The loop ends on a null Current, not on MoveNext's return value.
				for (e.MoveNext(); e.Current != null; e.MoveNext())
					if (((Pelmevia.Excel9.Interop.Excel.AddIn)e.Current).Title == "GardaLix.ExcelUDF")
						return true;
				return false;
			};
			ExcelUDF.AddinRegister(typeof(ExcelUDF));
			Assert.True(listed());
			ExcelUDF.AddinUnregister(typeof(ExcelUDF));
			Assert.False(listed());
		}

		[Theory]
		[InlineData("=PelmeviaBCString(\"A\",1,FALSE,FALSE)", true)]
		[InlineData("=GardaLix.ExcelUDF.PelmeviaBCString(A1,1,FALSE,FALSE)", true)]
		[InlineData("=SUM(A1)", false)]
		public void IsOurFormulaKnowsTheShortAndFullNames(string formula, bool ours) => Assert.Equal(ours, FormulaStrings.IsOurFormula(formula));

		[Theory]
		[InlineData("=PelmeviaBCString(\"A\"\"B\",11,FALSE,FALSE)", "A\"B", 11, false, false, true)]
		[InlineData("=PelmeviaBCString(A1,4,FALSE,TRUE)", "A1", 4, false, true, false)]
		[InlineData("=GardaLix.ExcelUDF.PelmeviaBCString(\"x\",16,TRUE,FALSE)", "x", 16, true, false, true)]
		[InlineData("=PelmeviaBCString(\"7\",1,TRUE,TRUE)", "7", 1, true, true, true)]
		[InlineData("=PelmeviaBCString(A1&\"x\",11,FALSE,FALSE)", "A1&\"x\"", 11, false, false, false)]
		public void GetParamsSplitsTheFormula(string formula, string val, int sym, bool check, bool show, bool quoted)
		{
			string v = null;
			int n = 0;
			// Each flag starts as the opposite of its expected value, so the assert passes only if
			// GetParams really writes every one of them.
			bool c = !check, w = !show, q = !quoted;
			Assert.True(FormulaStrings.GetParams(formula, ref v, ref n, ref c, ref w, ref q));
			// A quoted first argument comes back unescaped with quoted true; a reference or an
			// expression such as A1&"x" comes back verbatim with quoted false.
			Assert.Equal((val, sym, check, show, quoted), (v, n, c, w, q));
		}

		[Theory]
		[InlineData("=PelmeviaBCString(\"A\"\"B\",1,FALSE,FALSE)", "=PelmeviaBCString(\"A\"\"B\",11,True,False)")]
		[InlineData("=PelmeviaBCString(A1,1,FALSE,FALSE)", "=PelmeviaBCString(A1,11,True,False)")]
		[InlineData("=A1+1", "=PelmeviaBCString(A1+1,11,True,False)")]
		[InlineData("say \"hi\"", "=PelmeviaBCString(\"say \"\"hi\"\"\",11,True,False)")]
		public void ApplyFormulaWrapsOrRewrites(string formula, string expected)
		{
			// The same string is both ref target and input, so the result replaces it. Flags come
			// out as True/False, an existing call keeps its first argument, =A1+1 is wrapped
			// without its '=', and text is quoted with inner quotes doubled.
			FormulaStrings.ApplyFormula(ref formula, formula, 11, true, false);
			Assert.Equal(expected, formula);
		}

		[Theory]
		[InlineData("=PelmeviaBCString(\"A\"\"B\",11,TRUE,TRUE)", true, "A\"B")]
		[InlineData("=PelmeviaBCString(A1,11,TRUE,TRUE)", true, "=A1")]
		[InlineData("plain", false, "")]
		public void UndoFormulaGivesBackTheInput(string formula, bool ours, string input)
		{
			string old = "";
			// A quoted argument gives back the unescaped text, a reference gives back "=A1" so the
			// cell becomes a formula again, and a foreign value returns false and leaves old
			// empty.
			Assert.Equal(ours, FormulaStrings.UndoFormula(formula, ref old));
			Assert.Equal(input, old);
		}

		[Fact]
		public void SymbologyNumbersAndListPositionsMeetAt13And16()
		{
			// List position 13 maps to symbology 16 and position 14 to 1; in the other direction,
			// symbology 16 gives position 13 and symbology 13 gives position 1.
			Assert.Equal(16, ExcelSymbologyEnabledItem.GetSymNo(13));
			Assert.Equal(1, ExcelSymbologyEnabledItem.GetSymNo(14));
			Assert.Equal(13, ExcelSymbologyEnabledItem.GetIndexNo(16));
			Assert.Equal(1, ExcelSymbologyEnabledItem.GetIndexNo(13));
		}

		[Fact]
		public void AnUnknownSymbologyHasNoItemAndNothingEnabled()
		{
			ExcelSymbologyEnabledItemCollection items = new ExcelSymbologyEnabledItemCollection();
			// Symbology 13 has no property item, and GetEnable then answers false instead of
			// failing.
			Assert.Null(items.GetPropItem(13));
			Assert.False(items.GetEnable(13, ExcelSymbologyEnabledItemCollection.EnablesList.SizeCanChange));
		}

		[Theory]
		[InlineData("PELMEVIA Code 128 EMC", true, "PELMEVIA Code 128 EM")]
		[InlineData("PELMEVIA Code 128 EH", false, "PELMEVIA Code 128 EH")]
		public void CaptionFontsHideTheirLastLetter(string font, bool caption, string hidden)
		{
			// A font name ending in EMC counts as a caption font and its hidden name drops the
			// last letter; an EH name is not one and stays unchanged.
			Assert.Equal(caption, FormulaStrings.IsCaptionFont(font));
			Assert.Equal(hidden, FormulaStrings.GetHiddenFontName(font));
		}
	}
}
