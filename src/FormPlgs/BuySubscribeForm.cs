using System;
using System.Windows.Forms;

namespace TorvaNex.FormPlgs
{
    /// <summary>
    /// Offers to buy or subscribe to a product that is not licensed. OutRes is 1 for Buy, 2 for
    /// Subscribe and 0 for Cancel.
    /// </summary>
    public partial class BuySubscribeForm : Form
    {
        public int OutRes { get; private set; }

        public BuySubscribeForm()
        {
            InitializeComponent();
        }

        private void Buy_Click(object sender, EventArgs e)
        {
            OutRes = 1;
            Close();
        }

        private void Subscribe_Click(object sender, EventArgs e)
        {
            OutRes = 2;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            OutRes = 0;
            Close();
        }
    }
}
