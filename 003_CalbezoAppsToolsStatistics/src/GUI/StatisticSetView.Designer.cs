namespace Calbezo.Apps.Tools.Statistics.GUI
{
    partial class StatisticSetView
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel graphContainer_P;
        private System.Windows.Forms.PictureBox graph_PB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox minimum_TB;
        private System.Windows.Forms.Panel statsContainer_P;
        private System.Windows.Forms.TextBox average_TB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox maximum_TB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label value_L;
        private System.Windows.Forms.TextBox sigma_TB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox graphMax_TB;
        private System.Windows.Forms.Label label5;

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
            this.graphContainer_P = new System.Windows.Forms.Panel();
            this.graph_PB = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.minimum_TB = new System.Windows.Forms.TextBox();
            this.statsContainer_P = new System.Windows.Forms.Panel();
            this.graphMax_TB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.sigma_TB = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.average_TB = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.maximum_TB = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.value_L = new System.Windows.Forms.Label();
            this.graphContainer_P.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graph_PB)).BeginInit();
            this.statsContainer_P.SuspendLayout();
            this.SuspendLayout();
            // 
            // graphContainer_P
            // 
            this.graphContainer_P.AutoScroll = true;
            this.graphContainer_P.Controls.Add(this.graph_PB);
            this.graphContainer_P.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphContainer_P.Location = new System.Drawing.Point(0, 0);
            this.graphContainer_P.Name = "graphContainer_P";
            this.graphContainer_P.Size = new System.Drawing.Size(524, 120);
            this.graphContainer_P.TabIndex = 0;
            // 
            // graph_PB
            // 
            this.graph_PB.BackColor = System.Drawing.Color.White;
            this.graph_PB.Location = new System.Drawing.Point(3, 3);
            this.graph_PB.Name = "graph_PB";
            this.graph_PB.Size = new System.Drawing.Size(572, 100);
            this.graph_PB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.graph_PB.TabIndex = 1;
            this.graph_PB.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Minimum :";
            // 
            // minimum_TB
            // 
            this.minimum_TB.Location = new System.Drawing.Point(75, 32);
            this.minimum_TB.Name = "minimum_TB";
            this.minimum_TB.ReadOnly = true;
            this.minimum_TB.Size = new System.Drawing.Size(111, 23);
            this.minimum_TB.TabIndex = 1;
            // 
            // statsContainer_P
            // 
            this.statsContainer_P.Controls.Add(this.graphMax_TB);
            this.statsContainer_P.Controls.Add(this.label5);
            this.statsContainer_P.Controls.Add(this.sigma_TB);
            this.statsContainer_P.Controls.Add(this.label4);
            this.statsContainer_P.Controls.Add(this.average_TB);
            this.statsContainer_P.Controls.Add(this.label3);
            this.statsContainer_P.Controls.Add(this.maximum_TB);
            this.statsContainer_P.Controls.Add(this.label2);
            this.statsContainer_P.Controls.Add(this.minimum_TB);
            this.statsContainer_P.Controls.Add(this.label1);
            this.statsContainer_P.Dock = System.Windows.Forms.DockStyle.Right;
            this.statsContainer_P.Location = new System.Drawing.Point(524, 0);
            this.statsContainer_P.Name = "statsContainer_P";
            this.statsContainer_P.Size = new System.Drawing.Size(189, 148);
            this.statsContainer_P.TabIndex = 2;
            // 
            // graphMax_TB
            // 
            this.graphMax_TB.Location = new System.Drawing.Point(75, 3);
            this.graphMax_TB.Name = "graphMax_TB";
            this.graphMax_TB.ReadOnly = true;
            this.graphMax_TB.Size = new System.Drawing.Size(111, 23);
            this.graphMax_TB.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 15);
            this.label5.TabIndex = 8;
            this.label5.Text = "Graph Max :";
            // 
            // sigma_TB
            // 
            this.sigma_TB.Location = new System.Drawing.Point(75, 119);
            this.sigma_TB.Name = "sigma_TB";
            this.sigma_TB.ReadOnly = true;
            this.sigma_TB.Size = new System.Drawing.Size(111, 23);
            this.sigma_TB.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "Sigma :";
            // 
            // average_TB
            // 
            this.average_TB.Location = new System.Drawing.Point(75, 90);
            this.average_TB.Name = "average_TB";
            this.average_TB.ReadOnly = true;
            this.average_TB.Size = new System.Drawing.Size(111, 23);
            this.average_TB.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "Average :";
            // 
            // maximum_TB
            // 
            this.maximum_TB.Location = new System.Drawing.Point(75, 61);
            this.maximum_TB.Name = "maximum_TB";
            this.maximum_TB.ReadOnly = true;
            this.maximum_TB.Size = new System.Drawing.Size(111, 23);
            this.maximum_TB.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Maximum :";
            // 
            // value_L
            // 
            this.value_L.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.value_L.Location = new System.Drawing.Point(0, 120);
            this.value_L.Name = "value_L";
            this.value_L.Size = new System.Drawing.Size(524, 28);
            this.value_L.TabIndex = 8;
            this.value_L.Text = "Value";
            // 
            // StatisticSetView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.graphContainer_P);
            this.Controls.Add(this.value_L);
            this.Controls.Add(this.statsContainer_P);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(0, 150);
            this.MinimumSize = new System.Drawing.Size(0, 150);
            this.Name = "StatisticSetView";
            this.Size = new System.Drawing.Size(713, 148);
            this.graphContainer_P.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.graph_PB)).EndInit();
            this.statsContainer_P.ResumeLayout(false);
            this.statsContainer_P.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
