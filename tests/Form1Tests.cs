/*
 * Drives a CbWebler2 Form1 through its named child controls, calling their protected On...
 * handlers through Ui.Raise. Pages are written into a fresh temporary folder, and the tests check
 * the address box, the WebBrowser text, the layout and the form region that result. xUnit builds a
 * new instance for each test, so each test gets its own form and folder, and Dispose removes both.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CbWebler2;
using Xunit;

namespace cbTests
{
    public class Form1Tests : IDisposable
    {
        Form1 f;
        /// <summary>
        /// A random name keeps the pages of separate runs apart, and Dispose deletes the folder
        /// recursively.
        /// </summary>
        string dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Form1Tests()
        {
            //Mono's WebBrowser then loads the stand-in engine (stubs/mono-webkit) copied beside the tests.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
            Directory.CreateDirectory(dossier);
            // Showing the form puts it in Application.OpenForms, where the message box test tells
            // the two forms apart.
            f = new Form1();
            f.Show();
        }

        public void Dispose() { f.Dispose(); Directory.Delete(dossier, true); }

        /// <summary>
        /// Only direct children are found, and an unknown name gives null, so the first member
        /// access fails the test.
        /// </summary>
        Control C(string name) { return f.Controls[name]; }
        WebBrowser Web { get { return (WebBrowser)C("WebBox"); } }

        string Page(string name, string html)
        {
            string path = Path.Combine(dossier, name);
            File.WriteAllText(path, html);
            return new Uri(path).AbsoluteUri;
        }

        void Go(string address)
        {
            C("PathTextBox").Text = address;
            // Imitates typing the address and pressing Enter in the box.
            Ui.Raise(C("PathTextBox"), "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void ResizingLaysTheBarAndWebAreaAgain()
        {
            // At a width of 700 the box should end at 675, the web area should be 683 wide and
            // start at 40, and OptionButton should be hidden.
            f.Size = new Size(700, 500);
            Assert.Equal(700 - 25, C("PathTextBox").Right);
            Assert.Equal(700 - 17, Web.Width);
            Assert.Equal(40, Web.Top);
            Assert.False(C("OptionButton").Visible);
        }

        [Fact]
        public void EnterLoadsTheAddressAndTheBoxShowsIt()
        {
            string a = Page("a.html", "<html><body>A</body></html>");
            // An upper-case scheme goes in, and the box must show the lower-case canonical address
            // afterwards.
            Go("FILE" + a.Substring(4));
            Assert.Equal(a, C("PathTextBox").Text);
            Assert.Equal("<html><body>A</body></html>", Web.DocumentText);
            // An empty address should load an empty page.
            Go("");
            Assert.Equal("", Web.DocumentText);
        }

        [Fact]
        public void BackAndForwardWalkTheHistory()
        {
            string a = Page("a.html", "A"), b = Page("b.html", "B");
            Go(a); Go(b);
            // After two loads, Back should return to the first page's address and text.
            Ui.Raise(C("BackButton"), "OnClick", EventArgs.Empty);
            Assert.Equal(a, C("PathTextBox").Text);
            Assert.Equal("A", Web.DocumentText);
            Ui.Raise(C("NextButton"), "OnClick", EventArgs.Empty);
            Assert.Equal(b, C("PathTextBox").Text);
            Assert.Equal("B", Web.DocumentText);
        }

        [Fact]
        public void ReloadReadsThePageAgain()
        {
            Go(Page("a.html", "avant"));
            // Rewriting the file after loading shows that Reload reads it again rather than
            // reusing the old text.
            Page("a.html", "apres");
            Ui.Raise(C("ReloadButton"), "OnClick", EventArgs.Empty);
            Assert.Equal("apres", Web.DocumentText);
        }

        [Fact]
        public void RightClickOnBackShowsTheSourceInAMessageBox()
        {
            Go(Page("a.html", "A"));
            Form box = null;
            // The message box blocks Raise, so this timer, ticking inside its modal loop, finds
            // the form that is not f and closes it. If no box appears, Raise returns at once and
            // box stays null.
            Timer t = new Timer(); t.Interval = 50;
            t.Tick += delegate
            {
                box = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o != f);
                if (box != null) { t.Stop(); box.Close(); }
            };
            t.Start();
            Ui.Raise(C("BackButton"), "OnMouseDown", Ui.Mouse(MouseButtons.Right));
            Assert.NotNull(box);
        }

        [Fact]
        public void RightClickOnReloadTurnsTheSpotlightOnAndOff()
        {
            Ui.Raise(C("ReloadButton"), "OnMouseDown", Ui.Mouse(MouseButtons.Right));
            // Waits up to two seconds for the spotlight region to be set.
            Ui.Pump(2000, () => f.Region != null);
            Point souris = f.PointToClient(Cursor.Position);
            using (Graphics g = f.CreateGraphics())
            {
                // The expected bounds come from the real cursor, not the event's (5, 5): a client
                // cursor at (200, 150) gives a 300 by 300 square at (60, 30).
                Assert.Equal(new RectangleF(souris.X - 140, souris.Y - 120, 300, 300), f.Region.GetBounds(g));
                Ui.Raise(C("ReloadButton"), "OnMouseDown", Ui.Mouse(MouseButtons.Right));
                Ui.Pump(100);
                // An infinite region means the second right-click removed the clipping.
                Assert.True(f.Region.IsInfinite(g));
            }
        }
    }
}
