using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AC900 = TorvaNex.AuthPlgs.AC900;

namespace TorvaNex.FormPlgs
{
    /// <summary>
    /// Lists a product's resources with the image of the selected one. OutRes is the 1-based
    /// position of the resource chosen with Insert, 0 for Cancel.
    /// </summary>
    public partial class BlocksLibraryForm : Form
    {
        private readonly AC900 _ac900;

        public int OutRes { get; private set; }

        public BlocksLibraryForm(AC900 ac900, int productId)
        {
            _ac900 = ac900;
            InitializeComponent();
            ProductTitle.Text = Product.GetName(productId);
            ResourceList.DataSource = Product.GetResources(productId);
        }

        /// <summary>
        /// Shows the selected resource's image from AppFilePath, downloading it when missing; a
        /// resource that is not there or not an image leaves the picture empty.
        /// </summary>
        private async void ResourceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Preview.Image?.Dispose();
            Preview.Image = null;
            if (!(ResourceList.SelectedItem is string name))
            {
                return;
            }
            string path = _ac900.AppFilePath + name;
            if (!File.Exists(path))
            {
                await _ac900.DownloadFileAsync(path, new Progress<AC900.ReportFormat>(report => Stat.Text = report.Msg));
            }
            try
            {
                Preview.Image = Image.FromFile(path);
            }
            catch (Exception)
            {
                Preview.Image = null;
            }
        }

        private void Insert_Click(object sender, EventArgs e)
        {
            OutRes = ResourceList.SelectedIndex + 1;
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            OutRes = 0;
            Close();
        }
    }
}
