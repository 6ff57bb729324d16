namespace MControls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class MyAudioMeter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hidden design-time meter. It is not part of arrChannels and is never updated at run
        /// time.
        /// </summary>
        private MyAudioChannel mAudioCh1;
        /// <summary>
        /// Owned by components, so disposing the control stops it. With no Interval set, it ticks
        /// at the Windows Forms default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdate;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Disposes the timer. Meters created in UpdateControl are child controls and
                    // are disposed with the base control.
                    components.Dispose();
                }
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
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.mAudioCh1 = new MControls.MyAudioChannel();
            this.SuspendLayout();

            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            //
            // mAudioCh1
            //
            this.mAudioCh1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.mAudioCh1.BackColor = System.Drawing.SystemColors.Control;
            this.mAudioCh1.ColorLevelBack = Color.DarkGray;
            this.mAudioCh1.ColorLevelHi = Color.Red;
            this.mAudioCh1.ColorLevelLo = Color.Green;
            this.mAudioCh1.ColorLevelMid = Color.Yellow;
            this.mAudioCh1.ColorLevelOrg = Color.Silver;
            this.mAudioCh1.ColorOutline = Color.Black;
            this.mAudioCh1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mAudioCh1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(100)))), ((int)(((byte)(180)))));
            this.mAudioCh1.Level = -20D;
            this.mAudioCh1.LevelOrg = -10D;
            this.mAudioCh1.Location = new System.Drawing.Point(30, 0);
            this.mAudioCh1.Name = "mAudioCh1";
            this.mAudioCh1.Outline = 0F;
            this.mAudioCh1.Risk = 1F;
            this.mAudioCh1.Size = new System.Drawing.Size(10, 300);
            this.mAudioCh1.TabIndex = 0;
            this.mAudioCh1.TextLeft = null;
            this.mAudioCh1.TextRight = null;
            this.mAudioCh1.Visible = false;
            // 
            // MyAudioMeter
            // 
            this.BackColor = Color.Black;
            this.Controls.Add(this.mAudioCh1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MyAudioMeter";
            this.Size = new System.Drawing.Size(48, 300);
            this.Paint += new PaintEventHandler(this.MAudioMeter_Paint);
            this.Resize += new System.EventHandler(this.MAudioMeter_Resize);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
