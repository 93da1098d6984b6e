/*
 * Handles annotation, keyboard and rename-mode events for the image form, plus its save, email and
 * thumbnail commands. Annotation handlers burn annotations into the image in View1 and then remove
 * them from the current layer, so the mark stays in the pixels while the editable object goes
 * away. Rename mode is driven by mnRenamer.Checked: txtRename keeps focus unless the pointer is
 * over the file-type combo (FileTypeHovered), and typed names are stripped of characters Windows
 * forbids in filenames. Prefix and suffix commands rewrite txtRename. Navigation keys reach
 * mnNext/mnPrev for pages and nextDoc/prevDoc for documents through ProcessCmdKey as well as the
 * key handlers.
 */
namespace Compact {
    #region Using Directives
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Drawing;
    using Microsoft.Win32;
    using System.Windows;
    using System.Windows.Forms;
    using Atalasoft.Imaging;
    using Atalasoft.Imaging.Codec;
    using Atalasoft.Imaging.WinControls;
    using Atalasoft.Imaging.ImageProcessing;
    using Atalasoft.Imaging.ImageProcessing.Channels;
    using Atalasoft.Imaging.Annotate;
    using Licensing;
    using NUnit;
    using NUnit.Framework;
    #endregion

    public partial class IAForm : BaseForm {
        #region Annotate Events
        /// <summary>
        /// The undo entry is recorded before the burn, so undoing returns the image to its state
        /// before the highlight became pixels. Saved is cleared because the image data itself
        /// changed.
        /// </summary>
        private void mnEmbedHighlight_Click(object sender, EventArgs e) {
            View1.Undos.Add("Add Text", true);
            View1.Burn(View1.Annotations.ActiveAnnotation);
            View1.Annotations.CurrentLayer.Remove(View1.Annotations.ActiveAnnotation);
            Saved = false;
        }

        /// <summary>
        /// Unlike the highlight item, no undo entry is added here. Any exception from the burn or
        /// removal is caught and shown through repError instead of propagating.
        /// </summary>
        private void mnEmbedText_Click(object sender, EventArgs e) {
            try {
                View1.Burn(View1.Annotations.ActiveAnnotation);
                View1.Annotations.CurrentLayer.Remove(View1.Annotations.ActiveAnnotation);
                Saved = false;
            } catch (Exception ex) {
                repError("Error Embedding Text", ex.ToString());
            }
        }

        /// <summary>
        /// Only the annotation object is removed and the image pixels are untouched, so Saved is
        /// left as it was.
        /// </summary>
        private void mnRemoveAnnotation_Click(object sender, EventArgs e) {
            try {
                View1.Annotations.CurrentLayer.Remove(View1.Annotations.ActiveAnnotation);
            } catch (Exception ex) {
                repError("Error Removing Annotation", ex.ToString());
            }
        }

        /// <summary>
        /// Context-menu colour items reuse the main-menu colour handler and then apply the
        /// highlight tool. mnHighlight_Click receives null EventArgs, so it has to cope without
        /// them.
        /// </summary>
        private void cmRed_Click(object sender, EventArgs e) {
            mnRed_Click(sender, e);
            mnHighlight_Click(this, null);
        }
        private void cmGreen_Click(object sender, EventArgs e) {
            mnGreen_Click(sender, e);
            mnHighlight_Click(this, null);
        }
        private void cmBlue_Click(object sender, EventArgs e) {
            mnBlue_Click(sender, e);
            mnHighlight_Click(this, null);
        }
        private void cmYellow_Click(object sender, EventArgs e) {
            mnYellow_Click(sender, e);
            mnHighlight_Click(this, null);
        }
        private void cmBlack_Click(object sender, EventArgs e) {
            mnBlack_Click(sender, e);
            mnHighlight_Click(this, null);
        }

