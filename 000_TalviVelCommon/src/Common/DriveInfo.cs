using System;
using Mono.Unix;

namespace TalviVel.Common
{
	/// <summary>
	/// A drive given by its root path, with the label and sizes of the file system that holds
	/// that root. The sizes are read anew each time they are asked for.
	/// </summary>
	public class DriveInfo
	{
		#region Fields
		private string m_Name;
		#endregion

		#region Construction
		/// <summary>
		/// The drive whose root is <paramref name="rootPath"/>.
		/// </summary>
		public DriveInfo(string rootPath)
		{
			m_Name = Conversion.AddSlash(rootPath);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The drive's root, ending with the directory separator.
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
		}

		/// <summary>
		/// The volume's label, empty when it has none.
		/// </summary>
		public string VolumeLabel
		{
			get
			{
				string label = null;

				if(IsUnix)
				{
					label = UnixVolumeLabel();
					if(label == null)
					{
						label = string.Empty;
					}
					return label;
				}
				return new System.IO.DriveInfo(m_Name).VolumeLabel;
			}
		}

		/// <summary>
		/// The free bytes of the file system that holds the root.
		/// </summary>
		public long TotalFreeSpace
		{
			get
			{
				if(IsUnix)
				{
					return UnixTotalFreeSpace();
				}
				return new System.IO.DriveInfo(m_Name).TotalFreeSpace;
			}
		}

		/// <summary>
		/// The size in bytes of the file system that holds the root.
		/// </summary>
		public long TotalSize
		{
			get
			{
				if(IsUnix)
				{
					return UnixTotalSize();
				}
				return new System.IO.DriveInfo(m_Name).TotalSize;
			}
		}
		#endregion

		#region Unix
		// Mono's System.IO.DriveInfo reports "/" for any path here, so on Unix the sizes come
		// from Mono.Posix, which asks the file system that holds the path. These stay in methods
		// of their own so that Mono.Posix is loaded only on Unix.
		private static bool IsUnix
		{
			get
			{
				return Environment.OSVersion.Platform == PlatformID.Unix ||
					Environment.OSVersion.Platform == PlatformID.MacOSX;
			}
		}

		private string UnixVolumeLabel()
		{
			return new UnixDriveInfo(m_Name).VolumeLabel;
		}

		private long UnixTotalFreeSpace()
		{
			return new UnixDriveInfo(m_Name).TotalFreeSpace;
		}

		private long UnixTotalSize()
		{
			return new UnixDriveInfo(m_Name).TotalSize;
		}
		#endregion
	}
}
