using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraVia
{
    /// <summary>
    /// Tells the user this is an evaluation copy, with a link to buy the full version, and lets
    /// them go on.
    /// </summary>
    public class EvaluationsDlg : Form
    {
        public Product pd;

        public EvaluationsDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 170);
            Load += EvaluationsDlg_Load;
        }

        /// <summary>
        /// Built on Load because pd is assigned after construction. pd must be set before the form
        /// is shown, or reading pd_title throws.
        /// </summary>
        private void EvaluationsDlg_Load(object sender, EventArgs e)
        {
            Text = pd.pd_title;
            Label notice = new Label { Text = pd.pd_title + " " + pd.pd_version + "\r\n\r\nThis is an evaluation copy of the program." };
            notice.SetBounds(16, 16, 388, 80);
            LinkLabel buyLink = new LinkLabel { Text = "Buy the full version", Left = 16, Top = 104, Width = 200 };
            buyLink.LinkClicked += (s, a) =>
            {
                // If the launch fails, the error is shown together with the address, so it can be
                // opened by hand.
                try { System.Diagnostics.Process.Start(pd.pd_buyurl); }
                catch (Exception ex) { MessageBox.Show(this, ex.Message + "\r\n" + pd.pd_buyurl, Text); }
            };
            Button continueButton = new Button { Text = "Continue evaluation", Left = 254, Top = 130, Width = 150, Height = 28 };
            continueButton.Click += (s, a) => Close();
            Controls.AddRange(new Control[] { notice, buyLink, continueButton });
            AcceptButton = continueButton;
        }
    }
}
