using System.Windows.Forms;

namespace TorvaNex.FormPlgs
{
    /// <summary>
    /// Shows the progress of importing the add-ons that wait to be added to the library.
    /// </summary>
    public partial class PlgsStatus : Form
    {
        public PlgsStatus()
        {
            InitializeComponent();
        }

        public void UpdateProgressBar(int percent, string msg)
        {
            Progressbar.Value = percent;
            Stat.Text = msg;
        }
    }
}
