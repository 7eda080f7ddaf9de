using System;
using System.Globalization;
using System.IO;

namespace TalviVel.Common
{
	/// <summary>
	/// The operating system's description, by the names of Windows' Win32_OperatingSystem. WMI
	/// can't be had under Mono, so the values come from what the running system tells: the
	/// runtime's Environment, /etc/os-release and /proc/uptime. What the system has no value for
	/// stays empty or zero. Populated is true once they are read.
	/// </summary>
	public class ComputerSystem : IDisposable
	{
		#region Fields
		private bool m_Populated = false;
		private string m_BuildNumber = string.Empty;
		private string m_BuildType = string.Empty;
		private string m_CreationClassName = string.Empty;
		private string m_CSCreationClassName = string.Empty;
		private string m_CSDVersion = string.Empty;
		private string m_CSName = string.Empty;
		private bool m_Debug = false;
		private string m_Description = string.Empty;
		private DateTime m_InstallDate = DateTime.MinValue;
		private DateTime m_LastBootUpTime = DateTime.MinValue;
		private string m_Locale = string.Empty;
		private string m_Manufacturer = string.Empty;
		private string m_Name = string.Empty;
		private uint m_NumberOfLicensedUsers = 0;
		private string m_Organization = string.Empty;
		private uint m_OSLanguage = 0;
		private uint m_OSProductSuite = 0;
		private ushort m_OSType = 0;
		private string m_PlusProductID = string.Empty;
		private string m_PlusVersionNumber = string.Empty;
		private string m_RegisteredUser = string.Empty;
		private string m_SerialNumber = string.Empty;
		private ushort m_ServicePackMajorVersion = 0;
		private ushort m_ServicePackMinorVersion = 0;
		private string m_Status = string.Empty;
		private string m_SystemDirectory = string.Empty;
		private string m_SystemDrive = string.Empty;
		private string m_Version = string.Empty;
		private string m_WindowsDirectory = string.Empty;
		#endregion

		#region Construction/Destruction
		/// <summary>
		/// Reads the description of the running system.
		/// </summary>
		public ComputerSystem()
		{
			Populate();
		}

		/// <summary>
		/// Releases nothing; kept for the callers' using pattern.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Population
		/// <summary>
		/// Fills the fields from the runtime and the system's files.
		/// </summary>
		private void Populate()
		{
			OperatingSystem os = Environment.OSVersion;
			string uptime = null;

			m_Name = ReadOsRelease("PRETTY_NAME");
			if(m_Name.Length == 0)
			{
				m_Name = os.VersionString;
			}
			m_Version = os.Version.ToString();
			m_BuildNumber = os.Version.Build.ToString();
			if(os.ServicePack != null)
			{
				m_CSDVersion = os.ServicePack;
			}
			m_CSName = Environment.MachineName;
			m_RegisteredUser = Environment.UserName;
			if(Environment.SystemDirectory != null)
			{
				m_SystemDirectory = Environment.SystemDirectory;
			}
			m_WindowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
			if(m_SystemDirectory.Length > 0)
			{
				m_SystemDrive = Path.GetPathRoot(m_SystemDirectory).TrimEnd(Path.DirectorySeparatorChar);
			}
			m_Locale = CultureInfo.CurrentCulture.LCID.ToString("X4");
			m_OSLanguage = (uint)CultureInfo.InstalledUICulture.LCID;
			// The CIM operating system types: 18 is Windows NT, 36 is Linux.
			if(os.Platform == PlatformID.Win32NT)
			{
				m_OSType = 18;
			}
			else if(os.Platform == PlatformID.Unix)
			{
				m_OSType = 36;
			}
			if(File.Exists("/proc/uptime"))
			{
				uptime = File.ReadAllText("/proc/uptime").Split(' ')[0];
				m_LastBootUpTime = DateTime.Now.AddSeconds(-double.Parse(uptime, CultureInfo.InvariantCulture));
			}
			m_Populated = true;
		}

