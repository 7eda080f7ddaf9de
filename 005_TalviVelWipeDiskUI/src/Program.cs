using System;
using System.Windows.Forms;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Starts Wipe Disk on the drive whose root is the first command-line argument. The dialog is
	/// shown modally: Cancel closes it from inside the running wipe, which then finishes with the
	/// form still whole, and the modal loop ends on the dialog's result (under Mono, Application.Run
	/// would wait for a quit message that the wipe's own message pumping takes).
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			MainDialog dialog = new MainDialog();

			dialog.SelectedDrive = new TalviVel.Common.DriveInfo(args[0]);
			dialog.ShowDialog();
		}
	}
}
