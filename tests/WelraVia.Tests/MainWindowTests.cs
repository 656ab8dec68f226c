using System.Linq;
using System.Windows.Forms;
using WelraVia;
using Xunit;

public class MainWindowTests
{
    [Fact]
    public void StartShowsEvaluationNoticeAndTitleFromProduct()
    {
        MainWindow.NewHome();
        var form = new Form1();
        string noticeTitle = null;
        MainWindow.WhenShown<EvaluationsDlg>(dlg => { noticeTitle = dlg.Text; dlg.Close(); return true; });
        form.Show();
        Assert.False(string.IsNullOrEmpty(form.pd.pd_title));
        Assert.Equal(form.pd.pd_title, noticeTitle);
        Assert.StartsWith(form.pd.pd_title, form.Text);
        form.Dispose();
    }
}
