/*
 * Describes one drive by letter, volume name, file system name and serial number. Built from a
 * letter alone, it asks Windows for the rest through GetVolumeInformation in kernel32. The
 * four-value constructor instead takes stored values, as when SystemDriveCollection.Load reads a
 * saved list back, and makes no system call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	internal sealed class SystemDrive : IDisposable
	{
		[DllImport("kernel32.dll")]
		private static extern long GetVolumeInformation(string driveRootPathName,
			StringBuilder VolumeNameBuffer, uint VolumeNameSize, ref uint VolumeSerialNumber,
			ref uint MaximumComponentLength, ref uint FileSystemFlags, 
			StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

		private string m_Letter = string.Empty;
		private string m_Name = string.Empty;
		private string m_FileSystem = string.Empty;
		private long m_SerialNumber = 0;

		public SystemDrive(string driveLetter)
		{
			m_Letter = driveLetter;
			Populate();
		}
		public SystemDrive(string driveLetter, string driveName, string fileSystem, long serialNumber)
		{
			m_Letter = driveLetter;
			m_Name = driveName;
			m_FileSystem = fileSystem;
			m_SerialNumber = serialNumber;
		}

		public void Dispose()
		{
			m_Letter = null;
			m_Name = null;
			m_FileSystem = null;
			GC.SuppressFinalize(this);
		}

		public string DriveLetter
		{
			get
			{
				return m_Letter;
			}
		}
		public string DriveName
		{
			get
			{
				return m_Name;
			}
		}
		public string FileSystem
		{
			get
			{
				return m_FileSystem;
			}
		}
		public long SerialNumber
		{
			get
			{
				return m_SerialNumber;
			}
		}

		/// <summary>
		/// Both text buffers hold 256 characters, and the same sizes are passed to the call so that
		/// it stays within them. The serial number comes back as a uint and widens into the long
		/// field, so it is never negative.
		/// </summary>
		private void Populate()
		{
			StringBuilder lszVolNameBuf = null; 
			StringBuilder lszFileSysBuf = null; 
			uint lnSerialNum = 0; 
			uint lnMaximumComponentLength = 0; 
			uint lnFileSysFlags = 0; 
			string lszCheck = string.Empty;

			// Make the object
			lszVolNameBuf = new StringBuilder(256); 
			lszFileSysBuf = new StringBuilder(256); 
            
			// perform the API call
			lszCheck = m_Letter;
			GetVolumeInformation(lszCheck,
				lszVolNameBuf, 256, ref lnSerialNum,
				ref lnMaximumComponentLength, ref lnFileSysFlags, 
				lszFileSysBuf, 256);

			// Copy the properties over
			m_Name = lszVolNameBuf.ToString(); 
			m_FileSystem = lszFileSysBuf.ToString();
			m_SerialNumber = lnSerialNum; 
            
			// cleanup variables
			lszVolNameBuf = null;
			lszFileSysBuf = null;
			lszCheck = null;
		}
	}
}
