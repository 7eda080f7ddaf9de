/*
 * Application exception type with no message or data of its own.
 */
using System;

namespace TalviVel.Windows.Forms
{
	public class XPThemeException : ApplicationException
	{
		public XPThemeException()
		{
		}
	}
}
