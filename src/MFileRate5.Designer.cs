namespace MControls
{
    partial class MFileRate5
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
            this.SuspendLayout();
            // labelRate
            this.labelRate.BackColor = System.Drawing.Color.FromArgb(150, 200, 255);
            this.labelRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRate.Font = new System.Drawing.Font("Segoe UI Semibold", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRate.ForeColor = System.Drawing.Color.White;
            this.labelRate.Location = new System.Drawing.Point(0, 0);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(547, 60);
            this.labelRate.TabIndex = 115;
            this.labelRate.Text = "100%";
            this.labelRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelRate_MouseClick);
            // MFileRate5
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelRate);
            this.Name = "MFileRate5";
            this.Size = new System.Drawing.Size(547, 60);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelRate;
    }
}
