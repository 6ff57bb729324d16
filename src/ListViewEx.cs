// TEMPORARY skeleton, replaced by the real class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;

namespace MControls
{
    public class ListViewEx : ListView
    {
        public DateTimePicker SubItem_SetDTPicker(ListViewItem.ListViewSubItem subItem) { return new DateTimePicker(); }
        public void SetRowBGColor(int row, Color color) { }
        public int GetClickedColumn(Point location, out Rectangle rect) { rect = Rectangle.Empty; return -1; }
    }
}
