/*
 * Draws a banner strip. Each paint fills the client area with a linear gradient from StartColor to
 * EndColor in BlendDirection, then optionally draws a white right caption and a midnight-blue left
 * caption on top. The designer-built label is hidden once the right caption paints; it only takes
 * the caption text so that its auto-sized width can place the drawn text against the right edge.
 * Property setters just store values and do not request a repaint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace DalsaRel.Controls
{
    public class Banner : UserControl
    {
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBanner = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblBanner
            // 
            this.lblBanner.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBanner.AutoSize = true;
            this.lblBanner.BackColor = System.Drawing.Color.Transparent;
            this.lblBanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBanner.ForeColor = System.Drawing.Color.White;
            this.lblBanner.Location = new System.Drawing.Point(256, 9);
            this.lblBanner.Name = "lblBanner";
            this.lblBanner.Size = new System.Drawing.Size(207, 15);
            this.lblBanner.TabIndex = 5;
            this.lblBanner.Text = "© 2008 ObnoTro";
            this.lblBanner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Banner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblBanner);
            this.DoubleBuffered = true;
            this.Name = "Banner";
            this.Size = new System.Drawing.Size(466, 35);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private string rightCaption = "Copyright (C) 2007 ObnoTro";
        private bool showRightCaption = true;

        private Color startColor;
        private Color endColor;
        private string leftCaption;
        private bool showLeftCaption;

        private System.Windows.Forms.Label lblBanner;
        /// <summary>
        /// This field is not initialized, so it starts as the enum's first value, Horizontal.
        /// </summary>
        private LinearGradientMode _blendDirection;

        public Banner()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            this.DoubleBuffered = true;
        }

        [Browsable(true)]
        public LinearGradientMode BlendDirection
        {
            get { return _blendDirection; }
            set { _blendDirection = value; }
        }

        /// <summary>
        /// DefaultValue only guides the designer; startColor and endColor have no initializer and
        /// hold the default Color until something sets them.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Color), "White Smoke")]
        public Color StartColor
        {
            get { return startColor; }
            set { startColor = value; }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Midnight Blue")]
        public Color EndColor
        {
            get { return endColor; }
            set { endColor = value; }
        }

        [Browsable(true)]
        public string LeftCaption
        {
            get { return leftCaption; }
            set { leftCaption = value; }
        }

        [Browsable(true)]
        public bool ShowLeftCaption
        {
            get { return showLeftCaption; }
            set { showLeftCaption = value; }
        }

        [Browsable(true)]
        public string RightCaption
        {
            get { return rightCaption; }
            set { rightCaption = value; }
        }

        [Browsable(true)]
        public bool ShowRightCaption
        {
            get { return showRightCaption; }
            set { showRightCaption = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base call raises Paint handlers first, so anything they draw is covered by the
            // gradient fill below.
            base.OnPaint(e);

            Rectangle bounds = this.ClientRectangle;

            // Useful variables
            string text;
            Font font;
            SolidBrush brush;
            PointF coords;

            // LinearGradientBrush rejects a rectangle of zero width or height, so this expects a
            // non-empty client area.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(bounds, startColor, endColor, this.BlendDirection);

            e.Graphics.FillRectangle(gradientBrush, bounds);
            gradientBrush.Dispose();

            if (ShowRightCaption)
            {
                text = rightCaption;
                lblBanner.Text = text;
                // With AutoSize on, setting Text resizes the label, and its width then decides
                // where the drawn text starts.
                lblBanner.Visible = false;
                font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold);

                brush = new SolidBrush(Color.White);
                // For example, a control 466 pixels wide and a label 207 pixels wide give an x of
                // 259, drawn 10 pixels down.
                coords = new PointF(this.Width - lblBanner.Width, 10);

                e.Graphics.DrawString(text, font, brush, coords);
                // Fonts and brushes are created for each paint and disposed at once, so no GDI
                // resources are held between paints.
                font.Dispose();
                brush.Dispose();
            }

            if (ShowLeftCaption)
            {
                text = leftCaption;
                font = new Font("Microsoft Sans Serif", 11f, FontStyle.Bold);

                brush = new SolidBrush(Color.MidnightBlue);
                coords = new PointF(10, 8);

                e.Graphics.DrawString(text, font, brush, coords);
                font.Dispose();
                brush.Dispose();
            }

        }

    }
}
