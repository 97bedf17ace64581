/*
 * Shows a tooltip for the checked list box item under the mouse once the pointer has rested on it
 * for the system hover time. MouseMove records the item index in previousIndex and starts or
 * restarts the timer, and each timer tick asks that item, when it is a ListItemBase, for its
 * tooltip text. Leaving the items or the control clears both flags and stops the timer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

sealed class HoverToolTipListBox : CheckedListBox
{
	private int previousIndex;
	private bool mouseMoved;
	private bool tooltipSet;
	private System.Windows.Forms.Timer mouseHoverTimer;
	private System.Windows.Forms.ToolTip tooltip;

	private System.ComponentModel.IContainer components;

	public HoverToolTipListBox()
	{
		InitializeComponent();

		this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.new_MouseMove);
		this.MouseLeave += new System.EventHandler(this.new_MouseLeave);
		mouseMoved = false;
		tooltipSet = false;

		// Both join the components container, so Dispose releases them with it.
		mouseHoverTimer = new Timer(components);
		tooltip = new ToolTip(components);

		mouseHoverTimer.Interval = SystemInformation.MouseHoverTime;
		mouseHoverTimer.Tick += new System.EventHandler(this.MouseHoverHandler);
	}

	private void new_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		Point point = Cursor.Position;
		point = this.PointToClient(point);

		int index = this.IndexFromPoint(point);

		// Only when the mouse is over a list item...
		if (index == -1)
		{
			tooltip.Hide(this);
			mouseMoved = false;
			tooltipSet = false;
			mouseHoverTimer.Stop();
			return;
		}

		if (!mouseMoved)
		{
			// This is the initial list item that the mouse is over. Start measure the hover time...
			previousIndex = index;
			mouseMoved = true;
			mouseHoverTimer.Start();
		}
		else
		{
			// E.g. entering item 2 starts the timer; moving to item 5 before it fires restarts the
			// full wait for item 5 and hides any tooltip shown.
			if (index != previousIndex)
			{
				// We are over another list item than before. Reset the hover time...
				previousIndex = index;
				mouseHoverTimer.Stop();
				mouseHoverTimer.Start();
				tooltip.Hide(this);
				tooltipSet = false;
			}
		}
	}
	private void new_MouseLeave(object sender, EventArgs e)
	{
		mouseMoved = false;
		tooltipSet = false;
		mouseHoverTimer.Stop();
	}
	private void MouseHoverHandler(object sender, EventArgs e)
	{
		// The timer keeps ticking, so tooltipSet prevents repeated SetToolTip calls, and the Count
		// check skips an item removed since hovering began.
		if (!tooltipSet && previousIndex != -1 && previousIndex < Items.Count)
		{
			ListItemBase item = Items[previousIndex] as ListItemBase;
			if (item != null)
			{
				tooltip.SetToolTip(this, item.ToolTipContent());
				tooltipSet = true;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}
}
