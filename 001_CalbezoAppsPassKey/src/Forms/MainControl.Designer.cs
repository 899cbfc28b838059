namespace Calbezo.Apps.PassKey.Forms
{
    public partial class MainControl
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.newUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateRandomPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._private_L = new System.Windows.Forms.Label();
            this._private_PTB = new Calbezo.Common.Forms.YPrivateTextBox();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Black;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newUserToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.generateRandomPasswordToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(447, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // newUserToolStripMenuItem
            // 
            this.newUserToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.newUserToolStripMenuItem.Name = "newUserToolStripMenuItem";
            this.newUserToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.newUserToolStripMenuItem.Text = "New user";
            this.newUserToolStripMenuItem.Click += new System.EventHandler(this._newUserToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this.aboutToolStripMenuItem.Text = "?";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this._aboutToolStripMenuItem_Click);
            // 
            // generateRandomPasswordToolStripMenuItem
            // 
            this.generateRandomPasswordToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.generateRandomPasswordToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.generateRandomPasswordToolStripMenuItem.Name = "generateRandomPasswordToolStripMenuItem";
            this.generateRandomPasswordToolStripMenuItem.Size = new System.Drawing.Size(164, 20);
            this.generateRandomPasswordToolStripMenuItem.Text = "Generate random Password";
            this.generateRandomPasswordToolStripMenuItem.Click += new System.EventHandler(this._generateRandomPasswordToolStripMenuItem_Click);
            // 
            // _private_L
            // 
            this._private_L.AutoSize = true;
            this._private_L.Location = new System.Drawing.Point(12, 30);
            this._private_L.Name = "_private_L";
            this._private_L.Size = new System.Drawing.Size(66, 15);
            this._private_L.TabIndex = 5;
            this._private_L.Text = "Username :";
            // 
            // _private_PTB
            // 
            this._private_PTB.AllowCopy = false;
            this._private_PTB.AllowCut = false;
            this._private_PTB.BackColor = System.Drawing.Color.Black;
            this._private_PTB.CharacterNumber = 0;
            this._private_PTB.EnableAllShortcuts = true;
            this._private_PTB.ForeColor = System.Drawing.Color.White;
            this._private_PTB.Location = new System.Drawing.Point(84, 27);
            this._private_PTB.Name = "_private_PTB";
            this._private_PTB.OffFocusDisplayBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxOffFocusDisplayBehavior.AllAsterisk;
            this._private_PTB.PasswordChar = '\0';
            this._private_PTB.ShowPrivateTextBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxShowPrivateTextBehavior.LastAndFifthCharacter;
            this._private_PTB.Size = new System.Drawing.Size(352, 21);
            this._private_PTB.TabIndex = 6;
            this._private_PTB.UseDarkIcon = true;
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this._private_PTB);
            this.Controls.Add(this._private_L);
            this.Controls.Add(this.menuStrip1);
            this.ForeColor = System.Drawing.Color.White;
            this.MaximumSize = new System.Drawing.Size(447, 57);
            this.MinimumSize = new System.Drawing.Size(447, 57);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(447, 57);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private MenuStrip menuStrip1;
        private ToolStripMenuItem newUserToolStripMenuItem;
        private Label                  _private_L;
        private ToolStripMenuItem      generateRandomPasswordToolStripMenuItem;
        private Calbezo.Common.Forms.YPrivateTextBox _private_PTB;
        private ToolStripMenuItem      aboutToolStripMenuItem;
    }
}
