using System;
using System.IO;
using System.ComponentModel;

namespace TalviVel.Kernel
{
	/// <summary>
	/// This class provides extended OEM information to the managed side.
	/// </summary>
	internal sealed class OemData : IDisposable
	{
		private ushort m_ServicePackMajorVersion;
		private ushort m_ServicePackMinorVersion;
		private string m_RegisteredUser = string.Empty;
		private string m_SerialNumber = string.Empty;
		private string m_SystemDirectory = string.Empty;
		private string m_SystemDrive = string.Empty;
		private string m_Version = string.Empty;
		private string m_WindowsDirectory = string.Empty;
		private string m_Description = string.Empty;
		private string m_Locale = string.Empty;
		private string m_Manufacturer = string.Empty;
		private string m_Name = string.Empty;

		/// <summary>
		/// Simple constructor
		/// </summary>
		public OemData()
		{
		}

		public void Dispose()
		{
			m_RegisteredUser = null;
			m_SerialNumber = null;
			m_SystemDirectory = null;
			m_SystemDrive = null;
			m_Version = null;
			m_WindowsDirectory = null;
			m_Description = null;
			m_Locale = null;
			m_Manufacturer = null;
			m_Name = null;
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Gets or sets the registered user.  Value is a string object.
		/// </summary>
		public string RegisteredUser
		{
			get { return m_RegisteredUser; }
			set { m_RegisteredUser = value; }
		}
		/// <summary>
		/// Gets or sets the serial number.  Value is a string object.
		/// </summary>
		public string SerialNumber
		{
			get { return m_SerialNumber; }
			set { m_SerialNumber = value; }
		}
		/// <summary>
		/// Gets or sets the system directory.  Value is a string object.
		/// </summary>
		public string SystemDirectory
		{
			get { return m_SystemDirectory; }
			set { m_SystemDirectory = value; }
		}
		/// <summary>
		/// Gets or sets the system drive.  Value is a string object.
		/// </summary>
		public string SystemDrive
		{
			get { return m_SystemDrive; }
			set { m_SystemDrive = value; }
		}
		/// <summary>
		/// Gets or sets the version.  Value is a string object.
		/// </summary>
		public string Version
		{
			get { return m_Version; }
			set { m_Version = value; }
		}
		/// <summary>
		/// Gets or sets the windows directory.  Value is a string object.
		/// </summary>
		public string WindowsDirectory
		{
			get { return m_WindowsDirectory; }
			set { m_WindowsDirectory = value; }
		}
		/// <summary>
		/// Gets or sets the description.  Value is a string object.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}
		/// <summary>
		/// Gets or sets the locale.  Value is a string object.
		/// </summary>
		public string Locale
		{
			get { return m_Locale; }
			set { m_Locale = value; }
		}
		/// <summary>
		/// Gets or sets the manufacturer.  Value is a string object.
		/// </summary>
		public string Manufacturer
		{
			get { return m_Manufacturer; }
			set { m_Manufacturer = value; }
		}
		/// <summary>
		/// Gets or sets the native computer name.  Value is a string object.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		/// <summary>
		/// Gets or sets the service pack major version.  Value is a ushort type object.
		/// </summary>
		public ushort ServicePackMajorVersion
		{
			get { return m_ServicePackMajorVersion; }
			set { m_ServicePackMajorVersion = value; }
		}
		/// <summary>
		/// Gets or sets the service pack minor version.  Value is a ushort type object.
		/// </summary>
		public ushort ServicePackMinorVersion
		{
			get { return m_ServicePackMinorVersion; }
			set { m_ServicePackMinorVersion = value; }
		}

		public void Save(BinaryWriter writer)
		{
			writer.Write( m_RegisteredUser );
			writer.Write( m_SerialNumber );
			writer.Write( m_SystemDirectory );
			writer.Write( m_SystemDrive );
			writer.Write( m_Version );
			writer.Write( m_WindowsDirectory );
			writer.Write( m_Description );
			writer.Write( m_Locale );
			writer.Write( m_Manufacturer );
			writer.Write( m_Name );
			writer.Write( (int)m_ServicePackMajorVersion );
			writer.Write( (int)m_ServicePackMinorVersion );
		}

		public void Load(BinaryReader reader)
		{
			m_RegisteredUser = reader.ReadString();
			m_SerialNumber = reader.ReadString();
			m_SystemDirectory = reader.ReadString();
			m_SystemDrive = reader.ReadString();
			m_Version = reader.ReadString();
			m_WindowsDirectory = reader.ReadString();
			m_Description = reader.ReadString();
			m_Locale = reader.ReadString();
			m_Manufacturer = reader.ReadString();
			m_Name = reader.ReadString();
			m_ServicePackMajorVersion = (ushort)reader.ReadInt32();
			m_ServicePackMinorVersion = (ushort)reader.ReadInt32();
		}
	}
}
