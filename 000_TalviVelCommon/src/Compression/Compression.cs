using System.IO;
using System.IO.Compression;

namespace TalviVel.Compression
{
	/// <summary>
	/// Deflate compression of whole buffers (the framework's DeflateStream).
	/// </summary>
	public sealed class Compression
	{
		/// <summary>
		/// Holds only static members.
		/// </summary>
		private Compression()
		{
		}

		/// <summary>
		/// Compresses a buffer, which may be empty.
		/// </summary>
		public static byte[] Compress(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
				{
					deflate.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}

		/// <summary>
		/// Gives back the buffer that Compress was given.
		/// </summary>
		public static byte[] Decompress(byte[] data)
		{
			using (MemoryStream input = new MemoryStream(data))
			using (DeflateStream inflate = new DeflateStream(input, CompressionMode.Decompress))
			using (MemoryStream output = new MemoryStream())
			{
				inflate.CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
