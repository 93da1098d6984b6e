/*
 * Menu handlers on the main form that act on the image in View1. They create thumbnails, resize,
 * add text annotations, rotate, flip and change the pixel format, show image information and
 * server settings, and move between, insert and replace pages. They share View1 and its Images
 * collection, pageNum (the 0-based index of the shown page), Pages (the page count), currFile and
 * the Saved flag. Page handlers keep pageNum and Images.Current in step and then call
 * UpdateStatus. The scan paths detach both acquisition callbacks before attaching one, so a scan
 * triggers either the insert callback or the replace callback. Failures are caught and passed to
 * repError with the full exception text.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;

using Atalasoft.Imaging;
using Atalasoft.Twain;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging.ImageProcessing.Effects;
using Atalasoft.Imaging.WinControls;

namespace Compact
{
	public partial class IAForm : BaseForm
	{
		// ################################################################################################
		// thumbnail menu
		// ################################################################################################
		private void mnThumb_Click(object sender, System.EventArgs e)
		{
			// Unsaved changes go through SaveOption first, so the thumbnail dialog gets the image
			// as it stands on disk. The check below uses the non-short-circuit |, which is
			// harmless here because both sides are plain null tests.
			try
			{
				// save current image
				if (!this.Saved)
					this.SaveOption(false, null);

				// check if image exists
				if ((this.currFile == null) | (this.View1.Image == null))
					return;

				// The dialog gets the current page and the file path. Nothing happens unless it
				// closes with OK.
				ThumbDialog tD = new ThumbDialog(this.View1.Image, this.currFile);
				if (tD.ShowDialog() == DialogResult.OK)
				{
					// The thumbnail path is read before Close so it can be shown in the message
					// and opened.
					string tFile = tD.GetThumbPath();
					tD.Close();
		
					if (MessageBox.Show(string.Format("Thumbnail {0} created, \nWould you like to view thumbnail?", tFile), 
						"Thumbnail Created", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{		
						// Opening the thumbnail replaces the current document in the viewer, and
						// the mn100 handler then runs on the new image.
						this.openImage(tFile);
						this.mn100_Click(this, null);
					}
				}
			}
			catch(Exception ex1)
			{
				// Any failure in saving, the dialog or opening is reported here instead of
				// propagating out of the event.
				this.repError("Error creating Thumbnail", ex1.ToString());
			}
		}



		// ################################################################################################
		// resize menu
		// ################################################################################################
		private void mnResize_Click(object sender, System.EventArgs e)
		{
			// Resizing works on every page, not only the shown one. Nothing happens without a
			// loaded image.
			try
			{
				if (this.View1.Image != null)
				{
					ResizeForm RF = new ResizeForm();
		
					int tnum = 0;
					// Each page is handed to the dialog with its 0-based index, so the first page
					// goes in as 0, the second as 1, and so on.
					foreach(AtalaImage AI in this.View1.Images)
					{
						RF.SetImages(AI, tnum);
						tnum++;
					}
		
					RF.ShowDialog(this);
					if (RF.DialogResult == DialogResult.OK)
					{
						// On OK the whole page list is rebuilt from the dialog's output, in the
						// order GetImages returns.
						this.View1.Images.Clear();
						foreach (AtalaImage AI in RF.GetImages())
						{
							this.View1.Images.Add(AI);
						}
						// The resized set replaces every page, and the view and pageNum reset to
						// the first page. Pages is counted again, as after an insert.
						this.pageNum = 0;
						this.Pages = View1.Images.Count;
						this.View1.Images.Current = this.View1.Images[0];
						this.UpdateStatus();
						// The ImageChanged handler is called directly so that whatever depends on
						// the current image updates for the new first page.
						View1_ImageChanged(this, null);
                        View1.Refresh();
					}
		
					// The dialog is closed whether it returned OK or not, and Saved is cleared in
					// both cases.
					RF.Close();
					this.Saved = false;
				}
			}
			catch(Exception ex1)
			{
				this.repError("Error launching resize dialog", ex1.ToString());
			}

		}



		// ################################################################################################
		// Text menu
		// ################################################################################################
		private void mnTextSmall_Click(object sender, System.EventArgs e)
		{
			// All three text sizes build the same annotation and differ only in font size and box
			// size. This one uses an 8-point font and a 170 by 40 box.
			try
			{
				if (this.View1.Image == null)
					return;
				
				// add text area
				TextAnnotation txtbox = new TextAnnotation("Double Click here to edit text.\nRight click and select 'Embed...' or hit 'Enter' to apply text to image",
					new Font(FontFamily.GenericSansSerif,8), this.myBrush);
				// TextMenu and AllowEditing allow the text to be edited by double click and
				// embedded from the context menu, as the placeholder text says.
				txtbox.ContextMenu = this.TextMenu;
				txtbox.CanRotate = true;
				txtbox.AllowEditing = true;

				txtbox.Shadow = true;

				// The box is placed at the top-left of the visible area in image coordinates.
				// Scroll offset is divided by zoom: ScrollPosition.X of -200 at Zoom 2 gives 200 /
				// 2 = 100.
				int txX = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.X) / this.View1.Zoom);
				// A positive scroll offset turns the result negative. For example, X of 50 at Zoom
				// 2 gives -25, which the clamp below raises to 0, the image's left edge.
				if (this.View1.ScrollPosition.X > 0) {txX = -txX;}

				int txY = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.Y) / this.View1.Zoom);
				if (this.View1.ScrollPosition.Y > 0) {txY = -txY;}
	
				// Both coordinates are clamped at 0 so the box never starts left of or above the
				// image.
				if (txX <0){txX =0;}

				if (txY <0){txY =0;}

				txtbox.Location = new PointF(txX, txY);
				// The size is in image units, not screen pixels, so at high zoom the box looks
				// larger on screen.
				txtbox.Size = new SizeF(170, 40);

				txtbox.Visible = true;

				// The box goes into the current annotation layer, and interaction switches to
				// AddAnnotation so the user can work with it at once.
				this.View1.Annotations.CurrentLayer.Add(txtbox);

				this.View1.Annotations.InteractMode = AnnotateInteractMode.AddAnnotation;

				// The mnMouseNone handler runs last, after the annotation mode has been set.
				mnMouseNone_Click(this, null);
			}
			catch(Exception ex1)
			{
				this.repError("Error creating Text box", ex1.ToString());
			}
		}

		/// <summary>
		/// The 16-point variant of the text box, with a 340 by 75 box. It uses the same placement
		/// rule: top-left of the visible area, clamped at 0.
		/// </summary>
		private void mnTextMedium_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.View1.Image == null)
					return;

				TextAnnotation txtbox = new TextAnnotation("Double Click here to edit text.\nRight click and select 'Embed...' or hit 'Enter' to apply text to image",
					new Font(FontFamily.GenericSansSerif, 16), this.myBrush);
				txtbox.ContextMenu = this.TextMenu;
				txtbox.CanRotate = true;
				txtbox.AllowEditing = true;

				txtbox.Shadow = true;

				int txX = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.X) / this.View1.Zoom);
				if (this.View1.ScrollPosition.X > 0) {txX = -txX;}

				int txY = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.Y) / this.View1.Zoom);
				if (this.View1.ScrollPosition.Y > 0) {txY = -txY;}
	
				if (txX <0){txX =0;}

				if (txY <0){txY =0;}

				txtbox.Location = new PointF(txX, txY);
				txtbox.Size = new SizeF(340, 75);

				txtbox.Visible = true;

				this.View1.Annotations.CurrentLayer.Add(txtbox);

				this.View1.Annotations.InteractMode = AnnotateInteractMode.AddAnnotation;

				mnMouseNone_Click(this, null);
			}
			catch(Exception ex1)
			{
				this.repError("Error creating Text box", ex1.ToString());
			}
		}

		/// <summary>
		/// The 48-point variant, with a 1010 by 250 box. Placement, editing and interaction mode
		/// match the small variant.
		/// </summary>
		private void mnTextLarge_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.View1.Image == null)
					return;

				TextAnnotation txtbox = new TextAnnotation("Double Click here to edit text.\nRight click and select 'Embed...' or hit 'Enter' to apply text to image",
					new Font(FontFamily.GenericSansSerif,48), this.myBrush);
				txtbox.ContextMenu = this.TextMenu;
				txtbox.CanRotate = true;
				txtbox.AllowEditing = true;

				txtbox.Shadow = true;

				int txX = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.X) / this.View1.Zoom);
				if (this.View1.ScrollPosition.X > 0) {txX = -txX;}

				int txY = System.Convert.ToInt32(System.Math.Abs(this.View1.ScrollPosition.Y) / this.View1.Zoom);
				if (this.View1.ScrollPosition.Y > 0) {txY = -txY;}
					
				if (txX <0){txX =0;}
				
				if (txY <0){txY =0;}

				txtbox.Location = new PointF(txX, txY);
				txtbox.Size = new SizeF(1010, 250);

				txtbox.Visible = true;

				this.View1.Annotations.CurrentLayer.Add(txtbox);

				this.View1.Annotations.InteractMode = AnnotateInteractMode.AddAnnotation;

				mnMouseNone_Click(this, null);
			}
			catch(Exception ex1)
			{
				this.repError("Error creating Text box", ex1.ToString());
			}
		}

		private void mnRotateC_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;
	
			try
			{	
				// ApplyCommand runs the rotation on the viewer's image. The string is the label
				// for the change, as passed to the viewer. Saved is cleared only if no exception
				// is thrown.
				this.View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Transforms.RotateCommand(90), 
					"Rotate Clockwise 90");
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Rotating Image", ex1.ToString());
			}
		}

		private void mnRotateCC_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				// A 270-degree rotation gives the counter-clockwise quarter turn.
				this.View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Transforms.RotateCommand(270), 
					"Rotate Counter-Clockwise 90");
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Rotating Image", ex1.ToString());
			}
		}

		private void mnRotate180_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				this.View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Transforms.RotateCommand(180), 
					"Rotate 180");	
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Rotating Image", ex1.ToString());
			}
		}

		private void mnFlipH_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				// A horizontal flip mirrors left to right. The vertical flip below mirrors top to
				// bottom. Both clear Saved on success.
				this.View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Transforms.FlipCommand(FlipDirection.Horizontal), 
					"Flip Image Horizontally");	
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Flipping Image", ex1.ToString());
			}
		}

		private void mnFlipV_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				this.View1.ApplyCommand(new Atalasoft.Imaging.ImageProcessing.Transforms.FlipCommand(FlipDirection.Vertical), 
					"Flip Image Vertically");	
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Flipping Image", ex1.ToString());
			}
		}
		
		/// <summary>
		/// Syncs the pixel-format menu checks with the current image. Exactly one item is checked
		/// for the nine listed formats. Any other format leaves the checks as they were, and a null
		/// image does nothing.
		/// </summary>
		private void setPix()
		{
			if (this.View1.Image != null)
			{
				switch (View1.Image.PixelFormat)
				{
					case(PixelFormat.Pixel1bppIndexed):
						this.uncheckAll();
						this.menuBit1.Checked = true;
						break;
					case(PixelFormat.Pixel4bppIndexed):
						this.uncheckAll();
						this.menuBit4.Checked = true;
						break;
					case(PixelFormat.Pixel8bppIndexed):
						this.uncheckAll();
						this.menuBit8.Checked = true;
						break;
					case(PixelFormat.Pixel8bppGrayscale):
						this.uncheckAll();
						this.menuBit8Gray.Checked = true;
						break;
					case(PixelFormat.Pixel16bppGrayscale):
						this.uncheckAll();
						this.menuBit16Gray.Checked = true;
						break;
					case(PixelFormat.Pixel24bppBgr):
						this.uncheckAll();
						this.menuBit24.Checked = true;
						break;
					case(PixelFormat.Pixel32bppBgr):
						this.uncheckAll();
						this.menuBit32.Checked = true;
						break;
					case(PixelFormat.Pixel32bppBgra):
						this.uncheckAll();
						this.menuBit32Alpha.Checked = true;
						break;
					case(PixelFormat.Pixel32bppCmyk):
						this.uncheckAll();
						this.menuBit32Cmyk.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Clears all nine format check marks so that the one set afterward is the only one
		/// checked.
		/// </summary>
		private void uncheckAll()
		{
			this.menuBit1.Checked = false;
			this.menuBit4.Checked = false;
			this.menuBit8.Checked = false;
			this.menuBit8Gray.Checked = false;
			this.menuBit16Gray.Checked = false;
			this.menuBit24.Checked = false;
			this.menuBit32.Checked = false;
			this.menuBit32Alpha.Checked = false;
			this.menuBit32Cmyk.Checked = false;
		}

		/// <summary>
		/// The nine format handlers follow one pattern. Each does nothing when the image is already
		/// in the target format, so no empty undo entry is recorded.
		/// </summary>
		private void mn1_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel1bppIndexed)
			{
				// The undo entry is added before the image is replaced, so undo brings back the
				// previous format. These handlers leave Saved unchanged.
				this.View1.Undos.Add("Change pixel format", true);
				// GetChangedPixelFormat returns a new image in the target format, and assigning it
				// to View1.Image shows it.
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel1bppIndexed);
			}
		}

		private void mn4_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel4bppIndexed)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel4bppIndexed);
			}
		}

		private void mn8_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel8bppIndexed)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel8bppIndexed);
			}
		}

		private void mn8g_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel8bppGrayscale)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel8bppGrayscale);
			}
		}

		private void mn16g_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel16bppGrayscale)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel16bppGrayscale);
			}
		}

		private void mn24_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel24bppBgr)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel24bppBgr);
			}
		}

		private void mn32_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel32bppBgr)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel32bppBgr);
			}
		}

		private void mn32a_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel32bppBgra)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel32bppBgra);
			}
		}

		private void mn32c_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			if (View1.Image.PixelFormat != PixelFormat.Pixel32bppCmyk)
			{
				this.View1.Undos.Add("Change pixel format", true);
				this.View1.Image = this.View1.Image.GetChangedPixelFormat(PixelFormat.Pixel32bppCmyk);
			}
		}
		
		private void mnInfo_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				// Two branches by file extension: PDFs get placeholder text, and other files get
				// values read from the image. The & evaluates both sides, and the null test always
				// passes after the guard above.
				if ((this.View1.Image != null) & (library.fncGetExtension(this.currFile).ToLower() != "pdf"))
				{
					string[] ImgInfo = new string[6];
					for (int i = 0; i < 6; i++)
						ImgInfo[i] = "";

					ImgInfo[0] = "File Name: " + Path.GetFileName(this.currFile);
					// GIF files show fixed text in place of the image's Resolution value.
					if (library.fncGetExtension(this.currFile).ToLower() != "gif")
						ImgInfo[1] = "Resolution: " + this.View1.Image.Resolution.X.ToString()+ " x "  + this.View1.Image.Resolution.Y.ToString()+ " dpi";
					else
						ImgInfo[1] = "Resolution: GIF 72dpi";
					ImgInfo[2] = "Image Size: " + this.View1.Image.Width.ToString()+ " x "  + this.View1.Image.Height.ToString()+ " pixels";
					ImgInfo[3] = "Pixel Format: " + this.View1.Image.PixelFormat.ToString();
					ImgInfo[4] = "Row Stride: " + this.View1.Image.RowStride.ToString();
					ImgInfo[5] = "Colour Depth: " + this.View1.Image.ColorDepth.ToString()+ " bit";

					// The six lines are joined with newlines into one message box.
					MessageBox.Show(ImgInfo[0] +"\n"+ ImgInfo[1] +"\n"+ ImgInfo[2] +"\n"+ ImgInfo[3] +"\n"+ ImgInfo[4] +"\n"+ ImgInfo[5], "Image Information");
				}
				else if ((this.View1.Image != null) & (library.fncGetExtension(this.currFile).ToLower() == "pdf"))
				{
					string[] ImgInfo = new string[6];
					for (int i = 0; i < 6; i++)
						ImgInfo[i] = "";

					ImgInfo[0] = "File Name: " + Path.GetFileName(this.currFile);
					// The PDF branch shows the file name with "PDF" in place of every image
					// property.
					ImgInfo[1] = "Resolution: PDF";
					ImgInfo[2] = "Image Size: PDF";
					ImgInfo[3] = "Pixel Format: PDF";
					ImgInfo[4] = "Row Stride: PDF";
					ImgInfo[5] = "Colour Depth: PDF";

					MessageBox.Show(ImgInfo[0] +"\n"+ ImgInfo[1] +"\n"+ ImgInfo[2] +"\n"+ ImgInfo[3] +"\n"+ ImgInfo[4] +"\n"+ ImgInfo[5], "Image Information");
				}

			}
			catch(Exception ex1)
			{
				this.repError("Error retrieving image information", ex1.ToString());
			}
		}
		
		
		#region Server menu functions
		private void mnServer_Click(object sender, System.EventArgs e)
		{
			// Server settings can only be changed in the Pro edition. In every other
			// edition these menu items do nothing.
			if (IAver == Licensing.version.Pro)
			{
				// The dialog is seeded with the current server name and the port as a string.
				Server tServer = new Server(SERVER_NAME, PORT_NUM.ToString());
				if (tServer.ShowDialog() == DialogResult.OK)
					this.UpdateSettings(tServer.GetServer(), tServer.GetPort());
	
				// The name and port are copied back from the dialog even when it was cancelled,
				// and ErrorConnect then runs in both cases.
				SERVER_NAME = tServer.GetServer();
				PORT_NUM = tServer.GetPort();
				this.ErrorConnect();
			}
		}

		private void mnBuffering_Click(object sender, System.EventArgs e)
		{
			// Toggles the buffering check. Outside the Pro edition the click is ignored and the
			// check does not change.
			if (IAver == Licensing.version.Pro)
			{
				if (!mnBuffering.Checked)
					mnBuffering.Checked = true;
			
				else if (mnBuffering.Checked)
					mnBuffering.Checked = false;
			
				// This UpdateSettings overload takes no arguments, unlike the one the server
				// dialog calls with a name and port.
				this.UpdateSettings();
			}
		}
		#endregion


		#region Image navigation functions
		private void mnNext_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;
	
			try
			{
				// pageNum stops at Pages-1. On the last page only the status is refreshed.
				if (pageNum < (Pages-1))
				{
					pageNum++;
					// Saved is captured before the move and restored after, so whatever MoveNext
					// triggers, changing pages never changes the saved state.
					bool tSaved = this.Saved;
					this.View1.Images.MoveNext();
					this.Saved = tSaved;
				}
				this.UpdateStatus();
			}
			catch(Exception ex1)
			{
				this.repError("Error in Next Page button", ex1.ToString());
			}
		}

		private void mnPrev_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				// Stops at index 0, mirroring the Next handler, and restores Saved the same way.
				if (pageNum > 0)
				{
					pageNum--;
					bool tSaved = this.Saved;
					this.View1.Images.MovePrevious();
					this.Saved = tSaved;
				}
				this.UpdateStatus();
			}
			catch(Exception ex1)
			{
				this.repError("Error in Prev Page button", ex1.ToString());
			}
		}

		private void mnFirst_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			// First and Last set pageNum and Images.Current directly. Unlike Next and Prev, they
			// do not preserve Saved around the change.
			this.pageNum = 0;
			this.View1.Images.Current = this.View1.Images[pageNum];
			this.UpdateStatus();
		}

		private void mnLast_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			// Last page is index Pages-1. With 5 pages that is index 4.
			this.pageNum = Pages-1;
			this.View1.Images.Current = this.View1.Images[pageNum];
			this.UpdateStatus();
		}

		private void mnGoto_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			PageNum pg = new PageNum(Pages, "Go To Page:");

			// The dialog's value is 1-based and pageNum is 0-based, so page 3 becomes index 2. A
			// cancelled dialog stays on the current page.
			if (pg.ShowDialog() == DialogResult.OK)
				this.pageNum = (int) pg.numPage.Value-1;
			// The page value is already read, so the dialog can be disposed before the viewer
			// moves.
			pg.Dispose();
			// Current is set from pageNum whatever the dialog returned. A cancelled dialog
			// therefore reselects the page already shown.
			this.View1.Images.Current = this.View1.Images[pageNum];

			this.UpdateStatus();
		}

		private void mnInsert_Click(object sender, System.EventArgs e)
		{
			if (View1.Image == null)
				return;

			try
			{
				// The dialog's Yes result means File, No means scan, and any other result cancels.
				CustomDialog iMenu = new CustomDialog("Insert", "Insert Image from:", "&File", "&scan", "&Cancel");
				DialogResult fRes = iMenu.ShowDialog();
				if (fRes == DialogResult.Yes)
				{
					if (this.openFileDialog.ShowDialog() == DialogResult.OK)
					{
						AtalaImage myImage = new AtalaImage(this.openFileDialog.FileName);
						// The loaded image goes right after the current page. pageNum itself is
						// not changed.
						this.View1.Images.Insert(pageNum+1, myImage);

						// Pages is recounted from the collection, and both page buttons are
						// enabled because there are now at least two pages.
						this.Pages = View1.Images.Count;
						this.tbNextPage.Enabled = true;
						this.tbPrevPage.Enabled = true;
		
						this.Saved = false;						
					}
				}
				else if (fRes == DialogResult.No)
				{			
					Device imgSource = this.acquisition2.ShowSelectSource();  

					// The scan source is set up to show its own interface.
					imgSource.ModalAcquire = true;
					imgSource.HideInterface = false;
					// Both callbacks are removed before the insert one is attached, so repeated
					// scans do not stack handlers or leave the replace callback active.
					acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Insert);
					acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Replace);
					acquisition2.ImageAcquired += new ImageAcquiredEventHandler(OnImageAcquired_Insert);			
					// The scanned image arrives through OnImageAcquired_Insert, not as a return
					// value here.
					imgSource.Acquire();
				}
			}
			catch(Exception ex1)
			{
				this.repError("Error Inserting Page", ex1.ToString());
			}
			finally
			{
				// UpdateStatus runs on every path, including cancel and failure.
				this.UpdateStatus();
			}
		}

		/// <summary>
		/// Runs once for each image the source delivers. The Bitmap is converted and inserted after
		/// the page at pageNum as it stands when the image arrives.
		/// </summary>
		private void OnImageAcquired_Insert(object sender, AcquireEventArgs e)
		{			
			try
			{
				View1.Images.Insert(this.pageNum+1, AtalaImage.FromBitmap(e.Image));	
				this.Pages = View1.Images.Count;
				this.tbNextPage.Enabled = true;
				this.tbPrevPage.Enabled = true;
		
				this.Saved = false;
			}
			catch(Exception ex1)
			{
				repError("Scanning Failed", ex1.ToString());
			}
		}

		private void mnReplace_Click(object sender, System.EventArgs e)
		{
			if (this.View1.Image == null)
				return;

			try
			{
				CustomDialog rMenu = new CustomDialog("Replace", "Replace Page with:", "&File", "&Scan", "&Cancel");
				DialogResult fRes = rMenu.ShowDialog();
				if (fRes == DialogResult.Yes)
				{
					if (this.openFileDialog.ShowDialog() == DialogResult.OK)
					{	
						AtalaImage myImage = new AtalaImage(this.openFileDialog.FileName);
						// The undo entry comes before Replace so the old page can be restored.
						// Replace acts on the current page.
						this.View1.Undos.Add("Replace Page", true);
						this.View1.Images.Replace(myImage);
					}
				}
				else if (fRes == DialogResult.No)
				{			
					// As with insert, the callbacks are swapped so only OnImageAcquired_Replace
					// handles this scan. ModalAcquire is not set on this path.
					Device imgSource = this.acquisition2.ShowSelectSource();  
					imgSource.HideInterface = false;
					acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Insert);
					acquisition2.ImageAcquired -= new ImageAcquiredEventHandler(OnImageAcquired_Replace);
					acquisition2.ImageAcquired += new ImageAcquiredEventHandler(OnImageAcquired_Replace);			
					imgSource.Acquire();
				}
			// Saved is cleared here and again in finally, so every outcome, including cancel or an
			// error, leaves the document marked unsaved.
			this.Saved = false;
			}
			catch(Exception ex1)
			{
				this.repError("Error Replacing Page", ex1.ToString());
			}
			finally
			{
				// The viewer is reset to the page at pageNum before the status refresh.
				this.View1.Images.Current = this.View1.Images[pageNum];
				this.UpdateStatus();
				this.Saved = false;
			}
		}
		#endregion
	}
}
