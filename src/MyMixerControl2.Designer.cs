namespace MControls
{
    partial class MyMixerControl2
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pgmPanel = new System.Windows.Forms.Panel();
            this.toolsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.videoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.trackBarVolume = new System.Windows.Forms.TrackBar();
            this.pflButton = new System.Windows.Forms.Button();
            this.toolsMenuStrip.SuspendLayout();
            this.rightPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // pgmPanel
            // 
            this.pgmPanel.BackColor = System.Drawing.Color.Black;
            this.pgmPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgmPanel.Location = new System.Drawing.Point(0, 0);
            this.pgmPanel.Name = "pgmPanel";
            this.pgmPanel.Size = new System.Drawing.Size(419, 302);
            this.pgmPanel.TabIndex = 4;
            this.pgmPanel.SizeChanged += new System.EventHandler(this.pgmPanel_SizeChanged);
            this.pgmPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pgmPanel_MouseDown);
            this.pgmPanel.MouseLeave += new System.EventHandler(this.pgmPanel_MouseLeave);
            this.pgmPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pgmPanel_MouseMove);
            this.pgmPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pgmPanel_MouseUp);
            // 
            // toolsMenuStrip
            // 
            this.toolsMenuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videoToolStripMenuItem,
            this.audioToolStripMenuItem,
            this.fullScreenToolStripMenuItem,
            this.aRToolStripMenuItem});
            this.toolsMenuStrip.Name = "toolsMenuStrip";
            this.toolsMenuStrip.Size = new System.Drawing.Size(132, 92);
            // 
            // videoToolStripMenuItem
            // 
            this.videoToolStripMenuItem.Checked = true;
            this.videoToolStripMenuItem.CheckOnClick = true;
            this.videoToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.videoToolStripMenuItem.Name = "videoToolStripMenuItem";
            this.videoToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.videoToolStripMenuItem.Text = "Video";
            this.videoToolStripMenuItem.CheckedChanged += new System.EventHandler(this.videoToolStripMenuItem_CheckedChanged);
            // 
            // audioToolStripMenuItem
            // 
            this.audioToolStripMenuItem.Checked = true;
            this.audioToolStripMenuItem.CheckOnClick = true;
            this.audioToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.audioToolStripMenuItem.Name = "audioToolStripMenuItem";
            this.audioToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.audioToolStripMenuItem.Text = "Audio";
            this.audioToolStripMenuItem.CheckedChanged += new System.EventHandler(this.audioToolStripMenuItem_CheckedChanged);
            // 
            // fullScreenToolStripMenuItem
            // 
            this.fullScreenToolStripMenuItem.Name = "fullScreenToolStripMenuItem";
            this.fullScreenToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.fullScreenToolStripMenuItem.Text = "Full Screen";
            this.fullScreenToolStripMenuItem.Click += new System.EventHandler(this.fullScreenToolStripMenuItem_Click);
            // 
            // aRToolStripMenuItem
            // 
            this.aRToolStripMenuItem.CheckOnClick = true;
            this.aRToolStripMenuItem.Name = "aRToolStripMenuItem";
            this.aRToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.aRToolStripMenuItem.Text = "AR";
            this.aRToolStripMenuItem.CheckedChanged += new System.EventHandler(this.aRToolStripMenuItem_CheckedChanged);
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.trackBarVolume);
            this.rightPanel.Controls.Add(this.pflButton);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(419, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(40, 302);
            this.rightPanel.TabIndex = 1;
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.AutoSize = false;
            this.trackBarVolume.BackColor = System.Drawing.Color.Black;
            this.trackBarVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVolume.Enabled = false;
            this.trackBarVolume.LargeChange = 10;
            this.trackBarVolume.Location = new System.Drawing.Point(0, 23);
            this.trackBarVolume.Maximum = 100;
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarVolume.Size = new System.Drawing.Size(40, 279);
            this.trackBarVolume.TabIndex = 60;
            this.trackBarVolume.TickFrequency = 10;
            this.trackBarVolume.Value = 50;
            this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
            // 
            // pflButton
            // 
            this.pflButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pflButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pflButton.Location = new System.Drawing.Point(0, 0);
            this.pflButton.Name = "pflButton";
            this.pflButton.Size = new System.Drawing.Size(40, 23);
            this.pflButton.TabIndex = 61;
            this.pflButton.Text = "MON";
            this.pflButton.UseVisualStyleBackColor = true;
            this.pflButton.Click += new System.EventHandler(this.pflButton_Click);
            // 
            // MyMixerControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pgmPanel);
            this.Controls.Add(this.rightPanel);
            this.Name = "MyMixerControl2";
            this.Size = new System.Drawing.Size(459, 302);
            this.toolsMenuStrip.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pgmPanel;
        private System.Windows.Forms.ContextMenuStrip toolsMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem videoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem audioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullScreenToolStripMenuItem;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.TrackBar trackBarVolume;
        private System.Windows.Forms.Button pflButton;
        private System.Windows.Forms.ToolStripMenuItem aRToolStripMenuItem;
    }
}
