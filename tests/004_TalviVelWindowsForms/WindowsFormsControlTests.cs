/*
 * Checks the themed and custom-drawn Windows Forms controls by rendering them to bitmaps and
 * measuring the pixels. It covers five things: every control shows and paints without exceptions
 * while visual themes are off; the anti-aliased label draws its text and shadow in the right
 * place; each line style paints differently; the dialog header lays out caption, instruction text
 * and image; and the sorting list view orders its rows on column clicks. Pixel helpers find the
 * bounding box of ink against a background, and reflection raises protected events the way user
 * input would.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TalviVel.Windows.Forms;
using Xunit;

namespace TalviVel.Tests
{
	public class WindowsFormsControlTests
	{
		#region Helpers
		/// <summary>
		/// Paints a control through its own handlers, as the control sits at (0, 0).
		/// </summary>
		private static Bitmap Paint(Control control)
		{
			// DrawToBitmap renders through the control's own paint handlers at the bitmap's
			// origin, so pixel coordinates match the control's client coordinates.
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		private static bool IsDark(Color c)
		{
			// A channel sum under 600, out of a possible 765, counts as dark: black text and
			// mid-greys qualify, while near-white anti-aliasing fringes do not.
			return c.R + c.G + c.B < 600;
		}

		/// <summary>
		/// Bounds of the pixels that differ from the given background colour.
		/// </summary>
		private static Rectangle Ink(Bitmap bitmap, Color background)
		{
			// The box starts inverted so that the first differing pixel sets all four edges; right
			// stays at -1 when no pixel differs.
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					if (bitmap.GetPixel(x, y).ToArgb() != background.ToArgb())
					{
						left = Math.Min(left, x); top = Math.Min(top, y);
						right = Math.Max(right, x); bottom = Math.Max(bottom, y);
					}
				}
			}
			// right and bottom hold the last inked pixel, so one is added to make them exclusive:
			// a single inked pixel at (3, 4) gives a 1 by 1 rectangle at (3, 4). A blank bitmap
			// gives Rectangle.Empty.
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		#endregion

		[Fact]
		public void EachControlShowsAndPaintsWithoutThemes()
		{
			// The test expects an unthemed session, so the controls take their non-themed drawing
			// paths.
			Assert.False(XPThemeManager.IsAppThemed);
			Assert.False(XPThemeManager.IsThemeActive);

			List<Exception> errors = new List<Exception>();
			// Exceptions thrown in handlers while messages are pumped go to ThreadException
			// instead of failing the test directly. They are collected here and asserted empty at
			// the end, and the handler is removed in finally.
			ThreadExceptionEventHandler onError = delegate(object sender, ThreadExceptionEventArgs e) { errors.Add(e.Exception); };
			Application.ThreadException += onError;
			try
			{
				using (Form form = new Form())
				{
					TabControl tabs = new TabControl();
					tabs.TabPages.Add(new ThemedTabPage());
					ColumnSortListView list = new ColumnSortListView();
					list.View = View.Details;
					list.Columns.Add("Name", 60);
					list.Items.Add("row");
					Control[] controls = new Control[] {
						new XpButton(), new XpCheckBox(), new XPRadioButton(), new XpGroupBox(), new XPLabel(), new XPPanel(), tabs, new ThemedUserControl(),
						new AntiAliasLabel(), new LineControl(), new DialogHeader(), new LoginDialogHeader(), list };
					// Each control gets a 200 by 50 slot in its own 60-pixel band of the form.
					form.ClientSize = new Size(400, 60 * controls.Length);
					for (int i = 0; i < controls.Length; i++)
					{
						controls[i].Text = "Item " + i;
						controls[i].SetBounds(0, 60 * i, 200, 50);
						form.Controls.Add(controls[i]);
					}
					((AntiAliasLabel)controls[8]).AntiAlias = true;
					((AntiAliasLabel)controls[8]).Shadow = true;
					((DialogHeader)controls[10]).Image = new Bitmap(16, 16);
					// The label at index 8 has anti-aliasing and a shadow, and the header at index
					// 10 has an image, so those drawing paths run as well.
					form.Show();
					form.Refresh();
					Application.DoEvents();
					foreach (Control control in controls)
					{
						// Moving each control to the origin before painting it matches the
						// helper's assumption that the control sits at (0, 0).
						control.Location = Point.Empty;
						Paint(control).Dispose();
					}
					Paint(tabs.TabPages[0]).Dispose();

					// A click checks the box: its mark appears, and its text stands beside it.
					XpCheckBox check = (XpCheckBox)controls[1];
					using (Bitmap before = Paint(check))
					{
						// (8, 25) lies in the left strip, halfway down the 50-pixel height, where
						// the box is expected.
						UiControlTests.ClickAt(check, new Point(8, 25));
						Assert.True(check.Checked);
						using (Bitmap after = Paint(check))
						{
							// Changed pixels in the 16-pixel left strip show the check mark, and
							// dark pixels to the right of it show the text.
							int marked = 0, text = 0;
							for (int y = 0; y < 50; y++)
							{
								for (int x = 0; x < 200; x++)
								{
									if (x < 16 && before.GetPixel(x, y) != after.GetPixel(x, y)) marked++;
									if (x >= 16 && IsDark(after.GetPixel(x, y))) text++;
								}
							}
							Assert.True(marked > 0 && text > 0);
						}
					}
					form.Close();
				}
			}
			finally
			{
				Application.ThreadException -= onError;
			}
			Assert.Empty(errors);
		}

		[Fact]
		public void AntiAliasLabelDrawsTextAndItsShadow()
		{
			using (AntiAliasLabel label = new AntiAliasLabel())
			{
				label.Size = new Size(120, 40);
				label.Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
				label.BackColor = Color.White;
				label.ForeColor = Color.Black;
				label.TextAlign = ContentAlignment.TopLeft;
				label.Text = "Hg";

				using (Bitmap plain = Paint(label))
				{
					// The plain text's extent is the reference for the shadowed painting.
					Rectangle text = Ink(plain, Color.White);
					Assert.True(text.Width > 20 && text.Height > 10);

					label.Shadow = true;
					label.ShadowDepth = 4;
					using (Bitmap shadowed = Paint(label))
					{
						// The shadow reaches exactly ShadowDepth further right and down.
						Rectangle ink = Ink(shadowed, Color.White);
						Assert.Equal(text.Location, ink.Location);
						Assert.Equal(new Size(text.Width + 4, text.Height + 4), ink.Size);
						// Where only the shadow lies it is grey: lighter than the black text.
						int shadowOnly = 0, darkest = 255;
						// Pixels that are white without the shadow but not with it belong to the
						// shadow alone. Their channels must be equal, and the darkest red value is
						// kept for the range check below.
						for (int y = ink.Top; y < ink.Bottom; y++)
						{
							for (int x = ink.Left; x < ink.Right; x++)
							{
								Color c = shadowed.GetPixel(x, y);
								if (plain.GetPixel(x, y).ToArgb() == Color.White.ToArgb() && c.ToArgb() != Color.White.ToArgb())
								{
									shadowOnly++;
									darkest = Math.Min(darkest, c.R);
									Assert.True(c.R == c.G && c.G == c.B);
								}
							}
						}
						Assert.True(shadowOnly > 20);
						Assert.InRange(darkest, 100, 160);
					}
				}
			}
		}

		[Fact]
		public void EachLineStylePaintsDistinctly()
		{
			Dictionary<string, LineStyle> seen = new Dictionary<string, LineStyle>();
			foreach (LineStyle style in Enum.GetValues(typeof(LineStyle)))
			{
				using (LineControl line = new LineControl())
				{
					line.Size = new Size(40, 6);
					line.Style = style;
					using (Bitmap bitmap = Paint(line))
					{
						System.Text.StringBuilder pixels = new System.Text.StringBuilder();
						for (int y = 0; y < bitmap.Height; y++)
						{
							for (int x = 0; x < bitmap.Width; x++) { pixels.Append(bitmap.GetPixel(x, y).ToArgb()).Append(','); }
						}
						string key = pixels.ToString();
						// The key is the whole bitmap as a string of ARGB values, so two styles
						// with identical output collide, and the message names both of them.
						Assert.False(seen.ContainsKey(key), style + " paints as " + (seen.ContainsKey(key) ? seen[key].ToString() : ""));
						seen.Add(key, style);
					}
				}
			}
			// Every style must have produced a distinct painting, eighteen in all.
			Assert.Equal(18, seen.Count);
		}

		/// <summary>
		/// Bounds of the dark pixels above the header's etched bottom line.
		/// </summary>
		private static Rectangle HeaderInk(DialogHeader header)
		{
			using (Bitmap bitmap = Paint(header))
			{
				int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
				// The last two rows are skipped so the etched line does not count as ink.
				for (int y = 0; y < bitmap.Height - 2; y++)
				{
					for (int x = 0; x < bitmap.Width; x++)
					{
						if (IsDark(bitmap.GetPixel(x, y)))
						{
							left = Math.Min(left, x); top = Math.Min(top, y);
							right = Math.Max(right, x); bottom = Math.Max(bottom, y);
						}
					}
				}
				return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
			}
		}

		[Fact]
		public void DialogHeaderShowsCaptionTextAndImage()
		{
			using (DialogHeader header = new DialogHeader())
			using (Bitmap image = new Bitmap(24, 24))
			{
				// A solid black image counts as dark throughout, so its ink box equals its size.
				using (Graphics g = Graphics.FromImage(image)) { g.Clear(Color.Black); }
				header.Size = new Size(300, 52);
				header.Caption = "Item";
				// Each part is measured on its own with the others cleared, and then all three are
				// measured together.
				Rectangle caption = HeaderInk(header);
				header.Caption = "";
				header.InstructionText = "Item";
				Rectangle text = HeaderInk(header);
				header.InstructionText = "";
				header.Image = image;
				Rectangle picture = HeaderInk(header);

				// The caption sits above the indented text, the image at the right beside them.
				Assert.False(caption.IsEmpty || text.IsEmpty);
				// The caption must end before the text starts, and the text must be indented by at
				// least 4 pixels.
				Assert.True(caption.Bottom <= text.Top);
				Assert.True(text.Left >= caption.Left + 4);
				Assert.Equal(new Size(24, 24), picture.Size);
				// The image must end within the header's rightmost 16 pixels and start 10 to 15
				// pixels down.
				Assert.InRange(picture.Right, 284, 300);
				Assert.InRange(picture.Top, 10, 15);

				header.Caption = "Item";
				header.InstructionText = "Item";
				// With all three parts set, the ink box must equal the union of the parts measured
				// alone, so no part moves when the others are present.
				Assert.Equal(Rectangle.FromLTRB(caption.Left, caption.Top, picture.Right, Math.Max(text.Bottom, picture.Bottom)), HeaderInk(header));
			}
		}

		private static void ClickColumn(ListView list, int column)
		{
			// OnColumnClick is protected; invoking it raises ColumnClick as a header click would.
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
		}

		private static string Rows(ListView list, int column)
		{
			string rows = "";
			// Concatenates one column's cell texts in the current row order, such as abCd.
			foreach (ListViewItem item in list.Items) { rows += item.SubItems[column].Text; }
			return rows;
		}

		[Fact]
		public void ColumnSortListViewSortsAndReversesOnColumnClicks()
		{
			using (Form form = new Form())
			{
				ColumnSortListView list = new ColumnSortListView();
				list.Dock = DockStyle.Fill;
				form.Controls.Add(list);
				list.View = View.Details;
				list.Columns.Add("Name", 60);
				list.Columns.Add("Size", 60);
				list.Items.Add("b").SubItems.Add("2");
				list.Items.Add("C").SubItems.Add("1");
				list.Items.Add("a").SubItems.Add("3");
				list.Items.Add("d");
				form.Show();

				ClickColumn(list, 0);
				// The first click sorts ascending and ignores case: a, b, C, d.
				Assert.Equal("abCd", Rows(list, 0));
				// Another column starts ascending; a row without that column counts as empty.
				ClickColumn(list, 1);
				Assert.Equal("dCba", Rows(list, 0));
				// A second click on the same column reverses the order: 3, 2, 1, then d's empty
				// cell.
				ClickColumn(list, 1);
				Assert.Equal("abCd", Rows(list, 0));
				ClickColumn(list, 0);
				Assert.Equal("abCd", Rows(list, 0));
				// Back on column 0 the sort again starts ascending, and a repeated click reverses
				// it.
				ClickColumn(list, 0);
				Assert.Equal("dCba", Rows(list, 0));
			}
		}
	}
}
