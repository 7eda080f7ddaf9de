/*
 * Runs the disk-wiping dialog and the file eraser against real storage: a small scratch mount for
 * the dialog tests and a temporary directory for the eraser. The dialog tests click Start and
 * either let every pass run or cancel during one. They then check each status row, that no ~CS.bin
 * file is left on the mount, and that the mount's free space is back to its full size.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviVel.WipeDisk.UI;
using Xunit;

namespace TalviVel.Tests
{
	public class WipeDiskTests
	{
		/// <summary>
		/// Text of the first control with that name anywhere in the form's tree.
		/// </summary>
		private static string Text(Form form, string name)
		{
			return form.Controls.Find(name, true)[0].Text;
		}

		[Fact]
		public void MainDialogShowsTheDriveAndStartRunsEveryPassToDone()
		{
			using(ScratchMount m = new ScratchMount(4))
			using(MainDialog dialog = new MainDialog())
			{
				TalviVel.Common.DriveInfo drive = new TalviVel.Common.DriveInfo(m.Path);
				dialog.SelectedDrive = drive;
				dialog.Show();
				// a 4 MiB tmpfs has no label
				Assert.Equal("Drive: " + m.Path, Text(dialog, "DriveLetter"));
				Assert.Equal(string.Empty, Text(dialog, "VolumeName"));
				Assert.Equal("4 MB", Text(dialog, "FreeSpaceLabel"));
				Assert.Equal("4 MB", Text(dialog, "TotalSpaceLabel"));

				// The assertions follow with no wait, so the click is expected to return only
				// after every pass has finished.
				UiControlTests.Click(dialog, "StartButton");

				StatusItemControl[] rows = dialog.Controls.Find("TaskPanel", true)[0].Controls.OfType<StatusItemControl>().ToArray();
				// Thirteen passes plus a finishing row.
				Assert.Equal(14, rows.Length);
				Assert.All(rows, row => Assert.Equal(ItemStatus.Done, row.CurrentStatus));
				Assert.False(File.Exists(m.Path + "~CS.bin"));
				Assert.Equal(4 * 1024 * 1024, drive.TotalFreeSpace);
				dialog.Close();
			}
		}

		[Fact]
		public void CancelDuringAPassSkipsTheRestRemovesTheFileAndCloses()
		{
			using(ScratchMount m = new ScratchMount(64))
			using(MainDialog dialog = new MainDialog())
			using(Timer start = new Timer())
			using(Timer cancel = new Timer())
			{
				TalviVel.Common.DriveInfo drive = new TalviVel.Common.DriveInfo(m.Path);
				dialog.SelectedDrive = drive;
				// the rows in the order they run: thirteen passes, then the finishing row
				StatusItemControl[] rows = dialog.Controls.Find("TaskPanel", true)[0].Controls.OfType<StatusItemControl>().Reverse().ToArray();
				int cancelled = -1;
				// The start timer clicks Start from inside ShowDialog's message loop and arms the
				// cancel timer. The cancel timer polls every 10 ms for a row in Processing and
				// clicks Close as soon as it finds one.
				start.Interval = cancel.Interval = 10;
				start.Tick += delegate { start.Stop(); cancel.Start(); UiControlTests.Click(dialog, "StartButton"); };
				cancel.Tick += delegate
				{
					cancelled = Array.FindIndex(rows, row => row.CurrentStatus == ItemStatus.Processing);
					if(cancelled >= 0)
					{
						cancel.Stop();
						UiControlTests.Click(dialog, "CloseButton");
					}
				};
				start.Start();
				// modal, as the program shows it
				dialog.ShowDialog();

				// A cancel caught during the last pass, at index 12, would leave no pass to skip,
				// so the range stops at 11.
				Assert.InRange(cancelled, 0, 11);
				// Rows after the cancelled one, up to index 12, never ran: with cancelled at 3,
				// Skip(4).Take(9) covers rows 4 to 12. The finishing row still reaches Done.
				Assert.All(rows.Skip(cancelled + 1).Take(12 - cancelled), row => Assert.Equal(ItemStatus.ToDo, row.CurrentStatus));
				Assert.Equal(ItemStatus.Done, rows[13].CurrentStatus);
				Assert.False(dialog.Visible);
				Assert.False(File.Exists(m.Path + "~CS.bin"));
				Assert.Equal(64L * 1024 * 1024, drive.TotalFreeSpace);
			}
		}

		[Fact]
		public void SecureFileEraserOverwritesTheFileThenDeletesIt()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tv" + Guid.NewGuid().ToString("N"));
			string file = Path.Combine(dir, "SpaceFill0.bin");
			string link = Path.Combine(dir, "link");
			int percent = -1;

			Directory.CreateDirectory(dir);
			try
			{
				File.WriteAllBytes(file, new byte[300000]);
				// A second name for the same data shows what the eraser wrote once the file is gone.
				Process.Start(new ProcessStartInfo("ln", file + " " + link) { UseShellExecute = false }).WaitForExit();
				using(SecureFileEraser eraser = new SecureFileEraser(file))
				{
					eraser.Update += (sender, e) => percent = e.PercentComplete;
					eraser.BeginEraseFile();
					eraser.EndEraseFile();
				}
				Assert.False(File.Exists(file));
				Assert.Equal(100, percent);
				byte[] data = File.ReadAllBytes(link);
				Assert.Equal(300000, data.Length);
				// The file started as 300000 zero bytes, so fewer than 10000 zeros left shows it
				// was overwritten with mostly non-zero data before it was deleted.
				Assert.True(data.Count(b => b == 0) < 10000);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
