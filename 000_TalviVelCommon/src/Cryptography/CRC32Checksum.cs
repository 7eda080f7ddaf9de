using System;
using System.IO.Hashing;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// The CRC-32 (IEEE 802.3) of the bytes fed in so far, by System.IO.Hashing.
	/// </summary>
	public sealed class CRC32Checksum
	{
		#region Private field declarations
		private Crc32 m_Crc = new Crc32();
		#endregion

		#region Public methods declarations
		/// <summary>
		/// Adds count bytes of buffer from offset on.
		/// </summary>
		public void Update(byte[] buffer, int offset, int count)
		{
			byte[] segment = new byte[count];

			Array.Copy(buffer, offset, segment, 0, count);
			m_Crc.Append(segment);
		}

		/// <summary>
		/// The checksum so far, from 0 to 0xFFFFFFFF.
		/// </summary>
		public long Value
		{
			get
			{
				return m_Crc.GetCurrentHashAsUInt32();
			}
		}
		#endregion
	}
}
