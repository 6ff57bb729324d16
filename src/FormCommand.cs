using System;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// Edits the command and parameter of a playlist command item.
    /// </summary>
    public partial class FormCommand : Form
    {
        /// <summary>The command item that is edited; set before the form is shown.</summary>
        public MPLATFORMLib.IMItem m_pPlaylistItem;

        public FormCommand()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_pPlaylistItem != null)
            {
                string strCommand, strParam;
                object pTarget;
                m_pPlaylistItem.ItemCommandGet(out strCommand, out strParam, out pTarget);
                textBoxCommand.Text = strCommand;
                textBoxParam.Text = strParam;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_pPlaylistItem != null)
                    m_pPlaylistItem.ItemCommandSet(textBoxCommand.Text, textBoxParam.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
