/*
 * Shows a borderless, semi-transparent colored form placed relative to a parent point, through one
 * shared instance. Instance creates the form on first use or after it has been disposed; otherwise
 * it reuses the live form and reapplies position, size, opacity and color on every call. Callers
 * show or hide the returned form themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    public class ScrollBackForm : Form
    {
        /// <summary>
        /// Shared form that every Instance call returns, replaced only when it is null or already
        /// disposed.
        /// </summary>
        private static ScrollBackForm instance;
        private System.ComponentModel.IContainer components;

        public ScrollBackForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Location is the parent point plus the offset, e.g. parentPoint (100, 50) and thisPoint
        /// (10, 20) give (110, 70); Bmix becomes the form's Opacity.
        /// </summary>
        public static ScrollBackForm Instance(Point parentPoint, double Bmix, Color backcolor, Point thisPoint, int width, int height)
        {
            if (instance == null)
            {
                instance = new ScrollBackForm();
                instance.Location = new Point(parentPoint.X + thisPoint.X, parentPoint.Y + thisPoint.Y);
                instance.Height = height;
                instance.Width = width;
                instance.Opacity = Bmix;
                instance.BackColor = backcolor;
            }
            else
            {
                // A closed form is disposed and cannot be shown again, so a fresh one is built in
                // its place.
                if (!instance.IsDisposed)
                {
                    instance.Location = new Point(parentPoint.X + thisPoint.X, parentPoint.Y + thisPoint.Y);
                    instance.Height = height;
                    instance.Width = width;
                    instance.Opacity = Bmix;
                    instance.BackColor = backcolor;
                }
                else
                {
                    instance = new ScrollBackForm();
                    instance.Location = new Point(parentPoint.X + thisPoint.X, parentPoint.Y + thisPoint.Y);
                    instance.Height = height;
                    instance.Width = width;
                    instance.Opacity = Bmix;
                    instance.BackColor = backcolor;
                }
            }
            return instance;
        }

        private void ScrollBackForm_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScrollBackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(292, 37);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScrollBackForm";
            this.Opacity = 0.1D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ScrollBackForm";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.ScrollBackForm_Load);
            this.ResumeLayout(false);

        }
    }
}
