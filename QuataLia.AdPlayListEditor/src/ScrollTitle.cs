/*
 * Scrolls a string right to left, ticker style, across a borderless window that stays out of the
 * taskbar and whose background is keyed out as transparent. The text is cut into 200-character
 * chunks held by two invisible labels, which serve only as text and position holders; OnPaint
 * draws their text where they sit. The static Instance method builds or reconfigures one shared
 * window, loads the first two chunks and creates the measuring graphics that timer1_Tick later
 * reuses. Each tick moves both labels 3 pixels left. When one label has passed the left edge, it
 * moves behind the other and takes the next chunk, wrapping to the start after a window-width gap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    public class ScrollTitle : Form
    {
        private IContainer components;
        private Label label1;
        private Timer timer1;
        private Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The measuring graphics belong to this overlay's label.
            if (disposing && g1 != null)
            {
                // g1 and g2 are assigned together in every branch of Instance, so the g1 check
                // covers g2 as well. Both fields are static and keep pointing at the disposed
                // objects until Instance replaces them.
                g1.Dispose();
                g2.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both labels stay invisible: Instance sets their text, font, colour and bounds, and
        /// OnPaint draws them. The timer is enabled here, so ticks start once the message loop
        /// runs. TransparencyKey matches the form's default back colour, so only the painted text
        /// shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(208, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(69, 13);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // ScrollTitle
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 38);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ScrollTitle";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "ScrollTitle";
            this.TransparencyKey = SystemColors.Control;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ScrollTitle(int speed)
        {
            InitializeComponent();
            // Double buffering, with all painting done in WM_PAINT, keeps the Refresh on every
            // tick from flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
            // Each tick moves 3 pixels. Speed 1 gives 200 ms per tick, about 15 px/s, and speed 4
            // about 150 px/s. Any other value, 0 included, gives 40 ms, about 75 px/s.
            switch (speed)
            {
                case 1:
                    timer1.Interval = 200;
                    break;
                case 2:
                    timer1.Interval = 150;
                    break;
                case 3:
                    timer1.Interval = 80;
                    break;
                case 4:
                    timer1.Interval = 20;
                    break;
                default:
                    timer1.Interval = 40;
                    break;
            }
        }
        /// <summary>
        /// Index of the 200-character chunk loaded last. After the final chunk it is set to -1, so
        /// the next increment wraps to chunk 0.
        /// </summary>
        static int chunkIndex = 0;
        static string allText = "";
        /// <summary>
        /// Set when the final chunk has been loaded. The next label placed then starts a full
        /// window width further right, and the flag is cleared.
        /// </summary>
        static bool hasTillEnd = false;
        /// <summary>
        /// Left edge of label1 when Instance returns, which equals the window width. A label is
        /// recycled once its right edge is less than this minus the width, which is zero in that
        /// case.
        /// </summary>
        private static int startPosition;
        static ScrollTitle instance;
        /// <summary>
        /// Created on each call and then reused by the timer for measuring. Both come from label1,
        /// and are disposed when replaced or when the overlay is.
        /// </summary>
        private static Graphics g1;
        /// <summary>
        /// Last measured text sizes; widths get 20 pixels of padding on top of them.
        /// </summary>
        private static SizeF s1;
        private static Graphics g2;
        private static SizeF s2;
        /// <summary>
        /// All three branches do the same layout. With no window yet, one is built. A live window
        /// is reused, with its timer interval reset and its graphics replaced. A disposed window is
        /// replaced by a new one. A null scrollStr throws at the Length check.
        /// </summary>
        public static ScrollTitle Instance(Point point, Font font, Color forecolor, string scrollStr, int speed, Point thisPoint, int width, int height)
        {
            if (instance == null)
            {
                chunkIndex = 0;
                instance = new ScrollTitle(speed);
                instance.Location = new Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance.Width = width;
                instance.Height = height;
                instance.label1.Top = instance.label2.Top = 0;
                // Right equals point.X + thisPoint.X + width, so Left comes out as width. For
                // example, point (10,0), thisPoint (100,50) and width 300 give Right 410 and Left
                // 300, so the text enters at the right edge.
                instance.label1.Left = instance.Right - thisPoint.X - point.X;
                instance.label1.Font = instance.label2.Font = font;
                instance.label1.ForeColor = instance.label2.ForeColor = forecolor;
                allText = scrollStr;
                // Text shorter than 200 characters fills label1 whole and already counts as the
                // last chunk. chunkIndex -1 makes label2 reload chunk 0 below, after a one-width
                // gap.
                if (scrollStr.Length >= 200)
                {
                    instance.label1.Text = scrollStr.Substring(0, 200);
                }
                else
                {
                    instance.label1.Text = scrollStr;
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                g1 = instance.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance.label1.Text, instance.label1.Font);
                instance.label1.Width = (int)s1.Width + 20;
                instance.label1.Height = (int)s1.Height;
                if (hasTillEnd)
                {
                    instance.label2.Left = instance.label1.Right + instance.Width;
                    hasTillEnd = false;
                }
                else
                {
                    instance.label2.Left = instance.label1.Right;
                }
                chunkIndex++;
                // For 450 characters: label1 holds characters 0–199, chunkIndex becomes 1, and the
                // remaining 250 characters are at least 200, so label2 takes 200–399. A length
                // that is an exact multiple of 200 leaves an empty final chunk here.
                if (scrollStr.Substring(200 * chunkIndex).Length < 200)
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex);
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                else
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex, 200);
                }
                g2 = instance.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance.label2.Text, instance.label2.Font);
                instance.label2.Width = (int)s2.Width + 20;
                instance.label2.Height = (int)s2.Height;
            }
            else if (!instance.IsDisposed)
            {
                chunkIndex = 0;
                // The same intervals as the constructor's, so a new speed takes effect at once.
                instance.timer1.Interval = speed == 1 ? 200 : speed == 2 ? 150 : speed == 3 ? 80 : speed == 4 ? 20 : 40;
                instance.Location = new Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance.Width = width;
                instance.Height = height;
                instance.label1.Top = instance.label2.Top = 0;
                instance.label1.Left = instance.Right - thisPoint.X - point.X;
                instance.label1.Font = instance.label2.Font = font;
                instance.label1.ForeColor = instance.label2.ForeColor = forecolor;
                allText = scrollStr;
                if (scrollStr.Length >= 200)
                {
                    instance.label1.Text = scrollStr.Substring(0, 200);
                }
                else
                {
                    instance.label1.Text = scrollStr;
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                // The reused window already owns graphics from the earlier call, so they are
                // released before new ones are made.
                g1.Dispose();
                g1 = instance.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance.label1.Text, instance.label1.Font);
                instance.label1.Width = (int)s1.Width + 20;
                instance.label1.Height = (int)s1.Height;
                if (hasTillEnd)
                {
                    instance.label2.Left = instance.label1.Right + instance.Width;
                    hasTillEnd = false;
                }
                else
                {
                    instance.label2.Left = instance.label1.Right;
                }
                chunkIndex++;
                if (scrollStr.Substring(200 * chunkIndex).Length < 200)
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex);
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                else
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex, 200);
                }
                g2.Dispose();
                g2 = instance.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance.label2.Text, instance.label2.Font);
                instance.label2.Width = (int)s2.Width + 20;
                instance.label2.Height = (int)s2.Height;
            }
            else
            {
                chunkIndex = 0;
                instance = new ScrollTitle(speed);
                instance.Location = new Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance.Width = width;
                instance.Height = height;
                instance.label1.Top = instance.label2.Top = 0;
                instance.label1.Left = instance.Right - thisPoint.X - point.X;
                instance.label1.Font = instance.label2.Font = font;
                instance.label1.ForeColor = instance.label2.ForeColor = forecolor;
                allText = scrollStr;
                if (scrollStr.Length >= 200)
                {
                    instance.label1.Text = scrollStr.Substring(0, 200);
                }
                else
                {
                    instance.label1.Text = scrollStr;
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                g1 = instance.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance.label1.Text, instance.label1.Font);
                instance.label1.Width = (int)s1.Width + 20;
                instance.label1.Height = (int)s1.Height;
                if (hasTillEnd)
                {
                    instance.label2.Left = instance.label1.Right + instance.Width;
                    hasTillEnd = false;
                }
                else
                {
                    instance.label2.Left = instance.label1.Right;
                }
                chunkIndex++;
                if (scrollStr.Substring(200 * chunkIndex).Length < 200)
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex);
                    chunkIndex = -1;
                    hasTillEnd = true;
                }
                else
                {
                    instance.label2.Text = allText.Substring(200 * chunkIndex, 200);
                }
                g2 = instance.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance.label2.Text, instance.label2.Font);
                instance.label2.Width = (int)s2.Width + 20;
                instance.label2.Height = (int)s2.Height;
            }
            // Recorded after layout, so the tick threshold stays relative to this call's width.
            startPosition = instance.label1.Left;
            return instance;
        }

        /// <summary>
        /// Both labels move together, and at most one is recycled per tick. label1 is checked
        /// first, so if both are past the edge, label2 waits for the next tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            label1.Left = label1.Left - 3;
            label2.Left = label2.Left - 3;
            if (label1.Right < startPosition - instance.Width || label2.Right < startPosition - instance.Width)
            {
                // Advancing before loading means the chunk after the last one loaded, or chunk 0
                // after a wrap to -1.
                chunkIndex++;
                if (label1.Right < startPosition - instance.Width)
                {
                    if (hasTillEnd)
                    {
                        // Continuing the 450-character example: the chunk loaded last was the
                        // final 50 characters, so this label is placed a window width behind
                        // label2, and that width forms the visible gap between repeats.
                        instance.label1.Left = instance.label2.Right + instance.Width;
                        hasTillEnd = false;
                    }
                    else
                    {
                        instance.label1.Left = instance.label2.Right;
                    }
                    // Same chunk rule as Instance. Fewer than 200 remaining characters means this
                    // is the last chunk, so the index wraps and the next label placed after it
                    // gets the gap.
                    if (allText.Substring(200 * chunkIndex).Length < 200)
                    {
                        instance.label1.Text = allText.Substring(200 * chunkIndex);
                        chunkIndex = -1;
                        hasTillEnd = true;
                    }
                    else
                    {
                        instance.label1.Text = allText.Substring(200 * chunkIndex, 200);
                    }
                    // Reuses the graphics created in Instance; measuring keeps each label's width
                    // equal to its text, so the next label starts where this text ends.
                    s1 = g1.MeasureString(instance.label1.Text, instance.label1.Font);
                    instance.label1.Width = (int)s1.Width + 20;
                    instance.label1.Height = (int)s1.Height;
                }
                else
                {
                    if (hasTillEnd)
                    {
                        instance.label2.Left = instance.label1.Right + instance.Width;
                        hasTillEnd = false;
                    }
                    else
                    {
                        label2.Left = instance.label1.Right;
                    }
                    if (allText.Substring(200 * chunkIndex).Length < 200)
                    {
                        instance.label2.Text = allText.Substring(200 * chunkIndex);
                        chunkIndex = -1;
                        hasTillEnd = true;
                    }
                    else
                    {
                        instance.label2.Text = allText.Substring(200 * chunkIndex, 200);
                    }
                    s2 = g2.MeasureString(instance.label2.Text, instance.label2.Font);
                    instance.label2.Width = (int)s2.Width + 20;
                    instance.label2.Height = (int)s2.Height;
                }
            }
            // Moving invisible labels does not repaint the window, so Refresh forces OnPaint to
            // draw the text at the new positions.
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // Text is drawn without anti-aliasing, so no pixels are blended with the back colour
            // that the transparency key removes.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            using (SolidBrush brush1 = new SolidBrush(label1.ForeColor))
            using (SolidBrush brush2 = new SolidBrush(label2.ForeColor))
            {
                // Draws each label's text at that label's location, since the labels themselves
                // are never shown.
                g.DrawString(label1.Text, label1.Font, brush1, label1.Location);
                g.DrawString(label2.Text, label2.Font, brush2, label2.Location);
            }
        }
    }
}
