/*
 * A Word mail-merge field picker: the caller sets docCurrent before showing it, and Load lists the
 * data source's field names and selects the first. OK, Enter or a double-click on the list copies
 * the selection into sLink and sets DialogResult.OK, which ends ShowDialog.
 */
using System;
using System.Windows.Forms;

using Word = Microsoft.Office.Interop.Word;

namespace GardaLix
{
	// Lists the mail-merge data fields of docCurrent. sLink holds the chosen field's name, or is
	// empty when the dialog is cancelled or nothing is chosen.
	public class ListBookmarks : System.Windows.Forms.Form
	{
		public Word.Document docCurrent;
		public string sLink = "";

		private System.Windows.Forms.ListBox listBoxFields;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public ListBookmarks()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listBoxFields = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxFields
			// 
			this.listBoxFields.Location = new System.Drawing.Point(8, 8);
			this.listBoxFields.Name = "listBoxFields";
			this.listBoxFields.Size = new System.Drawing.Size(200, 160);
			this.listBoxFields.DoubleClick += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(216, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(216, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Text = "Cancel";
			// 
			// ListBookmarks
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(300, 176);
			this.Controls.Add(this.listBoxFields);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListBookmarks";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Link to a Mail Merge Field";
			this.Load += new System.EventHandler(this.ListBookmarks_Load);
			this.ResumeLayout(false);
		}

		private void ListBookmarks_Load(object sender, System.EventArgs e)
		{
			// Cleared on each load, so a form that is shown again does not keep the previous
			// choice.
			this.sLink = "";
			this.listBoxFields.Items.Clear();
			// A null docCurrent or any COM error is caught here, and the list keeps only the names
			// added before the failure.
			try {
				// Word's collections are 1-based. A document without a data source lists nothing.
				Word.MailMergeDataFields fields = this.docCurrent.MailMerge.DataSource.DataFields;
				for ( int i=1; i <= fields.Count; ++i )
				{
					object index = i;
					this.listBoxFields.Items.Add(fields.Item(ref index).Name);
				}
			} catch (Exception) {
			}
			if ( this.listBoxFields.Items.Count > 0 )
				this.listBoxFields.SelectedIndex = 0;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if ( this.listBoxFields.SelectedItem != null )
				this.sLink = (string)this.listBoxFields.SelectedItem;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