		/// <summary>
		/// A value of /etc/os-release without its quotes, or empty.
		/// </summary>
		private static string ReadOsRelease(string key)
		{
			if(File.Exists("/etc/os-release"))
			{
				foreach(string line in File.ReadAllLines("/etc/os-release"))
				{
					if(line.StartsWith(key + "="))
					{
						return line.Substring(key.Length + 1).Trim('"');
					}
				}
			}
			return string.Empty;
		}
		#endregion

		#region Properties
		/// <summary>True once the values have been read.</summary>
		public bool Populated { get { return m_Populated; } }
		/// <summary>The build number.</summary>
		public string BuildNumber { get { return m_BuildNumber; } }
		/// <summary>The kind of build.</summary>
		public string BuildType { get { return m_BuildType; } }
		/// <summary>The class the object was made from.</summary>
		public string CreationClassName { get { return m_CreationClassName; } }
		/// <summary>The class of the computer system.</summary>
		public string CSCreationClassName { get { return m_CSCreationClassName; } }
		/// <summary>The latest service pack.</summary>
		public string CSDVersion { get { return m_CSDVersion; } }
		/// <summary>The computer's name.</summary>
		public string CSName { get { return m_CSName; } }
		/// <summary>True for a checked (debug) build.</summary>
		public bool Debug { get { return m_Debug; } }
		/// <summary>The description.</summary>
		public string Description { get { return m_Description; } }
		/// <summary>When the system was installed.</summary>
		public DateTime InstallDate { get { return m_InstallDate; } }
		/// <summary>When the system last started.</summary>
		public DateTime LastBootUpTime { get { return m_LastBootUpTime; } }
		/// <summary>The locale, as a hexadecimal language id.</summary>
		public string Locale { get { return m_Locale; } }
		/// <summary>The maker.</summary>
		public string Manufacturer { get { return m_Manufacturer; } }
		/// <summary>The system's name.</summary>
		public string Name { get { return m_Name; } }
		/// <summary>The number of licensed users.</summary>
		public uint NumberOfLicensedUsers { get { return m_NumberOfLicensedUsers; } }
		/// <summary>The registered organization.</summary>
		public string Organization { get { return m_Organization; } }
		/// <summary>The installed language id.</summary>
		public uint OSLanguage { get { return m_OSLanguage; } }
		/// <summary>The installed product suites.</summary>
		public uint OSProductSuite { get { return m_OSProductSuite; } }
		/// <summary>The kind of operating system.</summary>
		public ushort OSType { get { return m_OSType; } }
		/// <summary>The Plus! product id.</summary>
		public string PlusProductID { get { return m_PlusProductID; } }
		/// <summary>The Plus! version.</summary>
		public string PlusVersionNumber { get { return m_PlusVersionNumber; } }
		/// <summary>The registered user.</summary>
		public string RegisteredUser { get { return m_RegisteredUser; } }
		/// <summary>The product serial number.</summary>
		public string SerialNumber { get { return m_SerialNumber; } }
		/// <summary>The service pack's major version.</summary>
		public ushort ServicePackMajorVersion { get { return m_ServicePackMajorVersion; } }
		/// <summary>The service pack's minor version.</summary>
		public ushort ServicePackMinorVersion { get { return m_ServicePackMinorVersion; } }
		/// <summary>The status.</summary>
		public string Status { get { return m_Status; } }
		/// <summary>The system directory.</summary>
		public string SystemDirectory { get { return m_SystemDirectory; } }
		/// <summary>The system drive.</summary>
		public string SystemDrive { get { return m_SystemDrive; } }
		/// <summary>The version.</summary>
		public string Version { get { return m_Version; } }
		/// <summary>The Windows directory.</summary>
		public string WindowsDirectory { get { return m_WindowsDirectory; } }
		#endregion
	}
}
