namespace TorvaNex.FormPlgs
{
    partial class BuySubscribeForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label Message;
        private System.Windows.Forms.Button Buy;
        private System.Windows.Forms.Button Subscribe;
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
            this.Message = new System.Windows.Forms.Label();
            this.Buy = new System.Windows.Forms.Button();
            this.Subscribe = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Message
            // 
            this.Message.Location = new System.Drawing.Point(12, 12);
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(300, 40);
            this.Message.Text = "This product is not licensed. Buy it, or subscribe to use it.";
            // 
            // Buy
            // 
            this.Buy.Location = new System.Drawing.Point(12, 60);
            this.Buy.Name = "Buy";
            this.Buy.Size = new System.Drawing.Size(92, 26);
            this.Buy.Text = "Buy";
            this.Buy.Click += new System.EventHandler(this.Buy_Click);
            // 
            // Subscribe
            // 
            this.Subscribe.Location = new System.Drawing.Point(116, 60);
            this.Subscribe.Name = "Subscribe";
            this.Subscribe.Size = new System.Drawing.Size(92, 26);
            this.Subscribe.Text = "Subscribe";
            this.Subscribe.Click += new System.EventHandler(this.Subscribe_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(220, 60);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(92, 26);
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // BuySubscribeForm
            // 
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(324, 98);
            this.Controls.Add(this.Message);
            this.Controls.Add(this.Buy);
            this.Controls.Add(this.Subscribe);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuySubscribeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Buy or Subscribe";
            this.ResumeLayout(false);
        }
    }
}
