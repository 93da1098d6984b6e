/*
 * Drives the main window's adjustments, filters, text and highlighter tools and embed menus as a
 * user would, then checks the pixels of the viewer's page. Each test writes a fresh image with
 * App.WriteImage (left half red, right half blue) or draws its own, and opens it through Open. It
 * then clicks menu items and toolbar buttons by field name and answers each dialog through a
 * Dialogs callback wrapped around the click that opens it. Mouse and key input go straight to the
 * viewer's protected handlers, with image points turned into screen points first. CloseForm then
 * closes whatever form Open left behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Annotate;
using Atalasoft.Imaging.WinControls;
using NUnit.Framework;

namespace Compact.Tests
{
    /// <summary>
    /// The STA apartment is needed because the tests create and drive Windows Forms controls and
    /// their dialogs on the test thread.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class AdjustingTests
    {
        /// <summary>
        /// Open sets it and CloseForm resets it to null, so a test that fails before opening leaves
        /// nothing to close.
        /// </summary>
        private IAForm form;
        /// <summary>
        /// The form's "View1" viewer; every pixel check and every mouse or key event goes through
        /// it.
        /// </summary>
        private AnnotateViewer view;

        private void Open(string file)
        {
            // While the main window starts, the IALite form is answered with OK and every other
            // form gets null; the answerer lasts only for this using block.
            using (new Dialogs(f => f is IALite ? (DialogResult?)DialogResult.OK : null))
                form = App.Start(file);
            view = App.Get<AnnotateViewer>(form, "View1");
        }

        [TearDown]
        public void CloseForm()
        {
            if (form == null) return;
            // Message boxes raised while the form closes and is disposed get No, so closing a
            // changed image does not stop at a prompt.
            using (Dialogs.MessageBoxes(DialogResult.No))
            {
                form.Close();
                form.Dispose();
            }
            form = null;
        }

        /// <summary>
        /// Reads the stored page in image coordinates, not what is drawn; OnScreen checks the
        /// drawing.
        /// </summary>
        private Color Px(int x, int y)
        {
            return view.Image.GetPixelColor(x, y);
        }

        // Runs act once on the filter dialog when it opens; act presses OK or Cancel itself.
        private static Dialogs FilterDialog(Action<sharpenBlurDialog> act)
        {
            // The done flag lets act run for the first sharpenBlurDialog only, even if the
            // callback sees it again; the callback always returns null, so act's button press does
            // the answering.
            bool done = false;
            return new Dialogs(f =>
            {
                sharpenBlurDialog d = f as sharpenBlurDialog;
                if (d != null && !done)
                {
                    done = true;
                    act(d);
                }
                return null;
            });
        }

        /// <summary>
        /// Returning null lets this serve as the answer inside a Dialogs callback, as in the
        /// thumbnail test; the click does the answering.
        /// </summary>
        private static DialogResult? Press(Form f, string button)
        {
            App.Get<Button>(f, button).PerformClick();
            return null;
        }

        private void Mouse(string handler, PointF imagePoint)
        {
            // ToScreen maps a zero-size rectangle at the image point into screen coordinates;
            // rounding rather than truncating puts a point that lands at 19.6 on pixel 20.
            RectangleF r = (RectangleF)App.Call(view, "ToScreen", new RectangleF(imagePoint, SizeF.Empty));
            App.Call(view, handler, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(r.X), (int)Math.Round(r.Y), 0));
        }

        // A left-button drag through the image points, as the mouse does it on the viewer.
        private void Drag(params PointF[] points)
        {
            // The first point gets both the down and a move, the last both a move and the up, so a
            // single point is a click, which the text tests use to place or select text.
            Mouse("OnMouseDown", points[0]);
            foreach (PointF p in points)
                Mouse("OnMouseMove", p);
            Mouse("OnMouseUp", points[points.Length - 1]);
            // Pump runs the pending window messages before the caller inspects the result.
            App.Pump();
        }

        private void SelectRectangle(int x0, int y0, int x1, int y1)
        {
            // Goes through toolBar2_ButtonClick so the select tool is chosen as a toolbar click
            // chooses it; the drag then spans the two corners in image coordinates.
            App.ClickButton(form, "toolBar2", "tbSelect", "toolBar2_ButtonClick");
            Drag(new PointF(x0, y0), new PointF(x1, y1));
        }

        private void Key(Keys key)
        {
            App.Call(view, "OnKeyDown", new KeyEventArgs(key));
            App.Pump();
        }

        // The colour the viewer draws for an image pixel.
        private Color OnScreen(int x, int y)
        {
            // The half-pixel offset aims at the centre of image pixel (x, y), so at any zoom the
            // screen point lies inside that pixel's drawn area; the whole viewer is rendered into
            // a bitmap of its own size and sampled there.
            RectangleF r = (RectangleF)App.Call(view, "ToScreen", new RectangleF(x + 0.5f, y + 0.5f, 0, 0));
            using (Bitmap b = new Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(b, new Rectangle(0, 0, view.Width, view.Height));
                return b.GetPixel((int)r.X, (int)r.Y);
            }
        }

        private static bool Green(Color c)
        {
            // G must exceed 60 and beat both R and B by more than 40: pure green (0, 128, 0)
            // counts, while red, blue, white and black do not.
            return c.G > 60 && c.G > c.R + 40 && c.G > c.B + 40;
        }

        private static int GreenOn(AtalaImage page)
        {
            // Counts over the whole page, so a later count also includes marks embedded earlier.
            int n = 0;
            for (int y = 0; y < page.Height; y++)
                for (int x = 0; x < page.Width; x++)
                    if (Green(page.GetPixelColor(x, y))) n++;
            return n;
        }

        [Test]
        public void BrightnessDialogPreviewsThenOkBrightensTheImageWithAnUndoStep()
        {
            // On a 60 x 40 page, pixel (10, 10) lies in the red half, which ends at x = 30.
            Open(App.WriteImage(App.NewFolder(), "adjust.png", 60, 40));
            Color previewed = Color.Empty, shownDuringPreview = Color.Empty;
            using (FilterDialog(d =>
            {
                Assert.AreEqual("Brightness and Contrast", d.Text);
                App.Get<TrackBar>(d, "tbBrightness").Value = 60;
                // Apply previews into the dialog's own viewer WV1 while the main viewer keeps the
                // old page, which shownDuringPreview captures.
                Press(d, "btnApply");
                previewed = App.Get<WorkspaceViewer>(d, "WV1").Image.GetPixelColor(10, 10);
                shownDuringPreview = Px(10, 10);
                Press(d, "btnOk");
            }))
                App.Click(form, "mnBrightContr");
            Assert.AreEqual(Color.Red.ToArgb(), shownDuringPreview.ToArgb());
            // Brightness 60 lifts G and B of pure red from 0 to 153, which is 60 percent of 255,
            // while R stays at 255.
            Assert.AreEqual(Color.FromArgb(255, 153, 153).ToArgb(), previewed.ToArgb());
            Assert.AreEqual(previewed.ToArgb(), Px(10, 10).ToArgb());
            // Undo must bring back red, so OK recorded the filter as an undo step.
            App.Click(form, "mnUndo");
            Assert.AreEqual(Color.Red.ToArgb(), Px(10, 10).ToArgb());
        }

        [Test]
        public void FilterWithASelectionChangesOnlyTheSelectedRegion()
        {
            // On an 80 x 60 page the red half covers x from 0 to 39.
            Open(App.WriteImage(App.NewFolder(), "region.png", 80, 60));
            SelectRectangle(5, 5, 30, 30);
            Rectangle sel = App.Get<RectangleSelection>(form, "recSelect1").Bounds;
            // Proves the drag made a real selection before the filter runs.
            Assert.IsTrue(sel.Width > 10 && sel.Height > 10, sel.ToString());
            using (FilterDialog(d =>
            {
                App.Get<TrackBar>(d, "tbSaturation").Value = 0;
                Press(d, "btnOk");
            }))
                App.Click(form, "mnSaturation");
            // With the selection ending near 30, the point 5 past its lower right corner is still
            // in the red half and must stay pure red, while the centre turns grey (equal R and G)
            // at saturation 0.
            Color inside = Px(sel.X + sel.Width / 2, sel.Y + sel.Height / 2), outside = Px(sel.Right + 5, sel.Bottom + 5);
            Assert.AreEqual(inside.R, inside.G, "grey inside");
            Assert.AreEqual(Color.Red.ToArgb(), outside.ToArgb());
        }

        [Test]
        public void CancelInTheFilterDialogLeavesTheImage()
        {
            Open(App.WriteImage(App.NewFolder(), "cancel.png", 60, 40));
            using (FilterDialog(d =>
            {
                App.Get<TrackBar>(d, "tbBrightness").Value = -80;
                Press(d, "btnApply");
                Press(d, "btnCancel");
            }))
                App.Click(form, "mnBrightContr");
            // Saved still true shows that an applied preview followed by Cancel leaves the
            // document unchanged and not marked as changed.
            Assert.AreEqual(Color.Red.ToArgb(), Px(10, 10).ToArgb());
            Assert.IsTrue(App.Get<bool>(form, "Saved"));
        }

        [Test]
        public void SepiaTonesTheWholeImageBrown()
        {
            Open(App.WriteImage(App.NewFolder(), "sepia.png", 60, 40));
            using (FilterDialog(d =>
            {
                App.Get<RadioButton>(d, "radioButton2").Checked = true;
                Press(d, "btnOk");
            }))
                App.Click(form, "mnSepia");
            // (10, 10) is in the red half and (50, 10) in the blue half; both must come out with R
            // above G above B, whichever colour they started as.
            Color left = Px(10, 10), right = Px(50, 10);
            Assert.IsTrue(left.R > left.G && left.G > left.B, left.ToString());
            Assert.IsTrue(right.R > right.G && right.G > right.B, right.ToString());
        }

        [Test]
        public void InvertInvertsEveryValue()
        {
            Open(App.WriteImage(App.NewFolder(), "invert.png", 60, 40));
            App.Click(form, "mnInvert");
            // Inverting pure red (255, 0, 0) gives cyan (0, 255, 255) and pure blue gives yellow;
            // OnScreen also checks that the viewer redrew the inverted page.
            Assert.AreEqual(Color.Cyan.ToArgb(), Px(10, 10).ToArgb());
            Assert.AreEqual(Color.Cyan.ToArgb(), OnScreen(10, 10).ToArgb());
            Assert.AreEqual(Color.Yellow.ToArgb(), Px(50, 10).ToArgb());
        }

        [Test]
        public void RemoveNoiseRemovesAnIsolatedSpeck()
        {
            // The speck is one black pixel at (20, 15) on a white 40 x 30 page; despeckle must
            // turn it white.
            string file = Path.Combine(App.NewFolder(), "speck.png");
            using (Bitmap b = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.White);
                b.SetPixel(20, 15, Color.Black);
                using (FileStream fs = File.Create(file))
                    b.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
            }
            Open(file);
            App.Click(form, "mnImageDespeck");
            Assert.AreEqual(Color.White.ToArgb(), Px(20, 15).ToArgb());
        }

        // The rows a dark bar covers in its middle columns.
        private int BarRows(int x0, int x1)
        {
            // Pixels darker than 0.5 count; top and bottom collect the extreme dark rows over all
            // columns x0 to x1 - 1, so the result is the height of the band all bars fill
            // together, which a tilt widens.
            int top = int.MaxValue, bottom = -1;
            for (int x = x0; x < x1; x++)
                for (int y = 0; y < view.Image.Height; y++)
                    if (Px(x, y).GetBrightness() < 0.5f)
                    {
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
            return bottom - top + 1;
        }

        [Test]
        public void DeskewStraightensATiltedBlackAndWhitePage()
        {
            string file = Path.Combine(App.NewFolder(), "tilted.png");
            using (Bitmap b = new Bitmap(200, 150))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    // Seven 4-pixel bars 18 apart are drawn about the centre (100, 75) and turned
                    // 5 degrees; straight they would span 112 rows (-54 to +58), and across
                    // columns 30 to 169 the tilt adds about 140 × tan 5° ≈ 12 more.
                    g.TranslateTransform(100, 75);
                    g.RotateTransform(5);
                    for (int i = -3; i <= 3; i++)
                        g.FillRectangle(Brushes.Black, -80, i * 18, 160, 4);
                }
                using (FileStream fs = File.Create(file))
                    b.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
            }
            Open(file);
            // menuBit1 first makes the page 1 bit per pixel, as the next line checks.
            App.Click(form, "menuBit1");
            Assert.AreEqual(PixelFormat.Pixel1bppIndexed, view.Image.PixelFormat);
            int before = BarRows(30, 170);
            App.Click(form, "mnImageDeskew");
            Assert.IsTrue(BarRows(30, 170) < before, before + " rows before");
            // Deskewing keeps the page width of 200.
            Assert.AreEqual(200, view.Image.Width);
        }

        [Test]
        public void TextInTheChosenSizeAndColourIsTypedAndEmbedded()
        {
            Open(App.WriteImage(App.NewFolder(), "text.png", 400, 300));
            // mnGreen sets the colour and mnTextSmall places a text annotation at once, which the
            // count of 1 confirms before any click.
            App.Click(form, "mnGreen");
            App.Click(form, "mnTextSmall");
            Assert.AreEqual(1, view.Annotations.CurrentLayer.Count);
            // A single-point drag clicks at (20, 10); the typed '!' must then end the annotation's
            // Text.
            Drag(new PointF(20, 10));
            App.Call(view, "OnKeyPress", new KeyPressEventArgs('!'));
            StringAssert.EndsWith("!", App.Get<string>(FirstAnnotation(), "Text"));
            // Enter embeds the text: the layer empties and green pixels appear on the page.
            Key(Keys.Enter);
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            int small = GreenOn(view.Image);
            Assert.IsTrue(small > 20, small + " green pixels");
            // GreenOn counts the whole page, small text included, so a total above three times
            // small means the large text alone has more than twice its green pixels.
            App.Click(form, "cmLarge");
            Drag(new PointF(20, 10));
            Key(Keys.Enter);
            Assert.IsTrue(GreenOn(view.Image) > 3 * small, "large text");
        }

        /// <summary>
        /// Returns the first annotation of the current layer, or null when the layer is empty.
        /// </summary>
        private Annotation FirstAnnotation()
        {
            foreach (Annotation a in view.Annotations.CurrentLayer)
                return a;
            return null;
        }

        [Test]
        public void HighlighterStrokeIsBurnedInTheChosenColour()
        {
            Open(App.WriteImage(App.NewFolder(), "draw.png", 100, 80));
            App.Click(form, "mnHighlight");
            App.Click(form, "cmGreen");
            // A horizontal stroke along y = 40 from x = 10 to 45; the empty layer afterwards shows
            // the stroke is embedded as soon as the button comes up.
            Drag(new PointF(10, 40), new PointF(30, 40), new PointF(45, 40));
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            Color c = Px(20, 40);
            // Over red the highlight blends: G above 40 and R between 100 and 200, so the pixel is
            // neither the old pure red nor pure green.
            Assert.IsTrue(c.G > 40 && c.R > 100 && c.R < 200, c.ToString());
            // Row 10 lies off the stroke and stays red.
            Assert.AreEqual(Color.Red.ToArgb(), Px(20, 10).ToArgb());
            App.Click(form, "mnUndo");
            Assert.AreEqual(Color.Red.ToArgb(), Px(20, 40).ToArgb());
        }

        private void AddTextWithToolbar()
        {
            App.ClickButton(form, "toolBar2", "tbAddText", "toolBar2_ButtonClick");
        }

        [Test]
        public void ViewerMenuEmbedsOnThisPageOnAllPagesOrClears()
        {
            Open(App.WriteImage(App.NewFolder(), "pages.png", 400, 300));
            // A clone of the page becomes a second page, so mnBurnAll has two pages to embed on.
            view.Images.Add((AtalaImage)view.Image.Clone());
            App.Click(form, "mnGreen");
            AddTextWithToolbar();
            // mnClearBurn drops the text without embedding it: the layer empties and no green
            // appears.
            App.Click(form, "mnClearBurn");
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            Assert.AreEqual(0, GreenOn(view.Image));
            AddTextWithToolbar();
            App.Click(form, "mnBurn");
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            Assert.IsTrue(GreenOn(view.Image) > 50);
            // Embedding marks the document as changed, and Undo takes the embedded text off the
            // page again.
            Assert.IsFalse(App.Get<bool>(form, "Saved"));
            App.Click(form, "mnUndo");
            Assert.AreEqual(0, GreenOn(view.Image));
            AddTextWithToolbar();
            // With one text on page 1 and, after MoveNext, one on page 2, mnBurnAll must empty
            // both layers and leave green on both pages.
            view.Images.MoveNext();
            AddTextWithToolbar();
            App.Click(form, "mnBurnAll");
            Assert.AreEqual(0, view.Annotations.Layers[0].Count + view.Annotations.Layers[1].Count);
            Assert.IsTrue(GreenOn(view.Images[0]) > 50 && GreenOn(view.Images[1]) > 50);
        }

        [Test]
        public void AnnotationMenuAndKeysEmbedOrRemoveTheSelectedAnnotation()
        {
            Open(App.WriteImage(App.NewFolder(), "embed.png", 400, 300));
            App.Click(form, "mnGreen");
            AddTextWithToolbar();
            // The click at (20, 10) selects the new text so mnRemoveText has something to remove.
            Drag(new PointF(20, 10));
            App.Click(form, "mnRemoveText");
            AddTextWithToolbar();
            Drag(new PointF(20, 10));
            // The Delete key is the second way to remove; the checks after it cover both removals,
            // with nothing left on the layer or on the page.
            Key(Keys.Delete);
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            Assert.AreEqual(0, GreenOn(view.Image));
            AddTextWithToolbar();
            Drag(new PointF(20, 10));
            // mnEmbedText on the selected text embeds it instead of removing it.
            App.Click(form, "mnEmbedText");
            Assert.AreEqual(0, view.Annotations.CurrentLayer.Count);
            Assert.IsTrue(GreenOn(view.Image) > 50);
        }

        [Test]
        public void OpeningAnotherImageOffersToEmbedAndThenToSave()
        {
            string dir = App.NewFolder();
            // The second image is 50 pixels wide, so the width check later shows that it replaced
            // the first.
            string first = App.WriteImage(dir, "first.png", 400, 300), second = App.WriteImage(dir, "second.png", 50, 40);
            Open(first);
            App.Click(form, "mnGreen");
            App.Click(form, "mnTextMedium");
            // Every message box gets Yes: first the offer to embed the pending text, then the
            // offer to save the first image.
            using (Dialogs answers = new Dialogs(f => f.GetType().Name == "MessageBoxForm" ? (DialogResult?)DialogResult.Yes : null))
            {
                App.Call(form, "openImage", second);
                StringAssert.Contains("Text/Highlights/Pasted Images", answers.Seen[0]);
                StringAssert.Contains("Compact", answers.Seen[1]);
            }
            Assert.AreEqual(50, view.Image.Width);
            // The first file on disk must now hold the green text, so the two Yes answers embedded
            // it and then saved over that file.
            using (Bitmap saved = App.Read(first))
                Assert.IsTrue(GreenOn(AtalaImage.FromBitmap(saved)) > 50);
        }

        [Test]
        public void MakeThumbnailWritesASmallerCopyBesideTheImage()
        {
            string file = App.WriteImage(App.NewFolder(), "big.png", 300, 200);
            Open(file);
            // ThumbDialog is confirmed with its OK button and the message box after it gets No;
            // Press returns null, so each form still gets exactly one kind of answer.
            using (Dialogs answers = new Dialogs(f => f is ThumbDialog ? Press(f, "btnOk") : f.GetType().Name == "MessageBoxForm" ? (DialogResult?)DialogResult.No : null))
            {
                App.Click(form, "mnThumb");
                StringAssert.Contains("Thumbnail Created", answers.Seen[0]);
            }
            // The thumbnail goes beside the image, named with "_thumb" after the name and the same
            // extension.
            string thumb = Path.Combine(Path.GetDirectoryName(file), "big_thumb.png");
            using (Bitmap b = App.Read(thumb))
            {
                // 300 x 200 brought down to width 100 is one third, and 200 / 3 = 66.7 rounds to a
                // height of 67.
                Assert.AreEqual(100, b.Width);
                Assert.AreEqual(67, b.Height);
            }
            Assert.IsTrue(new FileInfo(thumb).Length < new FileInfo(file).Length);
        }
    }
}
