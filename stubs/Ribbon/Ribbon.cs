// Stand-in for the ribbon control library (plain WinForms, called members only).
// Ribbon is a control docked at the top: an orb button on the left that opens a drop-down menu,
// and a TabControl with one page per RibbonTab. Look-only settings are stored and ignored.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonOrbStyle { Office_2013 }

    public enum RibbonTheme { Blue, Blue_2010 }

    public enum RibbonArrowDirection { Left }

    /// <summary>List that calls back whenever its content changes, so the real controls get rebuilt.</summary>
    public class RibbonCollection<T> : Collection<T>
    {
        private readonly Action changed;

        internal RibbonCollection(Action changed) { this.changed = changed; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    public class Ribbon : Control
    {
        private readonly TabControl tabControl = new TabControl();
        private readonly Button orbButton = new Button();
        private Image orbImage;

        public Ribbon()
        {
            Tabs = new RibbonCollection<RibbonTab>(RefreshTabs);
            OrbDropDown = new RibbonOrbDropDown();
            Dock = DockStyle.Top;
            Height = 140;
            tabControl.Dock = DockStyle.Fill;
            orbButton.Dock = DockStyle.Left;
            orbButton.Width = 56;
            orbButton.Text = "Menu";
            orbButton.TabStop = false;
            orbButton.Click += delegate { OrbDropDown.Show(orbButton, new Point(orbButton.Width, 0)); };
            Controls.Add(tabControl);
            Controls.Add(orbButton);
        }

        public RibbonCollection<RibbonTab> Tabs { get; private set; }
        public RibbonOrbDropDown OrbDropDown { get; private set; }

        public Image OrbImage
        {
            get { return orbImage; }
            set { orbImage = value; orbButton.Image = value; orbButton.Text = value == null ? "Menu" : string.Empty; }
        }

        public RibbonOrbStyle OrbStyle { get; set; }
        public RibbonTheme ThemeColor { get; set; }
        public Font RibbonTabFont { get; set; }
        public Padding TabsMargin { get; set; }
        public bool Minimized { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                OrbDropDown.Menu.Dispose();
            base.Dispose(disposing);
        }

        private void RefreshTabs()
        {
            tabControl.TabPages.Clear();
            foreach (RibbonTab tab in Tabs)
                tabControl.TabPages.Add(tab.Page);
        }
    }

    /// <summary>The orb menu: a ContextMenuStrip listing the menu items and separators.</summary>
    public class RibbonOrbDropDown
    {
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public RibbonOrbDropDown()
        {
            MenuItems = new RibbonCollection<RibbonItem>(RefreshItems);
        }

        public RibbonCollection<RibbonItem> MenuItems { get; private set; }
        public int BorderRoundness { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public Size Size { get; set; }
        public int TabIndex { get; set; }

        internal ContextMenuStrip Menu { get { return menu; } }

        internal void Show(Control owner, Point position)
        {
            if (menu.Items.Count > 0)
                menu.Show(owner, position);
        }

        private void RefreshItems()
        {
            menu.Items.Clear();
            foreach (RibbonItem item in MenuItems)
                menu.Items.Add(item.GetMenuItem());
        }
    }
}
