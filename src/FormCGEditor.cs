using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MLCHARGENLib;

namespace MControls
{
    /// <summary>
    /// Edits an overlay template: lists its items, adds text items and removes the selected one.
    /// The video format is shown in the title. A simple editor only adds: it hides Remove.
    /// </summary>
    public partial class FormCGEditor : Form
    {
        private readonly List<string> _itemIds = new List<string>();
        private CoMLCharGen _cg;

        public FormCGEditor(bool isSimple)
        {
            InitializeComponent();
            buttonRemove.Visible = !isSimple;
        }

        public void SetSourceObject(string videoFormatName, CoMLCharGen cg)
        {
            _cg = cg;
            Text = "CG Editor - " + videoFormatName;
            RefreshItems();
        }

        private void RefreshItems()
        {
            _itemIds.Clear();
            listBoxItems.Items.Clear();
            _cg.GetItemsCount(out int count);
            for (int i = 0; i < count; i++)
            {
                _cg.GetItem(i, out string id);
                _cg.GetItemBaseProps(id, out string description, out _);
                _itemIds.Add(id);
                listBoxItems.Items.Add(description);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string id = "";
            _cg.AddNewItem(textBoxText.Text, 0.1, 0.1, 1, 1, ref id);
            RefreshItems();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listBoxItems.SelectedIndex < 0)
                return;
            _cg.RemoveItem(_itemIds[listBoxItems.SelectedIndex], 0);
            RefreshItems();
        }
    }
}
