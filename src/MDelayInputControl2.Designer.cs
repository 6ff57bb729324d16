namespace MControls
{
    partial class MDelayInputControl2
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
            this.components = new System.ComponentModel.Container();
            this.statePanel = new System.Windows.Forms.Panel();
            this.backPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.delayPanel = new System.Windows.Forms.Panel();
            this.topPanel = new System.Windows.Forms.Panel();
            this.muteButton = new System.Windows.Forms.PictureBox();
            this.duplicateButton = new System.Windows.Forms.PictureBox();
            this.openButton = new System.Windows.Forms.PictureBox();
            this.analyzelabel = new System.Windows.Forms.Label();
            this.label = new System.Windows.Forms.Label();
            this.statButton = new System.Windows.Forms.Button();
            this.recordButton = new System.Windows.Forms.PictureBox();
            this.settingsButton = new System.Windows.Forms.PictureBox();
            this.pgmButton = new System.Windows.Forms.PictureBox();
            this.closeButton = new System.Windows.Forms.PictureBox();
            this.labelRecordTIme = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statePanel.SuspendLayout();
            this.backPanel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.muteButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicateButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgmButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
            this.SuspendLayout();
            // 
            // statePanel
            // 
            this.statePanel.BackColor = System.Drawing.Color.Black;
            this.statePanel.Controls.Add(this.backPanel);
            this.statePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statePanel.Location = new System.Drawing.Point(0, 0);
            this.statePanel.Name = "statePanel";
            this.statePanel.Size = new System.Drawing.Size(529, 177);
            this.statePanel.TabIndex = 0;
            // 
            // backPanel
            // 
            this.backPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backPanel.BackColor = System.Drawing.Color.Black;
            this.backPanel.Controls.Add(this.tableLayoutPanel);
            this.backPanel.Controls.Add(this.topPanel);
            this.backPanel.Location = new System.Drawing.Point(5, 5);
            this.backPanel.Name = "backPanel";
            this.backPanel.Size = new System.Drawing.Size(519, 167);
            this.backPanel.TabIndex = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.previewPanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.delayPanel, 2, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 25);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(519, 142);
            this.tableLayoutPanel.TabIndex = 8;
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.Color.Black;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(3, 3);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(248, 136);
            this.previewPanel.TabIndex = 6;
            // 
            // delayPanel
            // 
            this.delayPanel.BackColor = System.Drawing.Color.Black;
            this.delayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.delayPanel.Location = new System.Drawing.Point(267, 3);
            this.delayPanel.Name = "delayPanel";
            this.delayPanel.Size = new System.Drawing.Size(249, 136);
            this.delayPanel.TabIndex = 7;
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.SystemColors.Control;
            this.topPanel.Controls.Add(this.muteButton);
            this.topPanel.Controls.Add(this.duplicateButton);
            this.topPanel.Controls.Add(this.openButton);
            this.topPanel.Controls.Add(this.analyzelabel);
            this.topPanel.Controls.Add(this.label);
            this.topPanel.Controls.Add(this.statButton);
            this.topPanel.Controls.Add(this.recordButton);
            this.topPanel.Controls.Add(this.settingsButton);
            this.topPanel.Controls.Add(this.pgmButton);
            this.topPanel.Controls.Add(this.closeButton);
            this.topPanel.Controls.Add(this.labelRecordTIme);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(519, 25);
            this.topPanel.TabIndex = 2;
            this.topPanel.MouseEnter += new System.EventHandler(this.topPanel_MouseEnter);
            // 
            // muteButton
            // 
            this.muteButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.muteButton.BackgroundImage = global::MControls.Properties.Resources.unmute;
            this.muteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.muteButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.muteButton.Location = new System.Drawing.Point(268, 5);
            this.muteButton.Name = "muteButton";
            this.muteButton.Size = new System.Drawing.Size(18, 18);
            this.muteButton.TabIndex = 49;
            this.muteButton.TabStop = false;
            this.toolTip.SetToolTip(this.muteButton, "Mute/Unmute In  PGM");
            this.muteButton.Click += new System.EventHandler(this.muteButton_Click);
            // 
            // duplicateButton
            // 
            this.duplicateButton.BackgroundImage = global::MControls.Properties.Resources.right_m;
            this.duplicateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.duplicateButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.duplicateButton.Location = new System.Drawing.Point(75, 3);
            this.duplicateButton.Name = "duplicateButton";
            this.duplicateButton.Size = new System.Drawing.Size(18, 18);
            this.duplicateButton.TabIndex = 43;
            this.duplicateButton.TabStop = false;
            this.toolTip.SetToolTip(this.duplicateButton, "Duplicate");
            this.duplicateButton.Click += new System.EventHandler(this.duplicateButton_Click);
            this.duplicateButton.MouseEnter += new System.EventHandler(this.duplicateButton_MouseEnter);
            this.duplicateButton.MouseLeave += new System.EventHandler(this.duplicateButton_MouseLeave);
            // 
            // openButton
            // 
            this.openButton.BackgroundImage = global::MControls.Properties.Resources.open_d;
            this.openButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.openButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openButton.Enabled = false;
            this.openButton.Location = new System.Drawing.Point(51, 3);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(18, 18);
            this.openButton.TabIndex = 42;
            this.openButton.TabStop = false;
            this.toolTip.SetToolTip(this.openButton, "Open File");
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // analyzelabel
            // 
            this.analyzelabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.analyzelabel.AutoSize = true;
            this.analyzelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analyzelabel.Location = new System.Drawing.Point(291, 6);
            this.analyzelabel.Name = "analyzelabel";
            this.analyzelabel.Size = new System.Drawing.Size(0, 13);
            this.analyzelabel.TabIndex = 41;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label.Location = new System.Drawing.Point(77, 6);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(0, 13);
            this.label.TabIndex = 40;
            // 
            // statButton
            // 
            this.statButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.statButton.Location = new System.Drawing.Point(99, 0);
            this.statButton.Name = "statButton";
            this.statButton.Size = new System.Drawing.Size(23, 23);
            this.statButton.TabIndex = 39;
            this.statButton.Text = "S";
            this.statButton.UseVisualStyleBackColor = true;
            this.statButton.Visible = false;
            this.statButton.Click += new System.EventHandler(this.statButton_Click);
            // 
            // recordButton
            // 
            this.recordButton.BackgroundImage = global::MControls.Properties.Resources.Rec_Stop16;
            this.recordButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.recordButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.recordButton.Location = new System.Drawing.Point(27, 3);
            this.recordButton.Name = "recordButton";
            this.recordButton.Size = new System.Drawing.Size(18, 18);
            this.recordButton.TabIndex = 38;
            this.recordButton.TabStop = false;
            this.toolTip.SetToolTip(this.recordButton, "Start Record");
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            // 
            // settingsButton
            // 
            this.settingsButton.BackgroundImage = global::MControls.Properties.Resources.setting_m;
            this.settingsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.settingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.settingsButton.Location = new System.Drawing.Point(3, 3);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(18, 18);
            this.settingsButton.TabIndex = 37;
            this.settingsButton.TabStop = false;
            this.toolTip.SetToolTip(this.settingsButton, "Settings");
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            this.settingsButton.MouseEnter += new System.EventHandler(this.settingsButton_MouseEnter);
            this.settingsButton.MouseLeave += new System.EventHandler(this.settingsButton_MouseLeave);
            // 
            // pgmButton
            // 
            this.pgmButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pgmButton.BackgroundImage = global::MControls.Properties.Resources.pgm_m;
            this.pgmButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pgmButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pgmButton.Location = new System.Drawing.Point(250, 3);
            this.pgmButton.Name = "pgmButton";
            this.pgmButton.Size = new System.Drawing.Size(18, 18);
            this.pgmButton.TabIndex = 36;
            this.pgmButton.TabStop = false;
            this.toolTip.SetToolTip(this.pgmButton, "PGM");
            this.pgmButton.Click += new System.EventHandler(this.pgmButton_Click);
            this.pgmButton.MouseEnter += new System.EventHandler(this.pgmButton_MouseEnter);
            this.pgmButton.MouseLeave += new System.EventHandler(this.pgmButton_MouseLeave);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.BackgroundImage = global::MControls.Properties.Resources.close_m;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButton.Location = new System.Drawing.Point(498, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(18, 18);
            this.closeButton.TabIndex = 35;
            this.closeButton.TabStop = false;
            this.toolTip.SetToolTip(this.closeButton, "Close");
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new System.EventHandler(this.closeButton_MouseEnter);
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            // 
            // labelRecordTIme
            // 
            this.labelRecordTIme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRecordTIme.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRecordTIme.ForeColor = System.Drawing.Color.Black;
            this.labelRecordTIme.Location = new System.Drawing.Point(445, 5);
            this.labelRecordTIme.Name = "labelRecordTIme";
            this.labelRecordTIme.Size = new System.Drawing.Size(55, 15);
            this.labelRecordTIme.TabIndex = 51;
            this.labelRecordTIme.Text = "00:00:00";
            this.labelRecordTIme.Visible = false;
            // 
            // MDelayInputControl2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statePanel);
            this.Name = "MDelayInputControl";
            this.Size = new System.Drawing.Size(529, 177);
            this.statePanel.ResumeLayout(false);
            this.backPanel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.muteButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicateButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pgmButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
