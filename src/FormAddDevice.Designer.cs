namespace MControls
{
    partial class FormAddDevice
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
            this.devicePanel = new System.Windows.Forms.Panel();
            this.labelDevice = new System.Windows.Forms.Label();
            this.comboBoxDevice = new System.Windows.Forms.ComboBox();
            this.labelLine = new System.Windows.Forms.Label();
            this.comboBoxLine = new System.Windows.Forms.ComboBox();
            this.labelFormat = new System.Windows.Forms.Label();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.devicePanel.SuspendLayout();
            this.SuspendLayout();
            // urlPanel
            this.urlPanel.Visible = false;
            // devicePanel
            this.devicePanel.Controls.Add(this.labelDevice);
            this.devicePanel.Controls.Add(this.comboBoxDevice);
            this.devicePanel.Controls.Add(this.labelLine);
            this.devicePanel.Controls.Add(this.comboBoxLine);
            this.devicePanel.Controls.Add(this.labelFormat);
            this.devicePanel.Controls.Add(this.comboBoxFormat);
            this.devicePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.devicePanel.Location = new System.Drawing.Point(0, 0);
            this.devicePanel.Name = "devicePanel";
            this.devicePanel.Size = new System.Drawing.Size(400, 90);
            this.devicePanel.TabIndex = 0;
            // labelDevice
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point(12, 15);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size(44, 13);
            this.labelDevice.TabIndex = 0;
            this.labelDevice.Text = "Device:";
            // comboBoxDevice
            this.comboBoxDevice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDevice.Location = new System.Drawing.Point(110, 12);
            this.comboBoxDevice.Name = "comboBoxDevice";
            this.comboBoxDevice.Size = new System.Drawing.Size(278, 21);
            this.comboBoxDevice.TabIndex = 1;
            this.comboBoxDevice.SelectedIndexChanged += new System.EventHandler(this.comboBoxDevice_SelectedIndexChanged);
            // labelLine
            this.labelLine.AutoSize = true;
            this.labelLine.Location = new System.Drawing.Point(12, 42);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(52, 13);
            this.labelLine.TabIndex = 2;
            this.labelLine.Text = "Input line:";
            // comboBoxLine
            this.comboBoxLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLine.Location = new System.Drawing.Point(110, 39);
            this.comboBoxLine.Name = "comboBoxLine";
            this.comboBoxLine.Size = new System.Drawing.Size(278, 21);
            this.comboBoxLine.TabIndex = 3;
            // labelFormat
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(12, 69);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(68, 13);
            this.labelFormat.TabIndex = 4;
            this.labelFormat.Text = "Input format:";
            // comboBoxFormat
            this.comboBoxFormat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Location = new System.Drawing.Point(110, 66);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(278, 21);
            this.comboBoxFormat.TabIndex = 5;
            // FormAddDevice
            this.ClientSize = new System.Drawing.Size(400, 240);
            this.Controls.Add(this.devicePanel);
            this.Name = "FormAddDevice";
            this.Text = "Add Device";
            this.devicePanel.ResumeLayout(false);
            this.devicePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel devicePanel;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.ComboBox comboBoxDevice;
        private System.Windows.Forms.Label labelLine;
        private System.Windows.Forms.ComboBox comboBoxLine;
        private System.Windows.Forms.Label labelFormat;
        private System.Windows.Forms.ComboBox comboBoxFormat;
    }
}
