using System;
using System.IO;

namespace TalviVel.Common
{
	/// <summary>
	/// A growing in-memory buffer: writes append at the end, reads go on in sequence from where
	/// Rewind put the read position.
	/// </summary>
	public class VirtualMemoryStream
	{
		#region Fields
		private MemoryStream m_Buffer = new MemoryStream();
		private int m_ReadPosition = 0;
		#endregion

		#region Construction
		/// <summary>
		/// An empty buffer.
		/// </summary>
		public VirtualMemoryStream()
		{
		}
		#endregion

		#region Public Interface
		/// <summary>
		/// The number of bytes written.
		/// </summary>
		public int Length
		{
			get
			{
				return (int)m_Buffer.Length;
			}
		}

		/// <summary>
		/// Appends an integer as four little-endian bytes.
		/// </summary>
		public void Write(int value)
		{
			Write(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Appends bytes.
		/// </summary>
		public void Write(byte[] data)
		{
			m_Buffer.Seek(0, SeekOrigin.End);
			m_Buffer.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Reads the next four bytes as an integer.
		/// </summary>
		public int ReadInt32()
		{
			byte[] data = ReadBytes(4);

			if(data.Length < 4)
			{
				throw new EndOfStreamException();
			}
			return BitConverter.ToInt32(data, 0);
		}

		/// <summary>
		/// Reads the next <paramref name="count"/> bytes, or fewer at the end of the buffer.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			byte[] data = new byte[Math.Max(0, Math.Min(count, this.Length - m_ReadPosition))];

			Array.Copy(m_Buffer.GetBuffer(), m_ReadPosition, data, 0, data.Length);
			m_ReadPosition += data.Length;
			return data;
		}

		/// <summary>
		/// Puts the read position back at the start.
		/// </summary>
		public void Rewind()
		{
			m_ReadPosition = 0;
		}

		/// <summary>
		/// A copy of every byte written.
		/// </summary>
		public byte[] ToArray()
		{
			return m_Buffer.ToArray();
		}

		/// <summary>
		/// Frees the buffer.
		/// </summary>
		public void Close()
		{
			m_Buffer.Close();
		}
		#endregion
	}
}
