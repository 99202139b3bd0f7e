namespace TorvaNex.FormPlgs
{
    partial class BlocksLibraryForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label ProductTitle;
        private System.Windows.Forms.ListBox ResourceList;
        private System.Windows.Forms.PictureBox Preview;
        private System.Windows.Forms.Label Stat;
        private System.Windows.Forms.Button Insert;
        private System.Windows.Forms.Button Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ProductTitle = new System.Windows.Forms.Label();
            this.ResourceList = new System.Windows.Forms.ListBox();
            this.Preview = new System.Windows.Forms.PictureBox();
            this.Stat = new System.Windows.Forms.Label();
            this.Insert = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Preview)).BeginInit();
            this.SuspendLayout();
            // 
            // ProductTitle
            // 
            this.ProductTitle.Location = new System.Drawing.Point(12, 12);
            this.ProductTitle.Name = "ProductTitle";
            this.ProductTitle.Size = new System.Drawing.Size(440, 20);
            // 
            // ResourceList
            // 
            this.ResourceList.Location = new System.Drawing.Point(12, 40);
            this.ResourceList.Name = "ResourceList";
            this.ResourceList.Size = new System.Drawing.Size(180, 200);
            this.ResourceList.SelectedIndexChanged += new System.EventHandler(this.ResourceList_SelectedIndexChanged);
            // 
            // Preview
            // 
            this.Preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Preview.Location = new System.Drawing.Point(204, 40);
            this.Preview.Name = "Preview";
            this.Preview.Size = new System.Drawing.Size(248, 200);
            this.Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // Stat
            // 
            this.Stat.Location = new System.Drawing.Point(12, 252);
            this.Stat.Name = "Stat";
            this.Stat.Size = new System.Drawing.Size(236, 20);
            // 
            // Insert
            // 
            this.Insert.Location = new System.Drawing.Point(260, 248);
            this.Insert.Name = "Insert";
            this.Insert.Size = new System.Drawing.Size(92, 26);
            this.Insert.Text = "Insert";
            this.Insert.Click += new System.EventHandler(this.Insert_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(360, 248);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(92, 26);
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // BlocksLibraryForm
            // 
            this.AcceptButton = this.Insert;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(464, 286);
            this.Controls.Add(this.ProductTitle);
            this.Controls.Add(this.ResourceList);
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.Stat);
            this.Controls.Add(this.Insert);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlocksLibraryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Blocks Library";
            ((System.ComponentModel.ISupportInitialize)(this.Preview)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
