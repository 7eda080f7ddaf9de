namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// A run of free clusters on a volume.
	/// </summary>
	public sealed class FreeSpaceBlock
	{
		private long m_StartCluster = 0;
		private long m_Size = 0;

		public FreeSpaceBlock(long startCluster, long size)
		{
			m_StartCluster = startCluster;
			m_Size = size;
		}

		/// <summary>
		/// The first cluster of the block.
		/// </summary>
		public long StartCluster
		{
			get
			{
				return m_StartCluster;
			}
		}

		/// <summary>
		/// The size of the block in bytes.
		/// </summary>
		public long Size
		{
			get
			{
				return m_Size;
			}
		}
	}
}
