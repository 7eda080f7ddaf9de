/*
 * STAND-IN. The real DiskIoAssistant wraps Windows' volume bitmap and move-file calls, which no
 * file system here offers. GetFreeSpaceBlocks returns an empty collection, so MainDialog writes
 * no SpaceFill files (the ~CS.bin file that each pass grows until the disk is full takes every
 * free block anyway), and MoveFile does nothing.
 */
namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Stand-in for the volume bitmap and move-file calls.
	/// </summary>
	internal static class DiskIoAssistant
	{
		/// <summary>
		/// Stand-in: returns an empty collection.
		/// </summary>
		public static FreeSpaceBlockCollection GetFreeSpaceBlocks(string volume)
		{
			return new FreeSpaceBlockCollection();
		}

		/// <summary>
		/// Stand-in: does nothing.
		/// </summary>
		public static void MoveFile(string volume, string file, long startVcn, long startLcn, int clusters)
		{
		}
	}
}
