/*
 * Pops up a borderless menu at the mouse position and returns the text of the entry that was
 * clicked. GetChoice builds a 200-pixel-wide form and stacks one cbButton for each string in
 * AllOptionList after a leading "annuler" entry, turning each "%-" entry into a 3-pixel gap. It
 * then blocks in ShowDialog until a button's click handler records that button's text and closes
 * the form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using cbFormObject;


namespace cbFileExplorer2
{
    public class oRightClick
    {
        public List<string> AllOptionList;
        private Form forme;

        public oRightClick()
        {
            AllOptionList = new List<string>();
            
        }

        public string GetChoice()
        {
            forme = new Form();
            
            Size s_buttons = new Size(200 - 2, 25);
            Font fnt = new System.Drawing.Font("lucida console", 10);


            forme.StartPosition = FormStartPosition.Manual;
            forme.FormBorderStyle = FormBorderStyle.None;
            Point point = Cursor.Position;
            forme.Top = point.Y; forme.Left = point.X;
            forme.Width = 200; forme.Height = 1;
            forme.BackColor = Color.DimGray;


            // The list is modified in place, so the inserted entry remains in AllOptionList after
            // the call returns.
            AllOptionList.Insert(0, "annuler");
            foreach (string str in AllOptionList)
            {
                if (str == "%-") { forme.Height += 3; }
                else
                {
                    cbButton p = new cbButton();
                    p.Parent = forme;
                    // Each button is placed at the form's current height, and the height then
                    // grows by the button's height; the form starts 1 pixel high and gets 1 more
                    // at the end, so two entries give 1 + 25 + 25 + 1 = 52.
                    p.Width = s_buttons.Width; p.Height = s_buttons.Height; p.Left = 1; p.Top = forme.Height; forme.Height += p.Height;
                    p.Font = fnt;
                    p.DrawTextToLeft = true;
                    p.Text = str;
                    p.onMouseClick += new System.Windows.Forms.MouseEventHandler(AnyButton_OnMouseClick);
                }
            }
            forme.Height += 1;

            forme.ShowDialog();
            // If the dialog closes without a click, this returns whatever text was recorded last,
            // which is the empty initial value if no button has ever been clicked.
            return ButtonClicked_Text;
        }

        private string ButtonClicked_Text = "";
        private void AnyButton_OnMouseClick(object sender, MouseEventArgs e)
        {
            // The cast holds because cbButton raises its events with itself as sender.
            cbButton p = (cbButton)sender;
            ButtonClicked_Text = p.Text;
            forme.Close();
        }
    }
}
