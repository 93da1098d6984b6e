/*
 * Renames image files, steps through a file list, opens images into the viewer, applies filters,
 * creates blank images and scans. A rename copies the current file under a new name into the
 * target folder and can then delete the source; after the copy it calls nextDoc to move the
 * selection on. nextDoc and prevDoc either change the selection in the renamer list or walk the
 * thumbnail view, skipping folder entries. openImage resets loopCount, the counter that bounds
 * that skipping, and clears old annotations before loading. The Saved flag links these steps:
 * edits, filters, new images and scans set it false, and most entry points call SaveOption before
 * they replace the image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Xml.Schema;

//Atalasoft Libraries
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Color;
using Atalasoft.Imaging.ImageProcessing.Channels;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.Imaging.ImageProcessing.Transforms;

using Atalasoft.Imaging.WinControls;
using Atalasoft.Imaging.WinControls.Tools;
using Atalasoft.Imaging.Codec.Pdf;

using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging.Printing;

using Atalasoft.Twain;

using Licensing;
using NUnit.Framework;

namespace Compact
{
    public partial class IAForm : BaseForm
    {
        #region Renamer Functions

        /// <summary>
        /// Works as copy-then-delete rather than a move, so the source is removed only after the
        /// copy has succeeded. next records whether the copy went through; the finally block reads
        /// it to decide whether to advance and reset the text box. An empty rename box does nothing
        /// and shows no message.
        /// </summary>
        private void fncRename()
        {
            // Cleared first so that an early return or an exception before the copy never advances
            // to the next document.
            next = false;

            // toRename is built from the validated text, while the same-name and character checks
            // below test the raw txtRename.Text.
            if(mnUpperCase.Checked)
                toRename = validate(txtRename.Text).ToUpper();
            else
                toRename = validate(txtRename.Text);

            // With no image loaded the method returns, and because next is false the finally block
            // does nothing either.
            if(View1.Image == null)
                return;

            try
            {
                if(txtRename.Text.Length != 0)
                {
                    if(txtRename.Text == Path.GetFileNameWithoutExtension(Current.Text))
                    {
                        MessageBox.Show(string.Format("File is already named {0}", Current.Text), "File already renamed?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if(!library.fncValidateFileName(txtRename.Text))
                        {
                            MessageBox.Show(@"Invalid Character in file name (:\/*?<>|"")", "Invalid Character", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            MessageBox.Show(txtRename.Text);
                        }
                        else
                        {

                            // With the same-directory button pushed, the file is renamed in place.
                            // Otherwise it is copied into whatever tFolder already holds.
                            if(tbSameDir.Pushed)
                                tFolder = sFolder;

                            // Every target path is built as folder + "\\" + name + "." +
                            // extension, so for tFolder "D:\out" and toRename "B" the result is
                            // "D:\out\B." followed by the source's extension.
                            if(File.Exists(tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text)))
                            {
                                DialogResult res = MessageBox.Show("File " + toRename +
                                    "." + library.fncGetExtension(Current.Text) + " Already Exists, Overwrite File? \n(click 'No' to auto-increment)",
                                    "Overwrite File?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);


                                // Cancel keeps the typed name and puts the caret at its end so the
                                // user can edit it. No hands over to the suffix handler and
                                // returns, so this call copies nothing.
                                if(res == DialogResult.Cancel)
                                {
                                    txtRename.SelectionLength = 0;
                                    txtRename.SelectionStart = txtRename.Text.Length;
                                    return;
                                }
                                else if(res == DialogResult.No)
                                {
                                    mnSuffix_Click(this, null);
                                    return;
                                }
                                else
                                {
                                    // Yes means overwrite. A read-only target has to lose that
                                    // attribute first or the overwriting copy below would fail, so
                                    // the user is asked again.
                                    if((File.GetAttributes(tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text)) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                    {
                                        res = MessageBox.Show("File: " + tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text) + " is read only, are you sure you wish to overwrite?",
                                            "Read Only File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);


                                        if(res == DialogResult.No)
                                        {
                                            return;
                                        }
                                        if(res == DialogResult.Yes)
                                        {
                                            File.SetAttributes(tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text), FileAttributes.Normal);
                                        }
                                    }

                                }
                            }

                            // The source's read-only flag is cleared as well, because the delete
                            // further down would otherwise fail once tbKeep is not pushed.
                            if((File.GetAttributes(sFolder + "\\" + Current.Text) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                DialogResult res = MessageBox.Show("File: " + sFolder + "\\" + Current.Text + " is read only, are you sure you wish to overwrite?",
                                    "Read Only File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                                if(res == DialogResult.No)
                                {
                                    return;
                                }
                                if(res == DialogResult.Yes)
                                {
                                    File.SetAttributes(sFolder + "\\" + Current.Text, FileAttributes.Normal);
                                }
                            }

                            string temp = sFolder + "\\" + Current.Text;

                            // With upper case on, the extension is upper-cased here too, so
                            // "a.jpg" renamed to "b" lands as "B.JPG".
                            if(mnUpperCase.Checked)
                                File.Copy(temp, tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text).ToUpper(), true);
                            else
                                File.Copy(temp, tFolder + "\\" + toRename + "." + library.fncGetExtension(Current.Text), true);

                            // fileCount is exposed through getFileCount/setFileCount. counterInt
                            // is raised only when counter is set, and it is mirrored into tbCount.
                            fileCount++;
                            if(counter)
                            {
                                counterInt++;
                                tbCount.Text = counterInt.ToString();
                            }
                            // Set before the delete, so if the delete throws, the copy still
                            // counts and the finally block still advances to the next file.
                            next = true;
                            if(!tbKeep.Pushed)
                            {
                                File.Delete(sFolder + "\\" + Current.Text);
                            }
                        }
                    }
                }
            }
            catch(System.IO.IOException e)
            {
                repError("IO Exception in Rename Function with file: " + sFolder + "\\" + Current.Text, e.ToString());
            }
            catch(Exception e)
            {
                repError("Error in Rename Function", e.ToString());
            }
            finally
            {

                // charCount grows by the new name's length plus one, so renaming to "Invoice" adds
                // 8. After nextDoc the rename box is either emptied or refilled with the saved
                // prefix, with the caret after it.
                if(next)
                {
                    nextDoc();
                    charCount = charCount + toRename.Length + 1;
                    if(!mnPrefix.Checked)
                    {
                        toRename = txtRename.Text;
                        txtRename.Text = "";
                    }
                    else
                        if(mnPrefix.Checked)
                        {
                            toRename = txtRename.Text;
                            txtRename.Text = myPref.prefix;
                            txtRename.SelectionStart = txtRename.Text.Length;
                        }
                }
            }
        }
        #endregion

        /// <summary>
        /// Finds the list row whose first column matches currFile's file name, ignoring case. It
        /// returns 0 both when nothing matches and when the file does not exist, so a result of 0
        /// cannot be told apart from a real match in the first row.
        /// </summary>
        public int findDoc()
        {
            if(File.Exists(currFile))
            {
                FileInfo CheckFI = new FileInfo(currFile);
                string fileName = CheckFI.Name.ToLower();

                foreach(ListViewItem lvi in lvwFiles.Items)
                {
                    if(lvi.SubItems[0].Text.ToLower() == fileName)
                    {
                        return lvi.Index;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Any unsaved changes are handled first. In renamer mode the selection moves down the list
        /// and wraps to the top. Otherwise CurrentFile moves through the thumbnail view and wraps
        /// to index 0.
        /// </summary>
        public void nextDoc()
        {
            if(!Saved)
            {
                SaveOption(false, null);
            }

            if(mnRenamer.Checked)
            {
                {
                    try
                    {
                        // Extra selected rows are deselected so only the first stays selected. If
                        // nothing is selected, the first row is selected and the method returns
                        // without advancing.
                        if(lvwFiles.Items.Count < 1)
                            return;
                        else if(lvwFiles.SelectedItems.Count >= 1)
                        {
                            bool first = false;
                            foreach(ListViewItem lvi in lvwFiles.SelectedItems)
                            {
                                if(first)
                                {
                                    lvi.Selected = false;
                                }
                                first = true;
                            }
                        }
                        else if(lvwFiles.SelectedItems.Count < 1)
                        {
                            lvwFiles.Items[0].Selected = true;
                            return;
                        }

                        {
                            // The move from the last row wraps to the first: with 5 rows and
                            // Current at index 4, 4 + 1 equals the count, so row 0 is selected.
                            if(Current.Index + 1 != lvwFiles.Items.Count)
                            {
                                int temp = Current.Index;
                                Current.Selected = false;
                                lvwFiles.Items[temp + 1].Selected = true;
                            }
                            else
                            {
                                Current.Selected = false;
                                lvwFiles.Items[0].Selected = true;
                            }
                        }
                    }
                    catch(System.ArgumentOutOfRangeException)
                    {
                        // An out-of-range index falls back to selecting the last row, unless the
                        // list is empty.
                        lvwFiles.SelectedItems.Clear();
                        if(lvwFiles.Items.Count > 0)
                            lvwFiles.Items[lvwFiles.Items.Count - 1].Selected = true;
                    }
                    catch(Exception e)
                    {
                        repError("Error in next doc function", e.ToString());
                    }
                }
            }
            else
                if(thumbnailView.Items.Count > 0)
                {
                    // With 4 thumbnails and CurrentFile 3, the increment gives 4, which wraps to
                    // 0.
                    CurrentFile++;
                    if(CurrentFile >= thumbnailView.Items.Count)
                        CurrentFile = 0;
                    // Entries ending in "\\" or named ".." are skipped by recursing. loopCount
                    // caps the recursion at the item count, so a view holding only such entries
                    // stops instead of recursing forever. openImage resets loopCount.
                    if(!thumbnailView.Items[CurrentFile].Text.EndsWith("\\") & thumbnailView.Items[CurrentFile].Text != "..")
                    {
                        thumbnailView.SelectedItems.Clear();
                        thumbnailView.Items[CurrentFile].Selected = true;
                        thumbnailView.EnsureVisible(thumbnailView.SelectedIndices[0]);
                    }
                    else
                        if(loopCount < thumbnailView.Items.Count)
                        {
                            loopCount++;
                            nextDoc();
                        }
                }
        }

        /// <summary>
        /// The reverse of nextDoc, with two differences. In renamer mode it acts only when exactly
        /// one row is selected, and it stops at the first row instead of wrapping. In thumbnail
        /// mode it does wrap, to the last item.
        /// </summary>
        private void prevDoc()
        {
            if(!Saved)
            {
                SaveOption(false, null);
            }

            if(mnRenamer.Checked)
            {
                {
                    try
                    {
                        if(lvwFiles.SelectedItems.Count != 1)
                            return;
                        if(Current.Index != 0)
                        {
                            int temp = Current.Index;
                            Current.Selected = false;
                            lvwFiles.Items[temp - 1].Selected = true;
                        }
                    }
                    catch(System.ArgumentOutOfRangeException)
                    {
                        // An out-of-range index falls back to the first row.
                        lvwFiles.SelectedItems.Clear();
                        if(lvwFiles.Items.Count > 0)
                            lvwFiles.Items[0].Selected = true;
                    }
                    catch(Exception e)
                    {
                        repError("Error in prev doc function", e.ToString());
                    }
                }
            }
            else
                if(thumbnailView.Items.Count > 0)
                {
                    // With CurrentFile 0, the decrement gives -1, which wraps to the last index
                    // (Count - 1).
                    CurrentFile--;
                    if(CurrentFile < 0)
                        CurrentFile = thumbnailView.Items.Count - 1;
                    // Folder and parent entries are skipped the same way as in nextDoc, bounded by
                    // loopCount.
                    if(thumbnailView.Items[CurrentFile].Text != ".." && !thumbnailView.Items[CurrentFile].Text.EndsWith("\\"))
                    {
                        thumbnailView.SelectedItems.Clear();
                        thumbnailView.Items[CurrentFile].Selected = true;
                        thumbnailView.EnsureVisible(thumbnailView.SelectedIndices[0]);
                    }
                    else
                        if(loopCount < thumbnailView.Items.Count)
                        {
                            loopCount++;
                            prevDoc();
                        }
                }
        }

        #region Open Functions

        /// <summary>
        /// PDFs are not decoded. When acrobat holds a value, the path is handed to Process.Start so
        /// the shell opens it with its associated program. Saved is set true on every path, so a
        /// PDF never prompts for saving.
        /// </summary>
        public void openPdf(string file)
        {
            try
            {
                // An empty acrobat setting stops the open with a notice. Saved is still set true
                // by the finally block.
                if(acrobat == "")
                {
                    MessageBox.Show("This version of Image Anvil cannot view PDF files without Adobe Acrobat Reader, available free from www.adobe.com",
                        "Cannot View PDFs");
                    return;
                }

                else
                {
                    pdfFile = file;
                    Process.Start(pdfFile);
                }
            }
            catch(Exception e)
            {
                repError("Error Opening Pdf", e.ToString());
                // On failure the viewer shows a clone of the invalid placeholder, so the shared
                // placeholder image is never itself handed to the viewer.
                View1.Image = (AtalaImage)invalid.Clone();
            }
            finally
            {
                Saved = true;
            }
        }

        /// <summary>
        /// The extension check ignores case: ".jpg" and ".JPG" both pass. ".jpeg", ".tiff" and
        /// ".pdf" are not listed, so the Open menu rejects them.
        /// </summary>
        private bool valFileName(string name)
        {
            switch(Path.GetExtension(name).ToUpper())
            {
                case ".JPG":
                    return true;
                case ".BMP":
                    return true;
                case ".WMF":
                    return true;
                case ".GIF":
                    return true;
                case ".TIF":
                    return true;
                case ".PNG":
                    return true;
                case ".PCX":
                    return true;
                case ".TGA":
                    return true;
                case ".WBMP":
                    return true;
                case ".EMF":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Order matters here. Annotations are offered for burning and unsaved work is saved before
        /// the layers are cleared and the file is loaded. The page index is clamped to the new page
        /// count, and failures put the placeholder image in the viewer. The finally block runs even
        /// after the PDF branch's early return.
        /// </summary>
        private void openImage(string file)
        {
            try
            {
                // Resetting loopCount gives the next nextDoc or prevDoc call a full budget for
                // skipping folder entries.
                loopCount = 0;

                if(View1.Image != null)
                {
                    bool haveannotation = false;
                    // Only one non-empty layer is needed to offer burning the annotations into the
                    // image.
                    if(View1.Annotations.Layers.Count > 0)
                    {
                        foreach(AnnotationCollection aC in View1.Annotations.Layers)
                        {
                            if(aC.Count > 0)
                                haveannotation = true;
                        }
                        if(haveannotation)
                        {
                            if(MessageBox.Show("Would you like to Affix Text/Highlights/Pasted Images?", "Text/Highlights/Pasted Images", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                mnBurnAll_Click(this, null);
                        }
                    }
                }

                if(!Saved)
                {
                    SaveOption(false, null);
                }

                // The layers are cleared whatever the answer was, so annotations that were not
                // burned are lost.
                foreach(AnnotationCollection ac in View1.Annotations.Layers)
                    ac.Clear();

                progressForm.setText("Opening Image...");
                if(View1.Annotations.CurrentLayer.Count != 0)
                    mnClearBurn_Click(this, null);
                // An active rectangle selection is cancelled. The tool itself stays active only
                // while its toolbar button is pushed.
                if(recSelect1.Active)
                {
                    recSelect1.Cancel();
                    if(!tbSelect.Pushed)
                        recSelect1.Active = false;
                }
                // Pages is reset before the open, and the page logic after it reads whatever Pages
                // holds once the image has loaded.
                Pages = 0;
                // The status panel shows the path briefly; UpdateStatus in the finally block
                // replaces it with the page text.
                stbPanel3.Text = currFile = file;

                if(library.fncGetExtension(currFile).ToLower() == "pdf")
                {
                    openPdf(currFile);
                    Saved = true;
                    return;
                }
                else if(IAver == version.Pro)
                {
                    // Pro edition with renamer and buffering on: if the selected row is the one
                    // already preloaded (bufferIndex), the buffered image and its file name are
                    // used without reading from disk.
                    if(mnRenamer.Checked && mnBuffering.Checked && buffer)
                    {
                        if(lvwFiles.SelectedItems[0].Index == bufferIndex)
                        {
                            currFile = bufferFile;
                            View1.Image = imageBuffer;
                            Saved = true;
                        }
                        else if(lvwFiles.SelectedItems[0].Index != bufferIndex)
                        {
                            View1.Open(currFile);
                            Saved = true;
                        }
                    }
                    // Without the renamer, buffering or a buffered image the file is read here.
                    else
                    {
                        View1.Open(currFile);
                        Saved = true;
                    }
                }
                else
                {
                    View1.Open(currFile);
                    Saved = true;
                }


                // pageNum carries over between files and is clamped to the last page. With Pages 3
                // and pageNum 5, page index 2 is shown. Page buttons are enabled only for
                // multi-page images.
                if(Pages > 1)
                {
                    if(pageNum >= Pages)
                        pageNum = Pages - 1;
                    View1.Images.Current = View1.Images[pageNum];
                    tbPrevPage.Enabled = true;
                    tbNextPage.Enabled = true;
                }
                else
                    if(Pages == 1)
                    {
                        pageNum = 0;
                        tbPrevPage.Enabled = false;
                        tbNextPage.Enabled = false;
                    }
                Saved = true;
            }

            catch(UnauthorizedAccessException e)
            {
                // This handler and the next two show the placeholder and, in renamer mode, colour
                // the selected row red with black text to mark the file as unreadable.
                repError("Changing file : " + currFile + " is not authorized,\n if the file is on a networked drive, please move to a local directory.", e.ToString());
                View1.Image = (AtalaImage)invalid.Clone();
                if(mnRenamer.Checked)
                {
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].BackColor = System.Drawing.Color.Red;
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].ForeColor = Color.Black;
                }
            }
            catch(ImageReadException e)
            {
                repError("Cannot read file: " + currFile + " as it is either damaged or not a supported image file.", e.ToString());
                View1.Image = (AtalaImage)invalid.Clone();
                if(mnRenamer.Checked)
                {
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].BackColor = System.Drawing.Color.Red;
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].ForeColor = Color.Black;
                }
            }
            catch(ArgumentException e)
            {
                repError("Argument Exception while Opening Image", e.ToString());
                View1.Image = (AtalaImage)invalid.Clone();
                if(mnRenamer.Checked)
                {
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].BackColor = System.Drawing.Color.Red;
                    lvwFiles.Items[lvwFiles.SelectedIndices[0]].ForeColor = Color.Black;
                }
            }
            catch(NullReferenceException e)
            {
                // A null reference leaves the viewer's image as it was and does not mark the row.
                repError("Null Reference Exception while Opening Image", e.ToString());
            }
            catch(Exception e)
            {
                repError("Error Opening File " + currFile, e.ToString());
                View1.Image = (AtalaImage)invalid.Clone();
            }
            finally
            {
                // A new thread runs bufferImage after every open in Pro renamer mode with
                // buffering on, including failed opens and PDFs, so the next file can be preloaded
                // in the background.
                UpdateStatus();
                if(mnRenamer.Checked && IAver == version.Pro && mnBuffering.Checked)
                {
                    Thread bufferThread = new Thread(new ThreadStart(bufferImage));
                    bufferThread.Name = "Load Buffer";
                    bufferThread.Start();
                }
            }
            Saved = true;
        }

        /// <summary>
        /// Maps an extension to a codec type without regard to case. Any extension not listed,
        /// ".jpg" and ".jpeg" included, falls through to Jpeg.
        /// </summary>
        public ImageType getImageType(string fileName)
        {
            switch(Path.GetExtension(fileName).ToLower())
            {
                case ".bmp":
                    return ImageType.Bmp;
                case ".emf":
                    return ImageType.Emf;
                case ".gif":
                    return ImageType.Gif;
                case ".pcx":
                    return ImageType.Pcx;
                case ".png":
                    return ImageType.Png;
                case ".tga":
                    return ImageType.Tga;
                case ".tif":
                    return ImageType.Tiff;
                case ".wbmp":
                    return ImageType.Wbmp;
                case ".wmf":
                    return ImageType.Wmf;
                default:
                    return ImageType.Jpeg;
            }
        }
        #endregion Open Functions
        #region Unit Tests
        public void Ping(string msg)
        {
            MessageBox.Show("Ping! " + msg);
        }
        #endregion Unit Tests
        #region Update Functions
        /// <summary>
        /// Page numbers are shown 1-based: pageNum 0 with Pages 3 reads "Page 1 of 3".
        /// </summary>
        private void UpdateStatus()
        {
            stbPanel3.Text = "Page " + (pageNum + 1) + " of " + Pages;
        }

        /// <summary>
        /// Each overload writes its values through setSetting and then calls saveSettings, so
        /// changes are saved straight away. This one stores the server name and port; the other
        /// stores fit mode, antialiasing and the buffering menu state.
        /// </summary>
        private void UpdateSettings(string sName, int pNum)
        {
            setSetting("ServerName", sName);
            setSetting("PortNum", pNum.ToString());
            saveSettings();
        }

        private void UpdateSettings()
        {
            setSetting("Fit", fitMode);
            setSetting("AA", antialiasSetting);
            setSetting("Buffer", mnBuffering.Checked.ToString());
            saveSettings();
        }

        #endregion Update Functions
        #region FileCount Functions
        /// <summary>
        /// fileCount is raised once for each successful copy in fncRename.
        /// </summary>
        public int getFileCount()
        {
            return fileCount;
        }

        public void setFileCount(int count)
        {
            fileCount = count;
        }
        #endregion

        #region Filter Funcitons
        //Display the Filter dialog for Sharpens and Blurs
        private void Filter(int num)
        {
            // The dialog previews num's filter on im, which is a cropped copy when a selection is
            // active. The filter is then applied to the full viewer image, and an undo entry is
            // recorded before the change.
            try
            {
                if(View1.Image == null)
                    return;

                AtalaImage im;
                if(recSelect1.Active)
                {
                    im = new CropCommand(View1.Selection.Bounds).ApplyToImage(View1.Image);
                }
                else
                    im = View1.Image;

                sharpenBlurDialog sbd = new sharpenBlurDialog(im, num);
                if(sbd.ShowDialog() == DialogResult.OK)
                {
                    progressForm.setText("Applying Filter");
                    View1.Undos.Add("Applying Filter", true);

                    // Sepia runs on the whole image after conversion to 32bpp BGRA, even when a
                    // selection is active. Other commands are limited to the selected region
                    // through RegionOfInterest.
                    if(sbd.isSepia())
                    {
                        ImageCommand com = sbd.getSepia();
                        com.Progress = new ProgressEventHandler(myProgress);
                        View1.Image = com.ApplyToImage(View1.Image.GetChangedPixelFormat(PixelFormat.Pixel32bppBgra));
                    }
                    else
                    {
                        ImageRegionCommand com = sbd.getCom();

                        if(recSelect1.Active)
                        {
                            com.RegionOfInterest = new RegionOfInterest(recSelect1.GetRegion());
                        }

                        com.Progress = new ProgressEventHandler(myProgress);
                        View1.Image = com.ApplyToImage(View1.Image);
                    }

                    // Only an accepted dialog marks the image as changed; cancelling leaves Saved
                    // untouched.
                    Saved = false;

                }
                sbd.Dispose();
                // The cropped copy was made for the dialog's preview alone.
                if(recSelect1.Active)
                    im.Dispose();
            }
            catch(Exception e)
            {
                repError(string.Format("Error applying filter {0}", num), e.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Shows the progress form on the first event, moves its bar to Current of Total, and hides
        /// it once Current reaches Total. Filters attach it to their commands.
        /// </summary>
        private void myProgress(object sender, ProgressEventArgs e)
        {
            if(!progressForm.Visible)
            {
                progressForm.Show();
            }
            progressForm.setPB(e.Current, e.Total);

            if(e.Current == e.Total)
            {
                progressForm.Hide();
            }
        }
        private void statusBarProgress(object sender, ProgressEventArgs e)
        {
            // Maximum is set before Value, so Value stays within the new range. The bar goes back
            // to zero when the work is done.
            progressBar.Maximum = e.Total;
            progressBar.Value = e.Current;

            if(e.Current == e.Total)
            {
                progressBar.Value = 0;
            }
        }


        #region Scan funcitons
        private void finishScan(object sender, EventArgs e)
        {
            MessageBox.Show("Finished Scanning", "Finished");
        }

        private void cancelScan(object sender, EventArgs e)
        {
            MessageBox.Show("Scanning Cancelled", "Cancelled");
        }
        /// <summary>
        /// Each acquired image is converted from the device bitmap and replaces the viewer's image.
        /// An event with no image is ignored.
        /// </summary>
        private void OnImageAcquired(object sender, AcquireEventArgs ae)
        {
            if(ae.Image != null)
            {
                View1.Image = AtalaImage.FromBitmap(ae.Image);
                Saved = false;
            }
        }
        #endregion

        #region Menu Funcitons

        /// <summary>
        /// The size dialog's Retry result is used to switch to scanning instead of creating a blank
        /// image.
        /// </summary>
        private void mnNew_Click(object sender, EventArgs e)
        {
            try
            {
                if(!Saved)
                {
                    SaveOption(false, null);
                }

                recSelect1.Active = false;

                AtalaImage img = null;
                NewImageSizeDialog nisd = new NewImageSizeDialog();
                DialogResult res = nisd.ShowDialog();

                if(res == DialogResult.OK)
                {
                    // A new image is white, 32bpp, at the chosen size. currFile is then emptied so
                    // the image is not tied to any file on disk.
                    img = new AtalaImage(nisd.imgWidth, nisd.imgHeight, PixelFormat.Pixel32bppBgr, Color.White);
                }
                else
                    if(res == DialogResult.Retry)
                    {
                        mnScan_Click(this, null);
                        return;
                    }
                    else
                    {
                        // Cancel leaves the current image and file as they were.
                        nisd.Dispose();
                        return;
                    }

                currFile = "";
                View1.Image = img;
                nisd.Dispose();
                Saved = false;
            }
            catch(Exception ex)
            {
                repError("Error In New Click", ex.ToString());
            }
        }

        /// <summary>
        /// Before scanning, this handler drops the insert and replace image handlers and attaches
        /// its own. Each image that arrives then replaces the viewer's image through
        /// OnImageAcquired.
        /// </summary>
        private void mnScan_Click(object sender, EventArgs e)
        {
            try
            {
                if(!Saved)
                {
                    SaveOption(false, null);
                }

                currFile = "";

                recSelect1.Active = false;

                Device dev = acquisition2.ShowSelectSource();

                // Removing a handler that is not attached does nothing, so these lines are
                // harmless when no insert or replace scan ran before.
                acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Insert);
                acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Replace);
                acquisition2.AcquireCanceled += new EventHandler(cancelScan);
                acquisition2.AcquireFinished += new EventHandler(finishScan);
                acquisition2.ImageAcquired +=new ImageAcquiredEventHandler(OnImageAcquired); 

                // The scan runs modally with the device's own interface shown; the handlers go
                // once it returns, so they neither stack nor answer a page insert's scan.
                dev.ModalAcquire = true;
                dev.HideInterface = false;
                dev.Acquire();
                acquisition2.AcquireCanceled -= new EventHandler(cancelScan);
                acquisition2.AcquireFinished -= new EventHandler(finishScan);
                acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired);

                // The thumbnail view is emptied because the scanned image has no folder behind it.
                thumbnailView.Clear();
            }
            catch(Exception ex)
            {
                repError("Error Scanning", ex.ToString());
            }
        }

        /// <summary>
        /// In renamer mode the user must first agree to leave the renamer. No cancels the open, Yes
        /// calls the renamer menu handler, and then the file dialog is shown.
        /// </summary>
        private void mnOpen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(!Saved)
                {
                    SaveOption(false, null);
                }

                DialogResult dlgRes;
                if(mnRenamer.Checked)
                {
                    dlgRes = MessageBox.Show("To open an image in the Renamer tool, click the image file name on the list.\n\nDo you wish to close the renamer tool and open the image?",
                        "Opening image without Renamer", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if(dlgRes == DialogResult.Yes)
                    {
                        mnRenamer_Click(this, null);
                    }
                    else if(dlgRes == DialogResult.No)
                    {
                        return;
                    }
                }

                dlgRes = openFileDialog.ShowDialog();
                if(dlgRes == DialogResult.OK)
                {
                    string filename = openFileDialog.FileName;

                    // Only extensions accepted by valFileName are opened. After opening, sortDir
                    // is given the chosen file's path.
                    if(valFileName(filename))
                    {
                        openImage(filename);
                        sortDir(filename);
                    }
                    else
                    {
                        library.msg("Bad Filename");
                    }
                }
            }
            catch(Exception ex)
            {
                repError("Error Open Menu", ex.ToString());
            }
        }

        #endregion
    }
}
