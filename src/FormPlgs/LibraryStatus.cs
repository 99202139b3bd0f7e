using System;
using System.Windows.Forms;
using AC900 = TorvaNex.AuthPlgs.AC900;

namespace TorvaNex.FormPlgs
{
    /// <summary>
    /// Says the library is empty. Sync Web imports the account's library: once it is there,
    /// OutRes is 50 and the dialog closes. Cancel sets OutRes 0.
    /// </summary>
    public partial class LibraryStatus : Form
    {
        private readonly AC900 _ac900;

        public int OutRes { get; private set; }

        public LibraryStatus(AC900 ac900)
        {
            _ac900 = ac900;
            InitializeComponent();
        }

        private async void Syncweb_Click(object sender, EventArgs e)
        {
            var reportReceiver = new Progress<AC900.ReportFormat>(report =>
            {
                Stat.Text = report.Msg;
            });

            int? status = await _ac900.ImportUserLibrary(_ac900.AppId, reportReceiver);
            if (status == 80 && MyLibrary.GetLibrary() != null)
            {
                OutRes = 50;
                Close();
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            OutRes = 0;
            Close();
        }
    }
}
