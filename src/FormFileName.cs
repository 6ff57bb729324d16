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

        private string m_strLoaded;

        public FormFileName()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_pFile != null)
            {
                m_pFile.FileNameGet(out m_strLoaded);
                textBoxFile.Text = m_strLoaded;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = textBoxFile.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                textBoxFile.Text = openFileDialog.FileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Reopening the same path would restart the item, so only a new path is set.
                if (m_pFile != null && textBoxFile.Text != m_strLoaded)
                    m_pFile.FileNameSet(textBoxFile.Text, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
