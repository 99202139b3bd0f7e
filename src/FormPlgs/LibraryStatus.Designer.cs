namespace TorvaNex.FormPlgs
{
    partial class LibraryStatus
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label Stat;
        private System.Windows.Forms.Button Syncweb;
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
            this.Stat = new System.Windows.Forms.Label();
            this.Syncweb = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Stat
            // 
            this.Stat.Location = new System.Drawing.Point(12, 12);
            this.Stat.Name = "Stat";
            this.Stat.Size = new System.Drawing.Size(300, 40);
            this.Stat.Text = "Your library is empty. Sync Web imports your library from the server.";
            // 
            // Syncweb
            // 
            this.Syncweb.Location = new System.Drawing.Point(116, 60);
            this.Syncweb.Name = "Syncweb";
            this.Syncweb.Size = new System.Drawing.Size(92, 26);
            this.Syncweb.Text = "Sync Web";
            this.Syncweb.Click += new System.EventHandler(this.Syncweb_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(220, 60);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(92, 26);
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // LibraryStatus
            // 
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(324, 98);
            this.Controls.Add(this.Stat);
            this.Controls.Add(this.Syncweb);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LibraryStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Library Status";
            this.ResumeLayout(false);
        }
    }
}
