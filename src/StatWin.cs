using System;
using System.Windows.Forms;
using MPLATFORMLib;

namespace MControls
{
    /// <summary>
    /// Window that shows the "stat" property of an engine object, one key=value per line,
    /// refreshed every second while it is open. A null source shows nothing.
    /// </summary>
    public partial class StatWin : Form
    {
        private readonly object _source;

        /// <param name="type">The kind of object, such as "file"; every kind is read the same way.</param>
        public StatWin(object source, string type, string caption)
        {
            InitializeComponent();
            _source = source;
            Text = caption;
            ShowStat();
            timerStat.Start();
        }

        private void ShowStat()
        {
            if (_source == null)
                return;
            ((IMProps)_source).PropsGet("stat", out string value);
            textBoxStat.Text = string.Join(Environment.NewLine, value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private void timerStat_Tick(object sender, EventArgs e)
        {
            ShowStat();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timerStat.Stop();
            base.OnFormClosed(e);
        }
    }
}
