/*
 * A custom button drawn as images on a wrapped PictureBox instead of a Control subclass. Three
 * bitmaps are built by RecreateImgs whenever a size, text or color property changes: a normal one,
 * a hover one with a border, and a pressed one on white. Refresh chooses among them from
 * mouse-over and mouse-down flags that the PictureBox event handlers update. Those handlers also
 * re-raise the mouse events with the cbButton as sender, and with AutoRepeateMouseDown set, a 25
 * ms timer re-raises onMouseDown while the button is held, after an initial delay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace cbFormObject
{
    public class cbButton
    {
        private System.Windows.Forms.PictureBox thePictureBox;
        /// <summary>
        /// The counter holds the number of timer ticks since the last press and is reset on every
        /// mouse-down.
        /// </summary>
        private System.Windows.Forms.Timer timerMouseDownRepeater; private int timerMouseDownRepeater_nloop = 0;
        //Given by user
        private System.Drawing.Bitmap img_MouseInControl;
        private System.Drawing.Bitmap img_MouseOutControl;
        private System.Drawing.Bitmap img_MouseInMouseDown;
        /// <summary>
        /// These arguments are saved so that the repeat timer can raise onMouseDown again with the
        /// arguments of the original press.
        /// </summary>
        private System.Windows.Forms.MouseEventArgs save_MouseDownEventArgs;
        //Internal use
        private bool isMouseOnButton;
        private bool isMouseDown;
        public bool AutoRepeateMouseDown;
        /// <summary>
        /// The button appears only once its PictureBox has been given a parent container through
        /// this property.
        /// </summary>
        public Control Parent
        {  get { return thePictureBox.Parent;}
            set{thePictureBox.Parent=value;}
        }

        public Point Location {
          get { return thePictureBox.Location; }
          // Each geometry setter rebuilds all three bitmaps and refreshes, so setting Left and Top
          // separately redraws twice.
          set { thePictureBox.Location=value;RecreateImgs();Refresh(); }
        }
        public Size Size
        {
            get {return thePictureBox.Size; }
            set { thePictureBox.Size = value; RecreateImgs(); Refresh(); }
        }
        public int Top
        {
            get { return thePictureBox.Top; }
            set { thePictureBox.Top = value; RecreateImgs(); Refresh(); }
        }
        public int Left
        {
            get { return thePictureBox.Left; }
            set { thePictureBox.Left = value; RecreateImgs(); Refresh(); }
        }
        public int Width
        {
            get { return thePictureBox.Width; }
            set { thePictureBox.Width = value; RecreateImgs(); Refresh(); }
        }
        public int Height
        {
            get { return thePictureBox.Height; }
            set { thePictureBox.Height = value; RecreateImgs(); Refresh(); }
        }
        string texte;
        public string Text
        {
            get { return texte; }
            set { texte = value; RecreateImgs(); Refresh(); }
        }
        System.Drawing.Font fonte;
        public Font Font
        {
            get { return fonte; }
            set { fonte = value; RecreateImgs(); Refresh(); }
        }
        System.Drawing.Color backcolore;
        public Color BackColor
        {
            get { return backcolore; }
            set { backcolore = value; RecreateImgs(); Refresh(); }
        }
        System.Drawing.Color forecolore;
        public Color ForeColor
        {
            get { return forecolore; }
            set { forecolore = value; RecreateImgs(); Refresh(); }
        }
        System.Drawing.Color bordercolore;
        public Color BorderColor
        {
            get { return bordercolore; }
            set { bordercolore = value; RecreateImgs(); Refresh(); }
        }
        /// <summary>
        /// DrawTextToLeft is a plain field, so changing it redraws nothing until a later property
        /// set calls RecreateImgs.
        /// </summary>
        public bool DrawTextToLeft;

        public event System.EventHandler onClick;
        public event System.Windows.Forms.MouseEventHandler onMouseClick;
        public event System.Windows.Forms.MouseEventHandler onMouseDown;
        public event System.Windows.Forms.MouseEventHandler onMouseUp;
        private void thePictureBox_onClick(object sender, System.EventArgs e) { if (onClick != null) { onClick(this, e); } }
        private void thePictureBox_onMouseClick(object sender, System.Windows.Forms.MouseEventArgs e) { if (onMouseClick != null) { onMouseClick(this, e); } }
        /// <summary>
        /// The press is saved and announced first, and only then does isMouseDown switch the image
        /// to pressed; the repeat count is reset before the timer starts.
        /// </summary>
        private void thePictureBox_onMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) { save_MouseDownEventArgs = e; if (onMouseDown != null) { onMouseDown(this, e); } isMouseDown = true; Refresh(); if(AutoRepeateMouseDown){timerMouseDownRepeater_nloop = 0;timerMouseDownRepeater.Start(); } }
        /// <summary>
        /// Release stops the repeat timer whether or not repetition was enabled.
        /// </summary>
        private void thePictureBox_onMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) { if (onMouseUp != null) { onMouseUp(this, e); } isMouseDown = false; Refresh();timerMouseDownRepeater.Stop(); }
        private void thePictureBox_onMouseEnter(object sender, System.EventArgs e) { if (isMouseOnButton == false) { isMouseOnButton = true; Refresh(); } }
        private void thePictureBox_onMouseLeave(object sender, System.EventArgs e) { if (isMouseOnButton == true) { isMouseOnButton = false; Refresh(); } }

        public cbButton()
        {
            thePictureBox = new System.Windows.Forms.PictureBox();
            // These 2x2 bitmaps are only placeholders: the RecreateImgs call at the end of the
            // constructor disposes and replaces them at the PictureBox's default size, and it
            // checks the still-null pressed image before disposing it.
            img_MouseInControl = new Bitmap(2, 2); img_MouseOutControl = new Bitmap(2, 2);
            isMouseOnButton = false; isMouseDown = false;AutoRepeateMouseDown = false;
            texte = "NoText"; fonte = new System.Drawing.Font("Consolas", 12);
            backcolore = System.Drawing.Color.Silver; forecolore = System.Drawing.Color.Black; bordercolore = System.Drawing.Color.Black;
            DrawTextToLeft = false;

              this.thePictureBox.Click += new System.EventHandler(this.thePictureBox_onClick);
              this.thePictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.thePictureBox_onMouseClick);
              this.thePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.thePictureBox_onMouseDown);
              this.thePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.thePictureBox_onMouseUp);
              this.thePictureBox.MouseEnter += new System.EventHandler(this.thePictureBox_onMouseEnter);
              this.thePictureBox.MouseLeave += new System.EventHandler(this.thePictureBox_onMouseLeave);

              timerMouseDownRepeater = new System.Windows.Forms.Timer();
              this.timerMouseDownRepeater.Interval = 25;
              timerMouseDownRepeater.Tick += new EventHandler(this.timerMouseDownRepeater_Tick);

              RecreateImgs();
        }

        public void Show() {thePictureBox.Show();}
        public void Hide() {thePictureBox.Hide();}
        public void SendToBack(){thePictureBox.SendToBack();}
        public void BringToFront() { thePictureBox.BringToFront(); }
        public void Dispose() { thePictureBox.Dispose(); }

        public void Refresh() {
            // While the pointer is outside, the normal image is shown even if the button is still
            // held, so the pressed image appears only with the pointer over the button.
            if (!isMouseOnButton) { thePictureBox.Image = img_MouseOutControl; thePictureBox.Cursor = System.Windows.Forms.Cursors.Default; }
            else
            {
                if (!isMouseDown) thePictureBox.Image = img_MouseInControl;
                else thePictureBox.Image = img_MouseInMouseDown;
                thePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            } 
            thePictureBox.Refresh();
        }

        private void RecreateImgs() { 
        if(img_MouseInControl!=null){img_MouseInControl.Dispose();}
        if (img_MouseOutControl != null) { img_MouseOutControl.Dispose(); }
        if (img_MouseInMouseDown != null) { img_MouseInMouseDown.Dispose(); }
        // The bitmaps take the PictureBox's current size; a width or height of zero makes the
        // Bitmap constructor throw ArgumentException.
        img_MouseOutControl = new Bitmap(this.Width, this.Height);
        img_MouseInControl = new Bitmap(this.Width, this.Height);
        img_MouseInMouseDown = new Bitmap(this.Width, this.Height);
        Graphics g_fond = Graphics.FromImage(img_MouseOutControl);
        Graphics g_cadre = Graphics.FromImage(img_MouseInControl);
        Graphics g_click = Graphics.FromImage(img_MouseInMouseDown);
        // The pressed image is cleared to white and its text is drawn in black whatever ForeColor
        // is, while BackColor and ForeColor apply only to the normal image.
        g_fond.Clear(this.backcolore); g_click.Clear(Color.White);
          int txt_hei = this.Height / 2; int txt_wid = this.Width / 2;
          SizeF mes=g_fond.MeasureString(texte,fonte);
          // The text is centered by halving the sizes; for a 200x25 button and text measuring
          // 80x15, x = 100 - 40 = 60 and y = 12 - 7 = 5.
          txt_hei -= (int)mes.Height / 2; txt_wid -= (int)mes.Width / 2;
          if (DrawTextToLeft) { txt_wid = 1; }
          PointF po = new PointF(txt_wid, txt_hei);
          System.Drawing.SolidBrush brush_forecolore = new System.Drawing.SolidBrush(this.forecolore);
          System.Drawing.SolidBrush brush_blackcolore = new System.Drawing.SolidBrush(Color.Black);
          g_fond.DrawString(this.texte, this.fonte, brush_forecolore, po);
          g_click.DrawString(this.texte, this.fonte, brush_blackcolore, po);
        // The hover image is a copy of the normal image with a border added, so the normal image
        // must be fully drawn before this copy.
        g_cadre.DrawImage(img_MouseOutControl, new Point(0, 0));
        //draw border
        Pen pen_bordercolore = new Pen(this.bordercolore);
          Point p1=new Point(0,0);
          // The -1 keeps the border on the last pixel row and column, which lie inside the bitmap.
          Point p2=new Point(img_MouseInControl.Width-1,0);
          Point p3=new Point(0,img_MouseInControl.Height-1);
          Point p4=new Point(img_MouseInControl.Width-1,img_MouseInControl.Height-1);
        g_cadre.DrawLine(pen_bordercolore,p1,p2);
        g_cadre.DrawLine(pen_bordercolore,p1,p3);
        g_cadre.DrawLine(pen_bordercolore,p3,p4);
        g_cadre.DrawLine(pen_bordercolore,p2,p4);
        g_click.DrawLine(pen_bordercolore,p1,p2);
        g_click.DrawLine(pen_bordercolore,p1,p3);
        g_click.DrawLine(pen_bordercolore,p3,p4);
        g_click.DrawLine(pen_bordercolore,p2,p4);
        }

        private void timerMouseDownRepeater_Tick(object sender, EventArgs e){
            // Repeats begin only once the count reaches 20, about 20 × 25 = 500 ms after the
            // press, and then fire on every tick; clearing AutoRepeateMouseDown stops the timer at
            // the next tick.
            if (AutoRepeateMouseDown == false) { timerMouseDownRepeater.Stop(); }
            timerMouseDownRepeater_nloop++;
            if (timerMouseDownRepeater_nloop >= 20) { if (onMouseDown != null) { onMouseDown(this, save_MouseDownEventArgs); } }
        }
    }
}
