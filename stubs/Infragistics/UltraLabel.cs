// Stand-in for the vendor's Infragistics.Win.Misc.UltraLabel: paints its text with its
// Appearance's colours and alignment, draws its borders, and repaints when the Appearance changes.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Control
    {
        private Appearance mAppearance;
        private UIElementBorderStyle mBorderStyleInner = UIElementBorderStyle.Default;
        private UIElementBorderStyle mBorderStyleOuter = UIElementBorderStyle.Default;

        public UltraLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Appearance = new Appearance();
        }

        public Appearance Appearance
        {
            get { return mAppearance; }
            set
            {
                if (mAppearance != null)
                    mAppearance.Changed -= Appearance_Changed;
                mAppearance = value ?? new Appearance();
                mAppearance.Changed += Appearance_Changed;
                Appearance_Changed(this, EventArgs.Empty);
            }
        }

        public UIElementBorderStyle BorderStyleInner
        {
            get { return mBorderStyleInner; }
            set { mBorderStyleInner = value; Invalidate(); }
        }

        public UIElementBorderStyle BorderStyleOuter
        {
            get { return mBorderStyleOuter; }
            set { mBorderStyleOuter = value; Invalidate(); }
        }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            // An empty colour leaves the control's own, as the parent would give it.
            BackColor = mAppearance.BackColor;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Only the Appearance's colours and text alignment reach the painting; the vendor's label
        /// also paints other appearance settings, such as an image, that this stub's Appearance
        /// lacks.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            Color foreColor = mAppearance.ForeColor.IsEmpty ? ForeColor : mAppearance.ForeColor;
            TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            switch (mAppearance.TextHAlignAsString)
            {
                case "Center": flags |= TextFormatFlags.HorizontalCenter; break;
                case "Right": flags |= TextFormatFlags.Right; break;
            }
            switch (mAppearance.TextVAlignAsString)
            {
                case "Middle": flags |= TextFormatFlags.VerticalCenter; break;
                case "Bottom": flags |= TextFormatFlags.Bottom; break;
            }
            Rectangle textBounds = Rectangle.Inflate(bounds, -2, -2);
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, foreColor, flags);

            DrawBorder(e.Graphics, mBorderStyleOuter, new Rectangle(0, 0, bounds.Width - 1, bounds.Height - 1));
            DrawBorder(e.Graphics, mBorderStyleInner, new Rectangle(1, 1, bounds.Width - 3, bounds.Height - 3));
        }

        /// <summary>
        /// Only Dashed and Dotted draw anything; styles the vendor offers beyond these, such as
        /// Solid or Raised, are not in this stub's enum.
        /// </summary>
        private static void DrawBorder(Graphics aGraphics, UIElementBorderStyle aStyle, Rectangle aRect)
        {
            if (aStyle != UIElementBorderStyle.Dashed && aStyle != UIElementBorderStyle.Dotted)
                return;
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                pen.DashStyle = aStyle == UIElementBorderStyle.Dashed ? DashStyle.Dash : DashStyle.Dot;
                aGraphics.DrawRectangle(pen, aRect);
            }
        }
    }
}
