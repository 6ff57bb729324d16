using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MControls
{
    /// <summary>
    /// A ListView that can put a date-time picker over a sub-item's cell, colour a whole row and
    /// tell which column a point falls in.
    /// </summary>
    public class ListViewEx : ListView
    {
        private const int WM_PAINT = 0x000F;

        /// <summary>Each picker with the row and sub-item it sits over.</summary>
        private readonly List<(ListViewItem Item, ListViewItem.ListViewSubItem SubItem, DateTimePicker Picker)> pickers
            = new List<(ListViewItem, ListViewItem.ListViewSubItem, DateTimePicker)>();
        private bool updatingPickers;

        /// <summary>
        /// Puts a picker over the sub-item's cell showing its time (the text in
        /// MHelpers.DateTimeFormat; a date before the picker's MinDate becomes MinDate with the same
        /// time of day). The picker goes away when the sub-item's row leaves the list.
        /// </summary>
        public DateTimePicker SubItem_SetDTPicker(ListViewItem.ListViewSubItem subItem)
        {
            ListViewItem item = null;
            for (int i = this.Items.Count - 1; i >= 0 && item == null; i--)
            {
                if (this.Items[i].SubItems.IndexOf(subItem) >= 0)
                    item = this.Items[i];
            }
            if (item == null)
                throw new ArgumentException("The sub-item is not in this list.", nameof(subItem));

            var picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH':'mm':'ss", ShowUpDown = true };
            DateTime value = DateTime.ParseExact(subItem.Text, MHelpers.DateTimeFormat, CultureInfo.InvariantCulture);
            if (value < picker.MinDate)
                value = picker.MinDate.Date + value.TimeOfDay;
            picker.Value = value;

            // The picker covers the cell: a double press on it selects its row and is the list's
            // double click at that point.
            picker.MouseDown += (sender, e) =>
            {
                if (e.Clicks != 2)
                    return;
                item.Selected = true;
                Point point = this.PointToClient(picker.PointToScreen(e.Location));
                OnMouseDoubleClick(new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta));
            };
            pickers.Add((item, subItem, picker));
            this.Controls.Add(picker);
            // Mono's list draws its rows in a child control; the picker must be above it.
            picker.BringToFront();
            UpdatePickers();
            return picker;
        }

        /// <summary>Sets the background of the row and all its sub-items.</summary>
        public void SetRowBGColor(int row, Color color)
        {
            ListViewItem item = this.Items[row];
            item.BackColor = color;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                subItem.BackColor = color;
        }

        /// <summary>
        /// The index and bounds of the column under the point, walking the columns by their widths
        /// from the left edge (horizontal scrolling is not taken into account); -1 and
        /// Rectangle.Empty when there is none.
        /// </summary>
        public int GetClickedColumn(Point location, out Rectangle rect)
        {
            if (this.ClientRectangle.Contains(location))
            {
                int left = 0;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    int width = Math.Max(0, this.Columns[i].Width);
                    if (location.X >= left && location.X < left + width)
                    {
                        rect = new Rectangle(left, 0, width, this.ClientSize.Height);
                        return i;
                    }
                    left += width;
                }
            }
            rect = Rectangle.Empty;
            return -1;
        }

        /// <summary>
        /// Disposes the pickers whose row is no longer in the list and puts the others over their
        /// cells; a picker whose sub-item has no column is hidden.
        /// </summary>
        private void UpdatePickers()
        {
            if (updatingPickers)
                return;
            updatingPickers = true;
            try
            {
                for (int i = pickers.Count - 1; i >= 0; i--)
                {
                    var cell = pickers[i];
                    if (cell.Item.ListView != this)
                    {
                        pickers.RemoveAt(i);
                        cell.Picker.Dispose();
                        continue;
                    }
                    int column = cell.Item.SubItems.IndexOf(cell.SubItem);
                    Rectangle bounds = column >= 0 && column < this.Columns.Count ? cell.SubItem.Bounds : Rectangle.Empty;
                    // The first sub-item's bounds are the whole row's.
                    if (column == 0)
                        bounds.Width = this.Columns[0].Width;
                    if (bounds.Width > 0 && bounds.Height > 0)
                        cell.Picker.Bounds = bounds;
                    cell.Picker.Visible = bounds.Width > 0 && bounds.Height > 0;
                }
            }
            finally
            {
                updatingPickers = false;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdatePickers();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            UpdatePickers();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            UpdatePickers();
        }

        /// <summary>Clearing or removing rows repaints the list, so orphaned pickers are dropped
        /// then at the latest.</summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && pickers.Count > 0)
                UpdatePickers();
        }
    }
}
