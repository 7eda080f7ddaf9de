/*
 * Draws character codes 0 to 255 as a grid of square cells, ten per row, and lets the user pick
 * one by clicking. The cell size is worked out again from the font on every paint, and the control
 * forces its own size to ten columns by 26 rows. Mouse down highlights the cell under the pointer.
 * The click then turns the release point into a code, stores it as a one-character string and
 * raises SymbolSelected.
 */
using System;
using System.Drawing;

namespace TalviVel.UI
{
	public class SymbolList : System.Windows.Forms.UserControl
	{
		public event SymbolSelectedEventHandler SymbolSelected;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Side of one cell in pixels. It starts at 10, and CalculateSquareSizes replaces it on the
        /// first paint.
        /// </summary>
        private int m_SquareSize = 10;
        /// <summary>
        /// Index of the highlighted cell, -1 until the first mouse down.
        /// </summary>
        private int m_Sel = -1;
        /// <summary>
        /// Last pointer position from mouse down or mouse up. OnClick reads it, and because Click
        /// follows MouseUp it holds the release point.
        /// </summary>
        private int m_X;
        private int m_Y;
        private string m_Selected;

        public SymbolList()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            AutoScroll = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Properties
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// Invalidating makes the next paint measure the cell size again from the new font,
				// which also resizes the control.
				base.Font = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Null until the first click and empty after a click past code 255. Otherwise it holds the
		/// single character last picked.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string SelectedCharacter
		{
			get
			{
				return m_Selected;
			}
		}
		#endregion

		protected virtual void OnSymbolSelected(SymbolSelectedEventArgs e)
		{
			if(SymbolSelected != null)
			{
				SymbolSelected(this, e);
			}	
		}

		#region Overridden Handlers
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			int x = 0;
			int y = 0;
			
			this.m_X = e.X;
			this.m_Y = e.Y;

			base.OnMouseDown (e);

			// The column is X divided by the cell size, and each row adds ten. With 21-pixel
			// cells, a press at (100, 130) is column 4, row 6, index 64.
			x = this.m_X / this.m_SquareSize;
			y = (this.m_Y / this.m_SquareSize) * 10;
			this.m_Sel = x + y;
			this.Invalidate();
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			this.m_X = e.X;
			this.m_Y = e.Y;
			base.OnMouseUp (e);
		}

		protected override void OnClick(EventArgs e)
		{
			int x = 0;
			int y = 0;

			this.m_Selected = string.Empty;
			base.OnClick (e);

			if(this.m_SquareSize > 0)
			{
				x = this.m_X / this.m_SquareSize;
				y = (this.m_Y / this.m_SquareSize) * 10;
				// The four empty cells after 255 at the end of the last row pick nothing.
				if(x + y < 256)
				{
					this.m_Selected += (char) (x + y);
					this.m_Sel = x + y;
					this.OnSymbolSelected(new SymbolSelectedEventArgs(this.m_Selected));
				}
			}
		}

		/// <summary>
		/// Pins the size to ten cells wide by 26 high both before and after the base handler, so
		/// any outside resize, docking or anchoring is undone.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if(this.m_SquareSize > 0)
			{
				this.Width = this.m_SquareSize * 10;
				this.Height = this.m_SquareSize * 26;
			}
			base.OnResize (e);
			if(this.m_SquareSize > 0)
			{
				this.Width = this.m_SquareSize * 10;
				this.Height = this.m_SquareSize * 26;
			}
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaintBackground (e);
			this.CalculateSquareSizes(e.Graphics);
			e.Graphics.FillRectangle(SystemBrushes.Window, 0, 0, this.Width, this.Height);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			this.CalculateSquareSizes(e.Graphics);
			base.OnPaint (e);
		
			this.DrawSquares(e.Graphics);
			e.Graphics.DrawRectangle(SystemPens.WindowText, 0, 0, this.Width-1, this.Height-1);
		}
		#endregion

		#region Helper Drawing Routines
		/// <summary>
		/// The cell side is the larger of the measured width and height of "Z", truncated, plus 8
		/// pixels. A "Z" measuring 9.6 by 13.8 gives 13 + 8 = 21, so the control is 210 by 546.
		/// </summary>
		private void CalculateSquareSizes(Graphics g)
		{
			SizeF textSize = new SizeF();
			textSize = g.MeasureString("Z", this.Font);
			if(textSize.Width > textSize.Height)
			{
				m_SquareSize = (int)textSize.Width + 8;
			}
			else
			{
				m_SquareSize = (int)textSize.Height + 8;
			}
			this.Width = m_SquareSize * 10;
			this.Height = this.m_SquareSize * 26;
		}

		/// <summary>
		/// Walks the 256 codes left to right and wraps to the next row once x reaches Width. Width
		/// is ten cells because CalculateSquareSizes set it.
		/// </summary>
		private void DrawSquares(Graphics g)
		{
			int x = 0;
			int y = 0;
			for(int i=0; i<256; i++)
			{
				this.DrawSquare(g, i, x, y);
				x += this.m_SquareSize;
				if(x >= this.Width)
				{
					x = 0;
					y += this.m_SquareSize;
				}
			}
		}

		/// <summary>
		/// Outlines the cell, fills its inside, and draws the glyph centred by its measured size.
		/// It uses highlight colours when the code equals m_Sel.
		/// </summary>
		private void DrawSquare(Graphics g, int character, int x, int y)
		{
			string ch = string.Empty;
			SizeF textSize;
			int centerX = 0;
			int centerY = 0;
			
			ch += (char)character;
			textSize = g.MeasureString(ch, this.Font);
			
			centerX = (this.m_SquareSize - (int)textSize.Width) / 2;
			centerY = (this.m_SquareSize - (int)textSize.Height) / 2;

			g.DrawRectangle(SystemPens.WindowText, x, y, this.m_SquareSize, this.m_SquareSize);
			if(m_Sel == -1 || m_Sel != character)
			{
				g.FillRectangle(SystemBrushes.Window, x+1, y+1, this.m_SquareSize-2, this.m_SquareSize-2);
				g.DrawString(ch, this.Font, SystemBrushes.WindowText, new Rectangle(x + centerX, y + centerY, (int)textSize.Width, (int)textSize.Height));
			}
			else
			{
				g.FillRectangle(SystemBrushes.Highlight, x+1, y+1, this.m_SquareSize-2, this.m_SquareSize-2);
				g.DrawString(ch, this.Font, SystemBrushes.HighlightText, new Rectangle(x + centerX, y + centerY, (int)textSize.Width, (int)textSize.Height));
			}

			ch = null;
		}
		#endregion
		
	}

	public sealed class SymbolSelectedEventArgs : EventArgs
	{
		private string m_SelectedCharacter = string.Empty;
		public SymbolSelectedEventArgs()
		{
		}

		public SymbolSelectedEventArgs(string character)
		{
			m_SelectedCharacter = character;
		}

		~SymbolSelectedEventArgs()
		{
			m_SelectedCharacter = null;
			GC.SuppressFinalize(this);
		}

		public string SelectedCharacter
		{
			get
			{
				return m_SelectedCharacter;
			}
		}
					
	}
}
