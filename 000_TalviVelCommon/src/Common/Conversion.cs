using System;
using System.IO;
using System.Text;

namespace TalviVel.Common
{
	/// <summary>
	/// Conversions of bytes and paths to text.
	/// </summary>
	public sealed class Conversion
	{
		/// <summary>
		/// Holds only static members.
		/// </summary>
		private Conversion()
		{
		}

		/// <summary>
		/// The bytes as upper-case hexadecimal, two digits each.
		/// </summary>
		public static string ToHex(byte[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 2);

			foreach(byte b in data)
			{
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// The path ending with this system's directory separator once.
		/// </summary>
		public static string AddSlash(string path)
		{
			if(path.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				return path;
			}
			return path + Path.DirectorySeparatorChar;
		}
	}
}
