namespace Calbezo.Apps.Tools.Statistics.src.GUI
{
    partial class StatisticSetContainer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            page_NUD = new NumericUpDown();
            page_L = new Label();
            entriesPerPage_NUD = new NumericUpDown();
            label1 = new Label();
            container_P = new Panel();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)page_NUD).BeginInit();
            ((System.ComponentModel.ISupportInitialize)entriesPerPage_NUD).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(page_NUD);
            panel1.Controls.Add(page_L);
            panel1.Controls.Add(entriesPerPage_NUD);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(784, 30);
            panel1.TabIndex = 3;
            // 
            // page_NUD
            // 
            page_NUD.Location = new Point(249, 3);
            page_NUD.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            page_NUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            page_NUD.Name = "page_NUD";
            page_NUD.Size = new Size(52, 23);
            page_NUD.TabIndex = 3;
            page_NUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // page_L
            // 
            page_L.AutoSize = true;
            page_L.Location = new Point(210, 5);
            page_L.Name = "page_L";
            page_L.Size = new Size(122, 15);
            page_L.TabIndex = 2;
            page_L.Text = "Page                       of 1";
            // 
            // entriesPerPage_NUD
            // 
            entriesPerPage_NUD.Location = new Point(115, 3);
            entriesPerPage_NUD.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            entriesPerPage_NUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            entriesPerPage_NUD.Name = "entriesPerPage_NUD";
            entriesPerPage_NUD.Size = new Size(89, 23);
            entriesPerPage_NUD.TabIndex = 1;
            entriesPerPage_NUD.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 5);
            label1.Name = "label1";
            label1.Size = new Size(97, 15);
            label1.TabIndex = 0;
            label1.Text = "Entries per page :";
            // 
            // container_P
            // 
            container_P.AutoScroll = true;
            container_P.Dock = DockStyle.Fill;
            container_P.Location = new Point(0, 30);
            container_P.Name = "container_P";
            container_P.Size = new Size(784, 511);
            container_P.TabIndex = 4;
            // 
            // StatisticSetContainer
            // 
            Controls.Add(container_P);
            Controls.Add(panel1);
            DoubleBuffered = true;
            Name = "StatisticSetContainer";
            Size = new Size(784, 541);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)page_NUD).EndInit();
            ((System.ComponentModel.ISupportInitialize)entriesPerPage_NUD).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private Panel panel1;
        private NumericUpDown page_NUD;
        private Label page_L;
        private NumericUpDown entriesPerPage_NUD;
        private Label label1;
        private Panel container_P;
    }
}
