namespace TorvaNex.FormPlgs
{
    partial class LibraryForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox category;
        private System.Windows.Forms.TextBox subCategory;
        private System.Windows.Forms.TextBox classification;
        private System.Windows.Forms.TextBox style;
        private System.Windows.Forms.TextBox cadtoolName;
        private System.Windows.Forms.ListBox Lst1;
        private System.Windows.Forms.ListBox Lst2;
        private System.Windows.Forms.ListBox Lst3;
        private System.Windows.Forms.ListBox Lst4;
        private System.Windows.Forms.ListBox Lst5;
        private System.Windows.Forms.GroupBox unitBox;
        private System.Windows.Forms.RadioButton Inch;
        private System.Windows.Forms.RadioButton MM;
        private System.Windows.Forms.RadioButton Cm;
        private System.Windows.Forms.RadioButton Meter;
        private System.Windows.Forms.RadioButton Plan;
        private System.Windows.Forms.RadioButton Elev;
        private System.Windows.Forms.RadioButton Side;
        private System.Windows.Forms.RadioButton Back;
        private System.Windows.Forms.RadioButton Sec;
        private System.Windows.Forms.RadioButton Td;
        private System.Windows.Forms.Button Accept;
        private System.Windows.Forms.ProgressBar Progressbar;
        private System.Windows.Forms.GroupBox compleGroup;
        private System.Windows.Forms.TextBox Percent;
        private System.Windows.Forms.TextBox Stat;
        private System.Windows.Forms.Button Syncweb;
        private System.Windows.Forms.Button Login;
        private System.Windows.Forms.Button Syncdwg;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Add;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button Act;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Lk;
        private System.Windows.Forms.Button Remove;
        private System.Windows.Forms.PictureBox MainImage;
        private System.Windows.Forms.Button Qtf;
        private System.Windows.Forms.Button Boq;
        private System.Windows.Forms.CheckBox Sa;
        private System.Windows.Forms.Button Drawtag;
        private System.Windows.Forms.Button Drawtable;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Logout;
        private System.Windows.Forms.TextBox TxtSearchBox;
        private System.Windows.Forms.Label label2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryForm));
            this.Lst1 = new System.Windows.Forms.ListBox();
            this.Lst2 = new System.Windows.Forms.ListBox();
            this.Lst3 = new System.Windows.Forms.ListBox();
            this.Lst4 = new System.Windows.Forms.ListBox();
            this.Lst5 = new System.Windows.Forms.ListBox();
            this.category = new System.Windows.Forms.TextBox();
            this.subCategory = new System.Windows.Forms.TextBox();
            this.classification = new System.Windows.Forms.TextBox();
            this.style = new System.Windows.Forms.TextBox();
            this.cadtoolName = new System.Windows.Forms.TextBox();
            this.unitBox = new System.Windows.Forms.GroupBox();
            this.Inch = new System.Windows.Forms.RadioButton();
            this.MM = new System.Windows.Forms.RadioButton();
            this.Cm = new System.Windows.Forms.RadioButton();
            this.Meter = new System.Windows.Forms.RadioButton();
            this.Plan = new System.Windows.Forms.RadioButton();
            this.Elev = new System.Windows.Forms.RadioButton();
            this.Side = new System.Windows.Forms.RadioButton();
            this.Back = new System.Windows.Forms.RadioButton();
            this.Sec = new System.Windows.Forms.RadioButton();
            this.Td = new System.Windows.Forms.RadioButton();
            this.Accept = new System.Windows.Forms.Button();
            this.Progressbar = new System.Windows.Forms.ProgressBar();
            this.compleGroup = new System.Windows.Forms.GroupBox();
            this.Percent = new System.Windows.Forms.TextBox();
            this.Stat = new System.Windows.Forms.TextBox();
            this.Syncweb = new System.Windows.Forms.Button();
            this.Login = new System.Windows.Forms.Button();
            this.Syncdwg = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.Add = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Act = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Lk = new System.Windows.Forms.TextBox();
            this.Remove = new System.Windows.Forms.Button();
            this.MainImage = new System.Windows.Forms.PictureBox();
            this.Qtf = new System.Windows.Forms.Button();
            this.Boq = new System.Windows.Forms.Button();
            this.Sa = new System.Windows.Forms.CheckBox();
            this.Drawtag = new System.Windows.Forms.Button();
            this.Drawtable = new System.Windows.Forms.Button();
            this.Help = new System.Windows.Forms.Button();
            this.Logout = new System.Windows.Forms.Button();
            this.TxtSearchBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.unitBox.SuspendLayout();
            this.compleGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).BeginInit();
            this.SuspendLayout();
            // 
            // Lst1
            // 
            this.Lst1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lst1.FormattingEnabled = true;
            this.Lst1.ItemHeight = 16;
            this.Lst1.Location = new System.Drawing.Point(10, 28);
            this.Lst1.Margin = new System.Windows.Forms.Padding(0);
            this.Lst1.Name = "Lst1";
            this.Lst1.Size = new System.Drawing.Size(118, 164);
            this.Lst1.TabIndex = 0;
            this.Lst1.Tag = "";
            this.Lst1.SelectedIndexChanged += new System.EventHandler(this.LstBox_SelectedIndexChanged);
            // 
            // Lst2
            // 
            this.Lst2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lst2.FormattingEnabled = true;
            this.Lst2.ItemHeight = 16;
            this.Lst2.Location = new System.Drawing.Point(131, 28);
            this.Lst2.Margin = new System.Windows.Forms.Padding(0);
            this.Lst2.Name = "Lst2";
            this.Lst2.Size = new System.Drawing.Size(118, 164);
            this.Lst2.TabIndex = 1;
            this.Lst2.SelectedIndexChanged += new System.EventHandler(this.LstBox_SelectedIndexChanged);
            // 
            // Lst3
            // 
            this.Lst3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lst3.FormattingEnabled = true;
            this.Lst3.ItemHeight = 16;
            this.Lst3.Location = new System.Drawing.Point(252, 28);
            this.Lst3.Margin = new System.Windows.Forms.Padding(0);
            this.Lst3.Name = "Lst3";
            this.Lst3.Size = new System.Drawing.Size(155, 164);
            this.Lst3.TabIndex = 2;
            this.Lst3.SelectedIndexChanged += new System.EventHandler(this.LstBox_SelectedIndexChanged);
            // 
            // Lst4
            // 
            this.Lst4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lst4.FormattingEnabled = true;
            this.Lst4.ItemHeight = 16;
            this.Lst4.Location = new System.Drawing.Point(410, 28);
            this.Lst4.Margin = new System.Windows.Forms.Padding(0);
            this.Lst4.Name = "Lst4";
            this.Lst4.Size = new System.Drawing.Size(155, 164);
            this.Lst4.TabIndex = 3;
            this.Lst4.SelectedIndexChanged += new System.EventHandler(this.LstBox_SelectedIndexChanged);
            // 
            // Lst5
            // 
            this.Lst5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lst5.FormattingEnabled = true;
            this.Lst5.ItemHeight = 16;
            this.Lst5.Location = new System.Drawing.Point(568, 28);
            this.Lst5.Margin = new System.Windows.Forms.Padding(0);
            this.Lst5.Name = "Lst5";
            this.Lst5.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.Lst5.Size = new System.Drawing.Size(360, 132);
            this.Lst5.TabIndex = 4;
            this.Lst5.SelectedIndexChanged += new System.EventHandler(this.Lst5_SelectedIndexChanged);
            // 
            // category
            // 
            this.category.BackColor = System.Drawing.SystemColors.Control;
            this.category.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.category.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.category.Location = new System.Drawing.Point(11, 4);
            this.category.Margin = new System.Windows.Forms.Padding(4);
            this.category.Multiline = true;
            this.category.Name = "category";
            this.category.ReadOnly = true;
            this.category.Size = new System.Drawing.Size(120, 20);
            this.category.TabIndex = 6;
            this.category.Text = "Category";
            // 
            // subCategory
            // 
            this.subCategory.BackColor = System.Drawing.SystemColors.Control;
            this.subCategory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.subCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subCategory.Location = new System.Drawing.Point(134, 4);
            this.subCategory.Margin = new System.Windows.Forms.Padding(4);
            this.subCategory.Multiline = true;
            this.subCategory.Name = "subCategory";
            this.subCategory.ReadOnly = true;
            this.subCategory.Size = new System.Drawing.Size(115, 22);
            this.subCategory.TabIndex = 7;
            this.subCategory.Text = "Sub_Category";
            // 
            // classification
            // 
            this.classification.BackColor = System.Drawing.SystemColors.Control;
            this.classification.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.classification.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.classification.Location = new System.Drawing.Point(252, 4);
            this.classification.Margin = new System.Windows.Forms.Padding(4);
            this.classification.Multiline = true;
            this.classification.Name = "classification";
            this.classification.ReadOnly = true;
            this.classification.Size = new System.Drawing.Size(155, 22);
            this.classification.TabIndex = 8;
            this.classification.Text = "Classification";
            // 
            // style
            // 
            this.style.BackColor = System.Drawing.SystemColors.Control;
            this.style.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.style.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.style.Location = new System.Drawing.Point(410, 4);
            this.style.Margin = new System.Windows.Forms.Padding(4);
            this.style.Multiline = true;
            this.style.Name = "style";
            this.style.ReadOnly = true;
            this.style.Size = new System.Drawing.Size(155, 22);
            this.style.TabIndex = 9;
            this.style.Text = "Style";
            // 
            // cadtoolName
            // 
            this.cadtoolName.BackColor = System.Drawing.SystemColors.Control;
            this.cadtoolName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cadtoolName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cadtoolName.Location = new System.Drawing.Point(568, 4);
            this.cadtoolName.Margin = new System.Windows.Forms.Padding(4);
            this.cadtoolName.Multiline = true;
            this.cadtoolName.Name = "cadtoolName";
            this.cadtoolName.ReadOnly = true;
            this.cadtoolName.Size = new System.Drawing.Size(130, 22);
            this.cadtoolName.TabIndex = 10;
            this.cadtoolName.Text = "CADtools Names";
            // 
            // unitBox
            // 
            this.unitBox.Controls.Add(this.Inch);
            this.unitBox.Controls.Add(this.MM);
            this.unitBox.Controls.Add(this.Cm);
            this.unitBox.Controls.Add(this.Meter);
            this.unitBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitBox.Location = new System.Drawing.Point(683, 197);
            this.unitBox.Margin = new System.Windows.Forms.Padding(4);
            this.unitBox.Name = "unitBox";
            this.unitBox.Padding = new System.Windows.Forms.Padding(4);
            this.unitBox.Size = new System.Drawing.Size(245, 55);
            this.unitBox.TabIndex = 11;
            this.unitBox.TabStop = false;
            this.unitBox.Text = "Select Unit";
            // 
            // Inch
            // 
            this.Inch.AutoSize = true;
            this.Inch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Inch.Location = new System.Drawing.Point(186, 24);
            this.Inch.Margin = new System.Windows.Forms.Padding(4);
            this.Inch.Name = "Inch";
            this.Inch.Size = new System.Drawing.Size(55, 21);
            this.Inch.TabIndex = 3;
            this.Inch.Text = "Inch";
            this.Inch.UseVisualStyleBackColor = true;
            this.Inch.CheckedChanged += new System.EventHandler(this.UnitsRadioBtn_CheckedChanged);
            // 
            // MM
            // 
            this.MM.AutoSize = true;
            this.MM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MM.Location = new System.Drawing.Point(129, 24);
            this.MM.Margin = new System.Windows.Forms.Padding(4);
            this.MM.Name = "MM";
            this.MM.Size = new System.Drawing.Size(51, 21);
            this.MM.TabIndex = 2;
            this.MM.Text = "Mm";
            this.MM.UseVisualStyleBackColor = true;
            this.MM.CheckedChanged += new System.EventHandler(this.UnitsRadioBtn_CheckedChanged);
            // 
            // Cm
            // 
            this.Cm.AutoSize = true;
            this.Cm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cm.Location = new System.Drawing.Point(74, 24);
            this.Cm.Margin = new System.Windows.Forms.Padding(4);
            this.Cm.Name = "Cm";
            this.Cm.Size = new System.Drawing.Size(49, 21);
            this.Cm.TabIndex = 1;
            this.Cm.Text = "Cm";
            this.Cm.UseVisualStyleBackColor = true;
            this.Cm.CheckedChanged += new System.EventHandler(this.UnitsRadioBtn_CheckedChanged);
            // 
            // Meter
            // 
            this.Meter.AutoSize = true;
            this.Meter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Meter.Location = new System.Drawing.Point(5, 24);
            this.Meter.Margin = new System.Windows.Forms.Padding(4);
            this.Meter.Name = "Meter";
            this.Meter.Size = new System.Drawing.Size(65, 21);
            this.Meter.TabIndex = 0;
            this.Meter.Text = "Meter";
            this.Meter.UseVisualStyleBackColor = true;
            this.Meter.CheckedChanged += new System.EventHandler(this.UnitsRadioBtn_CheckedChanged);
            // 
            // Plan
            // 
            this.Plan.AutoSize = true;
            this.Plan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Plan.Location = new System.Drawing.Point(505, 265);
            this.Plan.Margin = new System.Windows.Forms.Padding(0);
            this.Plan.Name = "Plan";
            this.Plan.Size = new System.Drawing.Size(57, 21);
            this.Plan.TabIndex = 1;
            this.Plan.Text = "Plan";
            this.Plan.UseVisualStyleBackColor = true;
            this.Plan.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Elev
            // 
            this.Elev.AutoSize = true;
            this.Elev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Elev.Location = new System.Drawing.Point(505, 307);
            this.Elev.Margin = new System.Windows.Forms.Padding(0);
            this.Elev.Name = "Elev";
            this.Elev.Size = new System.Drawing.Size(56, 21);
            this.Elev.TabIndex = 2;
            this.Elev.Text = "Elev";
            this.Elev.UseVisualStyleBackColor = true;
            this.Elev.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Side
            // 
            this.Side.AutoSize = true;
            this.Side.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Side.Location = new System.Drawing.Point(505, 349);
            this.Side.Margin = new System.Windows.Forms.Padding(0);
            this.Side.Name = "Side";
            this.Side.Size = new System.Drawing.Size(57, 21);
            this.Side.TabIndex = 3;
            this.Side.Text = "Side";
            this.Side.UseVisualStyleBackColor = true;
            this.Side.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Back
            // 
            this.Back.AutoSize = true;
            this.Back.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Back.Location = new System.Drawing.Point(505, 391);
            this.Back.Margin = new System.Windows.Forms.Padding(0);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(60, 21);
            this.Back.TabIndex = 4;
            this.Back.Text = "Back";
            this.Back.UseVisualStyleBackColor = true;
            this.Back.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Sec
            // 
            this.Sec.AutoSize = true;
            this.Sec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Sec.Location = new System.Drawing.Point(505, 433);
            this.Sec.Margin = new System.Windows.Forms.Padding(0);
            this.Sec.Name = "Sec";
            this.Sec.Size = new System.Drawing.Size(53, 21);
            this.Sec.TabIndex = 5;
            this.Sec.Text = "Sec";
            this.Sec.UseVisualStyleBackColor = true;
            this.Sec.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Td
            // 
            this.Td.AutoSize = true;
            this.Td.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Td.Location = new System.Drawing.Point(505, 475);
            this.Td.Margin = new System.Windows.Forms.Padding(0);
            this.Td.Name = "Td";
            this.Td.Size = new System.Drawing.Size(47, 21);
            this.Td.TabIndex = 6;
            this.Td.Text = "3D";
            this.Td.UseVisualStyleBackColor = true;
            this.Td.CheckedChanged += new System.EventHandler(this.ViewsRadioBtn_CheckedChanged);
            // 
            // Accept
            // 
            this.Accept.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Accept.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Accept.FlatAppearance.BorderSize = 0;
            this.Accept.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Accept.Location = new System.Drawing.Point(568, 197);
            this.Accept.Margin = new System.Windows.Forms.Padding(4);
            this.Accept.Name = "Accept";
            this.Accept.Size = new System.Drawing.Size(112, 55);
            this.Accept.TabIndex = 13;
            this.Accept.Text = "RUN";
            this.Accept.UseVisualStyleBackColor = false;
            this.Accept.Click += new System.EventHandler(this.Accept_Click);
            // 
            // Progressbar
            // 
            this.Progressbar.Location = new System.Drawing.Point(7, 42);
            this.Progressbar.Margin = new System.Windows.Forms.Padding(0);
            this.Progressbar.Name = "Progressbar";
            this.Progressbar.Size = new System.Drawing.Size(296, 10);
            this.Progressbar.TabIndex = 14;
            // 
            // compleGroup
            // 
            this.compleGroup.Controls.Add(this.Percent);
            this.compleGroup.Controls.Add(this.Stat);
            this.compleGroup.Controls.Add(this.Progressbar);
            this.compleGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.compleGroup.Location = new System.Drawing.Point(255, 196);
            this.compleGroup.Margin = new System.Windows.Forms.Padding(4);
            this.compleGroup.Name = "compleGroup";
            this.compleGroup.Padding = new System.Windows.Forms.Padding(4);
            this.compleGroup.Size = new System.Drawing.Size(310, 60);
            this.compleGroup.TabIndex = 15;
            this.compleGroup.TabStop = false;
            this.compleGroup.Text = "%Complete";
            // 
            // Percent
            // 
            this.Percent.BackColor = System.Drawing.SystemColors.Control;
            this.Percent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Percent.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Percent.Location = new System.Drawing.Point(251, 21);
            this.Percent.Name = "Percent";
            this.Percent.Size = new System.Drawing.Size(49, 15);
            this.Percent.TabIndex = 16;
            // 
            // Stat
            // 
            this.Stat.BackColor = System.Drawing.SystemColors.Control;
            this.Stat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Stat.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Stat.Location = new System.Drawing.Point(12, 22);
            this.Stat.Name = "Stat";
            this.Stat.Size = new System.Drawing.Size(220, 15);
            this.Stat.TabIndex = 15;
            // 
            // Syncweb
            // 
            this.Syncweb.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Syncweb.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Syncweb.FlatAppearance.BorderSize = 0;
            this.Syncweb.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Syncweb.Location = new System.Drawing.Point(375, 301);
            this.Syncweb.Margin = new System.Windows.Forms.Padding(4);
            this.Syncweb.Name = "Syncweb";
            this.Syncweb.Size = new System.Drawing.Size(118, 41);
            this.Syncweb.TabIndex = 16;
            this.Syncweb.Text = "Sync Web";
            this.Syncweb.UseVisualStyleBackColor = false;
            this.Syncweb.Click += new System.EventHandler(this.Syncweb_Click);
            // 
            // Login
            // 
            this.Login.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Login.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Login.FlatAppearance.BorderSize = 0;
            this.Login.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Login.Location = new System.Drawing.Point(375, 256);
            this.Login.Margin = new System.Windows.Forms.Padding(4);
            this.Login.Name = "Login";
            this.Login.Size = new System.Drawing.Size(118, 41);
            this.Login.TabIndex = 17;
            this.Login.Text = "Login";
            this.Login.UseVisualStyleBackColor = false;
            this.Login.Click += new System.EventHandler(this.Login_Click);
            // 
            // Syncdwg
            // 
            this.Syncdwg.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Syncdwg.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Syncdwg.FlatAppearance.BorderSize = 0;
            this.Syncdwg.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Syncdwg.Location = new System.Drawing.Point(252, 301);
            this.Syncdwg.Margin = new System.Windows.Forms.Padding(4);
            this.Syncdwg.Name = "Syncdwg";
            this.Syncdwg.Size = new System.Drawing.Size(118, 41);
            this.Syncdwg.TabIndex = 18;
            this.Syncdwg.Text = "Sync Dwg";
            this.Syncdwg.UseVisualStyleBackColor = false;
            this.Syncdwg.Click += new System.EventHandler(this.Syncdwg_Click);
            // 
            // Cancel
            // 
            this.Cancel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Cancel.FlatAppearance.BorderSize = 0;
            this.Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cancel.Location = new System.Drawing.Point(375, 513);
            this.Cancel.Margin = new System.Windows.Forms.Padding(4);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(118, 41);
            this.Cancel.TabIndex = 19;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = false;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Add
            // 
            this.Add.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Add.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Add.FlatAppearance.BorderSize = 0;
            this.Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Add.Location = new System.Drawing.Point(252, 347);
            this.Add.Margin = new System.Windows.Forms.Padding(4);
            this.Add.Name = "Add";
            this.Add.Size = new System.Drawing.Size(118, 41);
            this.Add.TabIndex = 20;
            this.Add.Text = "Add Tools";
            this.Add.UseVisualStyleBackColor = false;
            this.Add.Click += new System.EventHandler(this.Add_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Act);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Lk);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(10, 395);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(483, 98);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Are you a Subscriber?  Enter your License Key then Press Activate";
            // 
            // Act
            // 
            this.Act.BackColor = System.Drawing.SystemColors.Control;
            this.Act.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Act.FlatAppearance.BorderSize = 0;
            this.Act.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Act.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.Act.Location = new System.Drawing.Point(153, 55);
            this.Act.Margin = new System.Windows.Forms.Padding(4);
            this.Act.Name = "Act";
            this.Act.Size = new System.Drawing.Size(147, 35);
            this.Act.TabIndex = 23;
            this.Act.Text = "Activate";
            this.Act.UseVisualStyleBackColor = false;
            this.Act.Click += new System.EventHandler(this.Act_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label1.Location = new System.Drawing.Point(64, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "LK:";
            // 
            // Lk
            // 
            this.Lk.BackColor = System.Drawing.SystemColors.Control;
            this.Lk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Lk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Lk.Location = new System.Drawing.Point(100, 26);
            this.Lk.MaxLength = 20;
            this.Lk.Name = "Lk";
            this.Lk.ReadOnly = true;
            this.Lk.Size = new System.Drawing.Size(250, 23);
            this.Lk.TabIndex = 0;
            this.Lk.WordWrap = false;
            // 
            // Remove
            // 
            this.Remove.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Remove.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Remove.FlatAppearance.BorderSize = 0;
            this.Remove.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove.Location = new System.Drawing.Point(375, 347);
            this.Remove.Margin = new System.Windows.Forms.Padding(4);
            this.Remove.Name = "Remove";
            this.Remove.Size = new System.Drawing.Size(118, 41);
            this.Remove.TabIndex = 22;
            this.Remove.Text = "Remove Tools";
            this.Remove.UseVisualStyleBackColor = false;
            this.Remove.Click += new System.EventHandler(this.Remove_Click);
            // 
            // MainImage
            // 
            this.MainImage.Location = new System.Drawing.Point(568, 259);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new System.Drawing.Size(360, 234);
            this.MainImage.TabIndex = 23;
            this.MainImage.TabStop = false;
            // 
            // Qtf
            // 
            this.Qtf.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Qtf.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Qtf.FlatAppearance.BorderSize = 0;
            this.Qtf.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Qtf.Location = new System.Drawing.Point(8, 255);
            this.Qtf.Margin = new System.Windows.Forms.Padding(4);
            this.Qtf.Name = "Qtf";
            this.Qtf.Size = new System.Drawing.Size(239, 41);
            this.Qtf.TabIndex = 24;
            this.Qtf.Text = "Quantity Takeoff";
            this.Qtf.UseVisualStyleBackColor = false;
            this.Qtf.Click += new System.EventHandler(this.Qtf_Click);
            // 
            // Boq
            // 
            this.Boq.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Boq.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Boq.FlatAppearance.BorderSize = 0;
            this.Boq.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Boq.Location = new System.Drawing.Point(8, 197);
            this.Boq.Margin = new System.Windows.Forms.Padding(4);
            this.Boq.Name = "Boq";
            this.Boq.Size = new System.Drawing.Size(239, 55);
            this.Boq.TabIndex = 25;
            this.Boq.Text = "Bill Of Quantities";
            this.Boq.UseVisualStyleBackColor = false;
            this.Boq.Click += new System.EventHandler(this.Boq_Click);
            // 
            // Sa
            // 
            this.Sa.AutoSize = true;
            this.Sa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Sa.Location = new System.Drawing.Point(776, 3);
            this.Sa.Name = "Sa";
            this.Sa.Size = new System.Drawing.Size(150, 21);
            this.Sa.TabIndex = 26;
            this.Sa.Text = "Select All CADtools";
            this.Sa.UseVisualStyleBackColor = true;
            this.Sa.CheckedChanged += new System.EventHandler(this.Sa_CheckedChanged);
            // 
            // Drawtag
            // 
            this.Drawtag.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Drawtag.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Drawtag.FlatAppearance.BorderSize = 0;
            this.Drawtag.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Drawtag.Location = new System.Drawing.Point(10, 301);
            this.Drawtag.Margin = new System.Windows.Forms.Padding(4);
            this.Drawtag.Name = "Drawtag";
            this.Drawtag.Size = new System.Drawing.Size(239, 41);
            this.Drawtag.TabIndex = 27;
            this.Drawtag.Text = "Draw Tags";
            this.Drawtag.UseVisualStyleBackColor = false;
            this.Drawtag.Click += new System.EventHandler(this.Drawtag_Click);
            // 
            // Drawtable
            // 
            this.Drawtable.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Drawtable.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Drawtable.FlatAppearance.BorderSize = 0;
            this.Drawtable.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Drawtable.Location = new System.Drawing.Point(10, 347);
            this.Drawtable.Margin = new System.Windows.Forms.Padding(4);
            this.Drawtable.Name = "Drawtable";
            this.Drawtable.Size = new System.Drawing.Size(239, 41);
            this.Drawtable.TabIndex = 28;
            this.Drawtable.Text = "Draw Tables";
            this.Drawtable.UseVisualStyleBackColor = false;
            this.Drawtable.Click += new System.EventHandler(this.Drawtable_Click);
            // 
            // Help
            // 
            this.Help.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Help.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Help.FlatAppearance.BorderSize = 0;
            this.Help.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Help.Location = new System.Drawing.Point(688, 513);
            this.Help.Margin = new System.Windows.Forms.Padding(4);
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(118, 41);
            this.Help.TabIndex = 29;
            this.Help.Text = "Help";
            this.Help.UseVisualStyleBackColor = false;
            this.Help.Click += new System.EventHandler(this.Help_Click);
            // 
            // Logout
            // 
            this.Logout.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Logout.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Logout.FlatAppearance.BorderSize = 0;
            this.Logout.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Logout.Location = new System.Drawing.Point(252, 256);
            this.Logout.Margin = new System.Windows.Forms.Padding(4);
            this.Logout.Name = "Logout";
            this.Logout.Size = new System.Drawing.Size(118, 41);
            this.Logout.TabIndex = 30;
            this.Logout.Text = "Logout";
            this.Logout.UseVisualStyleBackColor = false;
            this.Logout.Click += new System.EventHandler(this.Logout_Click);
            // 
            // TxtSearchBox
            // 
            this.TxtSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtSearchBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.TxtSearchBox.Location = new System.Drawing.Point(635, 168);
            this.TxtSearchBox.Name = "TxtSearchBox";
            this.TxtSearchBox.Size = new System.Drawing.Size(292, 24);
            this.TxtSearchBox.TabIndex = 31;
            this.TxtSearchBox.Enter += new System.EventHandler(this.TxtSearchBox_Enter);
            this.TxtSearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSearchBox_KeyDown);
            this.TxtSearchBox.Leave += new System.EventHandler(this.TxtSearchBox_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(569, 168);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 18);
            this.label2.TabIndex = 32;
            this.label2.Text = "Search";
            // 
            // LibraryForm
            // 
            this.AcceptButton = this.Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(937, 561);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtSearchBox);
            this.Controls.Add(this.Logout);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.Drawtable);
            this.Controls.Add(this.Drawtag);
            this.Controls.Add(this.Sa);
            this.Controls.Add(this.Boq);
            this.Controls.Add(this.Qtf);
            this.Controls.Add(this.MainImage);
            this.Controls.Add(this.Remove);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Add);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Syncdwg);
            this.Controls.Add(this.Login);
            this.Controls.Add(this.Syncweb);
            this.Controls.Add(this.compleGroup);
            this.Controls.Add(this.Accept);
            this.Controls.Add(this.Td);
            this.Controls.Add(this.Sec);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.unitBox);
            this.Controls.Add(this.Side);
            this.Controls.Add(this.cadtoolName);
            this.Controls.Add(this.Elev);
            this.Controls.Add(this.style);
            this.Controls.Add(this.Plan);
            this.Controls.Add(this.classification);
            this.Controls.Add(this.subCategory);
            this.Controls.Add(this.category);
            this.Controls.Add(this.Lst5);
            this.Controls.Add(this.Lst4);
            this.Controls.Add(this.Lst3);
            this.Controls.Add(this.Lst2);
            this.Controls.Add(this.Lst1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LibraryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CADtools Categories";
            this.unitBox.ResumeLayout(false);
            this.unitBox.PerformLayout();
            this.compleGroup.ResumeLayout(false);
            this.compleGroup.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
