// Stand-in for the ribbon control library (plain WinForms, called members only).
// A RibbonTab is a TabPage, a RibbonPanel a GroupBox of item controls, a RibbonButton a real
// Button (or a menu entry in the orb menu), a RibbonSeparator a thin line (or a menu separator).
using System.Drawing;

namespace System.Windows.Forms
{
    public class RibbonTab
    {
        private readonly TabPage page = new TabPage();
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel();

        public RibbonTab()
        {
            Panels = new RibbonCollection<RibbonPanel>(RefreshPanels);
            flow.Dock = DockStyle.Fill;
            flow.WrapContents = false;
            page.Controls.Add(flow);
        }

        public RibbonCollection<RibbonPanel> Panels { get; private set; }

        public string Text
        {
            get { return page.Text; }
            set { page.Text = value; }
        }

        internal TabPage Page { get { return page; } }

        private void RefreshPanels()
        {
            flow.Controls.Clear();
            foreach (RibbonPanel panel in Panels)
                flow.Controls.Add(panel.Box);
        }
    }

    public class RibbonPanel
    {
        private readonly GroupBox box = new GroupBox();
        private bool enabled = true;

        public RibbonPanel()
        {
            Items = new RibbonCollection<RibbonItem>(RefreshItems);
            box.FontChanged += delegate { Arrange(); };
            Arrange();
        }

        public RibbonCollection<RibbonItem> Items { get; private set; }
        public Image Image { get; set; }
        public bool ButtonMoreEnabled { get; set; }
        public bool ButtonMoreVisible { get; set; }

        public string Text
        {
            get { return box.Text; }
            set { box.Text = value; Arrange(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; box.Enabled = value; }
        }

        internal GroupBox Box { get { return box; } }

        private void RefreshItems()
        {
            foreach (Control old in box.Controls)
                old.SizeChanged -= ChildSizeChanged;
            box.Controls.Clear();
            foreach (RibbonItem item in Items)
            {
                Control control = item.GetControl();
                control.SizeChanged += ChildSizeChanged;
                box.Controls.Add(control);
            }
            Arrange();
        }

        private void ChildSizeChanged(object sender, EventArgs e) { Arrange(); }

        /// <summary>Lines the item controls up left to right and sizes the group around them.</summary>
        private void Arrange()
        {
            int x = 6, height = 60;
            foreach (Control control in box.Controls)
            {
                control.Location = new Point(x, 18);
                x += control.Width + 3;
                height = Math.Max(height, control.Height);
            }
            int captionWidth = TextRenderer.MeasureText(box.Text ?? string.Empty, box.Font).Width + 16;
            box.Size = new Size(Math.Max(x + 3, captionWidth), height + 24);
        }
    }

    /// <summary>Base of everything a panel or the orb menu can hold.</summary>
    public abstract class RibbonItem
    {
        internal abstract Control GetControl();
        internal abstract ToolStripItem GetMenuItem();
    }

    public class RibbonButton : RibbonItem
    {
        private Button button;
        private ToolStripMenuItem menuItem;
        private string text;
        private Image image, smallImage;
        private bool enabled = true;
        private Size minimumSize;

        public event EventHandler Click;

        public string Text { get { return text; } set { text = value; Sync(); } }
        public Image Image { get { return image; } set { image = value; Sync(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
        public Size MinimumSize { get { return minimumSize; } set { minimumSize = value; Sync(); } }

        internal override Control GetControl()
        {
            if (button == null)
            {
                button = new Button();
                button.AutoSize = true;
                button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                button.Click += delegate { OnClick(); };
                Sync();
            }
            return button;
        }

        internal override ToolStripItem GetMenuItem()
        {
            if (menuItem == null)
            {
                menuItem = new ToolStripMenuItem();
                menuItem.Click += delegate { OnClick(); };
                Sync();
            }
            return menuItem;
        }

        private void OnClick()
        {
            EventHandler handler = Click;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void Sync()
        {
            if (button != null)
            {
                button.Text = text;
                button.Image = image ?? smallImage;
                button.Enabled = enabled;
                button.MinimumSize = new Size(minimumSize.Width, Math.Max(minimumSize.Height, 60));
            }
            if (menuItem != null)
            {
                menuItem.Text = text;
                menuItem.Image = smallImage ?? image;
                menuItem.Enabled = enabled;
            }
        }
    }

    public class RibbonOrbMenuItem : RibbonButton
    {
        public RibbonArrowDirection DropDownArrowDirection { get; set; }
    }

    public class RibbonSeparator : RibbonItem
    {
        private Label line;
        private ToolStripSeparator menuSeparator;

        internal override Control GetControl()
        {
            if (line == null)
            {
                line = new Label();
                line.BackColor = SystemColors.ControlDark;
                line.Size = new Size(1, 60);
            }
            return line;
        }

        internal override ToolStripItem GetMenuItem()
        {
            if (menuSeparator == null)
                menuSeparator = new ToolStripSeparator();
            return menuSeparator;
        }
    }
}
