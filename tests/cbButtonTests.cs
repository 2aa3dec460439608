/*
 * Checks cbButton and oRightClick by their visible output. A cbButton draws its face into a
 * PictureBox on the parent form, so the tests find that box, raise its protected mouse handlers
 * and read pixel colours from its Image. The menu test expects GetChoice not to return until an
 * entry is clicked, so a WinForms timer ticking during it finds the borderless menu form and
 * clicks an entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cbFileExplorer2;
using cbFormObject;
using Xunit;

namespace cbTests
{
    public class cbButtonTests
    {
        /// <summary>
        /// Single throws when the form holds no PictureBox or more than one, so this also checks
        /// that one cbButton adds exactly one box.
        /// </summary>
        static PictureBox BoxOf(Form f) { return f.Controls.OfType<PictureBox>().Single(); }

        [Fact]
        public void MouseEventsComeFromTheButtonAndChangeItsFace()
        {
            using (Form f = new Form())
            {
                cbButton b = new cbButton();
                b.Parent = f; b.Size = new Size(80, 30); b.BorderColor = Color.Red;
                List<string> seen = new List<string>();
                // The sender must be the cbButton, not the PictureBox that got the raw event.
                b.onMouseDown += (s, e) => { Assert.Same(b, s); seen.Add("down"); };
                b.onMouseUp += (s, e) => { Assert.Same(b, s); seen.Add("up"); };
                b.onMouseClick += (s, e) => { Assert.Same(b, s); seen.Add("click"); };
                PictureBox box = BoxOf(f);

                Assert.Equal(Color.Silver.ToArgb(), ((Bitmap)box.Image).GetPixel(0, 0).ToArgb());
                Ui.Raise(box, "OnMouseEnter", EventArgs.Empty);
                // Hovering paints the corner pixel in BorderColor while the inside at (2, 2) stays
                // silver.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)box.Image).GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Silver.ToArgb(), ((Bitmap)box.Image).GetPixel(2, 2).ToArgb());
                Assert.Equal(Cursors.Hand, box.Cursor);
                Ui.Raise(box, "OnMouseDown", Ui.Mouse(MouseButtons.Left));
                // Pressing turns the inside white, and release followed by click restores silver.
                Assert.Equal(Color.White.ToArgb(), ((Bitmap)box.Image).GetPixel(2, 2).ToArgb());
                Ui.Raise(box, "OnMouseUp", Ui.Mouse(MouseButtons.Left));
                Ui.Raise(box, "OnMouseClick", Ui.Mouse(MouseButtons.Left));
                Assert.Equal(Color.Silver.ToArgb(), ((Bitmap)box.Image).GetPixel(2, 2).ToArgb());
                // The handlers must fire once each, in press, release, click order.
                Assert.Equal(new[] { "down", "up", "click" }, seen);
            }
        }

        [Fact]
        public void HeldMouseRepeatsOnlyAfterTwentyTicksAndStopsOnMouseUp()
        {
            using (Form f = new Form())
            {
                cbButton b = new cbButton();
                b.Parent = f; b.AutoRepeateMouseDown = true;
                int downs = 0;
                b.onMouseDown += (s, e) => downs++;
                PictureBox box = BoxOf(f);

                Ui.Raise(box, "OnMouseDown", Ui.Mouse(MouseButtons.Left));
                Ui.Pump(300);
                // No repeat may come within the first 300 ms of holding.
                Assert.Equal(1, downs);
                // Holding then has up to five seconds to bring at least two repeated presses.
                Ui.Pump(5000, () => downs >= 3);
                Assert.True(downs >= 3);
                Ui.Raise(box, "OnMouseUp", Ui.Mouse(MouseButtons.Left));
                int atUp = downs;
                Ui.Pump(300);
                // Once released, the count must not grow over the next 300 ms.
                Assert.Equal(atUp, downs);
            }
        }

        //The leftmost column of the plain face that holds a text pixel.
        static int FirstTextColumn(bool toLeft)
        {
            // The face is scanned column by column, so the first column with any pixel that is not
            // silver is returned, or -1 on a blank face.
            using (Form f = new Form())
            {
                cbButton b = new cbButton();
                // A 200-pixel face leaves room for centred "WWW" to start well to the right.
                b.Parent = f; b.DrawTextToLeft = toLeft; b.Size = new Size(200, 30); b.Text = "WWW";
                Bitmap face = (Bitmap)BoxOf(f).Image;
                for (int x = 0; x < face.Width; x++)
                    for (int y = 0; y < face.Height; y++)
                        if (face.GetPixel(x, y).ToArgb() != Color.Silver.ToArgb()) return x;
                return -1;
            }
        }

        [Fact]
        public void TextIsCentredUnlessDrawTextToLeft()
        {
            // Left-drawn text should start in columns 0 to 4, and centred text between 60 and 100,
            // which is about half of 200 minus the text width.
            Assert.InRange(FirstTextColumn(true), 0, 4);
            Assert.InRange(FirstTextColumn(false), 60, 100);
        }

        [Fact]
        public void GetChoiceShowsTheEntriesAndReturnsTheClickedOne()
        {
            oRightClick menu = new oRightClick();
            // The "%-" entry gets a PictureBox too, so three entries give three boxes ordered by
            // Top.
            menu.AllOptionList.AddRange(new[] { "Ouvrir", "%-", "Copier" });
            Form opened = null; int boxes = 0, gap = 0;
            Timer t = new Timer(); t.Interval = 50;
            t.Tick += delegate
            {
                // The newest form without a border is taken as the menu.
                opened = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.FormBorderStyle == FormBorderStyle.None);
                // Until the menu is shown, the tick does nothing and the timer keeps running.
                if (opened == null) return;
                t.Stop();
                List<PictureBox> entries = opened.Controls.OfType<PictureBox>().OrderBy(p => p.Top).ToList();
                boxes = entries.Count; gap = entries[2].Top - entries[1].Top;
                // Clicking the third box by position should make GetChoice return "Copier".
                Ui.Raise(entries[2], "OnMouseClick", Ui.Mouse(MouseButtons.Left));
            };
            t.Start();
            Assert.Equal("Copier", menu.GetChoice());
            Assert.Equal(3, boxes);
            // The box after "%-" should sit 28 pixels, that is 25 + 3, below it.
            Assert.Equal(25 + 3, gap);
            // The menu must be hidden once a choice is made.
            Assert.False(opened.Visible);
        }
    }
}
