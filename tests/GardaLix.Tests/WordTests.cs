using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.VisualStudio.OLE.Interop;
using OfficeStandIn;
using SeldeZa;
using Xunit;

namespace GardaLix.Tests
{
	public class WordTests
	{
		static QuadeTiaXClass Current(AddinModule addin) => Harness.Get<QuadeTiaXClass>(addin, "CurrentBarcode");
		static POINT Extents(AddinModule addin, string value) => (POINT)Harness.Call(addin, "GetCurrentBarcodeExtents", value);

		// Types the text over a new document's selection, selects it with its paragraph mark and presses Create.
		static WordShape Create(WordApplication word, AddinModule addin, string text)
		{
			WordDocument doc = (WordDocument)word.ActiveDocument;
			// The first selection stops before the final paragraph mark so typing keeps it; the
			// second selection then covers the mark as well.
			word.Select(0, doc.Text.Length - 1);
			word.TypeText(text);
			word.Select(0, doc.Text.Length);
			Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			// The barcode just created is taken to be the last inline shape.
			return doc.Inline[doc.Inline.Count - 1];
		}

		// Picks the field in the ListBookmarks dialog, once it is open, and presses OK.
		static void PickField(string field)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// Copying OpenForms into an ArrayList lets the loop go on while pressing OK closes
				// the form and changes the collection.
				foreach (Form f in new ArrayList(Application.OpenForms))
					if (f is ListBookmarks lb && lb.Visible)
					{
						// The timer is disposed before OK is pressed so that it stops ticking once
						// the dialog is found.
						timer.Dispose();
						((ListBox)lb.Controls["listBoxFields"]).SelectedItem = field;
						((Button)lb.Controls["buttonOK"]).PerformClick();
					}
			};
			timer.Start();
		}

		[Fact]
		public void CreateReplacesTheSelectedTextWithAnInlineBarcodeInFormsDesignMode()
		{
			WordApplication word = new WordApplication();
			WordDocument doc = word.NewDocument();
			Harness.Run(word, addin =>
			{
				Harness.Change(addin, "adxCommandBarDropDownListSym", "Code 93");
				WordShape shp = Create(word, addin, "12345");
				QuadeTiaXClass bc = (QuadeTiaXClass)shp.Object;
				Assert.Equal(5, bc.Symbology);
				// The typed text is replaced by one object character followed by the paragraph
				// mark.
				Assert.Equal("\u0001\r", doc.Text);
				Assert.True(doc.FormsDesign);
				Assert.Equal("12345", bc.Value);
				Assert.Same(bc, Current(addin));
				Assert.True(bc.bExternalCreate && bc.Active && bc.Invalidated);
				POINT ext = Extents(addin, "12345");
				// The shape is sized to the control's extents for the value, plus 15 in each
				// direction.
				Assert.Equal(ext.x + 15, shp.Width);
				Assert.Equal(ext.y + 15, shp.Height);
			});
		}

		[Fact]
		public void ClickOnABarcodeMakesItCurrentClickElsewhereClearsAndEditActivatesIt()
		{
			WordApplication word = new WordApplication();
			WordDocument doc = word.NewDocument();
			Harness.Run(word, addin =>
			{
				WordShape inl = Create(word, addin, "12345");
				WordShape fl = doc.AddShape("BarcodeMaker.QuadeTiaXCtrl.1");
				((QuadeTiaXClass)fl.Object).Symbology = 5;
				// Clicking text clears the current barcode; clicking the inline shape, and then
				// the floating one, makes each one current in turn.
				word.ClickText(1);
				Assert.Null(Current(addin));
				word.ClickInlineShape(1);
				Assert.Same(inl.Object, Current(addin));
				Assert.True(Harness.Click(addin, "adxCommandBarButtonEdit"));
				Assert.True(inl.Activated);
				word.ClickShape(1);
				Assert.Same(fl.Object, Current(addin));
				// The symbology list follows the floating barcode's symbology, 5, shown as Code
				// 93.
				Assert.Equal("Code 93", Harness.Get<ADXCommandBarDropDownList>(addin, "adxCommandBarDropDownListSym").Text);
				Assert.True(Harness.Click(addin, "adxCommandBarButtonEdit"));
				Assert.True(fl.Activated);
			});
		}

		[Fact]
		public void LinkIsEnabledWithADataSourceAndTakesTheFieldPickedInListBookmarks()
		{
			WordApplication word = new WordApplication();
			WordDocument doc = word.NewDocument();
			Harness.Run(word, addin =>
			{
				WordShape shp = Create(word, addin, "12345");
				// Link fails while the document has no data source.
				Assert.False(Harness.Click(addin, "adxCommandBarButtonLink"));
				doc.SetDataSource(new[] { "Name", "Zip" }, new[] { "Ann", "111" });
				// Clicking away and back onto the barcode lets the bar see the data source that
				// was just added.
				word.ClickText(1);
				word.ClickInlineShape(1);
				// PickField is armed before the click because Link opens ListBookmarks modally.
				PickField("Zip");
				Assert.True(Harness.Click(addin, "adxCommandBarButtonLink"));
				Assert.Equal("Zip", ((QuadeTiaXClass)shp.Object).sLink);
			});
		}

		[Fact]
		public void EachMergedRecordSetsEveryLinkedBarcodesValueAndSize()
		{
			WordApplication word = new WordApplication();
			WordDocument doc = word.NewDocument();
			Harness.Run(word, addin =>
			{
				WordShape inl = Create(word, addin, "12345");
				WordShape fl = doc.AddShape("BarcodeMaker.QuadeTiaXCtrl.1");
				// A third barcode is linked to a field, Gone, that the data source does not have.
				WordShape gone = doc.AddShape("BarcodeMaker.QuadeTiaXCtrl.1");
				QuadeTiaXClass zip = (QuadeTiaXClass)inl.Object, name = (QuadeTiaXClass)fl.Object;
				zip.sLink = "Zip";
				name.sLink = "Name";
				((QuadeTiaXClass)gone.Object).sLink = "Gone";
				doc.SetDataSource(new[] { "Name", "Zip" }, new[] { "Ann", "111" }, new[] { "Bob", "2222222" });
				List<string> seen = new List<string>();
				Harness.Get<ADXWordAppEvents>(addin, "adxWordEvents").MailMergeBeforeRecordMerge += (s, e) =>
					seen.Add(zip.Value + " " + inl.Width + " " + name.Value + " " + ((QuadeTiaXClass)gone.Object).Value);
				word.RunMailMerge();
				// For each record the linked barcodes take that record's field values, the inline
				// width follows the new value's extents plus 15, and the barcode linked to Gone
				// ends with an empty value.
				Assert.Equal(new[] { "111 " + (Extents(addin, "111").x + 15) + " Ann ", "2222222 " + (Extents(addin, "2222222").x + 15) + " Bob " }, seen);
				// After the merge the floating barcode holds the last record's Name, so its width
				// matches Bob's extents.
				Assert.Equal(Extents(addin, "Bob").x + 15, fl.Width);
			});
		}

		[Fact]
		public void ClosingTheLastDocumentDisablesCreateAndANewDocumentEnablesIt()
		{
			WordApplication word = new WordApplication();
			WordDocument doc = word.NewDocument();
			Harness.Run(word, addin =>
			{
				WordDocument other = word.OpenDocument("x");
				word.CloseDocument(other);
				// Closing one of two documents keeps Create enabled; closing the last makes the
				// click return false until a new document is opened.
				Assert.True(Harness.Get<ADXCommandBarButton>(addin, "adxCommandBarButtonCreate").Enabled);
				word.CloseDocument(doc);
				Assert.False(Harness.Click(addin, "adxCommandBarButtonCreate"));
				word.NewDocument();
				Assert.True(Harness.Click(addin, "adxCommandBarButtonCreate"));
			});
		}

		[Fact]
		public void CreateWithNoDocumentLeavesClicksOnBarcodesHandled()
		{
			WordApplication word = new WordApplication();
			Harness.Run(word, addin =>
			{
				// Create is pressed with no document open; afterwards a click on a barcode in a
				// newly opened document must still make it current.
				Harness.Click(addin, "adxCommandBarButtonCreate");
				WordDocument doc = word.OpenDocument("x");
				WordShape shp = doc.AddShape("BarcodeMaker.QuadeTiaXCtrl.1");
				word.ClickShape(1);
				Assert.Same(shp.Object, Current(addin));
			});
		}
	}
}
