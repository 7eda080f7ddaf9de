using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// P/Invoke wrapper over uxtheme.dll. The theme calls return their HRESULT, 0 on success.
	/// Where uxtheme.dll is absent each call throws, which XPThemeManager reads as "not themed".
	/// </summary>
	internal sealed class XPApi
	{
		private XPApi()
		{
		}

		#region Structures
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SIZE
		{
			public int cx;
			public int cy;
		}
		#endregion

		#region uxtheme.dll
		[DllImport("uxtheme.dll")]
		public static extern bool IsAppThemed();

		[DllImport("uxtheme.dll")]
		public static extern bool IsThemeActive();

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr OpenThemeData(IntPtr hWnd, string classList);

		[DllImport("uxtheme.dll")]
		public static extern int CloseThemeData(IntPtr hTheme);

		[DllImport("uxtheme.dll")]
		public static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref RECT clipRect);

		[DllImport("uxtheme.dll")]
		public static extern int GetThemeBackgroundRegion(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref IntPtr region);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int GetThemeTextExtent(IntPtr hTheme, IntPtr hdc, int partId, int stateId, string text, int charCount, int textFlags, IntPtr boundingRect, ref RECT extentRect);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int GetThemeTextExtent(IntPtr hTheme, IntPtr hdc, int partId, int stateId, string text, int charCount, int textFlags, ref RECT boundingRect, ref RECT extentRect);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int DrawThemeText(IntPtr hTheme, IntPtr hdc, int partId, int stateId, string text, int charCount, int textFlags, int textFlags2, ref RECT rect);

		[DllImport("uxtheme.dll")]
		public static extern int GetThemeBackgroundContentRect(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT boundingRect, ref RECT contentRect);

		[DllImport("uxtheme.dll")]
		public static extern int GetThemeBackgroundExtent(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT contentRect, ref RECT extentRect);

		[DllImport("uxtheme.dll")]
		public static extern int GetThemePartSize(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, int sizeType, ref SIZE size);

		[DllImport("uxtheme.dll")]
		public static extern int DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, ref RECT rect);
		#endregion

		#region gdi32.dll
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		#endregion

		#region Helpers
		public static RECT FromRectangle(Rectangle rectangle)
		{
			RECT rect = new RECT();
			rect.left = rectangle.Left;
			rect.top = rectangle.Top;
			rect.right = rectangle.Right;
			rect.bottom = rectangle.Bottom;
			return rect;
		}

		public static Rectangle FromRECT(RECT rect)
		{
			return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}

		public static Size FromSIZE(SIZE size)
		{
			return new Size(size.cx, size.cy);
		}
		#endregion
	}
}
