namespace MControls
{
    partial class MFileRate3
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
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonRev4 = new System.Windows.Forms.Button();
            this.buttonFwd4 = new System.Windows.Forms.Button();
            this.trackBarRate = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRate)).BeginInit();
            this.SuspendLayout();
            // labelRate
            this.labelRate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelRate.BackColor = System.Drawing.Color.FromArgb(150, 200, 255);
            this.labelRate.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRate.ForeColor = System.Drawing.Color.White;
            this.labelRate.Location = new System.Drawing.Point(53, 35);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(214, 19);
            this.labelRate.TabIndex = 101;
            this.labelRate.Text = "100%";
            this.labelRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRate.Click += new System.EventHandler(this.labelRate_Click);
            // buttonRev4
            this.buttonRev4.Location = new System.Drawing.Point(3, 33);
            this.buttonRev4.Name = "buttonRev4";
            this.buttonRev4.Size = new System.Drawing.Size(44, 23);
            this.buttonRev4.TabIndex = 98;
            this.buttonRev4.Text = "x -4.0";
            this.buttonRev4.UseVisualStyleBackColor = true;
            this.buttonRev4.Click += new System.EventHandler(this.buttonRev4_Click);
            // buttonFwd4
            this.buttonFwd4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFwd4.Location = new System.Drawing.Point(273, 33);
            this.buttonFwd4.Name = "buttonFwd4";
            this.buttonFwd4.Size = new System.Drawing.Size(44, 23);
            this.buttonFwd4.TabIndex = 96;
            this.buttonFwd4.Text = "x 4.0";
            this.buttonFwd4.UseVisualStyleBackColor = true;
            this.buttonFwd4.Click += new System.EventHandler(this.buttonFwd4_Click);
            // trackBarRate
            this.trackBarRate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.trackBarRate.LargeChange = 10;
            this.trackBarRate.Location = new System.Drawing.Point(1, 1);
            this.trackBarRate.Maximum = 500;
            this.trackBarRate.Minimum = -500;
            this.trackBarRate.Name = "trackBarRate";
            this.trackBarRate.Size = new System.Drawing.Size(319, 45);
            this.trackBarRate.SmallChange = 2;
            this.trackBarRate.TabIndex = 93;
            this.trackBarRate.TickFrequency = 50;
            this.trackBarRate.Value = 100;
            this.trackBarRate.Scroll += new System.EventHandler(this.trackBarRate_Scroll);
            this.trackBarRate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarRate_MouseDown);
            // MFileRate3
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelRate);
            this.Controls.Add(this.buttonRev4);
            this.Controls.Add(this.buttonFwd4);
            this.Controls.Add(this.trackBarRate);
            this.Name = "MFileRate3";
            this.Size = new System.Drawing.Size(320, 60);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Button buttonRev4;
        private System.Windows.Forms.Button buttonFwd4;
        private System.Windows.Forms.TrackBar trackBarRate;
    }
}
