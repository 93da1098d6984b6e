/*
 * Handles the main form's menu commands, toolbar buttons and viewer events, and turns each into an
 * action on the loaded image, its pages and annotations, or the file list of the rename panel.
 * Both toolbars pick an action by the button's image index and mostly call the matching menu
 * handler, so a menu item and its button share one path. Edits set the shared Saved flag to false,
 * and the load and close paths read it, so unsaved work is offered for saving before batch tools
 * start or the form closes. The file-system watcher feeds changes into the file list only while
 * the rename panel is open and the working flag is clear.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging.ImageProcessing.Adjustments;
using Atalasoft.Imaging.ImageProcessing.Channels;
using Atalasoft.Imaging.ImageProcessing.Color;
using Atalasoft.Imaging.ImageProcessing.Conversion;
using Atalasoft.Imaging.ImageProcessing.Correction;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Effects;
using Atalasoft.Imaging.ImageProcessing.Filters;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.Codec;
using Atalasoft.Twain;
using Atalasoft.Imaging.Codec.Pdf;
using Licensing;

namespace Compact
{
    public partial class IAForm : BaseForm
    {
        /// <summary>
        /// Replaces the page shown in the viewer with the bitmap the scanner just delivered; any
        /// failure during conversion or replacement is reported rather than thrown back into the
        /// scanning code.
        /// </summary>
        private void OnImageAcquired_Replace(object sender, AcquireEventArgs e)
        {
            try
            {
                View1.Images.Replace(AtalaImage.FromBitmap(e.Image));
            }
            catch (System.Exception x)
            {
                repError("Scanning Failed", x.ToString());
            }
        }//OnImageAcquired

        /// <summary>
        /// Deletes the current page of a multi-page document; with fewer than two pages it does
        /// nothing, so the viewer is never left with an empty image list.
        /// </summary>
        private void mnRemove_Click(object sender, System.EventArgs e)//Remove
        {
            if (View1.Image == null)
                return;
            if (View1.Images.Count < 2) //Removing 1st (of 2pg) bug
                return;

            // pageNum, the zero-based index of the shown page, and the Pages counter are kept in
            // step with the list here.
            View1.Images.RemoveAt(pageNum);
            --Pages;
            // If the last page was removed, step back to the new last page: with three pages and
            // pageNum 2, the count drops to 2 and pageNum becomes 1.
            if (pageNum >= View1.Images.Count)
                pageNum--;
            View1.Images.Current = View1.Images[pageNum];
            UpdateStatus();
            Saved = false;
            // With one page left, page navigation has nowhere to go, so both buttons are disabled.
            if (View1.Images.Count <= 1)
            {
                tbNextPage.Enabled = false;
                tbPrevPage.Enabled = false;
            }
        }

        /// <summary>
        /// Moves the current page to a position the user picks in the PageNum dialog, built from
        /// the Pages count.
        /// </summary>
        private void mnMove_Click(object sender, System.EventArgs e)//Move
        {
            if (View1.Image == null)
                return;
            PageNum p = new PageNum(Pages, "Move To:");
            if (p.ShowDialog() != DialogResult.OK)
                return;
            AtalaImage img = View1.Images.Current;
            // The page is removed before it is inserted, so the chosen position counts within the
            // list that no longer holds it.
            View1.Images.Remove(View1.Images.Current);
            // The dialog gives a one-based page number; entering 1 inserts at index 0.
            View1.Images.Insert(((int)(p.numPage.Value)) - 1, img);
            // The view follows the moved page to its new place.
            pageNum = ((int)(p.numPage.Value)) - 1;
            View1.Images.Current = View1.Images[pageNum];
            UpdateStatus();
            Saved = false;
        }

        /// <summary>
        /// Saves only the page on screen, not the whole document, as a single TIFF, with progress
        /// shown on the status bar.
        /// </summary>
        private void mnExtract_Click(object sender, System.EventArgs e)//Tiff
        {
            if (View1.Image == null)
                return;
            AtalaImage img = View1.Image;
            SaveFileDialog SF = new SaveFileDialog();
            SF.Filter = "Tiff (*.tif)|*.tif";
            SF.AddExtension = true;
            if (SF.ShowDialog() == DialogResult.OK)
            {
                // TiffCompression.Auto leaves the choice of compression to the encoder.
                img.Save(SF.FileName, new TiffEncoder(TiffCompression.Auto), statusBarProgress);
            }
        }

        /// <summary>
        /// Saves only the page on screen as a JPEG, with progress shown on the status bar.
        /// </summary>
        private void mnExtractJpg_Click(object sender, System.EventArgs e)//Jpeg
        {
            if (View1.Image == null)
                return;
            AtalaImage img = View1.Image;
            SaveFileDialog SF = new SaveFileDialog();
            SF.Filter = "Jpeg (*.jpg)|*.jpg";
            SF.AddExtension = true;
            if (SF.ShowDialog() == DialogResult.OK)
            {
                // The encoder is given 75 as its quality setting.
                img.Save(SF.FileName, new JpegEncoder(75), statusBarProgress);
            }
        }

        /// <summary>
        /// Opens the upgrade dialog filled with the stored user, email and key; the new values are
        /// stored and persisted only when the dialog returns OK.
        /// </summary>
        private void mnBuy_Click(object sender, System.EventArgs e)//Buy
        {
            try
            {
                using (UpgradeForm U = new UpgradeForm(getSetting("User"), getSetting("Email"), getSetting("Key")))
                {
                    if (U.ShowDialog(this) == DialogResult.OK)
                    {
                        setSetting("User", U.licName);
                        setSetting("Email", U.licEmail);
                        setSetting("Key", U.licKey);
                        saveSettings();
                    }
                }
            }
            catch (System.Exception x)
            {
                repError("Error upgrading", x.ToString());
            }
        }//mnuBuy

        /// <summary>
        /// Opens the product website with the shell's default handler.
        /// </summary>
        private void mnIAWeb_Click(object sender, System.EventArgs e)//Image Anvil's site
        {
            System.Diagnostics.Process.Start("www.product-site.example");
        }

        /// <summary>
        /// Opens the vendor website with the shell's default handler.
        /// </summary>
        private void mnTELDANO_Click(object sender, System.EventArgs e) //company site
        {
            System.Diagnostics.Process.Start("www.vendor.example");
        }

        /// <summary>
        /// Toggles the rename panel. Lite and unlicensed builds must first hold a stored trial key
        /// equal to today's key from genDayKey; if not, the trial dialog runs and a cancel leaves
        /// the panel unchanged.
        /// </summary>
        private void mnRenamer_Click(object sender, System.EventArgs e)//Rename Toggle
        {
            if (IAver == version.Lite || IAver == version.Unlicensed)
            {
                string skey = getSetting("TrialKey");
                if ((skey == "False" || skey != myLic.genDayKey()))//trial key not found 
                {
                    TrialForm t = new TrialForm();
                    DialogResult di = t.ShowDialog(this);
                    if (di == DialogResult.OK)
                    {
                        setSetting("TrialKey", t.Key);
                    }
                    else
                    {
                        return;
                    }
                }
                // For these builds the splitter beside the file list is locked and hidden.
                splitter1.Enabled = false;
                splitter1.Visible = false;
            }
            if (!mnRenamer.Checked)//Open
            {
                // Opening resets the file-type filter to its first entry.
                cmbFileType.SelectedIndex = 0;
                // With no saved directory the folder dialog runs through btnDir_Click; otherwise
                // the saved folder is loaded directly in the same way.
                if (CurrentDir == "")//No Directory saved
                {
                    btnDir_Click(this, null);
                }
                else//A Director is saved
                {
                    // The watcher path and sFolder are set together, so watcher events and list
                    // lookups refer to one folder.
                    fsw1.Path = sFolder = CurrentDir;
                    populateFileView();

                    if (lvwFiles.Items.Count > 0)
                    {
                        // Current tracks the highlighted item; lvwFiles_SelectedIndexChanged
                        // recolours it, so it has to be set before selection changes.
                        Current = lvwFiles.Items[0];
                        lvwFiles.Items[0].Selected = true;
                    }

                    openFileDialog.InitialDirectory = saveFileDialog.InitialDirectory = CurrentDir;
                }

                //Open Renamer stuff
                pnlRename.SuspendLayout();
                pnlRename.Visible = true;
                // Width grows in 4-pixel steps inside SuspendLayout and stops at the first width
                // of 224 or more; from 0 that is exactly 224.
                while (pnlRename.Width < 224)
                {
                    pnlRename.Width += 4;
                }
                pnlRename.Enabled = true;
                mnRenamer.Checked = true;
                tbDelete.Enabled = true; tbTargetDir.Enabled = true; tbKeep.Enabled = true; tbSameDir.Enabled = true;
                pnlRename.ResumeLayout(true);
                mnDelete.Enabled = true;
                // While the panel is open, Enter in the form presses the rename button.
                this.AcceptButton = btnRename;
                // Rebuilds the file list columns to fit its current width.
                splitter1_SplitterMoved(this, null);
                // The viewer's context menu is removed while renaming and restored when the panel
                // closes.
                View1.ContextMenu = null;
                // The thumbnail panel and rename panel are not shown together: if thumbnails are
                // expanded, they are collapsed here, and btnShrink_Click closes this panel when it
                // expands them.
                if (Thumbs)
                {
                    btnShrink_Click(this, null);
                }
                txtRename.Focus();
            }//Open
            else if (mnRenamer.Checked)//Close
            {
                pnlRename.SuspendLayout();
                pnlRename.Enabled = false;
                // Closing shrinks the width in 4-pixel steps until it reaches zero or below, then
                // hides the panel.
                while (pnlRename.Width > 0)
                {
                    pnlRename.Width -= 4;
                }
                pnlRename.Visible = false;
                mnRenamer.Checked = false;
                tbDelete.Enabled = false; tbTargetDir.Enabled = false; tbKeep.Enabled = false; tbSameDir.Enabled = false;
                pnlRename.ResumeLayout(true);
                mnDelete.Enabled = false;
                this.AcceptButton = null;
                View1.ContextMenu = View1Menu;
            }
        }

        /// <summary>
        /// Offers to save unsaved work, then opens the batch tool in rename mode (false) as a
        /// modeless window.
        /// </summary>
        private void mnBatchRename_Click(object sender, System.EventArgs e)//RenameApp
        {
            if (!Saved)
                SaveOption(false, null);
            batchApp b = new batchApp(myIaForm, false);
            b.Show();
        }

        /// <summary>
        /// Same as batch rename, but the true flag starts the batch tool in convert mode.
        /// </summary>
        private void mnBatchConvert_Click(object sender, System.EventArgs e)//ConvertApp
        {
            if (!Saved)
                SaveOption(false, null);
            batchApp b = new batchApp(myIaForm, true);
            b.Show();
        }

        private void mnLog_Click(object sender, System.EventArgs e)//Log
        {
            // Shows the progress monitor on log.txt in the user's temporary folder.
            progressMonitor pm = new progressMonitor(System.IO.Path.GetTempPath() + "log.txt");
            pm.Show();
        }

        /// <summary>
        /// Opens raa.txt relative to the working directory and reports which of three exception
        /// kinds occurred; the more specific catch blocks come first so each kind gets its own
        /// message.
        /// </summary>
        private void mnError_Click(object sender, System.EventArgs e)
        {
            try
            {
                FileStream fs = File.Open("raa.txt", FileMode.Open, FileAccess.Read);
                fs.Close();
            }
            catch (System.NullReferenceException a)
            {
                repError("null reference exception caught", a.ToString());
            }
            catch (System.IO.FileNotFoundException b)
            {
                repError("file not found exception caught", b.ToString());
            }
            catch (System.Exception c)
            {
                repError("Other exception caught", c.ToString());
            }
        }

        /// <summary>
        /// Shows the About box labelled with the current licence level.
        /// </summary>
        private void mnAbout_Click(object sender, System.EventArgs e)//About Box
        {
            About ab = new About(IAver.ToString());
            ab.ShowDialog();
        }

        private void mnNextDoc_Click(object sender, System.EventArgs e)//Next File
        {
            nextDoc();
        }

        private void mnPreviousDoc_Click(object sender, System.EventArgs e)//Prev File
        {
            prevDoc();
        }

        /// <summary>
        /// Lets the user pick a folder, lists its files, selects the first one and points the open
        /// and save dialogs there.
        /// </summary>
        private void btnDir_Click(object sender, System.EventArgs e)//Saved Dir button
        {
            try
            {
                if ((fbd1.ShowDialog()) == DialogResult.OK)
                {
                    // The wait cursor is shown while the folder is read; the finally block
                    // restores the default cursor after success, cancel or error.
                    Cursor = Cursors.WaitCursor;
                    fsw1.Path = sFolder = fbd1.SelectedPath;
                    populateFileView();
                    if (lvwFiles.Items.Count > 0)
                    {
                        Current = lvwFiles.Items[0];
                        lvwFiles.Items[0].Selected = true;
                    }
                    openFileDialog.InitialDirectory = saveFileDialog.InitialDirectory = fbd1.SelectedPath;
                }
            }
            catch (System.Exception x)
            {
                repError("Error in Directory button", x.ToString());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }//btbDir_Click

        /// <summary>
        /// Runs the rename of the selected file with the text in the rename box.
        /// </summary>
        private void btnRename_Click(object sender, System.EventArgs e)//btnRename
        {
            fncRename();
        }

        /// <summary>
        /// Opens the multiple-renaming dialog, only when exactly one file is selected.
        /// </summary>
        private void btnMulti_Click(object sender, System.EventArgs e)//multiple renaming Form
        {
            if (this.lvwFiles.SelectedItems.Count == 1)
            {
                Multi M;
                // Renamed copies go to the source folder when the same-directory button is pushed,
                // otherwise to the chosen target folder; tbKeep is passed on to the dialog.
                if (this.tbSameDir.Pushed)
                {
                    M = new Multi(sFolder + "\\" + lvwFiles.SelectedItems[0].Text, sFolder, tbKeep.Pushed, myIaForm, this.txtRename.Text);
                    M.ShowDialog(this);
                }
                else if (!this.tbSameDir.Pushed)
                {
                    M = new Multi(sFolder + "\\" + lvwFiles.SelectedItems[0].Text, tFolder, tbKeep.Pushed, myIaForm, this.txtRename.Text);
                    M.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Dispatches main toolbar clicks by the button's image index, not by its position, so
        /// changing a button's icon changes its action; any error is reported instead of thrown.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)//Main toolbar
        {
            try
            {
                switch (e.Button.ImageIndex)
                {
                    case 0://new
                        mnNew_Click(this, null);
                        break;
                    case 1:// open
                        mnOpen_Click(this, null);
                        break;
                    case 2://save as
                        mnSaveAs_Click(this, null);
                        break;
                    case 3://delete
                        delFile();
                        break;
                    case 4:// cut
                        mnCut_Click(this, null);
                        break;
                    case 5:// copy
                        mnCopy_Click(this, null);
                        break;
                    case 6:// paste
                        mnPaste_Click(this, null);
                        break;
                    case 7:// prev image
                        mnPrev_Click(this, null);
                        break;
                    case 8:// next image
                        mnNext_Click(this, null);
                        break;
                    case 9:// prev file in dir
                        prevDoc();
                        break;
                    case 10:// next file in dir
                        nextDoc();
                        break;
                    case 15://Same directory switch
                        // When same-directory is switched off, this re-enters the handler with
                        // button 16, the target directory button, to choose a target folder.
                        if (!this.tbSameDir.Pushed)
                        {
                            toolBar1_ButtonClick(this, new System.Windows.Forms.ToolBarButtonClickEventArgs(this.tbTargetDir));
                        }
                        else if (this.tbSameDir.Pushed)
                        {
                            // With same-directory on, the target folder follows the source folder.
                            this.tFolder = this.sFolder;
                        }
                        break;
                    case 16://Target directory button
                        // Choosing a folder sets it as target and releases the same-directory
                        // button; a cancelled dialog leaves both unchanged.
                        if (fbd1.ShowDialog() == DialogResult.OK)
                        {
                            this.tbSameDir.Pushed = false;
                            this.tFolder = fbd1.SelectedPath;
                        }
                        break;
                    case 25://scan button
                        mnScan_Click(this, null);
                        break;
                }//switch
            }
            catch (System.Exception x)
            {
                repError("Error in Toolbar", x.ToString());
            }
        }//btnMain_click

        /// <summary>
        /// Dispatches tools toolbar clicks by the button's image index; several indexes are listed
        /// but do nothing.
        /// </summary>
        private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)//Tools toolbar
        {
            switch (e.Button.ImageIndex)
            {
                case 11://counter clockwise
                    mnRotateCC_Click(this, null);
                    break;
                case 12://clockwise
                    mnRotateC_Click(this, null);
                    break;
                case 13://mouse zoom
                    mnMouseZoom_Click(this, null);
                    break;
                case 18://selection tool
                    mnMouseArea_Click(this, null);
                    break;
                case 19://pan tool
                    mnMousePan_Click(this, null);
                    break;
                case 20://selection rectangle
                    // Resets the other tools, then makes the rectangle selector the viewer's
                    // active selection with a cross cursor.
                    clTools();
                    tbSelect.Pushed = true;
                    recSelect1.Active = true;
                    View1.Selection = recSelect1;
                    recSelect1.Cursor = System.Windows.Forms.Cursors.Cross;
                    break;
                case 21://Crop button
                    if (View1.Image == null)
                        return;
                    // Crops only when the selector is active and its bounds have positive width
                    // and height; otherwise the click does nothing.
                    if (recSelect1.Active & recSelect1.Bounds.Width > 0 & recSelect1.Bounds.Height > 0)
                    {
                        // The undo point is taken before the image is replaced, so the crop can be
                        // reverted.
                        View1.Undos.Add("Crop", true);
                        CropCommand c = new CropCommand(View1.Selection.Bounds);
                        AtalaImage newimg = c.ApplyToImage(View1.Image);
                        // The cropped image is also placed on the clipboard, and the tools are
                        // reset before the viewer shows it.
                        newimg.CopyToClipboard(this.Handle);
                        mnMouseNone_Click(this, null);
                        View1.Image = newimg;
                        Saved = false;
                    }
                    break;
                case 22://selection none
                    mnMouseNone_Click(this, null);
                    break;
                case 17:// magnifier
                    mnMouseMagnifier_Click(this, null);
                    break;
                case 25: //review
                    mnMouseReview_Click(this, null);
                    break;
                case 26: //Text Tool
                    mnTextMedium_Click(this, null);
                    break;
                case 27://Draw Tool
                    mnHighlight_Click(this, null);
                    break;
                case 28://Counter Tool
                    // Toggles the counter mode: turning it on resets the count to 0 and shows it
                    // on the button; turning it off shows "#".
                    if (!(counter))
                    {
                        counter = true;
                        counterInt = 0;
                        tbCount.Text = counterInt.ToString();
                    }
                    else if (counter)
                    {
                        counter = false;
                        tbCount.Text = "#";
                    }
                    break;
                case 14:
                    break;
                case 23:
                    break;
                case 24:
                    break;
                case 15:
                    break;
                case 16:
                    break;
            }//switch
        }//btnTools_click

        /// <summary>
        /// Opens the file newly selected in the list and moves the custom highlight from the
        /// previous item to it.
        /// </summary>
        private void lvwFiles_SelectedIndexChanged(object sender, System.EventArgs e)//new selection in fileview
        {
            try
            {
                if (this.lvwFiles.SelectedItems.Count == 0)
                    return;
                // Relies on Current already naming an item; if it does not, the exception is
                // caught and reported below.
                Current.BackColor = Color.White;
                Current.ForeColor = Color.Black;
                if (lvwFiles.SelectedItems.Count != 0)
                {
                    Current = lvwFiles.SelectedItems[0];
                    Current.BackColor = Color.DarkBlue;
                    Current.ForeColor = Color.White;
                    // Files are opened by joining sFolder and the item's text, so the list must
                    // hold names from that folder.
                    openImage(sFolder + "\\" + Current.Text);
                    this.Current.EnsureVisible();
                }
            }
            catch (System.Exception x)
            {
                repError("Error in Index Changed", x.ToString());
            }
        }//end of lvwfiles_indexchanged

        /// <summary>
        /// Updates the list for a rename while the rename panel is open and no rename of this
        /// form's own is in progress; testing both names covers files renamed into or out of the
        /// filter.
        /// </summary>
        private void fsw1_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            if (mnRenamer.Checked && !working && (valFileName(e.OldName) || valFileName(e.Name)))
            {
                // The old entry is removed by name and the new one added by full path.
                updateDeleted(e.OldName);
                updateCreated(e.FullPath);
            }
        }

        /// <summary>
        /// Removes a deleted file from the list under the same conditions as renames.
        /// </summary>
        private void fsw1_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {
            if (mnRenamer.Checked && !working && valFileName(e.Name))
            {
                updateDeleted(e.Name);
            }
        }

        /// <summary>
        /// Adds a newly created file to the list under the same conditions as renames.
        /// </summary>
        private void fsw1_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            if (mnRenamer.Checked && !working && valFileName(e.Name))
            {
                updateCreated(e.FullPath);
            }
        }

        /// <summary>
        /// Runs before the form closes: annotations are checked, unsaved work is offered for
        /// saving, and the save prompt may cancel the close through e.
        /// </summary>
        private void Renamer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                checkAnnotations();
                if (!Saved)
                    SaveOption(true, e);
                // Pro builds with a live connection report character count and session
                // length, then disconnect, unless the save prompt cancelled the close.
                if (IAver == version.Pro && connected && !e.Cancel)
                {
                    TimeSpan diff;
                    diff = System.DateTime.Now.Subtract(startTime);
                    // The report holds the character count and the session length since startTime.
                    reportStr[0] = charCount.ToString();
                    // Whole hours of the session, days included.
                    reportStr[1] = ((int)diff.TotalHours).ToString();
                    // Minutes and Seconds are the remaining parts, not totals: 1 day 2 hours 5
                    // minutes reports 26 hours and 5 minutes.
                    reportStr[2] = diff.Minutes.ToString();
                    reportStr[3] = diff.Seconds.ToString();
                    report = reportStr[0] + " Characters, Hours: " + reportStr[1] + ", Minutes: " + reportStr[2] + ", Seconds: " + reportStr[3];
                    sendReport(report);
                    // The disconnect message is sent only after the report.
                    SendData("DISCONNECT");
                }
            }
            catch (System.Net.Sockets.SocketException x)
            {
                repError("Error closing socket", x.ToString());
                // After a socket error the connection is marked closed.
                connected = false;
            }
            catch (System.Exception x)
            {
                repError("Error closing", x.ToString());
            }
        }

        /// <summary>
        /// Keeps the progress bar the same width as its status bar panel.
        /// </summary>
        private void Renamer_Move(object sender, System.EventArgs e)//Moving the form
        {
            progressBar.Width = stbPanel2.Width;
        }

        /// <summary>
        /// Runs when the viewer loads a new image: it updates the title with the file name, the
        /// page count and the picture info.
        /// </summary>
        private void View1_NewImage(object sender, Atalasoft.Imaging.ImageEventArgs e)//imageviewer
        {
            this.Text = "Image Anvil - " + System.IO.Path.GetFileName(currFile);
            Pages = View1.Images.Count;
            setPix();
            // When the viewer is empty, the title loses the file name and the status panels show
            // "-" and the zoom.
            if (View1.Image == null)
            {
                this.Text = "Image Anvil";
                stbPanel3.Text = "-";
                stbPanel1.Text = String.Format("{0}%", decimal.Round((decimal)View1.Zoom * 100, 2)); ;
            }
            // A freshly loaded image has no edits yet; View1_ImageChanged sets Saved back to false
            // on the next change.
            this.Saved = true;
        }

        /// <summary>
        /// Rebuilds the list columns from the list width: Size takes a fixed 46 pixels and the
        /// others share the rest less 50. A width of 450 gives Name 200, Type 100 and Modified 100.
        /// </summary>
        private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)//Sizing of the listview
        {
            this.lvwFiles.Columns.Clear();
            this.lvwFiles.Columns.Add("Name", (lvwFiles.Width - 50) / 2, HorizontalAlignment.Left);
            this.lvwFiles.Columns.Add("Type", (lvwFiles.Width - 50) / 4, HorizontalAlignment.Left);
            this.lvwFiles.Columns.Add("Size(kb)", 46, HorizontalAlignment.Right);
            this.lvwFiles.Columns.Add("Modified", (lvwFiles.Width - 50) / 4, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Opens only the first dropped file; the current file and directory are reset first, so
        /// sortDir rebuilds them from that file's path.
        /// </summary>
        private void View1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);
            this.CurrentFile = 0;
            this.CurrentDir = "";
            openImage(s[0]);
            sortDir(s[0]);
        }

        /// <summary>
        /// Zooms by 10% per wheel step after switching off fit mode: up turns 1.0 into 1.1, down
        /// turns 1.0 into 0.9.
        /// </summary>
        private void View1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (View1.Image == null)
                return;
            try
            {
                int oldWidth = 0;
                int oldHeight = 0;

                if (e.Delta > 0)
                {
                    mnFitNone_Click(this, null);
                    oldWidth = View1.ScrollSize.Width;
                    oldHeight = View1.ScrollSize.Height;
                    View1.Zoom = View1.Zoom + View1.Zoom / 10;
                    // Only when both scroll coordinates are at or below zero, the position moves
                    // by half the change in scroll size; a width going from 1000 to 1100 moves X
                    // by -50.
                    if (View1.ScrollPosition.X <= 0 && View1.ScrollPosition.Y <= 0)
                        View1.ScrollPosition = new Point(View1.ScrollPosition.X - ((View1.ScrollSize.Width - oldWidth) / 2), View1.ScrollPosition.Y - ((View1.ScrollSize.Height - oldHeight) / 2));
                }
                else if (e.Delta < 0)
                {
                    mnFitNone_Click(this, null);
                    // At 1% or below, the zoom is set to 1% and not reduced further.
                    if (View1.Zoom <= .01)
                        View1.Zoom = .01;
                    else
                    {
                        oldWidth = View1.ScrollSize.Width;
                        oldHeight = View1.ScrollSize.Height;
                        View1.Zoom = View1.Zoom - View1.Zoom / 10;
                        if (View1.ScrollPosition.X <= 0 && View1.ScrollPosition.Y <= 0)
                            View1.ScrollPosition = new Point(View1.ScrollPosition.X + ((oldWidth - View1.ScrollSize.Width) / 2), View1.ScrollPosition.Y + ((oldHeight - View1.ScrollSize.Height) / 2));
                    }
                }
            }
            catch (System.Exception x)
            {
                repError("Error with Mouse Zoom", x.ToString());
            }
        }

        /// <summary>
        /// Any change to the image marks the document as unsaved.
        /// </summary>
        private void View1_ImageChanged(object sender, System.EventArgs e)
        {
            Saved = false;
        }

        /// <summary>
        /// The page count is refreshed once the image stream has fully loaded.
        /// </summary>
        private void View1_ImageStreamCompleted(object sender, Atalasoft.Imaging.ImageStreamEventArgs e)
        {
            Pages = View1.Images.Count;
        }//ImageStreamCompleted

        /// <summary>
        /// Accepts a drag only when it carries files; anything else is refused.
        /// </summary>
        private void View1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }//View1_DragEnter

        protected override void OnLoad(EventArgs e)
        {
        }//OnLoad

        /// <summary>
        /// Shows the zoom as a percentage rounded to two decimals, so 1.234567 appears as 123.46%.
        /// If the zoom-area tool was in use, tools are reset after the zoom.
        /// </summary>
        private void View1_ZoomChanged(object sender, System.EventArgs e)
        {
            stbPanel1.Text = String.Format("{0}%", decimal.Round((decimal)View1.Zoom * 100, 2));
            if (tbZoomArea.Pushed)
                mnMouseNone_Click(this.View1, null);
        }

        /// <summary>
        /// Rebuilds the file list with the newly chosen file-type filter.
        /// </summary>
        private void cmbFileType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            populateFileView();
        }

        /// <summary>
        /// Lets the user pick a PDF file and opens it through openPdf; the dialog is disposed
        /// afterwards.
        /// </summary>
        private void mnPdf_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog SF = new OpenFileDialog())
            {
                SF.DefaultExt = "*.pdf";
                SF.Title = "Open Pdf";
                SF.Filter = "PDF files(*.pdf)|*.pdf";
                if (SF.ShowDialog() == DialogResult.OK)
                {
                    openPdf(SF.FileName);
                }
            }
        }

        /// <summary>
        /// Toggles the thumbnail panel between 16 pixels (collapsed) and 165 pixels (expanded).
        /// </summary>
        private void btnShrink_Click(object sender, System.EventArgs e)
        {
            if (panel3.Width != 16)
            {
                panel3.Width = 16;
                btnShrink.Text = "<<";
                lblDir.Visible = false;
                Thumbs = false;
            }
            else
            {
                panel3.Width = 165;
                btnShrink.Text = ">>";
                // Expanding closes the rename panel if it is open, then fills the thumbnails from
                // the current file's folder.
                if (mnRenamer.Checked)
                    mnRenamer_Click(this, null);
                lblDir.Visible = true;
                Thumbs = true;
                sortDir(currFile);
            }
        }

        /// <summary>
        /// Burns every annotation layer into its page and empties the layers, with a single undo
        /// point for the whole operation.
        /// </summary>
        private void mnBurnAll_Click(object sender, System.EventArgs e)//fix annotations
        {
            try
            {
                if (View1.Image == null)
                    return;
                if (View1.Annotations.Layers.Count == 0)
                    return;
                View1.Undos.Add("Burn Annotations", true);
                for (int i = 0; i < View1.Annotations.Layers.Count; i++)
                {
                    // Layer i is paired with the image at index i, so layers and pages must match
                    // in order.
                    View1.Burn(View1.Annotations.Layers[i], View1.Images[i]);
                    View1.Annotations.Layers[i].Clear();
                }
                Saved = false;
            }
            catch (System.Exception x)
            {
                repError("Error fixing annotations", x.ToString());
            }
        }

        /// <summary>
        /// Burns only the current layer's annotations into the image and clears that layer; an
        /// empty layer does nothing.
        /// </summary>
        private void mnBurn_Click(object sender, System.EventArgs e)//fix annotations
        {
            try
            {
                if (View1.Annotations.CurrentLayer.Count == 0)
                    return;
                View1.Undos.Add("Burn Annotations", true);
                View1.Burn(View1.Annotations.CurrentLayer);
                View1.Annotations.CurrentLayer.Clear();
                Saved = false;
            }
            catch (System.Exception x)
            {
                repError("Error fixing annotations", x.ToString());
            }
        }

        /// <summary>
        /// Hides, deselects and discards the current layer's annotations without burning them; no
        /// undo point is taken and Saved is not changed.
        /// </summary>
        private void mnClearBurn_Click(object sender, System.EventArgs e)//Clear annotations
        {
            try
            {
                foreach (Annotation a in View1.Annotations.CurrentLayer)
                {
                    a.Visible = false;
                    a.Selected = false;
                }
                View1.Annotations.CurrentLayer.Clear();
            }
            catch (System.Exception x)
            {
                repError("Error clearing annotations", x.ToString());
            }
        }

        /// <summary>
        /// Starts a translucent freehand annotation drawn with an 8-pixel round-ended pen in the
        /// current colour.
        /// </summary>
        private void mnHighlight_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (View1.Image == null)
                    return;
                clTools();
                Pen p = new Pen(myCol, 8);
                p.EndCap = LineCap.Round;
                FreehandAnnotation draw = new FreehandAnnotation(p);
                draw.ContextMenu = HighlightMenu;
                draw.Translucent = true;
                View1.Annotations.CreateAnnotation(draw);
                // Removing the handler before adding it keeps a single subscription when the tool
                // is chosen more than once.
                View1.Annotations.AnnotationCreated -= new EventHandler(View1_AnnotationCreated);
                View1.Annotations.AnnotationCreated += new EventHandler(View1_AnnotationCreated);
            }
            catch (System.Exception x)
            {
                repError("Error Drawing", x.ToString());
            }
        }

        /// <summary>
        /// Each colour item sets the pen colour and the matching brush together, so they stay in
        /// step.
        /// </summary>
        private void mnRed_Click(object sender, System.EventArgs e)
        {
            myCol = Color.Red;
            myBrush = Brushes.Red;
        }

        private void mnBlue_Click(object sender, System.EventArgs e)
        {
            myCol = Color.Blue;
            myBrush = Brushes.Blue;
        }

        private void mnGreen_Click(object sender, System.EventArgs e)
        {
            myCol = Color.Green;
            myBrush = Brushes.Green;
        }

        private void mnBlack_Click(object sender, System.EventArgs e)
        {
            myCol = Color.Black;
            myBrush = Brushes.Black;
        }

        private void mnYellow_Click(object sender, System.EventArgs e)
        {
            myCol = Color.Yellow;
            myBrush = Brushes.Yellow;
        }

        /// <summary>
        /// Burns the selected annotation into the image, then removes it from the layer so it is
        /// not drawn twice; the undo point is taken first.
        /// </summary>
        private void mnEmbedImage_Click(object sender, System.EventArgs e)//Embed image
        {
            try
            {
                View1.Undos.Add("Add Text", true);
                View1.Burn(View1.Annotations.ActiveAnnotation);
                View1.Annotations.CurrentLayer.Remove(View1.Annotations.ActiveAnnotation);
                Saved = false;
            }
            catch (System.Exception x)
            {
                repError("Error Burning Image", x.ToString());
            }
        }

    }//public class IAForm
}
