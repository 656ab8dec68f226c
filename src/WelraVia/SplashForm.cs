using System.Drawing;
using System.Windows.Forms;

namespace WelraVia
{
    /// <summary>
    /// The start-up screen shown by Splasher while the main window is built.
    /// </summary>
    public class SplashForm : Form, ISplashForm
    {
        readonly Label statusLabel = new Label();

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(420, 200);
            BackColor = Color.White;
            Label titleLabel = new Label { Text = Strings.StringTable.Get(51666), Font = new Font(Font.FontFamily, 16f), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            statusLabel.Dock = DockStyle.Bottom;
            statusLabel.Height = 30;
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(titleLabel);
            Controls.Add(statusLabel);
        }

        public void SetStatusInfo(string NewStatusInfo)
        {
            statusLabel.Text = NewStatusInfo;
        }
    }
}
