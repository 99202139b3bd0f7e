namespace TorvaNex.FormPlgs
{
    partial class PlgsStatus
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar Progressbar;
        private System.Windows.Forms.Label Stat;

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
            this.Progressbar = new System.Windows.Forms.ProgressBar();
            this.Stat = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Progressbar
            // 
            this.Progressbar.Location = new System.Drawing.Point(12, 12);
            this.Progressbar.Name = "Progressbar";
            this.Progressbar.Size = new System.Drawing.Size(300, 20);
            // 
            // Stat
            // 
            this.Stat.Location = new System.Drawing.Point(12, 40);
            this.Stat.Name = "Stat";
            this.Stat.Size = new System.Drawing.Size(300, 20);
            this.Stat.Text = "Importing add-ons...";
            // 
            // PlgsStatus
            // 
            this.ClientSize = new System.Drawing.Size(324, 70);
            this.Controls.Add(this.Progressbar);
            this.Controls.Add(this.Stat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlgsStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importing Add-ons";
            this.ResumeLayout(false);
        }
    }
}
