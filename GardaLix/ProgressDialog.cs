/*
 * A small progress window built entirely in code: the caller sets the range with SetMax, calls
 * Step once per item, and polls bCancel, which a Cancel click or the Escape key (through
 * CancelButton) sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GardaLix {
	// Shows how far the creation of barcodes has come; Cancel sets bCancel, which the creating
	// loop checks before each cell.
	public class ProgressDialog : Form {
		public bool bCancel = false;

		private ProgressBar progressBar;
		private Button buttonCancel;

		public ProgressDialog() {
			Label label = new Label();
			label.Text = Properties.Resources.CancelCreateBarcodes;
			label.SetBounds(12, 12, 296, 20);

			this.progressBar = new ProgressBar();
			this.progressBar.SetBounds(12, 36, 296, 20);
			// With Step 1 and the default Minimum and Value of 0, SetMax(4) means four Step calls
			// fill the bar; further calls leave it full.
			this.progressBar.Step = 1;

			this.buttonCancel = new Button();
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.SetBounds(120, 66, 80, 24);
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

			this.Text = AddinModule.gcs_Pelmevia_BarcodeMaker;
			this.ClientSize = new Size(320, 100);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// With no control box there is no close button, so Cancel is the user's way to stop.
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(label);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.buttonCancel);
		}

		public void SetMax(int max) {
			this.progressBar.Maximum = max;
		}

		public void Step() {
			this.progressBar.PerformStep();
		}

		private void buttonCancel_Click(object sender, EventArgs e) {
			this.bCancel = true;
		}
	}
}
