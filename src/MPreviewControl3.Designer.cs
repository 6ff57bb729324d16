namespace MControls
{
	partial class MPreviewControl3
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
			if (disposing)
				m_objExtPreview?.ObjectClose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.trackBarVolume = new System.Windows.Forms.TrackBar();
			this.toolsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.videoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.audioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fullScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deinterlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.pflButton = new System.Windows.Forms.Button();
			this.buttonScrsht = new System.Windows.Forms.Button();
			this.aRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).BeginInit();
			this.toolsMenuStrip.SuspendLayout();
			this.rightPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPreview
			// 
			this.panelPreview.BackColor = System.Drawing.Color.Black;
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPreview.Location = new System.Drawing.Point(0, 0);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(512, 386);
			this.panelPreview.TabIndex = 66;
			this.panelPreview.SizeChanged += new System.EventHandler(this.panelPreview_SizeChanged);
			this.panelPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPreview_MouseDown);
			this.panelPreview.MouseLeave += new System.EventHandler(this.panelPreview_MouseLeave);
			this.panelPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelPreview_MouseMove);
			this.panelPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelPreview_MouseUp);
			// 
			// trackBarVolume
			// 
			this.trackBarVolume.AutoSize = false;
			this.trackBarVolume.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackBarVolume.Enabled = false;
			this.trackBarVolume.LargeChange = 10;
			this.trackBarVolume.Location = new System.Drawing.Point(0, 23);
			this.trackBarVolume.Maximum = 100;
			this.trackBarVolume.Name = "trackBarVolume";
			this.trackBarVolume.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarVolume.Size = new System.Drawing.Size(30, 363);
			this.trackBarVolume.TabIndex = 60;
			this.trackBarVolume.TickFrequency = 10;
			this.trackBarVolume.Value = 50;
			this.trackBarVolume.Scroll += new System.EventHandler(this.trackBarVolume_Scroll);
			// 
			// toolsMenuStrip
			// 
			this.toolsMenuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.toolsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videoToolStripMenuItem,
            this.audioToolStripMenuItem,
            this.fullScreenToolStripMenuItem,
            this.deinterlaceToolStripMenuItem,
            this.aRToolStripMenuItem});
			this.toolsMenuStrip.Name = "toolsMenuStrip";
			this.toolsMenuStrip.Size = new System.Drawing.Size(134, 114);
			// 
			// videoToolStripMenuItem
			// 
			this.videoToolStripMenuItem.Checked = true;
			this.videoToolStripMenuItem.CheckOnClick = true;
			this.videoToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.videoToolStripMenuItem.Name = "videoToolStripMenuItem";
			this.videoToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.videoToolStripMenuItem.Text = "Video";
			this.videoToolStripMenuItem.CheckedChanged += new System.EventHandler(this.videoToolStripMenuItem_CheckedChanged);
			// 
			// audioToolStripMenuItem
			// 
			this.audioToolStripMenuItem.Checked = true;
			this.audioToolStripMenuItem.CheckOnClick = true;
			this.audioToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.audioToolStripMenuItem.Name = "audioToolStripMenuItem";
			this.audioToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.audioToolStripMenuItem.Text = "Audio";
			this.audioToolStripMenuItem.CheckedChanged += new System.EventHandler(this.audioToolStripMenuItem_CheckedChanged);
			// 
			// fullScreenToolStripMenuItem
			// 
			this.fullScreenToolStripMenuItem.Name = "fullScreenToolStripMenuItem";
			this.fullScreenToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.fullScreenToolStripMenuItem.Text = "Full Screen";
			this.fullScreenToolStripMenuItem.Click += new System.EventHandler(this.fullScreenToolStripMenuItem_Click);
			// 
			// deinterlaceToolStripMenuItem
			// 
			this.deinterlaceToolStripMenuItem.CheckOnClick = true;
			this.deinterlaceToolStripMenuItem.Name = "deinterlaceToolStripMenuItem";
			this.deinterlaceToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.deinterlaceToolStripMenuItem.Text = "Deinterlace";
			this.deinterlaceToolStripMenuItem.CheckedChanged += new System.EventHandler(this.deinterlaceToolStripMenuItem_CheckedChanged);
			// 
			// rightPanel
			// 
			this.rightPanel.BackColor = System.Drawing.Color.Black;
			this.rightPanel.Controls.Add(this.trackBarVolume);
			this.rightPanel.Controls.Add(this.pflButton);
			this.rightPanel.Controls.Add(this.buttonScrsht);
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Location = new System.Drawing.Point(512, 0);
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size(30, 386);
			this.rightPanel.TabIndex = 65;
			// 
			// pflButton
			// 
			this.pflButton.BackColor = System.Drawing.SystemColors.Control;
			this.pflButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.pflButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pflButton.ForeColor = System.Drawing.Color.Black;
			this.pflButton.Location = new System.Drawing.Point(0, 0);
			this.pflButton.Name = "pflButton";
			this.pflButton.Size = new System.Drawing.Size(30, 23);
			this.pflButton.TabIndex = 61;
			this.pflButton.Text = "PFL";
			this.pflButton.UseVisualStyleBackColor = true;
			this.pflButton.Click += new System.EventHandler(this.pflButton_Click);
			// 
			// buttonScrsht
			// 
			this.buttonScrsht.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonScrsht.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonScrsht.Name = "buttonScrsht";
			this.buttonScrsht.Size = new System.Drawing.Size(30, 23);
			this.buttonScrsht.Text = "SNAP";
			this.buttonScrsht.Click += new System.EventHandler(this.buttonScrsht_Click);
			// 
			// aRToolStripMenuItem
			// 
			this.aRToolStripMenuItem.CheckOnClick = true;
			this.aRToolStripMenuItem.Name = "aRToolStripMenuItem";
			this.aRToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.aRToolStripMenuItem.Text = "AR";
			this.aRToolStripMenuItem.CheckedChanged += new System.EventHandler(this.aRToolStripMenuItem_CheckedChanged);
			// 
			// MPreviewControl3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.rightPanel);
			this.Name = "MPreviewControl3";
			this.Size = new System.Drawing.Size(542, 386);
			this.Resize += new System.EventHandler(this.MPreviewControl_Resize);
			((System.ComponentModel.ISupportInitialize)(this.trackBarVolume)).EndInit();
			this.toolsMenuStrip.ResumeLayout(false);
			this.rightPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
