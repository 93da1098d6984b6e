/*
 * Part of the main form that logs errors, keeps settings in an XML file and runs two file lists.
 * sortDir rebuilds the thumbnail browser for a folder, and its selection handler either moves to
 * another folder or opens the chosen image. populateFileView rebuilds the renamer list;
 * updateCreated, updateDeleted and delFile then edit it row by row, and each change to its rows
 * calls syncBuffer so that bufferIndex keeps tracking the row that bufferImage prefetched.
 * loadSettings has to run before getSetting or setSetting, because those read the document's root
 * element. repError is the shared error path throughout.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using Atalasoft.Imaging;

namespace Compact
{
    public partial class IAForm : BaseForm
    {
        /// <summary>
        /// Static, so every IAForm instance and every thread writes to the log file one at a time.
        /// </summary>
        private static readonly object logLock = new object();

        #region Error Log
        /// <summary>
        /// Appends the date, the time, the message and the error text to log.txt in the temp
        /// folder, then shows the message in an error box. Any failure while writing the log is
        /// swallowed, so reporting never throws from the logging step.
        /// </summary>
        public void repError(string message, string error)
        {
            lock (logLock)
            {
                try
                {
                    StreamWriter log = new StreamWriter(Path.GetTempPath() + "log.txt", true, System.Text.Encoding.ASCII);
                    log.WriteLine(DateTime.Now.ToLongDateString());
                    log.WriteLine(DateTime.Now.ToLongTimeString());
                    log.WriteLine("IAForm: " + message + ": \n" + error);
                    log.WriteLine();
                    log.Close();
                }
                catch (Exception)
                {
                }
            }
            // An empty message means log only; setPDFPath and bufferImage use this so that their
            // failures stay silent.
            if (message == "")
                return;
            // Off the UI thread the box is shown through Invoke with this form as owner, and the
            // calling thread waits until the user closes it.
            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate { MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
            else
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region Settings
        private string settingsFile()
        {
            // settings.xml sits beside the running assembly, not in the working directory.
            return Path.GetDirectoryName(typeof(IAForm).Assembly.Location) + "\\settings.xml";
        }

        /// <summary>
        /// Always starts from a new document. If the file is missing or unreadable, the error is
        /// reported and an empty document is left.
        /// </summary>
        private void loadSettings()
        {
            mySettings = new XmlDocument();
            try
            {
                using (FileStream fs = new FileStream(settingsFile(), FileMode.Open, FileAccess.Read))
                    mySettings.Load(fs);
            }
            catch (Exception ex)
            {
                repError("Error loading settings from " + settingsFile(), ex.ToString());
            }
            // Adding a settings root when none was loaded keeps DocumentElement non-null, which
            // getSetting and setSetting depend on.
            if (mySettings.DocumentElement == null)
                mySettings.AppendChild(mySettings.CreateElement("settings"));
        }

        private void saveSettings()
        {
            try
            {
                XmlWriterSettings ws = new XmlWriterSettings();
                ws.Indent = true;
                ws.Encoding = new System.Text.UTF8Encoding(false);
                // FileMode.Create truncates any existing file, so the whole document is rewritten
                // as indented UTF-8 without a byte-order mark.
                using (FileStream fs = new FileStream(settingsFile(), FileMode.Create, FileAccess.Write))
                using (XmlWriter w = XmlWriter.Create(fs, ws))
                    mySettings.Save(w);
            }
            catch (Exception ex)
            {
                repError("Error saving settings to " + settingsFile(), ex.ToString());
            }
        }

        /// <summary>
        /// Looks at the first child element of the root with this exact name and returns its text,
        /// or null when there is none.
        /// </summary>
        private string getSetting(string key)
        {
            XmlElement el = mySettings.DocumentElement[key];
            return el == null ? null : el.InnerText;
        }

        /// <summary>
        /// Updates the first matching element, or appends a new one; the change stays in memory
        /// until saveSettings runs.
        /// </summary>
        private void setSetting(string key, string value)
        {
            XmlElement el = mySettings.DocumentElement[key];
            if (el == null)
                el = (XmlElement)mySettings.DocumentElement.AppendChild(mySettings.CreateElement(key));
            el.InnerText = value;
        }

        private void useSettings()
        {
            clAlias();
            // A null or unknown value falls to default and is overwritten with "None", so the next
            // save stores a known value.
            switch (antialiasSetting)
            {
                case "Grey":
                    mnAAGrey.Checked = true;
                    View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.ScaleToGray;
                    break;
                case "Full":
                    mnAAFull.Checked = true;
                    View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.Full;
                    break;
                default:
                    antialiasSetting = "None";
                    mnAANone.Checked = true;
                    View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.None;
                    break;
            }
            clZoom();
            // Same fallback as above: anything other than the four named modes becomes "None" with
            // no auto zoom.
            switch (fitMode)
            {
                case "Shrink":
                    mnBestShrink.Checked = true;
                    View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFitShrinkOnly;
                    break;
                case "Best":
                    mnFitBest.Checked = true;
                    View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
                    break;
                case "Width":
                    mnFitWidth.Checked = true;
                    View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.FitToWidth;
                    break;
                case "Height":
                    mnFitHeight.Checked = true;
                    View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.FitToHeight;
                    break;
                default:
                    fitMode = "None";
                    mnFitNone.Checked = true;
                    View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.None;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Finds the program registered to open .pdf files and stores its executable path in
        /// acrobat, which stays empty when nothing is registered. Errors are logged without a
        /// message box.
        /// </summary>
        private void setPDFPath()
        {
            acrobat = "";
            try
            {
                using (Microsoft.Win32.RegistryKey ext = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".pdf"))
                {
                    // The default value of the .pdf key names a ProgID, and that ProgID's
                    // shell\open\command default holds the command line.
                    string progId = ext == null ? null : ext.GetValue("") as string;
                    if (progId == null || progId == "")
                        return;
                    using (Microsoft.Win32.RegistryKey cmd = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progId + "\\shell\\open\\command"))
                    {
                        string command = cmd == null ? null : cmd.GetValue("") as string;
                        if (command == null)
                            return;
                        command = command.Trim();
                        int exe = command.ToLower().IndexOf(".exe");
                        // A quoted command such as "C:\Tools\view.exe" "%1" gives the text between
                        // the first two quotes, C:\Tools\view.exe; an unquoted C:\Tools\view.exe
                        // /p %1 is cut just after ".exe"; any other command is kept whole.
                        if (command.StartsWith("\"") && command.IndexOf('"', 1) > 0)
                            acrobat = command.Substring(1, command.IndexOf('"', 1) - 1);
                        else if (exe > 0)
                            acrobat = command.Substring(0, exe + 4);
                        else
                            acrobat = command;
                    }
                }
            }
            catch (Exception ex)
            {
                repError("", ex.ToString());
            }
        }

        /// <summary>
        /// Asks about unsaved changes only when an image is loaded and Saved is false. When called
        /// from closing it offers Cancel too, and Cancel then cancels the close through e.
        /// </summary>
        private void SaveOption(bool fromClosing, CancelEventArgs e)
        {
            if (Saved || View1.Image == null)
                return;
            DialogResult res = MessageBox.Show("Save changes?", "Compact", fromClosing ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Yes saves through the Save menu handler and logs any failure; No sets Saved so that
            // the user is not asked again.
            if (res == DialogResult.Yes)
            {
                try
                {
                    mnSave_Click(this, null);
                }
                catch (Exception ex)
                {
                    repError("Error Saving " + currFile, ex.ToString());
                }
            }
            else if (res == DialogResult.No)
                Saved = true;
            else if (e != null)
                e.Cancel = true;
        }

        #region Thumbnails
        /// <summary>
        /// Returns the folder part of a path: "C:\a\b.tif" gives "C:\a", while "C:\b.tif" gives
        /// "C:\" so that a drive root keeps its separator; "\x" gives "\", and a path with no
        /// separator gives "".
        /// </summary>
        private static string folderOf(string path)
        {
            int i = path.LastIndexOfAny(new char[] { '\\', '/' });
            if (i < 0)
                return "";
            string dir = path.Substring(0, i);
            return dir == "" || dir.EndsWith(":") ? path.Substring(0, i + 1) : dir;
        }

        /// <summary>
        /// Rebuilds the thumbnail list for the folder of file, or for CurrentDir when file is null
        /// or empty, and selects the entry whose name matches file. Folder paths passed with a
        /// trailing separator leave name empty, so nothing is selected.
        /// </summary>
        private void sortDir(string file)
        {
            if (file != null && file != "" && !Path.IsPathRooted(file))
                file = Path.GetFullPath(file);
            string dir = file == null || file == "" ? CurrentDir : folderOf(file);
            string name = file == null ? "" : file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            // The handler is detached so that clearing and selecting items here does not open
            // files or navigate again; the finally block reattaches it even after an early return
            // or an error.
            thumbnailView.SelectedIndexChanged -= TV1_SelectedIndexChanged;
            Cursor = Cursors.WaitCursor;
            thumbnailView.BeginUpdate();
            try
            {
                thumbnailView.Clear();
                CurrentFile = 0;
                CurrentDir = dir;
                string shown = dir.TrimEnd('\\', '/');
                // Shows only the last path segment: "C:\a\b" shows "b", and "C:\" shows "C:".
                lblDir.Text = shown == "" ? dir : shown.Substring(shown.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                // Returning here still runs the finally block, which restores the cursor and the
                // handler.
                if (dir == "")
                    return;
                // No ".." entry at a root: for "C:\", folderOf returns "C:\" itself, while for
                // "C:\a" it returns "C:\".
                if (folderOf(dir) != "" && folderOf(dir) != dir)
                    thumbnailView.Update(thumbnailView.Items.Add(".."), DirectoryUp);
                string[] dirs = Directory.GetDirectories(dir);
                Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
                // A trailing backslash marks a subfolder and ".." marks the parent; the selection
                // handler and refreshThumb tell these entries apart from files by those markers.
                foreach (string d in dirs)
                    thumbnailView.Update(thumbnailView.Items.Add(Path.GetFileName(d) + "\\"), DirectoryImage);
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                int selected = -1;
                foreach (string f in files)
                {
                    if (!valFileName(f))
                        continue;
                    ListViewItem item = thumbnailView.Items.Add(Path.GetFileName(f));
                    setThumb(item, f);
                    // Matching ignores case, so a request for "SCAN.TIF" selects "scan.tif".
                    if (string.Compare(item.Text, name, true) == 0)
                        selected = item.Index;
                }
                if (selected >= 0)
                {
                    CurrentFile = selected;
                    thumbnailView.Items[selected].Selected = true;
                    thumbnailView.EnsureVisible(selected);
                }
            }
            catch (Exception ex)
            {
                repError("Error reading folder " + dir, ex.ToString());
            }
            finally
            {
                thumbnailView.EndUpdate();
                Cursor = Cursors.Default;
                thumbnailView.SelectedIndexChanged += TV1_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Shows a thumbnail made from the file, or the invalid placeholder if it cannot be loaded.
        /// The loaded image is disposed after Update returns, whether or not loading succeeded.
        /// </summary>
        private void setThumb(ListViewItem item, string file)
        {
            AtalaImage img = null;
            try
            {
                img = new AtalaImage(file);
                thumbnailView.Update(item, img);
            }
            catch (Exception)
            {
                thumbnailView.Update(item, invalid);
            }
            finally
            {
                if (img != null)
                    img.Dispose();
            }
        }

        /// <summary>
        /// Reloads the selected item's thumbnail, for example after the file has changed, and skips
        /// the parent and folder entries.
        /// </summary>
        private void refreshThumb()
        {
            try
            {
                if (thumbnailView.SelectedItems.Count == 0)
                    return;
                ListViewItem item = thumbnailView.SelectedItems[0];
                if (item.Text != ".." && !item.Text.EndsWith("\\"))
                    setThumb(item, CurrentDir + "\\" + item.Text);
            }
            catch (Exception ex)
            {
                repError("Error refreshing thumbnail", ex.ToString());
            }
        }

        /// <summary>
        /// Navigates for ".." or for a folder entry and opens files. For ".." on CurrentDir
        /// "C:\a\b", folderOf gives "C:\a", and sortDir("C:\a\") lists "C:\a".
        /// </summary>
        private void TV1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (thumbnailView.SelectedItems.Count == 0)
                    return;
                ListViewItem item = thumbnailView.SelectedItems[0];
                if (item.Text == "..")
                    sortDir(folderOf(CurrentDir) + "\\");
                else if (item.Text.EndsWith("\\"))
                    sortDir(CurrentDir + "\\" + item.Text);
                else
                {
                    // The previous index is kept before CurrentFile moves to the new file.
                    oldIndex = CurrentFile;
                    CurrentFile = item.Index;
                    openImage(CurrentDir + "\\" + item.Text);
                }
            }
            catch (Exception ex)
            {
                repError("Error opening thumbnail", ex.ToString());
            }
        }

        /// <summary>
        /// Enter re-runs the selection handler, so the selected entry opens again even though the
        /// selection itself did not change.
        /// </summary>
        private void TV1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                TV1_SelectedIndexChanged(sender, e);
                e.Handled = true;
            }
        }
        #endregion

        #region Renamer File List
        /// <summary>
        /// Row that the prefetched image in imageBuffer came from; syncBuffer turns it into
        /// bufferIndex.
        /// </summary>
        private ListViewItem bufferItem;

        /// <summary>
        /// A file is listed if it passes valFileName and, unless the type filter is at index 0 or
        /// unset, if its extension matches the filter's.
        /// </summary>
        private bool listed(string file)
        {
            if (!valFileName(file))
                return false;
            if (cmbFileType.SelectedIndex <= 0)
                return true;
            // The filter's extension comes from the first space-separated word of its entry: for
            // an entry such as "*.tif files" it is ".tif", compared ignoring case, so "A.TIF"
            // matches.
            return string.Compare(Path.GetExtension(file), Path.GetExtension(cmbFileType.SelectedItem.ToString().Split(' ')[0]), true) == 0;
        }

        private ListViewItem fileRow(string fullPath)
        {
            FileInfo fi = new FileInfo(fullPath);
            // Columns are name, extension in upper case without its dot, size in KB rounded up (0
            // bytes gives 0, 1 to 1024 gives 1, 1025 gives 2) and the last write time in short
            // date and time.
            return new ListViewItem(new string[] { fi.Name, fi.Extension.TrimStart('.').ToUpper(), ((fi.Length + 1023) / 1024).ToString(), fi.LastWriteTime.ToString("g") });
        }

        /// <summary>
        /// Rebuilds the renamer list from sFolder, sorted by name ignoring case; it re-enters
        /// itself on the UI thread when called from another one. A missing or empty folder leaves
        /// the list empty.
        /// </summary>
        public void populateFileView()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(populateFileView));
                return;
            }
            // If the list has no columns yet, the splitter handler runs first.
            if (lvwFiles.Columns.Count == 0)
                splitter1_SplitterMoved(this, null);
            // When the same-folder button is pushed, the target folder follows the source folder.
            if (tbSameDir.Pushed)
                tFolder = sFolder;
            lvwFiles.BeginUpdate();
            try
            {
                lvwFiles.Items.Clear();
                if (sFolder != null && sFolder != "" && Directory.Exists(sFolder))
                {
                    string[] files = Directory.GetFiles(sFolder);
                    Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                    foreach (string f in files)
                        if (listed(f))
                            lvwFiles.Items.Add(fileRow(f));
                }
            }
            catch (Exception ex)
            {
                repError("Error listing files in " + sFolder, ex.ToString());
            }
            finally
            {
                // Runs even after an error, so the buffered row index and the file count always
                // match what the list now holds.
                lvwFiles.EndUpdate();
                syncBuffer();
                lblFiles.Text = lvwFiles.Items.Count + " Files";
            }
        }

        // Enter in the rename box renames and keeps the caret there (Mono would first move the
        // focus to the accept button).
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && AcceptButton == btnRename && txtRename.Focused)
            {
                btnRename.PerformClick();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// An item removed from the list no longer belongs to lvwFiles, which gives -1. Otherwise
        /// the index is re-read, because removals shift the rows after it.
        /// </summary>
        private void syncBuffer()
        {
            bufferIndex = bufferItem != null && bufferItem.ListView == lvwFiles ? bufferItem.Index : -1;
        }

        /// <summary>
        /// Removes the first row whose text matches name exactly (case-sensitive), then resyncs the
        /// buffer index and the count.
        /// </summary>
        private void updateDeleted(string name)
        {
            foreach (ListViewItem lvi in lvwFiles.Items)
            {
                if (lvi.Text == name)
                {
                    lvwFiles.Items.Remove(lvi);
                    break;
                }
            }
            syncBuffer();
            lblFiles.Text = lvwFiles.Items.Count + " Files";
        }

        /// <summary>
        /// Appends a row for a new file unless the filter excludes it, the file is gone or a row
        /// with the same name already exists. The new row goes at the end, not in sorted order.
        /// </summary>
        private void updateCreated(string fullPath)
        {
            try
            {
                string name = Path.GetFileName(fullPath);
                if (!listed(fullPath) || !File.Exists(fullPath))
                    return;
                foreach (ListViewItem lvi in lvwFiles.Items)
                    if (lvi.Text == name)
                        return;
                lvwFiles.Items.Add(fileRow(fullPath));
                lblFiles.Text = lvwFiles.Items.Count + " Files";
            }
            catch (Exception ex)
            {
                repError("Error adding " + fullPath, ex.ToString());
            }
        }

        /// <summary>
        /// Deletes the selected renamer file after a confirmation whose default is No; this works
        /// only in renamer mode and only for a row of lvwFiles.
        /// </summary>
        private void delFile()
        {
            if (!mnRenamer.Checked || Current == null || Current.ListView != lvwFiles)
                return;
            string file = Path.Combine(sFolder, Current.Text);
            if (MessageBox.Show("Delete " + file + "?", "Delete File", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            try
            {
                // The index is taken before removal, so the row that moves up into it gets
                // selected next: deleting row 2 of 3 leaves 2 rows, and 2 is out of range, so row
                // 0 is selected.
                int index = Current.Index;
                File.Delete(file);
                // Marked saved so that no save prompt is raised for a file that no longer exists.
                Saved = true;
                lvwFiles.Items.RemoveAt(index);
                syncBuffer();
                lblFiles.Text = lvwFiles.Items.Count + " Files";
                if (lvwFiles.Items.Count > 0)
                    lvwFiles.Items[index < lvwFiles.Items.Count ? index : 0].Selected = true;
                else
                {
                    // With no files left, the viewer is emptied and the current file name cleared.
                    View1.Images.Clear();
                    currFile = "";
                }
            }
            catch (Exception ex)
            {
                repError("Error deleting " + file, ex.ToString());
            }
        }

        /// <summary>
        /// Prefetches the image after the selected row, wrapping to the first; it needs at least
        /// two rows. Reading the list and publishing the result both go through Invoke, while
        /// decoding happens on the calling thread.
        /// </summary>
        private void bufferImage()
        {
            try
            {
                ListViewItem item = null;
                string file = null;
                Invoke(new MethodInvoker(delegate
                {
                    // Cleared first so the old buffer is not used while a new one is being loaded.
                    buffer = false;
                    if (lvwFiles.SelectedItems.Count > 0 && lvwFiles.Items.Count > 1)
                    {
                        // With 5 rows and row 4 selected, (4 + 1) % 5 picks row 0.
                        item = lvwFiles.Items[(lvwFiles.SelectedItems[0].Index + 1) % lvwFiles.Items.Count];
                        file = sFolder + "\\" + item.Text;
                    }
                }));
                if (file == null)
                    return;
                // Decoding outside Invoke keeps the UI thread free while the file loads.
                AtalaImage img = new AtalaImage(file);
                Invoke(new MethodInvoker(delegate
                {
                    imageBuffer = img;
                    bufferFile = file;
                    bufferItem = item;
                    buffer = true;
                    syncBuffer();
                }));
            }
            catch (Exception ex)
            {
                // On failure nothing is buffered and the error is only logged.
                buffer = false;
                repError("", ex.ToString());
            }
        }
        #endregion

        #region Report Server
        /// <summary>
        /// Closes any previous client and opens a new TCP connection; connected becomes true only
        /// once the TcpClient constructor has connected.
        /// </summary>
        private void ErrorConnect()
        {
            try
            {
                if (client != null)
                    client.Close();
                connected = false;
                client = new TcpClient(SERVER_NAME, PORT_NUM);
                connected = true;
            }
            catch (Exception ex)
            {
                connected = false;
                repError("Cannot connect to server " + SERVER_NAME + ":" + PORT_NUM, ex.ToString());
            }
        }

        private void sendReport(string report)
        {
            SendData(report);
        }

        /// <summary>
        /// Writes data as one line and flushes it. Any failure, including a null client, clears
        /// connected and reports the error.
        /// </summary>
        private void SendData(string data)
        {
            try
            {
                StreamWriter writer = new StreamWriter(client.GetStream());
                writer.WriteLine(data);
                writer.Flush();
            }
            catch (Exception ex)
            {
                connected = false;
                repError("Error sending to server", ex.ToString());
            }
        }
        #endregion
    }
}
