// Stand-in for the Krypton UI toolkit's navigator (ComponentFactory.Krypton.Navigator): a tab control
// whose pages are tab pages.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    /// <summary>
    /// Only stores the bar settings, and the tabs keep the standard TabControl layout, unlike
    /// Krypton, which arranges its bar from them.
    /// </summary>
    public class NavigatorBar
    {
        public VisualOrientation BarOrientation { get; set; }
        public ButtonOrientation ItemOrientation { get; set; }
        public BarItemSizing ItemSizing { get; set; }
        public TabStyle TabStyle { get; set; }
    }

    public class NavigatorButton
    {
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; }
        public CloseButtonAction CloseButtonAction { get; set; }
        public ButtonDisplay CloseButtonDisplay { get; set; }
    }

    public class KryptonPageCollection
    {
        private readonly TabControl owner;
        internal KryptonPageCollection(TabControl owner) { this.owner = owner; }
        public void AddRange(KryptonPage[] pages) { owner.TabPages.AddRange(pages); }
    }

    public class KryptonNavigator : TabControl, ISupportInitialize
    {
        public KryptonNavigator() { Pages = new KryptonPageCollection(this); }
        public NavigatorBar Bar { get; } = new NavigatorBar();
        public NavigatorButton Button { get; } = new NavigatorButton();
        public NavigatorMode NavigatorMode { get; set; }
        public KryptonPageCollection Pages { get; private set; }
        public KryptonGroupPanel Panel { get; } = new KryptonGroupPanel();
        public KryptonPage SelectedPage { get { return (KryptonPage)SelectedTab; } set { SelectedTab = value; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonPage : TabPage, ISupportInitialize
    {
        public Size AutoHiddenSlideSize { get; set; }
        public int Flags { get; set; }
        public bool LastVisibleSet { get; set; }
        public string ToolTipTitle { get; set; }
        public string UniqueName { get; set; }
        /// <summary>Whether the page is offered in the navigator; a tab page is always offered.</summary>
        public new bool Visible { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }
}
