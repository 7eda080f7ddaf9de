using System;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// Scrambles clear text without a key: each byte's bits are rotated left by a count that
	/// starts at the first setting and grows by the second from one byte to the next.
	/// </summary>
	public sealed class RotatingClearTextEngine : IDisposable
	{
		#region Private field declarations
		private int m_Start = 0;
		private int m_Step = 0;
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Creates an engine with the rotation of the first byte and the growth per byte, in bits.
		/// </summary>
		public RotatingClearTextEngine(int start, int step)
		{
			m_Start = start;
			m_Step = step;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public methods declarations
		/// <summary>
		/// Rotates each byte left; Decrypt undoes it.
		/// </summary>
		public byte[] Encrypt(byte[] data)
		{
			return Rotate(data, 1);
		}

		/// <summary>
		/// Rotates each byte right by the count Encrypt used.
		/// </summary>
		public byte[] Decrypt(byte[] data)
		{
			return Rotate(data, -1);
		}
		#endregion

		#region Private methods declarations
		private byte[] Rotate(byte[] data, int direction)
		{
			byte[] result = new byte[data.Length];
			int count = 0;
			int i = 0;

			for (i = 0; i < data.Length; i++)
			{
				count = (int)(((long)m_Start + (long)m_Step * i) * direction & 7);
				result[i] = (byte)((data[i] << count) | (data[i] >> (8 - count)));
			}
			return result;
		}
		#endregion
	}
}
