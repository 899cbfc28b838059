namespace Calbezo.Apps.PassKey.Controls
{
    partial class PasswordEditControl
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
            _rank_L = new Label();
            _password_PTB = new Calbezo.Common.Forms.YPrivateTextBox();
            _remove_B = new Button();
            _moveDown_B = new Button();
            _moveUp_B = new Button();
            SuspendLayout();
            // 
            // _rank_L
            // 
            _rank_L.BackColor = Color.Black;
            _rank_L.Dock = DockStyle.Left;
            _rank_L.ForeColor = Color.White;
            _rank_L.Location = new Point(0, 0);
            _rank_L.Name = "_rank_L";
            _rank_L.Size = new Size(21, 21);
            _rank_L.TabIndex = 0;
            _rank_L.Text = "0";
            _rank_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _password_PTB
            // 
            _password_PTB.BackColor = Color.Black;
            _password_PTB.CharacterNumber = 0;
            _password_PTB.Dock = DockStyle.Fill;
            _password_PTB.AllowCopy = false;
            _password_PTB.AllowCut = false;
            _password_PTB.Location = new Point(21, 0);
            _password_PTB.Name = "_password_PTB";
            _password_PTB.OffFocusDisplayBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxOffFocusDisplayBehavior.HideText;
            _password_PTB.PasswordChar = '¤';
            _password_PTB.ShowPrivateTextBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxShowPrivateTextBehavior.ShowOnPress;
            _password_PTB.Size = new Size(433, 21);
            _password_PTB.TabIndex = 1;
            _password_PTB.UseDarkIcon = true;
            // 
            // _remove_B
            // 
            _remove_B.BackColor = Color.Black;
            _remove_B.Dock = DockStyle.Right;
            _remove_B.FlatStyle = FlatStyle.Flat;
            _remove_B.ForeColor = Color.White;
            _remove_B.Location = new Point(496, 0);
            _remove_B.Name = "_remove_B";
            _remove_B.Size = new Size(21, 21);
            _remove_B.TabIndex = 2;
            _remove_B.TabStop = false;
            _remove_B.Text = "⨯";
            _remove_B.UseVisualStyleBackColor = false;
            // 
            // _moveDown_B
            // 
            _moveDown_B.BackColor = Color.Black;
            _moveDown_B.Dock = DockStyle.Right;
            _moveDown_B.FlatStyle = FlatStyle.Flat;
            _moveDown_B.ForeColor = Color.White;
            _moveDown_B.Location = new Point(475, 0);
            _moveDown_B.Name = "_moveDown_B";
            _moveDown_B.Size = new Size(21, 21);
            _moveDown_B.TabIndex = 3;
            _moveDown_B.TabStop = false;
            _moveDown_B.Text = "🠟";
            _moveDown_B.UseVisualStyleBackColor = false;
            // 
            // _moveUp_B
            // 
            _moveUp_B.BackColor = Color.Black;
            _moveUp_B.Dock = DockStyle.Right;
            _moveUp_B.FlatStyle = FlatStyle.Flat;
            _moveUp_B.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            _moveUp_B.ForeColor = Color.White;
            _moveUp_B.Location = new Point(454, 0);
            _moveUp_B.Name = "_moveUp_B";
            _moveUp_B.Size = new Size(21, 21);
            _moveUp_B.TabIndex = 4;
            _moveUp_B.TabStop = false;
            _moveUp_B.Text = "🠝";
            _moveUp_B.UseVisualStyleBackColor = false;
            // 
            // PasswordEditControl
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_password_PTB);
            Controls.Add(_moveUp_B);
            Controls.Add(_moveDown_B);
            Controls.Add(_remove_B);
            Controls.Add(_rank_L);
            Name = "PasswordEditControl";
            Size = new Size(517, 21);
            ResumeLayout(false);
        }

        private Label _rank_L;
        private Calbezo.Common.Forms.YPrivateTextBox _password_PTB;
        private Button _remove_B;
        private Button _moveDown_B;
        private Button _moveUp_B;
    }
}
