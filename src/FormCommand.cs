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
            m_pPlaylistItem.ItemCommandGet(out string strCommand, out string strParam, out _);
            textBoxCommand.Text = strCommand;
            textBoxParam.Text = strParam;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_pPlaylistItem.ItemCommandSet(textBoxCommand.Text, textBoxParam.Text);
        }
    }
}
