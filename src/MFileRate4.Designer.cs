namespace MControls
{
    partial class MFileRate4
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
            this.buttonRev2 = new System.Windows.Forms.Button();
            this.buttonRev1 = new System.Windows.Forms.Button();
            this.buttonRev05 = new System.Windows.Forms.Button();
            this.buttonFwd2 = new System.Windows.Forms.Button();
            this.buttonFwd1 = new System.Windows.Forms.Button();
            this.buttonFwd05 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRate)).BeginInit();
            this.SuspendLayout();
            // labelRate
            this.labelRate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelRate.BackColor = System.Drawing.Color.FromArgb(150, 200, 255);
            this.labelRate.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRate.ForeColor = System.Drawing.Color.White;
            this.labelRate.Location = new System.Drawing.Point(194, 37);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(159, 19);
            this.labelRate.TabIndex = 105;
            this.labelRate.Text = "100%";
            this.labelRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRate.Click += new System.EventHandler(this.labelRate_Click);
            // buttonRev4
            this.buttonRev4.Location = new System.Drawing.Point(3, 35);
            this.buttonRev4.Name = "buttonRev4";
            this.buttonRev4.Size = new System.Drawing.Size(44, 23);
            this.buttonRev4.TabIndex = 104;
            this.buttonRev4.Text = "x -4.0";
            this.buttonRev4.UseVisualStyleBackColor = true;
            this.buttonRev4.Click += new System.EventHandler(this.buttonRev4_Click);
            // buttonFwd4
            this.buttonFwd4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFwd4.Location = new System.Drawing.Point(500, 35);
            this.buttonFwd4.Name = "buttonFwd4";
            this.buttonFwd4.Size = new System.Drawing.Size(44, 23);
            this.buttonFwd4.TabIndex = 103;
            this.buttonFwd4.Text = "x 4.0";
            this.buttonFwd4.UseVisualStyleBackColor = true;
            this.buttonFwd4.Click += new System.EventHandler(this.buttonFwd4_Click);
            // trackBarRate
            this.trackBarRate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.trackBarRate.LargeChange = 10;
            this.trackBarRate.Location = new System.Drawing.Point(1, 3);
            this.trackBarRate.Maximum = 500;
            this.trackBarRate.Minimum = -500;
            this.trackBarRate.Name = "trackBarRate";
            this.trackBarRate.Size = new System.Drawing.Size(546, 45);
            this.trackBarRate.SmallChange = 2;
            this.trackBarRate.TabIndex = 102;
            this.trackBarRate.TickFrequency = 50;
            this.trackBarRate.Value = 100;
            this.trackBarRate.Scroll += new System.EventHandler(this.trackBarRate_Scroll);
            this.trackBarRate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarRate_MouseDown);
            // buttonRev2
            this.buttonRev2.Location = new System.Drawing.Point(50, 35);
            this.buttonRev2.Name = "buttonRev2";
            this.buttonRev2.Size = new System.Drawing.Size(44, 23);
            this.buttonRev2.TabIndex = 106;
            this.buttonRev2.Text = "x -2.0";
            this.buttonRev2.UseVisualStyleBackColor = true;
            this.buttonRev2.Click += new System.EventHandler(this.buttonRev2_Click);
            // buttonRev1
            this.buttonRev1.Location = new System.Drawing.Point(97, 35);
            this.buttonRev1.Name = "buttonRev1";
            this.buttonRev1.Size = new System.Drawing.Size(44, 23);
            this.buttonRev1.TabIndex = 107;
            this.buttonRev1.Text = "x -1.0";
            this.buttonRev1.UseVisualStyleBackColor = true;
            this.buttonRev1.Click += new System.EventHandler(this.buttonRev1_Click);
            // buttonRev05
            this.buttonRev05.Location = new System.Drawing.Point(144, 35);
            this.buttonRev05.Name = "buttonRev05";
            this.buttonRev05.Size = new System.Drawing.Size(44, 23);
            this.buttonRev05.TabIndex = 108;
            this.buttonRev05.Text = "x -0.5";
            this.buttonRev05.UseVisualStyleBackColor = true;
            this.buttonRev05.Click += new System.EventHandler(this.buttonRev05_Click);
            // buttonFwd2
            this.buttonFwd2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFwd2.Location = new System.Drawing.Point(453, 35);
            this.buttonFwd2.Name = "buttonFwd2";
            this.buttonFwd2.Size = new System.Drawing.Size(44, 23);
            this.buttonFwd2.TabIndex = 109;
            this.buttonFwd2.Text = "x 2.0";
            this.buttonFwd2.UseVisualStyleBackColor = true;
            this.buttonFwd2.Click += new System.EventHandler(this.buttonFwd2_Click);
            // buttonFwd1
            this.buttonFwd1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFwd1.Location = new System.Drawing.Point(406, 35);
            this.buttonFwd1.Name = "buttonFwd1";
            this.buttonFwd1.Size = new System.Drawing.Size(44, 23);
            this.buttonFwd1.TabIndex = 110;
            this.buttonFwd1.Text = "x 1.0";
            this.buttonFwd1.UseVisualStyleBackColor = true;
            this.buttonFwd1.Click += new System.EventHandler(this.buttonFwd1_Click);
            // buttonFwd05
            this.buttonFwd05.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonFwd05.Location = new System.Drawing.Point(359, 35);
            this.buttonFwd05.Name = "buttonFwd05";
            this.buttonFwd05.Size = new System.Drawing.Size(44, 23);
            this.buttonFwd05.TabIndex = 111;
            this.buttonFwd05.Text = "x 0.5";
            this.buttonFwd05.UseVisualStyleBackColor = true;
            this.buttonFwd05.Click += new System.EventHandler(this.buttonFwd05_Click);
            // MFileRate4
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonFwd05);
            this.Controls.Add(this.buttonFwd1);
            this.Controls.Add(this.buttonFwd2);
            this.Controls.Add(this.buttonRev05);
            this.Controls.Add(this.buttonRev1);
            this.Controls.Add(this.buttonRev2);
            this.Controls.Add(this.labelRate);
            this.Controls.Add(this.buttonRev4);
            this.Controls.Add(this.buttonFwd4);
            this.Controls.Add(this.trackBarRate);
            this.Name = "MFileRate4";
            this.Size = new System.Drawing.Size(547, 60);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Button buttonRev4;
        private System.Windows.Forms.Button buttonFwd4;
        private System.Windows.Forms.TrackBar trackBarRate;
        private System.Windows.Forms.Button buttonRev2;
        private System.Windows.Forms.Button buttonRev1;
        private System.Windows.Forms.Button buttonRev05;
        private System.Windows.Forms.Button buttonFwd2;
        private System.Windows.Forms.Button buttonFwd1;
        private System.Windows.Forms.Button buttonFwd05;
    }
}
