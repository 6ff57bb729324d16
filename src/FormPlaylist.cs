using System;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// Shows the items of a nested playlist in a MiniPlaylistList.
    /// </summary>
    public partial class FormPlaylist : Form
    {
        /// <summary>The nested playlist that is shown; set before the form is shown.</summary>
        public MPLATFORMLib.IMPlaylist m_pPlaylist;

        public FormPlaylist()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            miniPlaylistList.SetControlledObject(m_pPlaylist);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stops the list following the playlist's events once the dialog is gone.
            miniPlaylistList.SetControlledObject(null);
            base.OnFormClosed(e);
        }
    }
}
