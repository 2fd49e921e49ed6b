/*
 * Event handlers for a file-browser window. They handle dragging folders out of the tree, fill the
 * detail panel for a selected file, support check-all and uncheck-all shortcuts, apply text
 * filtering, and run menu commands. Except for the Escape key check, every handler first reads the
 * shared suppressEvents flag and does nothing while it is set. The selection and license-slot
 * handlers both reopen the selected file from disk through PackageReader and build the license
 * text the same way. Filtering moves list items between FileList and the hidden filteredOutList,
 * always restoring every hidden item before hiding non-matches again, so filters replace each
 * other rather than stacking.
 */
using App.Notifications;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FileBrowser
{
	public partial class ExplorerForm : Form
	{
		private void FolderTree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			try
			{
				// Builds a one-element path array from the dragged node's FullPath with a fixed
				// substring removed.
				string[] paths = new string[]
				{
					((TreeNode)e.Item).FullPath.Replace(". /", string.Empty)
				};
				if (paths != null)
				{
					// Only Copy is offered, so drop targets copy the folder rather than move it.
					base.DoDragDrop(new DataObject(DataFormats.FileDrop, paths), DragDropEffects.Copy);
				}
			}
			catch (Exception ex)
			{
				// Any failure is reported in a dialog that includes the exception text.
				MessageBoxHelper.ShowSimpleDialog(this, ". ", ". ", ". ", ". " + ex, ". ", ". ", DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
			}
		}

		private void FileList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			try
			{
				// The panel is cleared first so values from the previous selection never linger,
				// including when several items or none are selected.
				this.ClearDetails();
				// Only a single selection shows details, and the item's Name is used as the file
				// path.
				if (this.FileList.SelectedItems.Count == 1)
				{
					FileInfo fileInfo = new FileInfo(this.FileList.SelectedItems[0].Name);
					long length = fileInfo.Length;
					// Files of 2048 bytes or less skip all parsing, so a 1000-byte file leaves the
					// panel cleared.
					if (length > 2048L)
					{
						PackageReader package = new PackageReader(this.FileList.SelectedItems[0].Name);
						if (package.IsLive)
						{
							MemoryStream memoryStream = package.Thumbnail;
							BinaryReader binaryReader = new BinaryReader(memoryStream);
							// Compares the hex text of the three thumbnail bytes at offsets 1 to 3
							// with a fixed signature before decoding. The stream is then rewound
							// to 0 because Image.FromStream must read the image from its start.
							binaryReader.BaseStream.Position = 1L;
							byte[] bytes = binaryReader.ReadBytes(3);
							if (BitConverter.ToString(bytes).Replace(",", string.Empty) == ". ")
							{
								memoryStream.Position = 0L;
								this.preview.Image = Image.FromStream(memoryStream);
							}
							string contentId = package.ContentId;
							int index;
							if (contentId != null)
							{
								// The content-id table is built once and kept in the static
								// ContentIdTable.Lookup. It maps each known id to a case number 0
								// to 8 for the switch.
								if (ContentIdTable.Lookup == null)
								{
									Dictionary<string, int> lookup = new Dictionary<string, int>(9);
									lookup.Add(". ", 0);
									lookup.Add(". ", 1);
									lookup.Add(". ", 2);
									lookup.Add(". ", 3);
									lookup.Add(". ", 4);
									lookup.Add(". ", 5);
									lookup.Add(". ", 6);
									lookup.Add(". ", 7);
									lookup.Add(". ", 8);
									ContentIdTable.Lookup = lookup;
								}
								// An unknown content id gets no type-specific fields and falls
								// through to the common fields below.
								if (ContentIdTable.Lookup.TryGetValue(contentId, out index))
								{
									switch (index)
									{
									// Cases 0 to 2 share the same fields; only case 2 also shows
									// the media id and enables its lookup button.
									case 0:
									case 1:
									case 2:
										if (index == 2)
										{
											this.mediaIdBox.Text = package.MediaId;
											this.mediaIdLookupButton.Enabled = true;
										}
										this.targetPathBox.Text = ". " + package.TitleId + ". " + package.ContentId + ". ";
										this.internalNameBox.Text = package.InternalFilename;
										this.consoleIdBox.Text = package.ConsoleId;
										this.gameBox.Text = package.Game;
										// The slot must parse as an integer from 0 to 15.
										// Non-numeric text makes Convert.ToInt32 throw, which
										// lands in the outer catch. The slot string is split into
										// characters 0-15, 16-23 and 24-31 joined by commas, so a
										// 32-character slot yields "16 chars,8 chars,8 chars". A
										// shorter slot makes Substring throw.
										if (Convert.ToInt32(this.licenseSlotCombo.Text) >= 0 && Convert.ToInt32(this.licenseSlotCombo.Text) <= 15)
										{
											this.licenseBox.Text = string.Concat(new string[]
											{
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(0, 16),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(16, 8),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(24, 8)
											});
										}
										else
										{
											this.licenseBox.Text = ". ";
										}
										if (package.Locked)
										{
											this.lockedBox.Text = ". ";
										}
										else
										{
											this.lockedBox.Text = ". ";
										}
										break;
									case 3:
										this.targetPathBox.Text = ". " + package.TitleId + ". " + package.ContentId + ". ";
										this.consoleIdBox.Text = package.ConsoleId;
										this.gameBox.Text = package.Game;
										if (Convert.ToInt32(this.licenseSlotCombo.Text) >= 0 && Convert.ToInt32(this.licenseSlotCombo.Text) <= 15)
										{
											this.licenseBox.Text = string.Concat(new string[]
											{
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(0, 16),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(16, 8),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(24, 8)
											});
										}
										else
										{
											this.licenseBox.Text = ". ";
										}
										if (package.Locked)
										{
											this.lockedBox.Text = ". ";
										}
										else
										{
											this.lockedBox.Text = ". ";
										}
										// For one package type, an unlocked package gets a
										// different lock text than other types.
										if (package.PackageType == ".")
										{
											if (!package.Locked)
											{
												this.lockedBox.Text = ". ";
											}
										}
										break;
									case 4:
										// Only packages over 5,000,000 bytes get a built target
										// path and fixed internal-name text; smaller ones get a
										// fixed target text.
										if (length > 5000000L)
										{
											this.targetPathBox.Text = ". " + package.TitleId + ". " + package.ContentId + ". ";
											this.internalNameBox.Text = ". ";
										}
										else
										{
											this.targetPathBox.Text = ". ";
										}
										this.mediaIdBox.Text = package.MediaId;
										// When Game equals a fixed value, the game name is taken
										// from Title after two regex replacements.
										if (package.Game == ". ")
										{
											this.gameBox.Text = Regex.Replace(package.Title, ". ", ". ");
											this.gameBox.Text = Regex.Replace(this.gameBox.Text, ". \n|\n|\n", ". ");
										}
										else
										{
											this.gameBox.Text = package.Game;
										}
										// The title shows the game name joined with the TU
										// version.
										this.titleBox.Text = this.gameBox.Text + ". " + package.TUVersion;
										this.mediaIdLookupButton.Enabled = true;
										break;
									// Cases 5 to 7 always show the media id but, unlike cases 0 to
									// 2, set no internal filename.
									case 5:
									case 6:
									case 7:
										this.mediaIdBox.Text = package.MediaId;
										this.gameBox.Text = package.Game;
										this.mediaIdLookupButton.Enabled = true;
										this.targetPathBox.Text = ". " + package.TitleId + ". " + package.ContentId + ". ";
										this.consoleIdBox.Text = package.ConsoleId;
										if (Convert.ToInt32(this.licenseSlotCombo.Text) >= 0 && Convert.ToInt32(this.licenseSlotCombo.Text) <= 15)
										{
											this.licenseBox.Text = string.Concat(new string[]
											{
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(0, 16),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(16, 8),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(24, 8)
											});
										}
										else
										{
											this.licenseBox.Text = ". ";
										}
										if (package.Locked)
										{
											this.lockedBox.Text = ". ";
										}
										else
										{
											this.lockedBox.Text = ". ";
										}
										break;
									// Case 8 fills only the console id and game.
									case 8:
										this.consoleIdBox.Text = package.ConsoleId;
										this.gameBox.Text = package.Game;
										break;
									}
								}
							}
							// Fallbacks for target path and title apply when the switch left them
							// at a fixed text, which also covers a null or unknown content id.
							if (this.targetPathBox.Text == ". ")
							{
								this.targetPathBox.Text = ". " + package.TitleId + ". " + package.ContentId + ". ";
							}
							if (this.titleBox.Text == ". ")
							{
								this.titleBox.Text = package.Title;
							}
							// These fields are filled for every live package, whatever its content
							// id.
							this.descriptionBox.Text = package.Description;
							this.contentTypeBox.Text = package.ContentType;
							this.packageTypeBox.Text = package.PackageType;
							this.titleIdBox.Text = package.TitleId;
							this.titleIdLookupButton.Enabled = true;
							this.deviceIdBox.Text = package.DeviceId;
						}
						// The disc-image check runs whether or not the file is a live package. It
						// needs configFileFound and a case-insensitive extension match, and the
						// wait cursor is shown while DiscImageInfo reads the file.
						if (ExplorerForm.configFileFound && string.Equals(fileInfo.Extension, ". ", StringComparison.CurrentCultureIgnoreCase))
						{
							this.Cursor = Cursors.WaitCursor;
							DiscImageInfo discImage = new DiscImageInfo(fileInfo);
							this.gameBox.Text = discImage.Game;
							this.titleBox.Text = discImage.Game;
							this.mediaIdBox.Text = discImage.MediaID;
							this.titleIdBox.Text = discImage.TitleID;
							if (discImage.Game != ". ")
							{
								this.descriptionBox.Text = ". ";
								// A recognized image shows the first large icon as its preview and
								// enables both lookup buttons.
								this.preview.Image = this.largeIcons.Images[0];
								this.mediaIdLookupButton.Enabled = true;
								this.titleIdLookupButton.Enabled = true;
							}
							else
							{
								this.descriptionBox.Text = ". ";
							}
							this.Cursor = Cursors.Default;
						}
						// A file with one specific name, compared case-insensitively, is read as
						// an executable. The same pattern follows, but success is judged by the
						// media id rather than the game.
						if (string.Equals(fileInfo.Name, ". ", StringComparison.CurrentCultureIgnoreCase))
						{
							this.Cursor = Cursors.WaitCursor;
							ExecutableInfo executable = new ExecutableInfo(fileInfo);
							this.mediaIdBox.Text = executable.MediaID;
							this.titleIdBox.Text = executable.TitleID;
							this.gameBox.Text = executable.GameName;
							this.titleBox.Text = executable.GameName;
							if (executable.MediaID != ". ")
							{
								this.descriptionBox.Text = ". ";
								this.preview.Image = this.largeIcons.Images[0];
								this.mediaIdLookupButton.Enabled = true;
								this.titleIdLookupButton.Enabled = true;
							}
							else
							{
								this.descriptionBox.Text = ". ";
							}
							this.Cursor = Cursors.Default;
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure anywhere in the handler leaves the cleared panel with a fixed game
				// text. It also restores the cursor, which would otherwise stay as the wait
				// cursor.
				this.gameBox.Text = ". ";
				this.Cursor = Cursors.Default;
			}
		}

		private void FileList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape sets the static cancel flag before the suppressEvents check, so it still
				// works while other handlers are suppressed.
				ExplorerForm.cancelRequested = true;
			}
			if (suppressEvents)
			{
				return;
			}
			// Ctrl+A checks and Ctrl+N unchecks every visible item, but only when the list shows
			// checkboxes; filtered-out items are not touched.
			if (e.KeyCode == Keys.A && e.Control)
			{
				foreach (ListViewItem listViewItem in this.FileList.Items)
				{
					if (this.FileList.CheckBoxes)
					{
						listViewItem.Checked = true;
					}
				}
			}
			if (e.KeyCode == Keys.N && e.Control)
			{
				foreach (ListViewItem listViewItem2 in this.FileList.Items)
				{
					if (this.FileList.CheckBoxes)
					{
						listViewItem2.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds only the license text when the slot changes, by reopening the selected package
		/// from disk each time.
		/// </summary>
		private void LicenseSlotCombo_SelectedIndexChanged(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				try
				{
					if (this.FileList.SelectedItems != null)
					{
						if (this.FileList.SelectedItems.Count > 0)
						{
							FileInfo fileInfo = new FileInfo(this.FileList.SelectedItems[0].Name);
							long length = fileInfo.Length;
							if (length > 2048L)
							{
								PackageReader package = new PackageReader(this.FileList.SelectedItems[0].Name);
								if (package.IsLive)
								{
									// Only three content ids carry license slots; for other
									// packages the license box keeps its current text.
									if (package.ContentId == ". " || package.ContentId == ". " || package.ContentId == ". ")
									{
										if (Convert.ToInt32(this.licenseSlotCombo.Text) >= 0 && Convert.ToInt32(this.licenseSlotCombo.Text) <= 15)
										{
											this.licenseBox.Text = string.Concat(new string[]
											{
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(0, 16),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(16, 8),
												",",
												package.LicenseSlots[Convert.ToInt32(this.licenseSlotCombo.Text)].Substring(24, 8)
											});
										}
										else
										{
											this.licenseBox.Text = ". ";
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowSimpleDialog(this, ". ", ". ", ". ", ". " + ex, ". ", ". ", DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
				}
			}
		}

		private void SettingsMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				SettingsForm settingsForm = new SettingsForm();
				// The main window is hidden while the settings dialog runs modally, shown again
				// afterwards, and the dialog is then disposed.
				this.Hide();
				settingsForm.ShowDialog(this);
				base.Show();
				settingsForm.Dispose();
			}
		}

		private void FilterTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (suppressEvents)
			{
				return;
			}
			// Enter applies the filter. Sorting is disabled so the list is not re-sorted on every
			// add or remove.
			if (e.KeyCode == Keys.Return)
			{
				this.FileList.BeginUpdate();
				ExplorerForm.listSorter.SortEnabled = false;
				string text = this.filterTextBox.Text.ToUpper();
				// Iterating over an ArrayList copy lets the loop change the underlying collection.
				// Name is copied explicitly onto each clone because the detail handlers use it as
				// the file path.
				foreach (ListViewItem listViewItem in new ArrayList(this.filteredOutList.Items))
				{
					ListViewItem listViewItem2 = (ListViewItem)listViewItem.Clone();
					listViewItem2.Name = listViewItem.Name;
					this.FileList.Items.Add(listViewItem2);
					this.filteredOutList.Items.Remove(listViewItem);
				}
				foreach (ListViewItem listViewItem3 in new ArrayList(this.FileList.Items))
				{
					// An item stays visible if any of subitems 1, 2, 3, 8 or 9 contains the filter
					// text; both sides are upper-cased, so "abc" matches "xABCy". Every row needs
					// at least ten subitems, and there is no catch here.
					if (!listViewItem3.SubItems[1].Text.ToUpper().Contains(text) && !listViewItem3.SubItems[8].Text.ToUpper().Contains(text) && !listViewItem3.SubItems[2].Text.ToUpper().Contains(text) && !listViewItem3.SubItems[9].Text.ToUpper().Contains(text) && !listViewItem3.SubItems[3].Text.ToUpper().Contains(text))
					{
						ListViewItem listViewItem4 = (ListViewItem)listViewItem3.Clone();
						listViewItem4.Name = listViewItem3.Name;
						this.filteredOutList.Items.Add(listViewItem4);
						this.FileList.Items.Remove(listViewItem3);
					}
				}
				ExplorerForm.listSorter.SortEnabled = true;
				this.FileList.EndUpdate();
			}
		}

		private void ExitMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				this.Close();
			}
		}

		private void AboutMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				// Opens a SearchForm modally, with no owner window.
				new SearchForm().ShowDialog();
			}
		}

		private void ClearFilterMenuItem_Click(object sender, EventArgs events)
		{
			if (suppressEvents)
			{
				return;
			}
			// Resets the filter text and moves every hidden item back into FileList without
			// filtering again.
			this.filterTextBox.Text = ". ";
			this.FileList.BeginUpdate();
			ExplorerForm.listSorter.SortEnabled = false;
			foreach (ListViewItem listViewItem in new ArrayList(this.filteredOutList.Items))
			{
				ListViewItem listViewItem2 = (ListViewItem)listViewItem.Clone();
				listViewItem2.Name = listViewItem.Name;
				this.FileList.Items.Add(listViewItem2);
				this.filteredOutList.Items.Remove(listViewItem);
			}
			ExplorerForm.listSorter.SortEnabled = true;
			this.FileList.EndUpdate();
		}

		private void RefreshMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				this.filterTextBox.Text = ". ";
				// Reloads both the file list and the subfolders of the currently selected tree
				// node.
				this.LoadFolder(this.FolderTree.SelectedNode);
				this.LoadSubdirectories(this.FolderTree.SelectedNode);
			}
		}

		private void FtpMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				new FtpSetupForm().ShowDialog(this);
			}
		}

		private void FindMenuItem_Click(object sender, EventArgs events)
		{
			if (!suppressEvents)
			{
				// Moves focus to the filter box, where Enter applies the filter.
				this.filterTextBox.Focus();
			}
		}
	}
}
