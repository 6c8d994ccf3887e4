// Stands in for the GenomeControls library's ScrollablePanel: a Panel whose scroll bars are set through properties.
using System.Drawing;
using System.Windows.Forms;

namespace GenomeControls.Controls
{
	public class ScrollablePanel : Panel
	{
		public event ScrollEventHandler ScrollVertical;

		public int AutoScrollHorizontalMaximum { get { return HorizontalScroll.Maximum; } set { HorizontalScroll.Maximum = value; } }
		public int AutoScrollHorizontalMinimum { get { return HorizontalScroll.Minimum; } set { HorizontalScroll.Minimum = value; } }
		public int AutoScrollVerticalMaximum { get { return VerticalScroll.Maximum; } set { VerticalScroll.Maximum = value; } }
		public int AutoScrollVerticalMinimum { get { return VerticalScroll.Minimum; } set { VerticalScroll.Minimum = value; } }
		public int AutoScrollHPos { get { return -AutoScrollPosition.X; } set { AutoScrollPosition = new Point(value, -AutoScrollPosition.Y); } }
		public int AutoScrollVPos { get { return -AutoScrollPosition.Y; } set { AutoScrollPosition = new Point(-AutoScrollPosition.X, value); } }
		public bool EnableAutoScrollHorizontal { get { return HorizontalScroll.Enabled; } set { HorizontalScroll.Enabled = value; } }
		public bool EnableAutoScrollVertical { get { return VerticalScroll.Enabled; } set { VerticalScroll.Enabled = value; } }
		public bool VisibleAutoScrollHorizontal { get { return HorizontalScroll.Visible; } set { HorizontalScroll.Visible = value; } }
		public bool VisibleAutoScrollVertical { get { return VerticalScroll.Visible; } set { VerticalScroll.Visible = value; } }

		protected override void OnScroll(ScrollEventArgs a_se)
		{
			base.OnScroll(a_se);
			// Mono's scroll bars report every scroll as horizontal, so without a horizontal bar any scroll is vertical.
			if (a_se.ScrollOrientation == ScrollOrientation.VerticalScroll || !HScroll)
				ScrollVertical?.Invoke(this, a_se);
		}
	}
}
