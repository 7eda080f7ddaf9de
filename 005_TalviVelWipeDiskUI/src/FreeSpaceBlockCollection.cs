using TalviVel.Common;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// The free-space blocks of a volume, as DiskIoAssistant.GetFreeSpaceBlocks gives them.
	/// </summary>
	public sealed class FreeSpaceBlockCollection : AdaptiveCollectionBase
	{
		public FreeSpaceBlockCollection()
		{
		}

		public new FreeSpaceBlock Value
		{
			get
			{
				return (FreeSpaceBlock)base.Value;
			}
		}
	}
}
