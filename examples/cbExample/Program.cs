/*
 * Opens a form holding one cbButton, and every click on it builds a new oRightClick menu of four
 * entries, waits on GetChoice and shows the returned entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cbFormObject;
using cbFileExplorer2;

namespace cbExample
{
    //A cbButton whose click opens an oRightClick menu; the chosen entry becomes its text.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form forme = new Form(); forme.Text = "cbExample";
            cbButton bouton = new cbButton();
            bouton.Parent = forme; bouton.Location = new Point(20, 20); bouton.Size = new Size(200, 30); bouton.Text = "Choisir...";
            bouton.onClick += delegate
            {
                // A new menu is made on each click, so entries added to AllOptionList never pile
                // up across clicks.
                oRightClick menu = new oRightClick();
                menu.AllOptionList.AddRange(new string[] { "Ouvrir", "Copier", "%-", "Supprimer" });
                bouton.Text = menu.GetChoice();
            };
            Application.Run(forme);
        }
    }
}
