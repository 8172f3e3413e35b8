// Stand-in for the vendor's Infragistics.Win.Appearance: the colours and text alignment of a
// control, raising Changed when code sets one of them.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public enum UIElementBorderStyle
    {
        Default,
        None,
        Dashed,
        Dotted
    }

    public class Appearance
    {
        private Color mBackColor = Color.Empty;
        private Color mForeColor = Color.Empty;
        private string mTextHAlign = "Left";
        private string mTextVAlign = "Top";

        public event EventHandler Changed;

        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return mForeColor; }
            set { mForeColor = value; OnChanged(); }
        }

        /// <summary>
        /// "Left", "Center" or "Right".
        /// </summary>
        public string TextHAlignAsString
        {
            get { return mTextHAlign; }
            set { mTextHAlign = value; OnChanged(); }
        }

        /// <summary>
        /// "Top", "Middle" or "Bottom".
        /// </summary>
        public string TextVAlignAsString
        {
            get { return mTextVAlign; }
            set { mTextVAlign = value; OnChanged(); }
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
