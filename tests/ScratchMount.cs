using System;
using System.Diagnostics;
using System.IO;

namespace TalviVel.Tests
{
	/// <summary>
	/// A small tmpfs mounted for one test (the tests run as root), unmounted on Dispose
	/// </summary>
	public sealed class ScratchMount : IDisposable
	{
		/// <summary>
		/// The mount point, ending with a separator
		/// </summary>
		public readonly string Path;

		public ScratchMount(int sizeMb)
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tv" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(Path);
			Run("mount", "-t tmpfs -o size=" + sizeMb + "m tmpfs " + Path);
		}

		public void Dispose()
		{
			Run("umount", Path);
			Directory.Delete(Path);
		}

		private static void Run(string file, string args)
		{
			using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
			{
				p.WaitForExit();
				if(p.ExitCode != 0) throw new InvalidOperationException(file + " " + args + " failed");
			}
		}
	}
}
