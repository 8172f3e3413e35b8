// Stand-in for the vendor's Infragistics.Win.UltraWinTabControl: a tab control that shows the
// page of the selected tab under a header for each visible tab.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabPageControl : Panel
    {
        private UltraTab mTab;

        public UltraTab Tab
        {
            get { return mTab; }
            internal set { mTab = value; }
        }
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        private UltraTabPageControl mTabPage;
        private string mText = String.Empty;
        private bool mVisible = true;
        internal UltraTabControl mControl;

        /// <summary>
        /// Setting the page links the page's Tab back to this tab.
        /// </summary>
        public UltraTabPageControl TabPage
        {
            get { return mTabPage; }
            set
            {
                mTabPage = value;
                if (mTabPage != null)
                    mTabPage.Tab = this;
            }
        }

        public string Text
        {
            get { return mText; }
            set { mText = value ?? String.Empty; if (mControl != null) mControl.Invalidate(); }
        }

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                if (mControl != null)
                    mControl.TabVisibleChanged(this);
            }
        }
    }

    public class UltraTabsCollection
    {
        private readonly UltraTabControl mControl;
        private readonly List<UltraTab> mTabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabControl aControl)
        {
            mControl = aControl;
        }

        internal List<UltraTab> Items
        {
            get { return mTabs; }
        }

        public void AddRange(UltraTab[] aTabs)
        {
            foreach (UltraTab tab in aTabs)
            {
                tab.mControl = mControl;
                mTabs.Add(tab);
                mControl.TabVisibleChanged(tab);
            }
        }
    }

    public class UltraTabControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 22;
        private const int HeaderWidth = 80;
        private readonly UltraTabsCollection mTabs;
        private UltraTab mSelectedTab;
        private UltraTabSharedControlsPage mSharedControlsPage;

        public UltraTabControl()
        {
            mTabs = new UltraTabsCollection(this);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public UltraTabsCollection Tabs
        {
            get { return mTabs; }
        }

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return mSharedControlsPage; }
            set { mSharedControlsPage = value; ArrangePages(); }
        }

        public UltraTab SelectedTab
        {
            get { return mSelectedTab; }
            set { mSelectedTab = value; ArrangePages(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ArrangePages();
        }

        /// <summary>
        /// Hiding the selected tab selects the first visible one; showing a tab while none is
        /// selected selects it.
        /// </summary>
        internal void TabVisibleChanged(UltraTab aTab)
        {
            if (aTab.Visible && mSelectedTab == null)
                mSelectedTab = aTab;
            else if (!aTab.Visible && aTab == mSelectedTab)
                mSelectedTab = mTabs.Items.Find(t => t.Visible);
            ArrangePages();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangePages();
        }

        private void ArrangePages()
        {
            Rectangle pageBounds = new Rectangle(1, HeaderHeight + 1,
                Math.Max(0, Width - 2), Math.Max(0, Height - HeaderHeight - 2));
            foreach (UltraTab tab in mTabs.Items)
            {
                if (tab.TabPage == null)
                    continue;
                bool shown = tab == mSelectedTab;
                if (shown)
                    tab.TabPage.Bounds = pageBounds;
                tab.TabPage.Visible = shown;
            }
            // The shared page is always hidden here, so controls placed on it never show; in the
            // vendor's control, the shared page's controls appear on every tab.
            if (mSharedControlsPage != null)
                mSharedControlsPage.Visible = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 0;
            foreach (UltraTab tab in mTabs.Items)
            {
                if (!tab.Visible)
                    continue;
                Rectangle header = new Rectangle(x, 0, HeaderWidth, HeaderHeight);
                if (tab == mSelectedTab)
                    e.Graphics.FillRectangle(SystemBrushes.Window, header);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, header);
                TextRenderer.DrawText(e.Graphics, tab.Text, Font, header, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += HeaderWidth;
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, HeaderHeight, Width - 1, Height - HeaderHeight - 1);
        }
    }
}
