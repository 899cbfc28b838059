namespace Calbezo.Apps.PassKey.Forms
{
    partial class WarningsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            _duplicatedPasswords_GB = new GroupBox();
            _duplicatedPasswords_TV = new TreeView();
            _expiredPasswords_GB = new GroupBox();
            _expiredPasswords_LB = new ListBox();
            _duplicatedPasswords_GB.SuspendLayout();
            _expiredPasswords_GB.SuspendLayout();
            SuspendLayout();
            // 
            // _duplicatedPasswords_GB
            // 
            _duplicatedPasswords_GB.Controls.Add(_duplicatedPasswords_TV);
            _duplicatedPasswords_GB.Dock = DockStyle.Fill;
            _duplicatedPasswords_GB.ForeColor = Color.White;
            _duplicatedPasswords_GB.Location = new Point(0, 0);
            _duplicatedPasswords_GB.Name = "_duplicatedPasswords_GB";
            _duplicatedPasswords_GB.Size = new Size(393, 300);
            _duplicatedPasswords_GB.TabIndex = 0;
            _duplicatedPasswords_GB.TabStop = false;
            _duplicatedPasswords_GB.Text = "Sets of duplicated passwords";
            // 
            // _duplicatedPasswords_TV
            // 
            _duplicatedPasswords_TV.BackColor = Color.Black;
            _duplicatedPasswords_TV.Dock = DockStyle.Fill;
            _duplicatedPasswords_TV.ForeColor = Color.White;
            _duplicatedPasswords_TV.LineColor = Color.Silver;
            _duplicatedPasswords_TV.Location = new Point(3, 19);
            _duplicatedPasswords_TV.Name = "_duplicatedPasswords_TV";
            _duplicatedPasswords_TV.Size = new Size(387, 278);
            _duplicatedPasswords_TV.TabIndex = 0;
            // 
            // _expiredPasswords_GB
            // 
            _expiredPasswords_GB.Controls.Add(_expiredPasswords_LB);
            _expiredPasswords_GB.Dock = DockStyle.Right;
            _expiredPasswords_GB.ForeColor = Color.White;
            _expiredPasswords_GB.Location = new Point(393, 0);
            _expiredPasswords_GB.Name = "_expiredPasswords_GB";
            _expiredPasswords_GB.Size = new Size(407, 300);
            _expiredPasswords_GB.TabIndex = 1;
            _expiredPasswords_GB.TabStop = false;
            _expiredPasswords_GB.Text = "Expired passwords";
            // 
            // _expiredPasswords_LB
            // 
            _expiredPasswords_LB.BackColor = Color.Black;
            _expiredPasswords_LB.Dock = DockStyle.Fill;
            _expiredPasswords_LB.ForeColor = Color.White;
            _expiredPasswords_LB.FormattingEnabled = true;
            _expiredPasswords_LB.HorizontalScrollbar = true;
            _expiredPasswords_LB.ItemHeight = 15;
            _expiredPasswords_LB.Location = new Point(3, 19);
            _expiredPasswords_LB.Name = "_expiredPasswords_LB";
            _expiredPasswords_LB.Size = new Size(401, 278);
            _expiredPasswords_LB.TabIndex = 0;
            // 
            // WarningsControl
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            Controls.Add(_duplicatedPasswords_GB);
            Controls.Add(_expiredPasswords_GB);
            ForeColor = Color.White;
            MaximumSize = new Size(800, 300);
            MinimumSize = new Size(800, 300);
            Name = "WarningsControl";
            Size = new Size(800, 300);
            _duplicatedPasswords_GB.ResumeLayout(false);
            _expiredPasswords_GB.ResumeLayout(false);
            ResumeLayout(false);
        }

        private GroupBox _duplicatedPasswords_GB;
        private GroupBox _expiredPasswords_GB;
        private TreeView _duplicatedPasswords_TV;
        private ListBox _expiredPasswords_LB;
    }
}
