/*
 * A Windows Forms control that lists the items of one playlist, one row per item, and colors the
 * rows to show the playlist's current state. SetControlledObject attaches a playlist and
 * subscribes to its events. UpdateList rebuilds every row from the playlist, then calls
 * UpdateListState, which only recolors the rows. Each playlist event triggers that recolor, not a
 * rebuild. A double-click either opens an editor for the item or moves the playlist position, then
 * rebuilds the list with the selection kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MPLATFORMLib;
using System.Runtime.InteropServices;

namespace MControls
{
	public class MiniPlaylistList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each row keeps its playlist item in Tag, and every lookup in this control casts that Tag
		/// back to an MItem.
		/// </summary>
		private ListViewEx listViewFiles;

		/// <summary>
		/// The playlist that is shown. It is null when SetControlledObject received an object that
		/// is not an IMPlaylist, and then the calls in UpdateList and UpdateListState throw into
		/// their empty catch blocks.
		/// </summary>
		private MPLATFORMLib.IMPlaylist m_pPlaylist;

		private System.Windows.Forms.ColumnHeader columnFile;
		private System.Windows.Forms.ColumnHeader columnLen;
		private System.Windows.Forms.ColumnHeader columnStart;
		/// <summary>The bold font of soft starts, made once and shared by every row.</summary>
		private Font m_fontBold;

		public MiniPlaylistList()
		{
			InitializeComponent();
			
		}
		public event EventHandler OnPlaylistSelChanged;
		public event EventHandler OnPlaylistChanged;
		/// <summary>
		/// Returns the item of the first selected row, or null when nothing is selected. The list
		/// allows only one selected row.
		/// </summary>
		public MPLATFORMLib.MItem SelectedItem
		{
			get
			{
				if (listViewFiles.SelectedItems.Count > 0)
					return (MPLATFORMLib.MItem)listViewFiles.SelectedItems[0].Tag;
				else
					return null;
			}
		}
		public int ListCount
		{
			get
			{
				return listViewFiles.Items.Count;
			}

		}
		/// <summary>
		/// Releases the COM event object at once, so no reference to it builds up. Any event only
		/// recolors the rows; names, lengths and start times stay as they are until UpdateList
		/// runs.
		/// </summary>
		private void MPlaylistControl_OnEvent(string bsChannelID, string bsEventName, string bsEventParam, object pEventObject)
		{
			if (Marshal.IsComObject(pEventObject)) Marshal.ReleaseComObject(pEventObject);
			UpdateListState();
		}
		/// <summary>
		/// Lists the given playlist and follows its events instead of the previous one's; returns
		/// the playlist listed before.
		/// </summary>
		public object SetControlledObject(object pObject)
		{
			// The old playlist is unsubscribed before the new one is hooked up, so events from it
			// can no longer recolor this list.
			var pPrevious = m_pPlaylist;
			if (pPrevious is MPLATFORMLib.IMEvents_Event pPreviousEvents)
				pPreviousEvents.OnEvent -= MPlaylistControl_OnEvent;
			m_pPlaylist = pObject as MPLATFORMLib.IMPlaylist;
			if (m_pPlaylist is MPLATFORMLib.IMEvents_Event pEvents)
				pEvents.OnEvent += MPlaylistControl_OnEvent;
			UpdateList(false);
			return pPrevious;
		}
		/// <summary>
		/// Finds rows by calling Equals on pFile. Every matching row is selected and scrolled into
		/// view, and every other row is deselected.
		/// </summary>
		public void SelectFile(MPLATFORMLib.MItem pFile)
		{
			for (int a = 0; a < listViewFiles.Items.Count; a++)
			{
				if (pFile.Equals(listViewFiles.Items[a].Tag))
				{
					listViewFiles.Items[a].Selected = true;
					listViewFiles.EnsureVisible(a);
				}
				else
				{
					listViewFiles.Items[a].Selected = false;
				}
			}
		}
		private void ClearList()
		{
			for (int a = 0; a < listViewFiles.Items.Count; a++)
			{
				if (listViewFiles.Items[a].Tag != null)
				{
					MPLATFORMLib.MItem pFile = (MPLATFORMLib.MItem)listViewFiles.Items[a].Tag;
				}
			}
			// Clearing the rows drops their Tag references to the items before the forced
			// collection.
			listViewFiles.Items.Clear();
			GC.Collect();
		}
		public void UpdateList(bool _bKeepSelection)
		{
			try
			{
				MPLATFORMLib.MItem pCurrSelFile = null;
				// The selection is read before ClearList, because clearing the rows loses it. It
				// is restored afterwards by SelectFile.
				if (listViewFiles.SelectedItems.Count > 0)
					pCurrSelFile = (MPLATFORMLib.MItem)listViewFiles.SelectedItems[0].Tag;

				ClearList();


				int nCount;
				double dDur;
				m_pPlaylist.PlaylistGetCount(out nCount, out dDur);
				for (int a = 0; a < nCount; a++)
				{
					double dPos;
					string bsSrc;
					MPLATFORMLib.MItem pFile;

					m_pPlaylist.PlaylistGetByIndex(a, out dPos, out bsSrc, out pFile);
					MPLATFORMLib.eMItemType eFileType;
					((MPLATFORMLib.IMItem)pFile).ItemTypeGet(out eFileType);

					// Picks the image list icon by item type: playlist uses 2, live uses 1,
					// command uses 3, and any other type uses 0.
					int nImgIndex = eFileType == MPLATFORMLib.eMItemType.eMItemType_playlist
									? 2
									: eFileType == MPLATFORMLib.eMItemType.eMItemType_live
										? 1
										: eFileType == MPLATFORMLib.eMItemType.eMItemType_command
											? 3
											: 0;

					MPLATFORMLib.M_DATETIME tStartTime, tEndTimeDummy;
					MPLATFORMLib.eMStartType eStartType;
					((MPLATFORMLib.IMItem)pFile).ItemTimesGet(out tStartTime, out tEndTimeDummy, out eStartType);

					if (eFileType != MPLATFORMLib.eMItemType.eMItemType_command)
					{
						// Shows only the text after the last backslash. For example,
						// "C:\clips\a.mp4" becomes "a.mp4". With no backslash, LastIndexOf gives
						// -1, so Substring(0) keeps the whole string.
						string bsName = bsSrc.Substring(bsSrc.LastIndexOf('\\') + 1);
						MPLATFORMLib.M_VID_PROPS tVidProps;
						MPLATFORMLib.M_AUD_PROPS tAudProps;
						int nDummy;
						string bsDummy;

						((MPLATFORMLib.IMFormat)pFile).FormatVideoGet(MPLATFORMLib.eMFormatType.eMFormatType_source, out tVidProps, out nDummy, out bsDummy);
						((MPLATFORMLib.IMFormat)pFile).FormatAudioGet(MPLATFORMLib.eMFormatType.eMFormatType_source, out tAudProps, out nDummy, out bsDummy);
						double dClipInPos = 0, dClipOutPos = 0, dClipLength = 0;
						((MPLATFORMLib.IMItem)pFile).FileInOutGet(out dClipInPos, out dClipOutPos, out dClipLength);
						MPLATFORMLib.eMState eFileState;
						double dFilePos;
						((MPLATFORMLib.IMItem)pFile).FileStateGet(out eFileState, out dFilePos);

						ListViewItem item = listViewFiles.Items.Add(bsName, nImgIndex);
						// The Len column shows the clip length that FileInOutGet returned, not the
						// full file duration.
						item.SubItems.Add(MHelpers.PosToString(dClipLength));
						ListViewItem.ListViewSubItem subItem = item.SubItems.Add(MHelpers.ToString(tStartTime));
						DateTimePicker newDTPItem = listViewFiles.SubItem_SetDTPicker(subItem);
						// A start year later than the picker's MinDate year counts as a real date,
						// so the full date is shown. An earlier year counts as time of day only.
						if (tStartTime.nYear > newDTPItem.MinDate.Year)
						{
							newDTPItem.CustomFormat = "dd'.'MM'.'yyyy HH':'mm':'ss";
						}
						else
						{
							newDTPItem.CustomFormat = "HH':'mm':'ss";
						}
						item.UseItemStyleForSubItems = false;
						// The style marks the start type: interval is gray, hard is black, and
						// soft is black and bold. Any other start type keeps the sub-item's
						// default style.
						if (eStartType == MPLATFORMLib.eMStartType.eMStartType_interval)
						{
							subItem.Font = item.Font;
							subItem.ForeColor = Color.DarkGray;
						}
						else if (eStartType == MPLATFORMLib.eMStartType.eMStartType_hard)
						{
							subItem.Font = item.Font;
							subItem.ForeColor = Color.Black;
						}
						else if (eStartType == MPLATFORMLib.eMStartType.eMStartType_soft)
						{
							// The bold font is created on first use and shared by all rows;
							// Dispose frees it.
							subItem.Font = m_fontBold ?? (m_fontBold = new Font(item.Font, FontStyle.Bold));
							subItem.ForeColor = Color.Black;
						}

						item.Tag = pFile;
					}
					else
					{
						// For a command row, the first column shows the position dPos instead of a
						// name. ItemCommandGet overwrites bsSrc, and that value fills the third
						// column.
						string bsCmd;
						object pParam;

						((MPLATFORMLib.IMItem)pFile).ItemCommandGet(out bsSrc, out bsCmd, out pParam);

						var item = listViewFiles.Items.Add(MHelpers.PosToString(dPos), nImgIndex);
						ListViewItem.ListViewSubItem subItem = item.SubItems.Add(MHelpers.ToString(tStartTime));
						item.UseItemStyleForSubItems = false;
						if (eStartType == MPLATFORMLib.eMStartType.eMStartType_interval)
						{
							subItem.Font = item.Font;
							subItem.ForeColor = Color.Gray;
						}
						else if (eStartType == MPLATFORMLib.eMStartType.eMStartType_hard)
						{
							subItem.Font = item.Font;
							subItem.ForeColor = Color.Black;
						}
						else if (eStartType == MPLATFORMLib.eMStartType.eMStartType_soft)
						{
							subItem.Font = m_fontBold ?? (m_fontBold = new Font(item.Font, FontStyle.Bold));
							subItem.ForeColor = Color.Black;
						}

						item.SubItems.Add(bsSrc);

						item.Tag = pFile;
					}
					// Width -2 asks the list view to size the first column itself. This runs again
					// after each row is added.
					listViewFiles.Columns[0].Width = -2;
				}
				if (pCurrSelFile != null)
					this.SelectFile(pCurrSelFile);

				UpdateListState();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Asks the playlist for the items at the special indexes -1 and -2 and compares them with
		/// each row's Tag by reference. Rows matching -1 turn light sky blue, rows matching -2 turn
		/// pale blue, and all other rows turn white. The -1 check runs first, so a row matching
		/// both turns sky blue.
		/// </summary>
		private void UpdateListState()
		{
			try
			{
				MPLATFORMLib.MItem pTopMostItem;
				m_pPlaylist.PlaylistGetByIndex(-1, out _, out _, out pTopMostItem);

				MPLATFORMLib.MItem pActiveItem;
				m_pPlaylist.PlaylistGetByIndex(-2, out _, out _, out pActiveItem);

				for (int a = 0; a < listViewFiles.Items.Count; a++)
				{
					try
					{
						MPLATFORMLib.MItem pFile = (MPLATFORMLib.MItem)listViewFiles.Items[a].Tag;
						if (pTopMostItem == pFile)
							listViewFiles.SetRowBGColor(a, Color.LightSkyBlue);
						else if (pActiveItem == pFile)
							listViewFiles.SetRowBGColor(a, Color.FromArgb(222, 232, 254));
						else
							listViewFiles.SetRowBGColor(a, Color.White);

					}
					catch (Exception ex)
					{
						// The error is shown in the row's last column.
						listViewFiles.Items[a].SubItems[listViewFiles.Items[a].SubItems.Count - 1].Text = ex.ToString();
					}
				}
			}
			catch (Exception)
			{
			}			
		}
		private void listViewFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewFiles.SelectedItems.Count > 0 && listViewFiles.SelectedItems[0].Tag != null)
			{
				var pFile = (MPLATFORMLib.MItem)listViewFiles.SelectedItems[0].Tag;
				MPLATFORMLib.eMItemType eFileType;
				((MPLATFORMLib.IMItem)pFile).ItemTypeGet(out eFileType);
			}
			// Raised for every selection change, including deselection, with the list view as the
			// sender.
			if (OnPlaylistSelChanged != null)
				OnPlaylistSelChanged(listViewFiles, e);
		}
		private void listViewFiles_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (listViewFiles.SelectedIndices.Count > 0 && listViewFiles.SelectedItems[0].Tag != null)
			{
				Rectangle rect;
				// Column 2 is the Start column. A double-click there opens the editor form that
				// fits the item's type. A double-click in any other column moves the playlist to
				// that row.
				int nColumn = listViewFiles.GetClickedColumn(e.Location, out rect);
				
				if (nColumn == 2)
				{
					var pFile = (MPLATFORMLib.IMItem)listViewFiles.SelectedItems[0].Tag ;
					MPLATFORMLib.eMItemType eFileType;
					pFile.ItemTypeGet(out eFileType);

					if (eFileType == MPLATFORMLib.eMItemType.eMItemType_file)
					{
						var dlg = new FormFileName
						{
							m_pFile = (MPLATFORMLib.IMFile)listViewFiles.SelectedItems[0].Tag
						};
						dlg.ShowDialog(this);
					}
					else if (eFileType == MPLATFORMLib.eMItemType.eMItemType_live)
					{
						try
						{
							var dlg = new FormLive
							{
								m_pDevice = (MPLATFORMLib.IMDevice)listViewFiles.SelectedItems[0].Tag
							};
							dlg.ShowDialog(this);
						}
						catch (Exception ex)
						{
							MessageBox.Show(this, ex.Message);
						}
					}
					else if (eFileType == MPLATFORMLib.eMItemType.eMItemType_playlist)
					{
						try
						{
							var dlg = new FormPlaylist
							{
								m_pPlaylist = (MPLATFORMLib.IMPlaylist)listViewFiles.SelectedItems[0].Tag
							};
							dlg.ShowDialog(this);
						}
						catch (Exception ex)
						{
							MessageBox.Show(this, ex.Message);
						}
					}
					else if (eFileType == MPLATFORMLib.eMItemType.eMItemType_command)
					{
						try
						{
							var dlg = new FormCommand
							{
								m_pPlaylistItem = pFile
							};
							dlg.ShowDialog(this);
						}
						catch (Exception ex)
						{
							MessageBox.Show(this, ex.Message);
						}
					}
				}
				else
				{
					int nPos = listViewFiles.SelectedIndices[0];
					// The row index is passed as the playlist position. For example,
					// double-clicking the name of the fourth row calls PlaylistPosSet(3, 0, 0).
					m_pPlaylist.PlaylistPosSet(nPos, 0, 0);
				}

				// Rebuilds after either branch, so changes made in an editor or a new position
				// show up, and the same item stays selected.
				this.UpdateList(true);
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The shared bold font belongs to this control, not to the rows that use it, so it
				// is disposed here.
				m_fontBold?.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniPlaylistList));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.listViewFiles = new ListViewEx();
			this.columnFile = new System.Windows.Forms.ColumnHeader();
			this.columnLen = new System.Windows.Forms.ColumnHeader();
			this.columnStart = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "133.ico");
			this.imageList1.Images.SetKeyName(1, "46.ico");
			this.imageList1.Images.SetKeyName(2, "62999.ico");
			this.imageList1.Images.SetKeyName(3, "290.ico");
			this.imageList1.Images.SetKeyName(4, "63009.ico");
			this.imageList1.Images.SetKeyName(5, "23.ico");
			this.imageList1.Images.SetKeyName(6, "63011.ico");
			this.imageList1.Images.SetKeyName(7, "72.ico");
			this.imageList1.Images.SetKeyName(8, "131.ico");
			// 
			// listViewFiles
			// 
			this.listViewFiles.AllowDrop = true;
			this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFile,
            this.columnLen,
            this.columnStart});
			this.listViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFiles.FullRowSelect = true;
			this.listViewFiles.GridLines = true;
			this.listViewFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewFiles.HideSelection = false;
			this.listViewFiles.LargeImageList = this.imageList1;
			this.listViewFiles.Location = new System.Drawing.Point(0, 0);
			this.listViewFiles.MultiSelect = false;
			this.listViewFiles.Name = "listViewFiles";
			this.listViewFiles.Size = new System.Drawing.Size(450, 300);
			this.listViewFiles.SmallImageList = this.imageList1;
			this.listViewFiles.TabIndex = 116;
			this.listViewFiles.UseCompatibleStateImageBehavior = false;
			this.listViewFiles.View = System.Windows.Forms.View.Details;
			this.listViewFiles.SelectedIndexChanged += new System.EventHandler(this.listViewFiles_SelectedIndexChanged);
			this.listViewFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewFiles_MouseDoubleClick);
			// 
			// columnFile
			// 
			this.columnFile.Text = "File / Command";
			this.columnFile.Width = 250;
			// 
			// columnLen
			// 
			this.columnLen.Text = "Len";
			this.columnLen.Width = 80;
			// 
			// columnStart
			// 
			this.columnStart.Text = "Start";
			this.columnStart.Width = 120;
			// 
			// MiniPlaylistList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listViewFiles);
			this.Name = "MiniPlaylistList";
			this.Size = new System.Drawing.Size(450, 300);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
