using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraVia
{
	/// <summary>
	/// Dialog that sets the SMTP address for one Notes name. The caller fills cn_address and
	/// smtp_address before showing it; OK stores the edited address in smtp_address and sets
	/// changeAction, Cancel leaves both as they were.
	/// </summary>
	public class SMTPCNMapping : Form
	{
		public string cn_address = "";

		public string smtp_address = "";

		public bool changeAction;

		private readonly TextBox cnTextBox;

		private readonly TextBox smtpTextBox;

		public SMTPCNMapping()
		{
			Label cnLabel = new Label { Text = "Notes name:", Location = new Point(12, 15), AutoSize = true };
			cnTextBox = new TextBox { Name = "cnTextBox", ReadOnly = true, Location = new Point(110, 12), Size = new Size(300, 23) };
			Label smtpLabel = new Label { Text = "SMTP address:", Location = new Point(12, 47), AutoSize = true };
			smtpTextBox = new TextBox { Name = "smtpTextBox", Location = new Point(110, 44), Size = new Size(300, 23) };
			Button okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(254, 80), Size = new Size(75, 26) };
			// Its DialogResult closes the dialog without running OkButton_Click, which leaves
			// smtp_address and changeAction untouched.
			Button cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Location = new Point(335, 80), Size = new Size(75, 26), DialogResult = DialogResult.Cancel };
			okButton.Click += OkButton_Click;
			Controls.AddRange(new Control[] { cnLabel, cnTextBox, smtpLabel, smtpTextBox, okButton, cancelButton });
			// Enter runs the same OK path.
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Text = "SMTP address";
			ClientSize = new Size(424, 118);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Load += SMTPCNMapping_Load;
		}

		/// <summary>
		/// Fields are copied into the boxes only here, so cn_address and smtp_address must be set
		/// before the dialog is shown; later changes are not displayed.
		/// </summary>
		private void SMTPCNMapping_Load(object sender, EventArgs e)
		{
			cnTextBox.Text = cn_address;
			smtpTextBox.Text = smtp_address;
			smtpTextBox.Select();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only input is stored as an empty string and still counts as a
			// change.
			smtp_address = smtpTextBox.Text.Trim();
			changeAction = true;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
