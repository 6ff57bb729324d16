namespace MControls
{
    partial class StatWin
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
            this.components = new System.ComponentModel.Container();
            this.textBoxStat = new System.Windows.Forms.TextBox();
            this.timerStat = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // textBoxStat
            this.textBoxStat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxStat.Location = new System.Drawing.Point(0, 0);
            this.textBoxStat.Multiline = true;
            this.textBoxStat.Name = "textBoxStat";
            this.textBoxStat.ReadOnly = true;
            this.textBoxStat.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxStat.Size = new System.Drawing.Size(300, 160);
            this.textBoxStat.TabIndex = 0;
            // timerStat
            this.timerStat.Interval = 1000;
            this.timerStat.Tick += new System.EventHandler(this.timerStat_Tick);
            // StatWin
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 160);
            this.Controls.Add(this.textBoxStat);
            this.Name = "StatWin";
            this.Text = "Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxStat;
        private System.Windows.Forms.Timer timerStat;
    }
}
