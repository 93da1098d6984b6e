/*
 * Menu handlers for the main image form: saving to a chosen format, closing, printing, clipboard
 * edits, display antialiasing, zoom and fit modes, mouse tools, and image filters. Save As runs
 * the burn handler, asks for a file name, maps the dialog's filter index to an extension and
 * encoder, may collect options from saveAsDialog, converts the pixel format, saves, and then
 * reopens the result. Two fields are shared across the handlers. currFile holds the open path and
 * is "" when nothing is open. Saved is set false by the editing handlers and is checked by close,
 * print and email, which then offer SaveOption. Each group of menu choices (antialias, fit, mouse
 * tool) first clears every check mark through its cl* helper and then checks the one picked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Compact {
////////////////////////////////Main Form Start//////////////////////////////

		public partial class IAForm : BaseForm {
          		
        /// <summary>
        /// Writes the displayed image or images to a file the user picks. The format and encoder
        /// follow from the save dialog's filter index. Formats marked auto here use fixed settings.
        /// Every other format goes through saveAsDialog for its encoder and pixel format.
        /// </summary>
        private void mnSaveAs_Click(object sender, System.EventArgs e) {
            // With no image loaded, nothing is asked or saved.
            if (View1.Image==null) {
                return;
            } try {
                // Preselects the current file's base name and matching filter. After mnClose_Click
                // resets currFile to "", the dialog keeps whatever it last held.
                if(currFile!=""){
                    saveFileDialog.FileName=System.IO.Path.GetFileNameWithoutExtension(currFile);
                    // getFilter maps the extension to a filter index; for example "scan.PNG" gives
                    // 7 and preselects PNG.
                    saveFileDialog.FilterIndex=getFilter(currFile);
                }
                string SaveAs="";
                // The burn handler runs before the file dialog opens, so it has already run even
                // if the user then cancels.
                mnBurn_Click(this,null);
                DialogResult Res=saveFileDialog.ShowDialog();
                if(Res==DialogResult.OK) {
                    SaveAs=saveFileDialog.FileName;
                    // Only indices 6 (pdf) and 9 (tif) are treated as multi-page here. For any
                    // other format with more than one image the user is warned. The default button
                    // is No, and choosing No returns without saving.
                    if(View1.Images.Count>1 & saveFileDialog.FilterIndex!=6 & saveFileDialog.FilterIndex!=9){
                        Res=MessageBox.Show("Saving multi-page images in single page format will only save current image, do you wish to continue?", "Multi-page Image",MessageBoxButtons.YesNo,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2);
                        if(Res==DialogResult.No) {	return;	}
                    }
                    // These are the defaults: 24bpp BGR with a BMP encoder. Auto formats set their
                    // own values below, while non-auto formats take theirs from the options dialog
                    // when it returns OK.
                    Atalasoft.Imaging.PixelFormat Pix=Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
                    Atalasoft.Imaging.Codec.ImageEncoder myEncoder= new Atalasoft.Imaging.Codec.BmpEncoder();
                    string Ext="";
                    bool auto=false;
                    // These indices must stay in the same order as the save dialog's filter list
                    // and as the values getFilter returns.
                    switch (saveFileDialog.FilterIndex) {
                        case 1:
                            Ext="bmp";
                            Pix=Atalasoft.Imaging.PixelFormat.Pixel24bppBgr;
                            auto=true;
                            break;
                        case 2:
                            Ext="emf";
                            myEncoder=new Atalasoft.Imaging.Codec.EmfEncoder();
                            Pix=Atalasoft.Imaging.PixelFormat.Pixel32bppBgr;
                            auto=true;
                            break;
                        case 3:
                            Ext="gif";
                            break;
                        case 4:
                            Ext="jpg";
                            break;
                        case 5:
                            Ext="pcx";
                            break;
                        case 6:
                            Ext="pdf";
                            // For PDF, alpha is flattened onto white through ApplyCommand. This
                            // changes the image in the viewer, not just the saved copy.
                            View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Channels.FlattenAlphaCommand(Color.White));
                            break;
                        case 7:
                            Ext="png";
                            break;
                        case 8:
                            Ext="tga";
                            break;
                        case 9:
                            Ext="tif";
                            // For TIFF, alpha is flattened onto white only when the current pixel
                            // format has an alpha channel.
                            if (View1.Image.PixelFormat== Atalasoft.Imaging.PixelFormat.Pixel16bppGrayscaleAlpha |
                                View1.Image.PixelFormat== Atalasoft.Imaging.PixelFormat.Pixel32bppBgra |
                                View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel32bppBgra  |
                                View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel64bppBgra
                                ){
                                View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Channels.FlattenAlphaCommand(Color.White));
                            }
                            break;
                        case 10:
                            Ext="wbmp";
                            myEncoder=new Atalasoft.Imaging.Codec.WbmpEncoder();
                            // WBMP is forced to 1bpp indexed, and alpha is flattened onto white
                            // first.
                            Pix= Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed;
                            auto=true;
                            View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Channels.FlattenAlphaCommand(Color.White));
                            break;
                        case 11:
                            Ext="wmf";
                            myEncoder=new Atalasoft.Imaging.Codec.WmfEncoder();
                            Pix=Atalasoft.Imaging.PixelFormat.Pixel32bppBgra;
                            auto=true;
                            break;
                    }
                    // Appends the extension unless the name already ends with it, ignoring case.
                    // For example, "photo" with filter 4 becomes "photo.jpg", while "PHOTO.JPG"
                    // stays as it is.
                    if(!SaveAs.ToLower().EndsWith(string.Format(".{0}",Ext))){SaveAs += string.Format(".{0}",Ext);}
                    // Only the non-auto formats (gif, jpg, pcx, pdf, png, tga, tif) reach the
                    // options dialog and the conversion steps below.
                    if(!auto){
                        // The dialog gets the target extension, the image size and the current
                        // pixel format, so it can offer choices that fit them.
                        saveAsDialog optionsDialog=new saveAsDialog(Ext,View1.Image.Size,View1.Image.PixelFormat);
                        try{
                            if((Res = optionsDialog.ShowDialog())==DialogResult.OK) {
                                // The dialog's output format and encoder replace the BMP and 24bpp
                                // defaults chosen above.
                                Pix=optionsDialog.OutputPixelFormat;
                                myEncoder=optionsDialog.myEncoder;
                                // Gray is tested before BlackAndWhite, so if both are set the
                                // image becomes 8bpp grayscale and the black-and-white conversion
                                // is skipped.
                                if (optionsDialog.gray) {
                                    View1.Image=View1.Image.GetChangedPixelFormat(Atalasoft.Imaging.PixelFormat.Pixel8bppGrayscale);
                                }
                                else if(optionsDialog.BlackAndWhite){
                                    // An image that is already 1bpp indexed is not converted
                                    // again.
                                    if(View1.Image.PixelFormat!=Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed) {
                                        View1.Image=View1.Image.GetChangedPixelFormat(Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed);
                                    }
                                }
                                if (optionsDialog.transparent){
                                    MessageBox.Show("Making transparent");
                                    // The colour of the top-left pixel (0,0) is the colour handed
                                    // to SetAlphaColorCommand. An image whose corner is white
                                    // therefore gets its white taken as the alpha colour.
                                    System.Drawing.Color C1 = View1.Image.GetPixelColor(0, 0);
                                    View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Channels.SetAlphaColorCommand(C1, 1.0, Atalasoft.Imaging.ImageProcessing.AlphaMergeType.ModifyExisting, 0, 0));
                                }
                            }
                            else if(Res == DialogResult.Cancel) {
                                    // Cancelling the options dialog abandons the whole save. The
                                    // finally block still disposes the dialog.
                                    return;
                            }
                        }finally {
                            if (optionsDialog != null) optionsDialog.Dispose();
                        }
                        // When both the open file and the target are JPEG, the JPEG marker
                        // collection is read from the original file and attached to the encoder.
                        // The cast requires the options dialog to have returned a JpegEncoder. If
                        // it did not, an InvalidCastException reaches the outer catch.
                        if(
                            (currFile.ToLower().EndsWith("jpg") & SaveAs.ToLower().EndsWith("jpg"))
                            |
                            (currFile.ToLower().EndsWith("jpeg") & SaveAs.ToLower().EndsWith("jpeg"))
                            ){
                            ((Atalasoft.Imaging.Codec.JpegEncoder)myEncoder).AppMarkers=new Atalasoft.Imaging.Metadata.JpegMarkerCollection(currFile);
                            // On the JPEG-to-JPEG path, an image whose format carries alpha is
                            // flattened onto white before saving.
                            if(
                                View1.Image.PixelFormat== Atalasoft.Imaging.PixelFormat.Pixel16bppGrayscaleAlpha |
                                View1.Image.PixelFormat== Atalasoft.Imaging.PixelFormat.Pixel32bppBgra |
                                View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel32bppBgra  |
                                View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel64bppBgra
                                ){
                                View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Channels.FlattenAlphaCommand(Color.White));
                            }
                        }
                        // Converts to the chosen pixel format only when it differs from the
                        // current one and the target is not PDF. A PDF keeps its current format.
                        if(Pix!=View1.Image.PixelFormat & library.fncGetExtension(SaveAs).ToLower()!="pdf") {
                            View1.Image=View1.Image.GetChangedPixelFormat(Pix);
                        }
                    }

                    // The encoder chosen above writes the file. Any exception from here on skips
                    // the Saved=true below.
                    View1.Save(SaveAs,myEncoder);
                    // Refreshes the selected thumbnail with the saved image. This needs at least
                    // one selected item whenever the thumbnail list is not empty.
                    if(thumbnailView.Items.Count>0){thumbnailView.Update(thumbnailView.SelectedItems[0],View1.Image);}
                    // Counts each completed save.
                    fileCount ++;
                    // Outside renamer mode, the saved non-PDF file becomes currFile and is
                    // reopened, so the view shows what was actually written. A PDF is always
                    // reopened, through openPdf, even in renamer mode.
                    if(!mnRenamer.Checked & library.fncGetExtension(SaveAs).ToLower()!="pdf") {
                        currFile=SaveAs;
                        View1.Open(currFile);
                    } else if(library.fncGetExtension(SaveAs).ToLower()=="pdf") {
                        currFile=SaveAs;
                        openPdf(currFile);
                   }
                    Saved=true;
                }

            } catch(System.Exception ex) {
                // Failures from the dialogs, the conversions or the encoder are all reported
                // through repError instead of being thrown.
                repError("Error Saving As",ex.ToString());
            }
        }
/////////////////////////////////getFilter//////////////
 private int getFilter(string file){
        		// Returns the save-dialog filter index for a file's extension, mirroring the
        		// switch in mnSaveAs_Click. GetExtension includes the dot and is lowercased, so
        		// ".TIF" gives 9. Any extension not listed, including ".pdf", ".jpeg" or none at
        		// all, falls through to 4, the JPEG entry.
        		string filetype=System.IO.Path.GetExtension(file).ToLower();

    			switch (filetype) {
    				case ".bmp":
    					return 1;
    				case ".emf":
    					return 2;
    				case ".gif":
    					return 3;
    				case ".jpg":
    					return 4;
    				case ".pcx":
    					return 5;
    				case ".png":
    					return 7;
    				case ".tga":
    					return 8;
    				case ".tif":
    					return 9;
    				case ".wbmp":
    					return 10;
    				case ".wmf":
    					return 11;
    			}
        		return 4;
        	}
   
///////////////////////////////////mnClose_Click
        private void mnClose_Click(object sender, System.EventArgs e) {
			// Closes the open images, first offering to save unsaved changes.
			try{
				// The save offer and the clearing happen only when the viewer holds images.
				// currFile is reset in every case.
				if(View1.Images.Count>0) {
					if(!Saved){SaveOption(false,null);}
                	View1.Images.Clear();
                }
				// Clearing currFile means the next Save As does not preselect a name or filter
				// from the closed file.
				currFile="";
			} catch(System.Exception ex) {
                repError("Error Closing Renamer",ex.ToString());
            }
        }

////////////////////////////////////////mnExit_Click////////////////////////////
        private void mnExit_Click(object sender, System.EventArgs e) {
            // Closing offers the save when there are unsaved changes; Cancel keeps the form open.
          	Close();
        }

////////////////////////////////////////mnPrint_Click////////////////////////////
        private void mnPrint_Click(object sender, System.EventArgs e) {
			// Opens the Print form for the current page or all pages, offering to save unsaved
			// work first.
			try{
                // The save offer comes before the null-image check, so it can appear even when
                // there is nothing to print.
                if(!Saved){SaveOption(false,null);}
                if(View1.Image==null) {return;}
                Print printForm=null;
                // When there is more than one page the user picks all pages (Yes), the current
                // page (No) or Cancel, which leaves printForm null and prints nothing.
                if(Pages>1) {
                    // Yes is the default button, so Enter prints all pages.
                    DialogResult Res=MessageBox.Show("Do you wish to print all pages?", "Print All?",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
                    if(Res==DialogResult.Yes) {
                      printForm = new Print(View1.Images);
                    }	else if(Res==DialogResult.No) {
                      printForm = new Print(View1.Image);
                    }
                }	else {
                    printForm = new Print(View1.Image);
                }
                // printForm stays null only when the multi-page prompt is cancelled.
                if(printForm!=null){printForm.Show();}
            } catch(System.Exception ex) {
                repError("Error Printing",ex.ToString());
            }
        }

////////////////////////////////////////mnEmail_Click////////////////////////////
        private void mnEmail_Click(object sender, System.EventArgs e) {
            // Only offers to save unsaved changes; nothing else happens here.
            if(!Saved){SaveOption(false,null);}
        }

////////////////////////////////////////mnUndo_Click////////////////////////////
        private void mnUndo_Click(object sender, System.EventArgs e) {
          	// Undo and redo both change the image, so the form is marked unsaved even when the
          	// undo stack was empty.
          	View1.Undos.Undo();
            Saved=false;
        }

////////////////////////////////////////mnRedo_Click////////////////////////////
        private void mnRedo_Click(object sender, System.EventArgs e) {
          	View1.Undos.Redo();
            Saved=false;
        }

////////////////////////////////////////mnCut_Click////////////////////////////
        private void mnCut_Click(object sender, System.EventArgs e) {
            // Copies the selected rectangle to the clipboard and blanks that area in the image.
            if(View1.Image==null) {return;}
          	// The undo point is recorded before anything changes. It is recorded even with no
          	// active selection, when nothing is cut.
          	View1.Undos.Add("Cut image",true);
            if(recSelect1.Active) {
          		// The crop is a separate image holding only the selection bounds. It is copied to
          		// the clipboard and then disposed, so the displayed image is untouched up to this
          		// point.
          		Atalasoft.Imaging.AtalaImage newImage=new Atalasoft.Imaging.ImageProcessing.CropCommand(View1.Selection.Bounds).ApplyToImage(View1.Image);
              		newImage.CopyToClipboard(this.Handle);
              		newImage.Dispose();
              		// The cut area is filled with ControlDark, except on 1bpp indexed images,
              		// which keep their pixels.
              		if(View1.Image.PixelFormat!=Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed){
              		   View1.Image.FillRectangle(View1.Selection.Bounds,SystemColors.ControlDark);
              		} 
          	}
            // Marked unsaved even when no selection was active.
            Saved=false;
        }

////////////////////////////////////////mnCopy_Click////////////////////////////
        private void mnCopy_Click(object sender, System.EventArgs e) {
            // Copies the selection, or the whole image when no selection is active, to the
            // clipboard without changing the image.
            if(View1.Image==null) {return;}
            try{
              	if(recSelect1.Active) {
              		// The cropped copy is temporary and is disposed once it is on the clipboard.
              		Atalasoft.Imaging.AtalaImage newImage=new Atalasoft.Imaging.ImageProcessing.CropCommand(View1.Selection.Bounds).ApplyToImage(View1.Image);
                  		newImage.CopyToClipboard(this.Handle);
                  		newImage.Dispose();
              	} else if(!recSelect1.Active) {
                  	View1.Image.CopyToClipboard(this.Handle);
              	}
            } catch(System.Exception ex) {
                repError("Error Copying",ex.ToString());
            }
        }

////////////////////////////////////////mnPaste_Click////////////////////////////
        private void mnPaste_Click(object sender, System.EventArgs e) {
         try{
            // Resets the mouse tool first. Through clTools this also cancels any rectangle
            // selection.
            mnMouseNone_Click(this,null);
            try{
                // This probe only tests whether the clipboard holds an image. If reading fails,
                // the handler returns silently, and the probe itself is disposed.
                Atalasoft.Imaging.AtalaImage probe = Atalasoft.Imaging.AtalaImage.ImageFromClipboard(this.Handle);
                probe.Dispose();
		} catch{return;}
                // With no image open, the clipboard image simply becomes the image, with no
                // prompt.
                if(View1.Image==null) {
                      View1.Image=Atalasoft.Imaging.AtalaImage.ImageFromClipboard(this.Handle);
                      Saved=false;

            }  else  {
                    
                // The undo point is added before the prompt, so it is recorded even if the user
                // cancels.
                View1.Undos.Add("Paste",true);
                System.Windows.Forms.DialogResult answer=MessageBox.Show("Paste into current image?","Paste into current image?",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
                // Yes pastes the clipboard image as a movable embedded-image annotation on the
                // current layer. It gets PastedImageMenu as its context menu, and the viewer
                // switches to Author interaction so the annotation can be worked with.
                if (answer==DialogResult.Yes){
                    Atalasoft.Imaging.AtalaImage newImage = Atalasoft.Imaging.AtalaImage.ImageFromClipboard(this.Handle);
                    if(newImage!=null) {
                        Atalasoft.Imaging.Annotate.EmbeddedImageAnnotation Newannotation = new Atalasoft.Imaging.Annotate.EmbeddedImageAnnotation(newImage.GetBitmap());
                        newImage.Dispose();
                        Newannotation.ContextMenu = PastedImageMenu;
                        View1.Annotations.CurrentLayer.Add(Newannotation);
                        View1.Annotations.InteractMode=Atalasoft.Imaging.Annotate.AnnotateInteractMode.Author;
                        Saved=false;
                    }
                } else if(answer==DialogResult.No){
                    // No replaces the whole image with the clipboard image, and Cancel does
                    // nothing.
                    View1.Image=Atalasoft.Imaging.AtalaImage.ImageFromClipboard(this.Handle);
                    Saved=false;
                }
            }
         }catch(System.Exception ex) {
                repError("Error Pasting",ex.ToString());
              }
        }

////////////////////////////////////////mnDelete_Click////////////////////////////
        private void mnDelete_Click(object sender, System.EventArgs e) {
            // Deleting is handled entirely by delFile.
            delFile();
        }

//////////////////////////////AA
        private void clAlias() {
            // Unchecks all three antialias items. Each antialias handler calls this first, so
            // exactly one item ends up checked.
            mnAANone.Checked = false;
            mnAAGrey.Checked = false;
            mnAAFull.Checked = false;
        }

//////////////////////////////////////////mnAANone_Click/////////////////////////
        private void mnAANone_Click(object sender, System.EventArgs e) {
          	clAlias();
          	// antialiasSetting takes one of "None", "Grey" or "Full", matching the viewer mode set
          	// below, and UpdateSettings is called after both have changed.
          	antialiasSetting="None";
            mnAANone.Checked = true;
            View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.None;
            UpdateSettings();
       }

 //////////////////////////////////////////mnAAGrey_Click/////////////////////////
        private void mnAAGrey_Click(object sender, System.EventArgs e) {
          	clAlias();
            antialiasSetting="Grey";
            mnAAGrey.Checked = true;
            View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.ScaleToGray;
            UpdateSettings();
        }

 //////////////////////////////////////////mnAAFull_Click/////////////////////////
        private void mnAAFull_Click(object sender, System.EventArgs e) {
          	clAlias();
          	antialiasSetting="Full";
            mnAAFull.Checked = true;
            View1.AntialiasDisplay = Atalasoft.Imaging.WinControls.AntialiasDisplayMode.Full;
            UpdateSettings();
        }

//////////////////////////Zoom
        private void clZoom() {
            // Unchecks all five fit items, so that after any fit handler only its own item is
            // checked.
            mnFitNone.Checked = false;
            mnFitBest.Checked = false;
            mnFitHeight.Checked = false;
            mnFitWidth.Checked = false;
            mnBestShrink.Checked = false;
        }

 //////////////////////////////////////////mnFitNone_Click/////////////////////////
        private void mnFitNone_Click(object sender, System.EventArgs e) {
          	clZoom();
            // fitMode takes one of "None", "Shrink", "Best", "Width" or "Height", matching the
            // AutoZoom mode that each handler sets.
            fitMode="None";
            mnFitNone.Checked = true;
            View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.None;
          	UpdateSettings();
       }

  //////////////////////////////////////////mnBestShrink_Click/////////////////////////
        private void mnBestShrink_Click(object sender, System.EventArgs e) {
          	clZoom();
            fitMode="Shrink";
            mnBestShrink.Checked = true;
            // BestFitShrinkOnly fits large images to the view but does not enlarge small ones,
            // unlike BestFit.
            View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFitShrinkOnly;
          	UpdateSettings();
       }
      
//////////////////////////////////////////mnFitBest_Click/////////////////////////
        private void mnFitBest_Click(object sender, System.EventArgs e) {
          	clZoom();
          	fitMode="Best";
            mnFitBest.Checked = true;
            View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
          	UpdateSettings();
        }

   //////////////////////////////////////////mnFitWidth_Click/////////////////////////
        private void mnFitWidth_Click(object sender, System.EventArgs e) {
           	clZoom();
           	fitMode="Width";
            mnFitWidth.Checked = true;
            View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.FitToWidth;
          	UpdateSettings();
       }

//////////////////////////////////////////mnFitHeight_Click/////////////////////////
        private void mnFitHeight_Click(object sender, System.EventArgs e) {
           	clZoom();
           	fitMode="Height";
            mnFitHeight.Checked = true;
            View1.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.FitToHeight;
          	UpdateSettings();
       }

///////////////////////////Tools
        private void clTools() {
            // Puts every mouse tool back to its off state. Menu checks and toolbar buttons are
            // reset together, the rectangle selection is deactivated and cancelled, the viewer
            // selection is cleared, the tool is set to None, and null is passed to
            // CreateAnnotation. Each tool handler calls this first, so only one tool is ever
            // marked active.
            mnMouseNone.Checked= false;
            tbPoint.Pushed = false;
            mnMouseMagnifier.Checked= false;
            magnifierButton.Pushed = false;
            mnMouseReview.Checked = false;
            tbReview.Pushed= false;
            mnMouseZoom.Checked = false;
            tbZoom.Pushed = false;
            mnMouseArea.Checked= false;
            tbZoomArea.Pushed = false;
            mnMousePan.Checked= false;
            panButton.Pushed = false;
            tbSelect.Pushed=false;
            recSelect1.Active=false;
            recSelect1.Cancel();
            
            // After this, recSelect1 is inactive. mnCopy then copies the whole image, and mnCut
            // copies nothing.
            View1.Selection=null;
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.None;
            View1.Annotations.CreateAnnotation(null);
        }

//////////////////////////////////////////mnMouseMagnifier_Click/////////////////////////
        private void mnMouseMagnifier_Click(object sender, System.EventArgs e) {
            clTools();
           	magnifierButton.Pushed = true;
          	mnMouseMagnifier.Checked = true;
            // The magnifier is a 100 by 100 lens whose zoom is 10 above the view zoom; at a view
            // zoom of 1 it magnifies at 11.
            View1.Magnifier.Size=new Size(100,100);
            View1.Magnifier.Zoom=View1.Zoom+10;
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.Magnifier;
        }
       

//////////////////////////////////////////mnMouseReview_Click/////////////////////////
        private void mnMouseReview_Click(object sender, System.EventArgs e) {
            clTools();
           	tbReview.Pushed = true;
          	mnMouseReview.Checked = true;
            // Review uses the same Magnifier tool as mnMouseMagnifier_Click, with a larger 150 by
            // 150 lens fixed at zoom 0.5.
            View1.Magnifier.Size=new Size(150,150);
            View1.Magnifier.Zoom=0.5;
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.Magnifier;
        }
       
 //////////////////////////////////////////mnMouseNone_Click/////////////////////////
        private void mnMouseNone_Click(object sender, System.EventArgs e) {
            clTools();
           	tbPoint.Pushed = true;
          	mnMouseNone.Checked = true;
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.None;
        }

//////////////////////////////////////////mnMouseZoom_Click/////////////////////////
        private void mnMouseZoom_Click(object sender, System.EventArgs e) {
            clTools();
          	// Auto-fit is switched to None, with its menu check moved, before the zoom tool takes
          	// over. mnFitNone_Click does not call clTools, so the tool reset above survives.
          	mnFitNone_Click(this,null);
           	tbZoom.Pushed = true;
          	mnMouseZoom.Checked = true;
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.Zoom;
       	}

//////////////////////////////////////////mnZFit_Click/////////////////////////
        private void mnZFit_Click(object sender, System.EventArgs e) {
          	  // Same effect as choosing Best fit from the fit menu.
          	  mnFitBest_Click(this,null);
      	}

//////////////////////////////////////////mn20_Click/////////////////////////
        private void mn20_Click(object sender, System.EventArgs e) {
           	// Each preset first switches auto-fit to None and then sets a fixed scale. Here 0.2 is
           	// 20 percent, and the later presets use 0.5, 1, 2 and 5.
           	mnFitNone_Click(this,null);
           	View1.Zoom=0.2;
      	}

//////////////////////////////////////////mn50_Click/////////////////////////
        private void mn50_Click(object sender, System.EventArgs e) {
            mnFitNone_Click(this,null);
            View1.Zoom=0.5;
      	}

//////////////////////////////////////////mn100_Click/////////////////////////
        private void mn100_Click(object sender, System.EventArgs e) {
            mnFitNone_Click(this,null);
            View1.Zoom=1;
      	}

//////////////////////////////////////////mn200_Click/////////////////////////
        private void mn200_Click(object sender, System.EventArgs e) {
            mnFitNone_Click(this,null);
            View1.Zoom=2;
      	}

//////////////////////////////////////////mn500_Click/////////////////////////
        private void mn500_Click(object sender, System.EventArgs e) {
            mnFitNone_Click(this,null);
            View1.Zoom=5;
      	}

	
//////////////////////////////////////////mnMousePan_Click/////////////////////////
        private void mnMousePan_Click(object sender, System.EventArgs e) {
           	clTools();
         	// Only the pan button and menu item are marked active, since clTools has cleared every
         	// other tool.
         	panButton.Pushed = true;
          	mnMousePan.Checked = true;
          	View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.Pan;
       	}

//////////////////////////////////////////mnMouseArea_Click/////////////////////////
        private void mnMouseArea_Click(object sender, System.EventArgs e) {
           	clTools();
            tbZoomArea.Pushed = true;
            mnMouseArea.Checked = true;
            // Auto-fit is turned off before the ZoomArea tool is set, as with the plain zoom tool.
            mnFitNone_Click(this,null);
            View1.MouseTool = Atalasoft.Imaging.WinControls.MouseToolType.ZoomArea;
       }


 /////////////////////////////////mnAddNoise_Click/////////////////////////
        private void mnAddNoise_Click(object sender, System.EventArgs e) {
            // Each filter menu passes a fixed selector number to Filter, which chooses the
            // operation. This handler passes 5, Sharpen passes 1 and Blur passes 2.
            Filter(5);
        }
 /////////////////////////////////mnDust_Click/////////////////////////
        private void mnDust_Click(object sender, System.EventArgs e) {
            Filter(3);
        }
 /////////////////////////////////mnEmbos_Click/////////////////////////
        private void mnEmbos_Click(object sender, System.EventArgs e) {
            Filter(4);
        }
 /////////////////////////////////mnSharpen_Click/////////////////////////
        private void mnSharpen_Click(object sender, System.EventArgs e) {
            Filter(1);
        }
 /////////////////////////////////mnRedeye_Click/////////////////////////
        private void mnRedeye_Click(object sender, System.EventArgs e) {
            Filter(6);
        }
 /////////////////////////////////mnBlur_Click/////////////////////////
        private void mnBlur_Click(object sender, System.EventArgs e) {
            // Blur is skipped when there is no image or the image is 1bpp indexed. The other
            // filter handlers here pass their number on without such checks.
            if(View1.Image!=null && View1.Image.PixelFormat!=Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed) {
                Filter(2);
            }
        }

 /////////////////////////////////mnBrightContr_Click/////////////////////////
        private void mnBrightContr_Click(object sender, System.EventArgs e) {
            Filter(7);
        }
 /////////////////////////////////mnSaturation_Click/////////////////////////
        private void mnSaturation_Click(object sender, System.EventArgs e) {
            Filter(8);
        }
/////////////////////////////////mnAuto_Click/////////////////////////
        private void mnAuto_Click(object sender, System.EventArgs e) {
            Filter(9);
        }
/////////////////////////////////mnSepia_Click/////////////////////////
        private void mnSepia_Click(object sender, System.EventArgs e) {
            Filter(10);
        }

/////////////////////////////////mnImageDeskew_Click/////////////////////////
        private void mnImageDeskew_Click(object sender, System.EventArgs e) {
            // Deskews only 1bpp indexed images. Any other format is left unchanged without a
            // message.
            try {
                if(View1.Image==null) {return;}
                if(View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed) {
                    progressForm.setText("Deskewing Image...");
                    if(!recSelect1.Active){
                        // With no active selection, the region handed to the deskew command covers
                        // the whole image, starting at (0,0) and sized to the image.
                        Rectangle rect=new Rectangle(0,0,View1.Image.Width,View1.Image.Height);
                        View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCommand(2,4,Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCropMode.CropImage,Color.White,rect),"Deskew Image");
                        Saved=false;
                    } else if(recSelect1.Active){
                        // Same command and settings as above, limited to the selection bounds.
                        // Each branch is applied under the undo label "Deskew Image".
                        View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCommand(2,4,Atalasoft.Imaging.ImageProcessing.Document.AutoDeskewCropMode.CropImage,Color.White,View1.Selection.Bounds),"Deskew Image");
                        Saved=false;
                    }
                }
            } catch(System.Exception ex) {
                repError("Error Deskewing Image",ex.ToString());
            }
        }


/////////////////////////////////mnImageDespeck_Click/////////////////////////
        private void mnImageDespeck_Click(object sender, System.EventArgs e) {
            try{
                if(View1.Image==null) {return;}
                // 1bpp indexed images get DocumentMedianCommand, and every other format gets
                // DespeckleCommand.
                if(View1.Image.PixelFormat==Atalasoft.Imaging.PixelFormat.Pixel1bppIndexed) {
                	Atalasoft.Imaging.ImageProcessing.Document.DocumentMedianCommand median=new Atalasoft.Imaging.ImageProcessing.Document.DocumentMedianCommand(3);
                	// An active rectangle selection limits the command to that region through
                	// RegionOfInterest. Otherwise the whole image is processed.
                	if(recSelect1.Active){median.RegionOfInterest = new Atalasoft.Imaging.ImageProcessing.RegionOfInterest(recSelect1.GetRegion());}
                	// myProgress is attached so the command reports its progress while
                	// progressForm shows the text set below.
                	median.Progress += new Atalasoft.Imaging.ProgressEventHandler(myProgress);
                	progressForm.setText("Removing Noise...");
                	View1.ApplyCommand(median,"Despeckle document");
                	Saved=false;
                } else {
                	Atalasoft.Imaging.ImageProcessing.Filters.DespeckleCommand despeckle=new Atalasoft.Imaging.ImageProcessing.Filters.DespeckleCommand();
                	// The selection region and the progress handler work the same way as in the
                	// 1bpp branch.
                	if(recSelect1.Active){despeckle.RegionOfInterest = new Atalasoft.Imaging.ImageProcessing.RegionOfInterest(recSelect1.GetRegion());}
                	despeckle.Progress += new Atalasoft.Imaging.ProgressEventHandler(myProgress);
                	progressForm.setText("Removing Noise...");
                	View1.ApplyCommand(despeckle,"Despeckle document");
                	Saved=false;                  	
                }
            } catch(System.Exception ex) {
                repError("Error Despeckling",ex.ToString());
            }
        }

/////////////////////////////////mnInvert_Click/////////////////////////
        private void mnInvert_Click(object sender, System.EventArgs e) {
            // Inverts the colours of the active selection, or of the whole image when no selection
            // is active.
            if(View1.Image==null) {return;}
          	Atalasoft.Imaging.ImageProcessing.Channels.InvertCommand invert=new Atalasoft.Imaging.ImageProcessing.Channels.InvertCommand();
          	// Only this handler's command gets the selection region. Unlike despeckle, no Progress
          	// handler is attached, although the progress text is still set.
          	if(recSelect1.Active){invert.RegionOfInterest = new Atalasoft.Imaging.ImageProcessing.RegionOfInterest(recSelect1.GetRegion());}
          	progressForm.setText("Inverting Image...");
          	View1.ApplyCommand(invert,"Invert image");
          	// Marked unsaved so that close, print and email offer to save.
          	Saved=false;
      }
}
}
