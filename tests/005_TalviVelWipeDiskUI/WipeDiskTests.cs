using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TalviVel.WipeDisk.UI;
using Xunit;

namespace TalviVel.Tests
{
	public class WipeDiskTests
	{
		private readonly int testThread = Thread.CurrentThread.ManagedThreadId;

		private static string Text(Form form, string name)
		{
			return form.Controls.Find(name, true)[0].Text;
		}

		private static void AssertPattern(string file, byte[] pattern, long length)
		{
			byte[] data = File.ReadAllBytes(file);

			Assert.Equal(length, data.Length);
			Assert.True(data.Select((b, i) => b == pattern[i % pattern.Length]).All(same => same));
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
				Assert.Equal("Drive: " + drive.Name, Text(dialog, "DriveLetter"));
				Assert.Equal(drive.VolumeLabel, Text(dialog, "VolumeName"));
				Assert.Equal("4 MB", Text(dialog, "FreeSpaceLabel"));
				Assert.Equal("4 MB", Text(dialog, "TotalSpaceLabel"));

				((Button)dialog.Controls.Find("StartButton", true)[0]).PerformClick();

				StatusItemControl[] rows = dialog.Controls.Find("TaskPanel", true)[0].Controls.OfType<StatusItemControl>().ToArray();
				Assert.Equal(14, rows.Length);
				Assert.All(rows, row => Assert.Equal(ItemStatus.Done, row.CurrentStatus));
				Assert.False(File.Exists(m.Path + "~CS.bin"));
				Assert.Equal(4 * 1024 * 1024, drive.TotalFreeSpace);
				dialog.Close();
			}
		}

		[Fact]
		public void DiskWriteOperationFillsTheFreeSpaceUpToFullAndTheNextPassOverwritesIt()
		{
			using(ScratchMount m = new ScratchMount(4))
			{
				TalviVel.Common.DriveInfo drive = new TalviVel.Common.DriveInfo(m.Path);
				string file = m.Path + "~CS.bin";
				int updates = 0;
				long length = 0;

				using(DiskWriteOperation first = new DiskWriteOperation(drive, new byte[] {1, 2, 3, 4}))
				{
					// Space taken after MaxBytes was measured: the disk is full before MaxBytes.
					File.WriteAllBytes(m.Path + "other", new byte[1024 * 1024]);
					first.Update += (sender, e) =>
					{
						Assert.Same(first, sender);
						Assert.Equal(Thread.CurrentThread.ManagedThreadId, testThread);
						updates++;
					};
					first.BeginWriteOperation();
					first.EndWriteOperation();
					length = new FileInfo(file).Length;
					Assert.True(length < first.MaxBytes);
				}
				Assert.True(updates > 0);
				Assert.Equal(0, drive.TotalFreeSpace);
				AssertPattern(file, new byte[] {1, 2, 3, 4}, length);

				using(DiskWriteOperation second = new DiskWriteOperation(drive, new byte[] {9, 8}))
				{
					Assert.Equal(length, second.MaxBytes);
					second.BeginWriteOperation();
					second.EndWriteOperation();
				}
				AssertPattern(file, new byte[] {9, 8}, length);
			}
		}

		[Fact]
		public void CancelOperationEndsThePassEarly()
		{
			using(ScratchMount m = new ScratchMount(64))
			using(DiskWriteOperation op = new DiskWriteOperation(new TalviVel.Common.DriveInfo(m.Path), new byte[4]))
			{
				op.BeginWriteOperation();
				op.CancelOperation = true;
				op.EndWriteOperation();
				Assert.True(op.Position < op.MaxBytes / 2);
				Assert.Equal(op.Position, new FileInfo(m.Path + "~CS.bin").Length);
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
				Assert.True(data.Count(b => b == 0) < 10000);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
