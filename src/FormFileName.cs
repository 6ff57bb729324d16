using System;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// Edits the file path of a playlist item; OK opens the new path in the item.
    /// </summary>
    public partial class FormFileName : Form
    {
        /// <summary>The item whose file is edited; set before the form is shown.</summary>
        public MPLATFORMLib.IMFile m_pFile;

        public FormFileName()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_pFile.FileNameGet(out string strFile);
            textBoxFile.Text = strFile;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = textBoxFile.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = openFileDialog.FileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_pFile.FileNameSet(textBoxFile.Text, "");
        }
    }
}
