using System;
using System.ComponentModel;
using System.Drawing;

namespace TalviVel.Windows.Forms
{
	/// <summary>
	/// Dialog header with the login banner's own caption, text and image already set.
	/// </summary>
	[ToolboxItem(true)]
	public class LoginDialogHeader : DialogHeader
	{
		public LoginDialogHeader()
		{
			this.Caption = "User Login";
			this.InstructionText = "Identify yourself with your user ID and password.";
			// The banner's art is missing: a blank placeholder keeps its place.
			this.Image = new Bitmap(48, 48);
		}
	}
}