        /// <summary>
        /// Runs when an annotation is finished. Sender is cast to FreehandAnnotation, so any other
        /// annotation type throws here, and the exception is reported through repError. The handler
        /// unsubscribes itself after one stroke, so drawing again needs it attached again; if an
        /// earlier step throws, it stays attached.
        /// </summary>
        private void View1_AnnotationCreated(object sender, EventArgs e) {
            try {
                View1.Undos.Add("Drawing", true);
                View1.Burn((Atalasoft.Imaging.Annotate.FreehandAnnotation)sender);
                View1.Annotations.CurrentLayer.Remove((Atalasoft.Imaging.Annotate.FreehandAnnotation)sender);
                View1.Annotations.AnnotationCreated -= new EventHandler(View1_AnnotationCreated);
            } catch (Exception ex) {
                repError("Error Drawing(Annotation Created)", ex.ToString());
            }
        }
        #endregion Annotate Events

        /// <summary>
        /// Diagnostic item that shows the viewer's horizontal scroll offset.
        /// </summary>
        private void menuItem10_Click(object sender, EventArgs e) {
            MessageBox.Show(View1.ScrollPosition.X.ToString());
        }

        #region Rename Events
        /// <summary>
        /// In rename mode, while the pointer is not over the file-type combo, leaving the box pulls
        /// focus straight back so typing keeps going into the new name. Any selection is collapsed
        /// to a caret at the end, so the next keystroke appends instead of replacing the text.
        /// </summary>
        private void txtRename_Leave(object sender, EventArgs e) {
            if (!FileTypeHovered && mnRenamer.Checked) {
                if (!txtRename.Focused)
                    txtRename.Focus();
                if (txtRename.SelectedText.Length > 0) {
                    txtRename.SelectionLength = 0;
                    txtRename.SelectionStart = txtRename.Text.Length;
                }
            }
        }
        #endregion Rename Events

