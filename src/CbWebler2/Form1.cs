/*
 * A minimal web browser window: a WebBrowser fills most of the form beneath a row of back, forward
 * and reload buttons and an address text box. InitializeComponent builds the controls and wires
 * their events from the constructor. The Load handler then attaches the right-click handlers,
 * creates the timer and calls RefreshSize, which also runs on every resize to place the controls
 * from the form's current size. The navigation events keep the address box in step with the
 * browser's Url, and right-clicking Reload toggles a timer that clips the window to a square
 * following the mouse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CbWebler2
{
    public class Form1 : Form
    {


        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            BackButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BackButton_MouseDown);
            ReloadButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ReloadButton_MouseDown);

            // RefreshTimer is created here rather than in InitializeComponent, so it stays null
            // until Load has run; ReloadButton_MouseDown depends on that order.
            RefreshTimer = new Timer();
            RefreshTimer.Interval = 10;
            RefreshTimer.Tick += new EventHandler(RefreshTimer_tick);

            RefreshSize();

            WebBox.ScriptErrorsSuppressed = false;
        }

        private void Form1_SizeChanged(object sender, EventArgs e){ RefreshSize();}
        private void RefreshTimer_tick(object sender, EventArgs e) {
            // On every 10 ms tick the form's Region is rebuilt as a 300x300 square around the
            // cursor, so only that part of the window stays visible; with the cursor at client
            // point (500, 400) the square's left is 500 - 150 + 10 = 360 and its top is 400 - 150
            // + 30 = 280.
            Rectangle cursor = new Rectangle(PointToClient(Cursor.Position), new Size(1, 1));
            //give the location/size for the absolute region.
            Size absRegionSize = new Size(300, 300);
            //Define a rectangle in which the absolute region will be created, so it's centered on the mouse cursor
            Rectangle absRegion = new Rectangle(cursor.X - absRegionSize.Width / 2+10,cursor.Y - absRegionSize.Height / 2+30,absRegionSize.Width,absRegionSize.Height);
            //create a graphics path in that region
            GraphicsPath g = new GraphicsPath();
            //add the rectangle to the graphicspath
            g.AddRectangle(absRegion);
            //finally, create a new region out of the graphics path
            Region r = new Region(g);
            this.Region = r;
        }
        public void RefreshSize()
        {
            WebBox.Top = 40; WebBox.Left = 0;
            // Form Height and Width include the border and title bar, hence the extra
            // subtractions; a form 600 high gives the browser 600 - 40 - 0 - 39 = 521 pixels.
            WebBox.Height = this.Height - WebBox.Top - WebBox.Left-39;
            WebBox.Width = this.Width - 2 * WebBox.Left-17;

            BackButton.Top = 1; BackButton.Left = 1; BackButton.Text = "<-----\\";
            NextButton.Top = BackButton.Top;NextButton.Left = BackButton.Left + BackButton.Width + 1;NextButton.Text = "\\----->";
            ReloadButton.Top = NextButton.Top; ReloadButton.Left = NextButton.Left + NextButton.Width + 1; ReloadButton.Text = "Reload";
            
            PathTextBox.Top = 8; PathTextBox.Left = ReloadButton.Left + ReloadButton.Width + 5; PathTextBox.Width = this.Width - PathTextBox.Left-25;
            OptionButton.Top = ReloadButton.Top; OptionButton.Left = PathTextBox.Left + PathTextBox.Width + 1;
            OptionButton.Visible = false;
        }
        private void BackButton_Click(object sender, EventArgs e) {WebBox.GoBack(); }
        private void BackButton_MouseDown(object sender, MouseEventArgs e)
        {if (e.Button == MouseButtons.Right)
            {
                // Right-clicking Back shows the current page's raw HTML in a message box.
                MessageBox.Show(WebBox.DocumentText);
            }
        }
        private void NextButton_Click(object sender, EventArgs e) { WebBox.GoForward(); }
        private void ReloadButton_Click(object sender, EventArgs e) { WebBox.Refresh(); }
        private void ReloadButton_MouseDown(object sender, MouseEventArgs e){
            if(e.Button == MouseButtons.Right) {
                // A second right-click stops the timer, and the parameterless Region is infinite,
                // so the whole window becomes visible again.
                if (!RefreshTimer.Enabled) RefreshTimer.Start();
                else { RefreshTimer.Stop(); this.Region = new System.Drawing.Region(); }
            }
        }
        private void OptionButton_Click(object sender, EventArgs e) { }
        private void PathTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode){
                // Only Enter is handled, and the typed text goes to Navigate unchanged.
                case Keys.Enter: WebBox.Navigate(PathTextBox.Text);break;
            }
        }
        /// <summary>
        /// Navigating fires before the new page loads, so the box briefly shows the address being
        /// left; the null check covers the very first navigation, when no Url exists yet.
        /// </summary>
        private void WebBox_Navigating(object sender, WebBrowserNavigatingEventArgs e) { if (WebBox.Url!=null) { PathTextBox.Text = WebBox.Url.ToString(); } }
        private void WebBox_Navigated(object sender, WebBrowserNavigatedEventArgs e)    { PathTextBox.Text = WebBox.Url.ToString(); }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)){components.Dispose();}
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Timer RefreshTimer;
        private System.Windows.Forms.WebBrowser WebBox;
        private System.Windows.Forms.TextBox PathTextBox;
        private System.Windows.Forms.Button BackButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button ReloadButton;
        private System.Windows.Forms.Button OptionButton;

        private void InitializeComponent()
        {
            this.WebBox = new System.Windows.Forms.WebBrowser();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.BackButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.ReloadButton = new System.Windows.Forms.Button();
            this.OptionButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // WebBox
            // 
            this.WebBox.Location = new System.Drawing.Point(179, 161);
            this.WebBox.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBox.Name = "WebBox";
            this.WebBox.Size = new System.Drawing.Size(391, 250);
            this.WebBox.TabIndex = 0;
            this.WebBox.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.WebBox_Navigated);
            this.WebBox.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.WebBox_Navigating);
            // 
            // PathTextBox
            // 
            this.PathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PathTextBox.Font = new System.Drawing.Font("Lucida Console", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PathTextBox.Location = new System.Drawing.Point(268, 12);
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.Size = new System.Drawing.Size(368, 22);
            this.PathTextBox.TabIndex = 1;
            this.PathTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PathTextBox_KeyDown);
            // 
            // BackButton
            // 
            this.BackButton.Location = new System.Drawing.Point(12, 12);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(50, 36);
            this.BackButton.TabIndex = 2;
            this.BackButton.Text = "BackButton";
            this.BackButton.UseVisualStyleBackColor = true;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(68, 12);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(50, 36);
            this.NextButton.TabIndex = 3;
            this.NextButton.Text = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // ReloadButton
            // 
            this.ReloadButton.Location = new System.Drawing.Point(124, 12);
            this.ReloadButton.Name = "ReloadButton";
            this.ReloadButton.Size = new System.Drawing.Size(50, 36);
            this.ReloadButton.TabIndex = 4;
            this.ReloadButton.Text = "Reload";
            this.ReloadButton.UseVisualStyleBackColor = true;
            this.ReloadButton.Click += new System.EventHandler(this.ReloadButton_Click);
            // 
            // OptionButton
            // 
            this.OptionButton.Location = new System.Drawing.Point(654, 12);
            this.OptionButton.Name = "OptionButton";
            this.OptionButton.Size = new System.Drawing.Size(75, 36);
            this.OptionButton.TabIndex = 5;
            this.OptionButton.Text = "Option";
            this.OptionButton.UseVisualStyleBackColor = true;
            this.OptionButton.Click += new System.EventHandler(this.OptionButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(885, 577);
            this.Controls.Add(this.OptionButton);
            this.Controls.Add(this.ReloadButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.PathTextBox);
            this.Controls.Add(this.WebBox);
            this.Name = "Form1";
            this.Text = "CB Webler 2";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
