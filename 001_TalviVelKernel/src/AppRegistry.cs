using System;
using System.IO;
using System.Text;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	/// <summary>
	/// The users of the application, kept in a protected registry file under the application
	/// path, and the password of the last accepted login.
	/// </summary>
	internal sealed class AppRegistry : IDisposable
	{
		/// <summary>
		/// Folder that holds the registry file.
		/// </summary>
		private string						m_ApplicationPath		=	String.Empty;
		/// <summary>
		/// The users.
		/// </summary>
		private UserCollection				m_Users;
		/// <summary>
		/// Password of the last login that TestPassword accepted.
		/// </summary>
		private ProtectedStorageUnit		m_Password;

		/// <summary>
		/// Reports the progress of Load and Save.
		/// </summary>
		public event ProgressEventHandler	Update;

		/// <summary>
		/// Creates an empty registry, kept under applicationPath. The identity id is not used.
		/// </summary>
		public AppRegistry(ApplicationIdentity id, string applicationPath)
		{
			m_ApplicationPath	=	applicationPath;
			m_Users				=	new UserCollection();
			m_Password			=	new ProtectedStorageUnit();
		}

		/// <summary>
		/// Releases the users and the held password.
		/// </summary>
		public void Dispose()
		{
			if(m_Users != null)
			{
				m_Users.Dispose();
			}
			if(m_Password != null)
			{
				m_Password.Dispose();
			}
			m_Users				=	null;
			m_Password			=	null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The users.
		/// </summary>
		public UserCollection Users
		{
			get{	return m_Users;}
		}

		/// <summary>
		/// Reads the users from the registry file. With no readable file the list stays empty.
		/// </summary>
		public void Load()
		{
			ProtectedFileStream				file			=	null;
			MemoryStream					stream			=	null;
			BinaryReader					reader			=	null;
			ProgressEventArgs				e				=	null;
			byte[]							content			=	null;

			e					=	new ProgressEventArgs("Opening Registry...", 0);
			OnUpdate(e);
			file				=	new ProtectedFileStream(GetFilePath(), ProtectedFileType.Registry);
			if(file.Load())
			{
				e.Status			=	"Reading Users...";
				e.PercentComplete	=	50;
				OnUpdate(e);
				content				=	file.Content;
				if((content != null) && (content.Length > 0))
				{
					stream			=	new MemoryStream(content);
					reader			=	new BinaryReader(stream);
					m_Users.Read(reader);
					reader.Close();
					Array.Clear(content, 0, content.Length);
				}
			}
			file.Dispose();
			e.Status			=	"Complete.";
			e.PercentComplete	=	100;
			OnUpdate(e);
		}

		/// <summary>
		/// Writes the users to the registry file.
		/// </summary>
		public void Save()
		{
			ProtectedFileStream				file			=	null;
			MemoryStream					stream			=	null;
			BinaryWriter					writer			=	null;
			ProgressEventArgs				e				=	null;

			e					=	new ProgressEventArgs("Storing Users...", 0);
			OnUpdate(e);
			stream				=	new MemoryStream();
			writer				=	new BinaryWriter(stream);
			m_Users.Save(writer);
			writer.Flush();
			e.Status			=	"Writing Registry...";
			e.PercentComplete	=	50;
			OnUpdate(e);
			file				=	new ProtectedFileStream(GetFilePath(), ProtectedFileType.Registry);
			file.Content		=	stream.ToArray();
			file.Save();
			file.Dispose();
			writer.Close();
			e.Status			=	"Complete.";
			e.PercentComplete	=	100;
			OnUpdate(e);
		}

		/// <summary>
		/// Asks the user's own TestPassword, and holds the password when it is accepted.
		/// </summary>
		public bool TestPassword(string userId, string password)
		{
			User			usr			=	null;
			bool			result		=	false;

			usr				=	m_Users[userId];
			if(usr != null)
			{
				result		=	usr.TestPassword(password);
				if(result)
				{
					m_Password.StoreData(Encoding.Unicode.GetBytes(password));
				}
			}
			return result;
		}

		/// <summary>
		/// The password of the last accepted login, or an empty string before one.
		/// </summary>
		public string GetUserPassword()
		{
			byte[]			data		=	null;
			string			result		=	String.Empty;

			data			=	m_Password.ReadData();
			if(data != null)
			{
				result		=	Encoding.Unicode.GetString(data);
				Array.Clear(data, 0, data.Length);
			}
			return result;
		}

		/// <summary>
		/// The registry file under the application path; the folder is made if absent.
		/// </summary>
		private string GetFilePath()
		{
			if(!Directory.Exists(m_ApplicationPath))
			{
				Directory.CreateDirectory(m_ApplicationPath);
			}
			return Conversion.AddSlash(m_ApplicationPath) + "TalviVel.reg";
		}

		/// <summary>
		/// Raises Update.
		/// </summary>
		private void OnUpdate(ProgressEventArgs e)
		{
			if(Update != null)
			{
				Update(this, e);
			}
		}
	}
}
