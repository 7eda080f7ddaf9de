/*
 * Paints the task row by hand: each property setter stores its value and invalidates, and OnPaint
 * then draws the status mark in a 10-pixel square at the left, followed by the description in the
 * remaining width.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// A 20-pixel task row: a mark for the task's status followed by its description. A task
	/// still to do has a hollow grey circle, the running task a blue arrow and bold text, and a
	/// finished task a green tick.
	/// </summary>
	public class StatusItemControl : System.Windows.Forms.UserControl
	{
		private string m_TaskDescription = string.Empty;
		private ItemStatus m_CurrentStatus = ItemStatus.ToDo;

		public StatusItemControl()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			// Together with DoubleBuffer, painting happens off-screen and without a separate
			// background erase, so the row does not flicker when its status changes.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			this.Size = new Size(404, 20);
		}

		#region Public Properties
		[System.ComponentModel.Description("Sets the task text to be displayed.")]
		[System.ComponentModel.Browsable(true)]
		public string TaskDescription
		{
			get
			{
				return m_TaskDescription;
			}
			set
			{
				m_TaskDescription = value;
				// Invalidate only queues a repaint; the new text appears when OnPaint runs.
				this.Invalidate();
			}
		}

		[System.ComponentModel.Description("Sets the status of the task.")]
		[System.ComponentModel.Browsable(true)]
		public ItemStatus CurrentStatus
		{
			get
			{
				return m_CurrentStatus;
			}
			set
			{
				m_CurrentStatus = value;
				this.Invalidate();
			}
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// At the default height of 20, the mark's top is (20 - 10) / 2 = 5, so the mark spans
			// x 6 to 16 and y 5 to 15.
			Rectangle mark = new Rectangle(6, (this.Height - 10) / 2, 10, 10);
			// The text starts at x 24, 8 pixels past the mark; Math.Max keeps the width from going
			// negative on a control narrower than that.
			Rectangle text = new Rectangle(24, 0, Math.Max(0, this.Width - 24), this.Height);

			base.OnPaint(e);
			g.SmoothingMode = SmoothingMode.AntiAlias;

			switch(m_CurrentStatus)
			{
				case ItemStatus.ToDo:
					g.DrawEllipse(Pens.Gray, mark);
					break;
				case ItemStatus.Processing:
					// With the default mark, the arrow's points are (7,5), (16,10) and (7,15).
					g.FillPolygon(Brushes.RoyalBlue, new Point[] {new Point(mark.Left + 1, mark.Top), new Point(mark.Right, mark.Top + 5), new Point(mark.Left + 1, mark.Bottom)});
					break;
				case ItemStatus.Done:
					using(Pen tick = new Pen(Color.Green, 2))
					{
						g.DrawLines(tick, new Point[] {new Point(mark.Left, mark.Top + 5), new Point(mark.Left + 4, mark.Bottom - 1), new Point(mark.Right, mark.Top)});
					}
					break;
			}

			// The bold or regular font is made on each paint and disposed here, while the stock
			// Pens and Brushes are shared and left undisposed.
			using(Font font = new Font(this.Font, m_CurrentStatus == ItemStatus.Processing ? FontStyle.Bold : FontStyle.Regular))
			{
				TextRenderer.DrawText(g, m_TaskDescription, font, text, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
		}
	}
}