        #region KeyDown Event
        /// <summary>
        /// Escape cancels the mouse tool, Delete discards the selected annotations, and Enter burns
        /// them into the image before discarding them. The page and arrow checks below run apart
        /// from that chain, so Down still moves to the next document even after Delete or Enter.
        /// </summary>
        private void View1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape)
                mnMouseNone_Click(this, null);
            else if (e.KeyCode == Keys.Delete && View1.Annotations.SelectedAnnotations.Count > 0) {
                foreach (Annotation curr in View1.Annotations.SelectedAnnotations)
                    View1.Annotations.CurrentLayer.Remove(curr);
            } else if (e.KeyCode == Keys.Enter && View1.Annotations.SelectedAnnotations.Count > 0) {
                // The whole selection is burnt in one call before the loop removes each object
                // from the current layer.
                View1.Burn(View1.Annotations.SelectedAnnotations);
                foreach (Annotation curr in View1.Annotations.SelectedAnnotations)
                    View1.Annotations.CurrentLayer.Remove(curr);
            }
            // PageDown/Right and PageUp/Left share page navigation, while Down and Up move between
            // documents.
            if (e.KeyCode == Keys.PageDown)
                mnNext_Click(this, null);
            if (e.KeyCode == Keys.PageUp)
                mnPrev_Click(this, null);
            if (e.KeyCode == Keys.Down)
                nextDoc();
            if (e.KeyCode == Keys.Up)
                prevDoc();
            if (e.KeyCode == Keys.Right)
                mnNext_Click(this, null);
            if (e.KeyCode == Keys.Left)
                mnPrev_Click(this, null);
        }

        /// <summary>
        /// Handled is set so the text box does not also act on these keys and move its caret.
        /// Ctrl+Home and Ctrl+End are Pro-only. They are marked handled even when not renaming or
        /// when lvwFiles is empty, which only skips the selection change.
        /// </summary>
        private void txtRename_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.PageDown) {
                mnNext_Click(this, null);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.PageUp) {
                mnPrev_Click(this, null);
                e.Handled = true;
            }
            if ((IAver == version.Pro) && e.KeyCode == Keys.Home && e.Control) {
                if (mnRenamer.Checked && lvwFiles.Items.Count > 0) {
                    // Clearing first leaves exactly one selected item, the first file here and the
                    // last one below.
                    lvwFiles.SelectedItems.Clear();
                    lvwFiles.Items[0].Selected = true;
                }
                e.Handled = true;
            }
            if ((IAver == version.Pro) && e.KeyCode == Keys.End && e.Control) {
                if (mnRenamer.Checked && lvwFiles.Items.Count > 0) {
                    lvwFiles.SelectedItems.Clear();
                    lvwFiles.Items[lvwFiles.Items.Count - 1].Selected = true;
                }
                e.Handled = true;
            }
        }
        #endregion KeyDown Event

        #region Rename Events
        /// <summary>
        /// The new caret index is the cleaned length of the text before the caret, because setting
        /// Text moves the caret. Example: "ab:cd" with SelectionStart 4 gives the prefix "ab:c",
        /// which cleans to "abc" (length 3). The text becomes "abcd" and the caret returns to 3,
        /// still just after "c".
        /// </summary>
        private void validateText(object sender, EventArgs e) {
            TextBox box = (TextBox)sender;
            int caret = validate(box.Text.Substring(0, box.SelectionStart)).Length;
            box.Text = validate(box.Text);
            box.SelectionStart = caret;
        }

        /// <summary>
        /// The flag lets txtRename_Leave allow focus to move to the combo.
        /// </summary>
        private void cmbFileType_MouseEnter(object sender, EventArgs e) {
            FileTypeHovered = true;
        }

        /// <summary>
        /// Clearing the flag and refocusing hands input back to the rename box once the pointer
        /// leaves the combo.
        /// </summary>
        private void cmbFileType_MouseLeave(object sender, EventArgs e) {
            FileTypeHovered = false;            
            txtRename.Focus();
        }

        /// <summary>
        /// Keeps the flag true while the pointer moves over the combo, backing up MouseEnter.
        /// </summary>
        private void cmbFileType_MouseMove(object sender, MouseEventArgs e) {
            FileTypeHovered = true;
        }
        #endregion Rename Events

        /// <summary>
        /// Sends the form size as text. For example, an 800 by 600 form gives "800 x 600".
        /// </summary>
        private void menuItem11_Click(object sender, EventArgs e) {
            Ping(string.Format("{0} x {1}", this.Size.Width, this.Size.Height));
        }

        /// <summary>
        /// Opens the Guide dialog modally, seeded with startDir.
        /// </summary>
        private void menuItem13_Click(object sender, EventArgs e) {
            Guide myGuide = new Guide(startDir);
            myGuide.ShowDialog();
        }

        /// <summary>
        /// Refreshes only the current thumbnail. The next handler rebuilds the list through
        /// sortDir(currFile).
        /// </summary>
        private void mnRefreshThumbs_Click(object sender, EventArgs e) {
            refreshThumb();
        }

        private void mnRefreshAllThumbs_Click(object sender, EventArgs e) {
            sortDir(currFile);
        }

        #region Email Functions
        /// <summary>
        /// Builds a mailto URI and lets the shell open it in the default mail client. When bug is
        /// true, an attachments parameter naming log.txt in the temp folder is added.
        /// </summary>
        private void email(string subject, string body, bool bug) {
            string sFile = "";
            string mailto = "";
            if (!bug) {
                mailto = "mailto:support@vendor.example?subject=" + subject + "&body=" + body;
            } else if (bug) {
                //use a log file file
                sFile = System.IO.Path.GetTempPath() + @"\log.txt";
                mailto = "mailto:support@vendor.example?subject=" + subject + "&body=" + body + "&attachments=\"" + sFile + "\"";
            }
            ProcessStartInfo psi = new ProcessStartInfo(mailto);
            // UseShellExecute must be true for a URI to go to its registered handler instead of
            // being started as an executable.
            psi.UseShellExecute = true;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = psi;
            p.Start();
        }

        private void mnBug_Click(object sender, EventArgs e) {
            email("Report Bug", "Enter bug details here.", true);
        }

        /// <summary>
        /// Opens the feedback page in the default browser through the shell, the same way as email.
        /// </summary>
        private void mnFeedback_Click(object sender, EventArgs e) {
            string sUrl = "http://www.vendor.example/download/eval/feedback.php";
            ProcessStartInfo psi = new ProcessStartInfo(sUrl);
            psi.UseShellExecute = true;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = psi;
            p.Start();
        }

        private void mnFeature_Click(object sender, EventArgs e) {
            email("Image Anvil - Featuer Request", "Enter your feature request here.", false);
        }
        #endregion

        #region Check Annotations on Image
        /// <summary>
        /// bAnn becomes true as soon as any layer holds an annotation. The user is asked only then,
        /// and Yes burns everything through mnBurnAll_Click, while No leaves the annotations
        /// editable.
        /// </summary>
        private void checkAnnotations() {
            bool bAnn = false;
            if (View1.Annotations.Layers.Count > 0) {
                foreach (AnnotationCollection currLayer in View1.Annotations.Layers) {
                    if (currLayer.Count > 0)
                        bAnn = true;
                }
                if (bAnn) {
                    if (MessageBox.Show("Would you like to Affix Text/Highlights/Pasted Images?", "Text/Highlights/Pasted Images", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        mnBurnAll_Click(this, null);
                    }
                }
            }
        }
        #endregion Check Annotations on Image

        #region mnRenamer Accessor
        /// <summary>
        /// Lets other classes ask whether rename mode is on.
        /// </summary>
        public bool Renaming() {
            return mnRenamer.Checked;
        }
        #endregion

        #region Filename validation
        /// <summary>
        /// Each of the characters ? &lt; &gt; * " | : / \ is removed by splitting on it and joining
        /// the pieces. For example, "a/b:c" becomes "abc", and an empty string comes back empty.
        /// </summary>
        private string validate(string toVal) {
            string invalids = "?<>*\"|:/\\";
            foreach (char c in invalids.ToCharArray()) {
                string[] parts = toVal.Split(c);
                string joined = "";
                foreach (string part in parts)
                    joined += part;
                toVal = joined;
            }
            
            return toVal;
        }
        #endregion

        /// <summary>
        /// Diagnostic item that shows the annotation layer count and the multipage annotate mode.
        /// </summary>
        private void mnCountLayers_Click(object sender, EventArgs e) {
            MessageBox.Show(string.Format("{0} layers",View1.Annotations.Layers.Count.ToString()));
            MessageBox.Show(string.Format("multiPageAnnotate is {0}", View1.MultipageAnnotateMode.ToString()));
        }

        private void btnRefreshThumbs_Click(object sender, EventArgs e) {
            sortDir(currFile);
        }

        private void menuItem14_Click(object sender, EventArgs e) {
            MessageBox.Show(CurrentDir);
        }

        private void menuItem15_Click(object sender, EventArgs e) {
            transBackground();
        }

        /// <summary>
        /// Takes the colour of the pixel at (0,0) as the colour to make transparent. Without an
        /// image nothing happens.
        /// </summary>
        private void transBackground() {
            if (View1.Image != null) {
                View1.ApplyCommand(new SetAlphaColorCommand(View1.Image.GetPixelColor(0, 0)));
            }
        }

        /// <summary>
        /// When prefix mode is off, the dialog opens with the current name. OK turns the mode on
        /// and copies the edited prefix back with the caret at the end, while cancel leaves it off.
        /// When the mode is on, clicking just turns it off.
        /// </summary>
        private void mnPrefix_Click(object sender, EventArgs e) {
            if(!mnPrefix.Checked) {
                myPref.prefix = txtRename.Text;
                if (myPref.ShowDialog(this) == DialogResult.OK) {
                    mnPrefix.Checked = true;
                    txtRename.Text = myPref.prefix;
                    txtRename.SelectionLength = 0;
                    txtRename.SelectionStart = txtRename.Text.Length;
                } else
                    mnPrefix.Checked = false;
            } else
                mnPrefix.Checked = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // The key comes from WParam, which carries no modifier bits, so Ctrl+Down is treated
            // as Down. Left and Right are skipped in rename mode so they still move the caret in
            // txtRename. Every branch ends in the base call, so normal key processing also runs.
            Keys key = (Keys)msg.WParam.ToInt32();
            switch (key) {
                case Keys.Down :
                    nextDoc();
                    break;
                case Keys.Up :
                    prevDoc();
                    break;
                case Keys.Left :
                    if (!mnRenamer.Checked)
                        mnPrev_Click(this, null);
                    break;
                case Keys.Right :
                    if (!mnRenamer.Checked)
                        mnNext_Click(this, null);
                    break;
                default :
                    return base.ProcessCmdKey(ref msg, keyData);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// An empty path falls back to Save As. JPEG files use the stored quality setting, and
        /// other types use the encoder from getImageType. The extension test ignores case.
        /// </summary>
        private void mnSave_Click(object sender, EventArgs e) {
            // A file with no path yet goes to Save As instead.
            if (currFile == "") {
                mnSaveAs_Click(this, null);
                return;
            }
            if (System.IO.Path.GetExtension(currFile).ToLower() == ".jpg" || System.IO.Path.GetExtension(currFile).ToLower() == ".jpeg") {
                View1.Save(currFile,new JpegEncoder(jpegQuality));
            } else
                View1.Save(currFile,getImageType(currFile));
            // Saved is set only after the save call returns, so a throwing save leaves it false.
            Saved = true;
        }

        /// <summary>
        /// The dialog opens at the current JPEG quality. On OK the value is stored as "jpegQual"
        /// and saved at once, and using disposes the dialog either way.
        /// </summary>
        private void mnSaveOption_Click(object sender, EventArgs e) {
            using (SaveOptions mySave = new SaveOptions()) {
                mySave.setQuality(jpegQuality);
                if (mySave.ShowDialog() == DialogResult.OK) {
                    jpegQuality = mySave.getQuality();
                    setSetting("jpegQual", jpegQuality.ToString());
                    saveSettings();
                }
            }
        }

        #region Accessors Methods
        public AtalaImage getImage() {
            return View1.Image;
        }

        public bool getSaved() {
            return Saved;
        }

        /// <summary>
        /// Runs the mouse-wheel handler with null event args, so that handler must allow null.
        /// </summary>
        public void clickView1() {
            View1_MouseWheel(this, null);
        }
        #endregion Accessors Methods

        private void menuItem17_Click(object sender, EventArgs e) {
            MessageBox.Show(txtRename.SelectedText.Length.ToString());
        }

        #region affix file with current rename file
        /// <summary>
        /// Counts up from 1 until directory\file-n+ext does not exist, and returns "file-n" without
        /// the folder or extension. For example, if photo-1.jpg and photo-2.jpg exist, it returns
        /// "photo-3". If only photo-2.jpg exists, it returns "photo-1".
        /// </summary>
        private string affix(string directory, string file, string ext) {
            int append = 1;
            while (File.Exists(directory + "\\" + file + "-" + (append) + ext))
                append++;
            return file + "-" + (append).ToString();            
        }
        #endregion affix

        private void menuItem18_Click(object sender, EventArgs e) {
            affix(sFolder, txtRename.Text, System.IO.Path.GetExtension(currFile));
        }

        #region Affix File
        private void mnSuffix_Click(object sender, EventArgs e) {
            // The numbered name is checked in the source folder when tbSameDir is pushed,
            // otherwise in the target folder, using currFile's extension.
            txtRename.Text = affix(tbSameDir.Pushed ? sFolder : tFolder,txtRename.Text,System.IO.Path.GetExtension(currFile));
            txtRename.SelectionStart = txtRename.Text.Length;
        }
        #endregion Affix File

        /// <summary>
        /// In rename mode, stores the current name as the prefix and turns prefix mode on without
        /// opening the dialog.
        /// </summary>
        private void mnResetPrefix_Click(object sender, EventArgs e) {
            if (mnRenamer.Checked) {
                mnPrefix.Checked = true;
                myPref.prefix = txtRename.Text;
                txtRename.SelectionLength = 0;
                txtRename.SelectionStart = txtRename.Text.Length;
            }
        }

        #region Original Filename UseOrig
        /// <summary>
        /// Puts the current file's own name, without its extension, back into the rename box with
        /// the caret at the end.
        /// </summary>
        private void mnUseOrig_Click(object sender, EventArgs e) {
            if (mnRenamer.Checked) {
                txtRename.Text = System.IO.Path.GetFileNameWithoutExtension(currFile);
                txtRename.SelectionLength = 0;
                txtRename.SelectionStart = txtRename.Text.Length;
            }
        }
        #endregion UseOrig

        #region UpperCase Filename
        private void mnUpperCase_Click(object sender, EventArgs e) {
            // Flips the check state on each click.
            mnUpperCase.Checked = mnUpperCase.Checked ? false : true;
        }
        #endregion Uppercase

        /// <summary>
        /// Shows the trial dialog modally, owned by this form.
        /// </summary>
        private void menuItem19_Click(object sender, EventArgs e) {
            TrialForm myTrial = new TrialForm();
            myTrial.ShowDialog(this);
        }
    }
}
