/*
 * Fills the FileList view with the files of the folder chosen in the tree, and sorts each one as a
 * package or a known plain file. LoadFolder collects the files, walking subfolders when
 * scanSubfolders is set. It then opens an SQLite connection, and the first query decides whether
 * lookups are run for each file. One ListViewItem with a group, an icon and nine subitems is built
 * for each file kept. While it runs, suppressEvents is set, listSorter is switched off and groups
 * are forced on; each later return resets suppressEvents and the cursor.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Resources;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SQLite;

using App.Notifications;
using App.Settings;

namespace FileBrowser
{
    public partial class ExplorerForm : Form
    {
        public void LoadFolder(TreeNode node)
        {
            // The node's tree path is turned into a file-system path by a string replacement; the
            // same conversion is applied to FolderTree.SelectedNode further down, so both paths
            // can be compared.
            string folderPath = node.FullPath.Replace(Strings.Decrypt("*‟ʃΆ"), Strings.Decrypt("PĘɈ"));

            // When the converted path equals this literal, only the status text is set and nothing
            // else is touched: the list, clock, cursor and suppressEvents are left as they were.
            if (folderPath == Strings.Decrypt(""))
            {
                statusBar.Text = Strings.Decrypt("");
                return;
            }

            // The stopwatch is restarted here and read after the loop for the elapsed-time
            // message; the error and cancel returns leave it running, but the next call restarts
            // it.
            clock.Restart();

            ClearDetails();

            filteredOutList.BeginUpdate();
            filteredOutList.Clear();
            filteredOutList.EndUpdate();

            statusBar.Text = Strings.Decrypt("");
            Cursor = Cursors.WaitCursor;
            // Stays true until one of the later return paths, each of which sets it back to false.
            suppressEvents = true;
            progressBar.Style = ProgressBarStyle.Marquee;

            FileInfo[] files = null;   
            
            try
            {
                DirectoryInfo directory = new DirectoryInfo(folderPath + Strings.Decrypt("]"));
                if (scanSubfolders)
                {
                    // The enumeration is copied to an array before any FileInfo is made, so every
                    // path is known before the items are built.
                    IEnumerable<string> enumerated = EnumerateDirectoryFiles(Strings.Decrypt("+"), folderPath + Strings.Decrypt("]"));
                    string[] filePaths = new List<string>(enumerated).ToArray();

                    List<FileInfo> fileInfos = new List<FileInfo>();
                    foreach (string filePath in filePaths)
                    {
                        fileInfos.Add(new FileInfo(filePath));
                        UpdateStatus(Strings.Decrypt(""));
                    }

                    files = fileInfos.ToArray();
                }
                else
                {
                    files = directory.GetFiles();
                }
            }
            catch (Exception ex)
            {
                FileList.BeginUpdate();
                FileList.Items.Clear();
                FileList.EndUpdate();

                suppressEvents = false;

                Cursor = Cursors.Default;
                statusBar.Text = Strings.Decrypt("") + ex.Message;

                progressBar.Style = ProgressBarStyle.Continuous;

                return;
            }

            progressBar.Style = ProgressBarStyle.Continuous;

            // An empty folder clears the list and returns before the sorter, groups or database
            // are touched.
            if (files.Length == 0)
            {
                FileList.BeginUpdate();
                FileList.Items.Clear();
                FileList.EndUpdate();

                suppressEvents = false;

                Cursor = Cursors.Default;
                statusBar.Text = Strings.Decrypt("");
                return;
            }

            // While SortEnabled is false, ListViewSorter.Compare returns 0 for every pair, so
            // items stay in the order they were added; sorting is switched back on after the loop
            // and on cancel.
            listSorter.SortEnabled = false;

            FileList.BeginUpdate();
            // The user's ShowGroups setting is saved so that both the cancel path and the normal
            // end can restore it after groups were forced on for the load.
            bool showGroups = FileList.ShowGroups;
            FileList.ShowGroups = true;
            FileList.Items.Clear();

            // These are declared outside the try so that the cancel path and the final cleanup can
            // test them for null and close them.
            SQLiteConnection connection = null;
            bool databaseReady = false;
            SQLiteCommand command = null;
            SQLiteDataReader reader = null;
            try
            {
                string connectionString = Strings.Decrypt("") + Application.StartupPath + Strings.Decrypt("");
                connection = new SQLiteConnection(connectionString);
                connection.Open();

                command = new SQLiteCommand(Strings.Decrypt(""), connection);
                reader = command.ExecuteReader();

                // databaseReady becomes true only if the first query returns at least one row; if
                // opening or querying fails, it stays false, a dialog is shown and loading goes on
                // without lookups.
                databaseReady = false;
                while (reader.Read())
                {
                    databaseReady = true;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowSimpleDialog(this, Strings.Decrypt(""),
                    Strings.Decrypt(""), Strings.Decrypt(""), Strings.Decrypt("") + ex.ToString(),
                    Strings.Decrypt(""), Strings.Decrypt(""),
                    DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
            }

            statusBar.Text = Strings.Decrypt("");
            progressBar.Minimum = 0;
            progressBar.Maximum = files.Length;
            // The maximum becomes files.Length squared, capped at int.MaxValue, and the value
            // becomes one step of it; with 10 files, Maximum is 100 and Value is 10.
            progressBar.Maximum = (int)Math.Min((long)progressBar.Maximum * files.Length, int.MaxValue);
            progressBar.Value = progressBar.Maximum / files.Length;
            lastUpdateTicks = 0;

            int itemCount = 0;
            int processed = 0;
            foreach (FileInfo file in files)
            {
                // cancelRequested is checked before each file; on cancel the partial list is
                // dropped, state and connection are restored, and the flag is cleared so the next
                // load is not cancelled at once.
                if (cancelRequested)
                {
                    FileList.Items.Clear();
                    FileList.ShowGroups = showGroups;
                    listSorter.SortEnabled = true;
                    FileList.EndUpdate();
                    Cursor = Cursors.Default;

                    if (connection != null)
                    {
                        try
                        {
                            if (reader != null)
                                reader.Close();
                            connection.Close();
                        }
                        catch (Exception ex)
                        {
                            MessageBoxHelper.ShowSimpleDialog(this, Strings.Decrypt(""),
                                Strings.Decrypt(""), Strings.Decrypt(""), Strings.Decrypt("") + ex.ToString(),
                                Strings.Decrypt(""), Strings.Decrypt(""),
                                DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
                        }
                    }

                    statusBar.Text = Strings.Decrypt("");
                    progressBar.Value = 0;
                    suppressEvents = false;
                    cancelRequested = false;
                    return;
                }

                // This rescales the maximum so that Value/Maximum is about
                // (processed+1)/files.Length; with 10 files and Value 10, the first file gives 100
                // (10%) and the second gives 50 (20%).
                progressBar.Maximum = (int)((double)progressBar.Value / (processed + 1) * files.Length);
                processed++;
                
                // Any exception thrown for this file is swallowed by the empty catch after the
                // item is built, so the file is left out without a message and is not counted.
                try
                {
                    UpdateStatus(Strings.Decrypt("") + file.DirectoryName + Strings.Decrypt(""));

                    long size = file.Length;

                    ListViewItem item = new ListViewItem(file.Name);
                    string installed = Strings.Decrypt("");
                    string description = Strings.Decrypt("");
                    string game = Strings.Decrypt("");
                    string title = Strings.Decrypt("");
                    string titleId = Strings.Decrypt("");
                    string locked = Strings.Decrypt("");
                    string contentType = Strings.Decrypt("");
                    string targetPath = Strings.Decrypt("");
                    string contentId = Strings.Decrypt("");
                    bool isPackage = false;

                    item.ImageIndex = 11;
                    item.Name = file.FullName;
                    // These are the defaults for a file that matches no content id below: group
                    // index 5 and image 11. FileList must have at least six groups, or the
                    // exception makes the file be skipped.
                    item.Group = FileList.Groups[5];

                    // Matching names are skipped before any reading; continue bypasses itemCount,
                    // so they are not counted.
                    if (Regex.Match(file.Name, Strings.Decrypt("")).Success)
                        continue;

                    // Only files over 2048 bytes are opened with PackageReader; smaller files are
                    // treated as non-packages and kept only if they pass the name and extension
                    // check below.
                    if (size > 2048)
                    {
                        PackageReader package = new PackageReader(file.FullName);
                        isPackage = package.IsLive;

                        if (isPackage)
                        {
                            string version;
                            string packageContentId = package.ContentId;
                            // The content id picks one of groups 0 to 4 and its icon; an id that
                            // matches none keeps the default group and image.
                            if (packageContentId == Strings.Decrypt("*ő"))
                            {
                                item.Group = FileList.Groups[0];
                                item.ImageIndex = 0;
                            }
                            else if (packageContentId == Strings.Decrypt("Mƫ")
                                || packageContentId == Strings.Decrypt("Jƫ")
                                || packageContentId == Strings.Decrypt("*ŎȾ"))
                            {
                                item.Group = FileList.Groups[1];
                                item.ImageIndex = 8;
                            }
                            else if (packageContentId == Strings.Decrypt("*Ŏɨ͈"))
                            {
                                item.Group = FileList.Groups[2];
                                item.ImageIndex = 8;
                            }
                            else if (packageContentId == Strings.Decrypt("*Ŋʛͮд"))
                            {
                                item.Group = FileList.Groups[3];
                                item.ImageIndex = 9;
                            }
                            else if (packageContentId == Strings.Decrypt("Yƽ"))
                            {
                                item.Group = FileList.Groups[4];
                                item.ImageIndex = 10;
                            }

                            game = package.Game;
                            title = package.Title;
                            titleId = package.TitleId;
                            description = package.Description;
                            contentType = package.ContentType;
                            contentId = package.ContentId;

                            if (package.Locked)
                                locked = Strings.Decrypt("Zŧɲ");
                            else
                                locked = Strings.Decrypt("LŮ");

                            installed = Strings.Decrypt("LŮ");

                            // For each suffix whose folder exists next to the file, the byte total
                            // from GetDirectoryFileSize is added to size; that total counts toward
                            // the size column and the 5000000-byte test below.
                            if (contentId == Strings.Decrypt("") && Directory.Exists(file.FullName + Strings.Decrypt("")))
                                size += GetDirectoryFileSize(file.FullName + Strings.Decrypt(""));
                            if (contentId == Strings.Decrypt("") && Directory.Exists(file.FullName + Strings.Decrypt("#ɿͣв֤ۿ:G")))
                                size += GetDirectoryFileSize(file.FullName + Strings.Decrypt("#ɿͣв֤ۿ:G"));
                            if (contentId == Strings.Decrypt("") && Directory.Exists(file.FullName + Strings.Decrypt("#ɿͣв֤ۿ)I")))
                                size += GetDirectoryFileSize(file.FullName + Strings.Decrypt("#ɿͣв֤ۿ)I"));
                            // When game equals this literal, it is derived from title by two regex
                            // replacements in turn.
                            if (contentId == Strings.Decrypt("") && game == Strings.Decrypt(""))
                            {
                                game = System.Text.RegularExpressions.Regex.Replace(title, Strings.Decrypt(">"), Strings.Decrypt("6Ǳ"));
                                game = System.Text.RegularExpressions.Regex.Replace(game, Strings.Decrypt("%Őɖ̬Ъ"), Strings.Decrypt("@šɯ"));
                            }

                            // The configured FSDDrivePath overrides the default literal unless it
                            // equals the empty-check literal.
                            string drivePath = Strings.Decrypt(">");
                            if (App.Settings.AppSettings.Default.FSDDrivePath != Strings.Decrypt(""))
                                drivePath = App.Settings.AppSettings.Default.FSDDrivePath;

                            // Packages listed while the selected tree path contains drivePath get
                            // the same installed value used for a locked package, and the database
                            // is not consulted.
                            if (FolderTree.SelectedNode.FullPath.Replace(Strings.Decrypt("*‟ʃΆ"), Strings.Decrypt("PĘɈ")).Contains(drivePath))
                            {
                                installed = Strings.Decrypt("Zŧɲ");
                            }
                            else
                            {
                                if (contentId == Strings.Decrypt("LŮ") || contentId == Strings.Decrypt("LŮ")
                                    || contentId == Strings.Decrypt("LŮ") || contentId == Strings.Decrypt("LŮ")
                                    || contentId == Strings.Decrypt("LŮ"))
                                {
                                    targetPath = Strings.Decrypt("@šɯ") + titleId + Strings.Decrypt("]") + contentId;
                                }

                                if (contentId == Strings.Decrypt("LŮ"))
                                {
                                    // size here already includes any folder totals added above, so
                                    // a small file with a large companion folder can pass this
                                    // test.
                                    if (size > 5000000)
                                    {
                                        targetPath = Strings.Decrypt("@šɯ") + titleId + Strings.Decrypt("]") + contentId;
                                    }
                                    else
                                    {
                                        targetPath = Strings.Decrypt("");
                                    }

                                    version = package.TUVersion;
                                    // title is rebuilt from game, a literal separator and the
                                    // package's TUVersion.
                                    title = game + Strings.Decrypt("$ŗɗ̡") + version;
                                }

                                try
                                {
                                    if (databaseReady)
                                    {
                                        // The previous reader is closed and the command disposed
                                        // before a new query runs on the same connection; the
                                        // cleanup code closes whichever reader is left.
                                        reader.Close();
                                        command.Dispose();
                                        // The query text is built from the file name and the
                                        // package's internal filename, each after the same
                                        // character replacement, plus targetPath; any returned row
                                        // sets installed.
                                        command = new SQLiteCommand(Strings.Decrypt("") +
                                            file.Name.Replace(Strings.Decrypt("&"), Strings.Decrypt("^Ħ")) + Strings.Decrypt("$ĮȦ") + package.InternalFilename.Replace(Strings.Decrypt("&"), Strings.Decrypt("^Ħ"))
                                            + Strings.Decrypt("") + targetPath + Strings.Decrypt(""), connection);
                                        reader = command.ExecuteReader();

                                        while (reader.Read())
                                        {
                                            installed = Strings.Decrypt("Zŧɲ");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBoxHelper.ShowSimpleDialog(this, Strings.Decrypt(""),
                                        Strings.Decrypt(""), Strings.Decrypt(""), Strings.Decrypt("") + ex.ToString(),
                                        Strings.Decrypt(""), Strings.Decrypt(""),
                                        DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
                                }
                            }
                        }
                    }

                    // A non-package is kept only if its extension or its name matches one of the
                    // two literals; every other file is skipped and not counted.
                    if (!isPackage)
                    {
                        bool isKnownFile = false;
                        if (String.Equals(file.Extension, Strings.Decrypt("*Ūɱͮ"),
                            StringComparison.CurrentCultureIgnoreCase))
                            isKnownFile = true;
                        if (String.Equals(file.Name, Strings.Decrypt(""),
                            StringComparison.CurrentCultureIgnoreCase))
                            isKnownFile = true;

                        if (!isKnownFile)
                        {
                            continue;
                        }
                    }

                    // These two checks also apply to packages, so a package with the matching name
                    // or extension gets image 6 in place of its group icon.
                    if (String.Equals(file.Name, Strings.Decrypt(""),
                        StringComparison.CurrentCultureIgnoreCase))
                    {
                        item.ImageIndex = 6;
                    }

                    if (String.Equals(file.Extension, Strings.Decrypt("*Ūɱͮ"),
                        StringComparison.CurrentCultureIgnoreCase))
                    {
                        item.ImageIndex = 6;
                    }

                    double sizeMb = 0;
                    string sizeText = Strings.Decrypt("");
                    // The size is shown in mebibytes; for example, 3145728 bytes / 1048576 = 3.0,
                    // then formatted with numberFormat.
                    sizeMb = Convert.ToDouble(size) /
                        Convert.ToDouble(1048576);
                    sizeText = sizeMb.ToString(Strings.Decrypt(""), numberFormat);
                    
                    // The subitems follow the item text in this order: game, title, title id,
                    // size, folder, installed, locked, content type and description.
                    // ListViewSorter compares columns by this subitem index.
                    item.SubItems.Add(game);
                    item.SubItems.Add(title);
                    item.SubItems.Add(titleId);
                    item.SubItems.Add(sizeText);
                    item.SubItems.Add(file.DirectoryName);
                    item.SubItems.Add(installed);
                    item.SubItems.Add(locked);
                    item.SubItems.Add(contentType);
                    item.SubItems.Add(description);

                    FileList.Items.Add(item);

                    // Counts only items actually added, so skipped and failed files do not appear
                    // in the total.
                    itemCount++;
                }
                catch { }
            }

            statusBar.Text = Strings.Decrypt("");
            statusBar.Refresh();

            // The saved grouping is restored and sorting is switched back on before EndUpdate, so
            // the list is redrawn in sorted order once.
            FileList.ShowGroups = showGroups;
            
            listSorter.SortEnabled = true;
            FileList.EndUpdate();
            Cursor = Cursors.Default;

            // For example, 75000 ms gives TotalMinutes 1.25 and Seconds 15 for the format string.
            TimeSpan elapsed = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(clock.ElapsedMilliseconds));
            string elapsedText = String.Format(Strings.Decrypt("0T“ˣω:q"), elapsed.TotalMinutes, elapsed.Seconds);

            statusBar.Text = itemCount.ToString() + Strings.Decrypt("{ŊȬͿҹؿ:") + elapsedText + Strings.Decrypt("");

            clock.Reset();

            progressBar.Value = 0;
            suppressEvents = false;

            // The last reader, whether the first query's or the newest lookup's, is closed before
            // the connection; a close failure is reported in a dialog and does not stop the
            // method.
            if (connection != null)
            {
                try
                {
                    if (reader != null)
                        reader.Close();
                    connection.Close();
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowSimpleDialog(this, Strings.Decrypt(""),
                        Strings.Decrypt(""), Strings.Decrypt(""), Strings.Decrypt("") + ex.ToString(),
                        Strings.Decrypt(""), Strings.Decrypt(""),
                        DialogButtons.OK, MessageButtons.Error, MessageButtons.None);
                }
            }
        }
    }
}
