namespace MControls
{
    partial class FormAddURL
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
            this.urlPanel = new System.Windows.Forms.Panel();
            this.labelUrl = new System.Windows.Forms.Label();
            this.comboBoxUrl = new System.Windows.Forms.ComboBox();
            this.commonPanel = new System.Windows.Forms.Panel();
            this.labelDelay = new System.Windows.Forms.Label();
            this.numericUpDownDelay = new System.Windows.Forms.NumericUpDown();
            this.labelDelayPosition = new System.Windows.Forms.Label();
            this.labelAnalyze = new System.Windows.Forms.Label();
            this.comboBoxAnalyze = new System.Windows.Forms.ComboBox();
            this.labelReserve = new System.Windows.Forms.Label();
            this.comboBoxReserve = new System.Windows.Forms.ComboBox();
            this.checkBoxReconnect = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.urlPanel.SuspendLayout();
            this.commonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).BeginInit();
            this.SuspendLayout();
            // urlPanel
            this.urlPanel.Controls.Add(this.labelUrl);
            this.urlPanel.Controls.Add(this.comboBoxUrl);
            this.urlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.urlPanel.Location = new System.Drawing.Point(0, 0);
            this.urlPanel.Name = "urlPanel";
            this.urlPanel.Size = new System.Drawing.Size(400, 36);
            this.urlPanel.TabIndex = 0;
            // labelUrl
            this.labelUrl.AutoSize = true;
            this.labelUrl.Location = new System.Drawing.Point(12, 15);
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Size = new System.Drawing.Size(32, 13);
            this.labelUrl.TabIndex = 0;
            this.labelUrl.Text = "URL:";
            // comboBoxUrl
            this.comboBoxUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxUrl.Location = new System.Drawing.Point(110, 12);
            this.comboBoxUrl.Name = "comboBoxUrl";
            this.comboBoxUrl.Size = new System.Drawing.Size(278, 21);
            this.comboBoxUrl.TabIndex = 1;
            // commonPanel
            this.commonPanel.Controls.Add(this.labelDelay);
            this.commonPanel.Controls.Add(this.numericUpDownDelay);
            this.commonPanel.Controls.Add(this.labelDelayPosition);
            this.commonPanel.Controls.Add(this.labelAnalyze);
            this.commonPanel.Controls.Add(this.comboBoxAnalyze);
            this.commonPanel.Controls.Add(this.labelReserve);
            this.commonPanel.Controls.Add(this.comboBoxReserve);
            this.commonPanel.Controls.Add(this.checkBoxReconnect);
            this.commonPanel.Controls.Add(this.buttonOK);
            this.commonPanel.Controls.Add(this.buttonCancel);
            this.commonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commonPanel.Location = new System.Drawing.Point(0, 36);
            this.commonPanel.Name = "commonPanel";
            this.commonPanel.Size = new System.Drawing.Size(400, 150);
            this.commonPanel.TabIndex = 1;
            // labelDelay
            this.labelDelay.AutoSize = true;
            this.labelDelay.Location = new System.Drawing.Point(12, 9);
            this.labelDelay.Name = "labelDelay";
            this.labelDelay.Size = new System.Drawing.Size(51, 13);
            this.labelDelay.TabIndex = 0;
            this.labelDelay.Text = "Delay (s):";
            // numericUpDownDelay
            this.numericUpDownDelay.DecimalPlaces = 1;
            this.numericUpDownDelay.Location = new System.Drawing.Point(110, 6);
            this.numericUpDownDelay.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownDelay.TabIndex = 1;
            // labelDelayPosition
            this.labelDelayPosition.AutoSize = true;
            this.labelDelayPosition.Location = new System.Drawing.Point(200, 9);
            this.labelDelayPosition.Name = "labelDelayPosition";
            this.labelDelayPosition.Size = new System.Drawing.Size(0, 13);
            this.labelDelayPosition.TabIndex = 2;
            // labelAnalyze
            this.labelAnalyze.AutoSize = true;
            this.labelAnalyze.Location = new System.Drawing.Point(12, 36);
            this.labelAnalyze.Name = "labelAnalyze";
            this.labelAnalyze.Size = new System.Drawing.Size(80, 13);
            this.labelAnalyze.TabIndex = 3;
            this.labelAnalyze.Text = "Analyze profile:";
            // comboBoxAnalyze
            this.comboBoxAnalyze.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxAnalyze.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnalyze.Location = new System.Drawing.Point(110, 33);
            this.comboBoxAnalyze.Name = "comboBoxAnalyze";
            this.comboBoxAnalyze.Size = new System.Drawing.Size(278, 21);
            this.comboBoxAnalyze.TabIndex = 4;
            // labelReserve
            this.labelReserve.AutoSize = true;
            this.labelReserve.Location = new System.Drawing.Point(12, 63);
            this.labelReserve.Name = "labelReserve";
            this.labelReserve.Size = new System.Drawing.Size(50, 13);
            this.labelReserve.TabIndex = 5;
            this.labelReserve.Text = "Reserve:";
            // comboBoxReserve
            this.comboBoxReserve.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxReserve.DisplayMember = "Caption";
            this.comboBoxReserve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReserve.Location = new System.Drawing.Point(110, 60);
            this.comboBoxReserve.Name = "comboBoxReserve";
            this.comboBoxReserve.Size = new System.Drawing.Size(278, 21);
            this.comboBoxReserve.TabIndex = 6;
            // checkBoxReconnect
            this.checkBoxReconnect.AutoSize = true;
            this.checkBoxReconnect.Location = new System.Drawing.Point(110, 88);
            this.checkBoxReconnect.Name = "checkBoxReconnect";
            this.checkBoxReconnect.Size = new System.Drawing.Size(78, 17);
            this.checkBoxReconnect.TabIndex = 7;
            this.checkBoxReconnect.Text = "Reconnect";
            this.checkBoxReconnect.UseVisualStyleBackColor = true;
            // buttonOK
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(232, 117);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // buttonCancel
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(313, 117);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // FormAddURL
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 186);
            this.Controls.Add(this.commonPanel);
            this.Controls.Add(this.urlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddURL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add URL";
            this.urlPanel.ResumeLayout(false);
            this.urlPanel.PerformLayout();
            this.commonPanel.ResumeLayout(false);
            this.commonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>Holds the URL choice; FormAddDevice hides it and shows its device choice instead.</summary>
        protected System.Windows.Forms.Panel urlPanel;
        private System.Windows.Forms.Label labelUrl;
        private System.Windows.Forms.ComboBox comboBoxUrl;
        private System.Windows.Forms.Panel commonPanel;
        private System.Windows.Forms.Label labelDelay;
        private System.Windows.Forms.NumericUpDown numericUpDownDelay;
        private System.Windows.Forms.Label labelDelayPosition;
        private System.Windows.Forms.Label labelAnalyze;
        private System.Windows.Forms.ComboBox comboBoxAnalyze;
        private System.Windows.Forms.Label labelReserve;
        private System.Windows.Forms.ComboBox comboBoxReserve;
        private System.Windows.Forms.CheckBox checkBoxReconnect;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
