/*
 * Wraps one AppRegistry and exposes user and document operations keyed by user id, and re-raises
 * the registry's progress events as its own Update event. Initialize loads the registry, and
 * Deinitialize and CheckPoint save it. Saving, Deinitialize and Dispose all lock on this object,
 * so they do not overlap with each other, while the other members use the registry without
 * locking. Most getters return an empty string or null when the user id is not found, instead of
 * throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading;
using TalviVel.Common;

namespace TalviVel.Kernel
{
	public sealed class RegistryInterface : IDisposable
	{
		public event ProgressEventHandler Update;
		private AppRegistry m_Registry = null;

		public RegistryInterface(ApplicationIdentity id, string applicationPath)
		{
			m_Registry = new AppRegistry(id, applicationPath);
			// Subscribed here and removed in Dispose. The removal works with a fresh delegate
			// because delegates compare equal by target and method.
			m_Registry.Update += new ProgressEventHandler(HandleUpdate);
		}

		/// <summary>
		/// A later call finds m_Registry null and skips unhooking and disposal, so Dispose can run
		/// more than once.
		/// </summary>
		public void Dispose()
		{
			lock(this)
			{
				if(m_Registry != null)
				{
					m_Registry.Update -= new ProgressEventHandler(HandleUpdate);
					m_Registry.Dispose();
				}
				m_Registry = null;
			}
			GC.SuppressFinalize(this);
		}

		public int UserCount
		{
			get
			{
				return m_Registry.Users.Count;
			}
		}

		public void Initialize()
		{
			m_Registry.Load();
		}

		public void Deinitialize()
		{
			lock(this)
			{
				m_Registry.Save();
			}
		}

		/// <summary>
		/// Returns the ids in the registry's index order. An empty registry gives an empty array,
		/// not null.
		/// </summary>
		public string[] GetUserList()
		{
			int i = 0;
			int iUserCount = 0;
			string[] strEnum = null;

			iUserCount = this.m_Registry.Users.Count;
			strEnum = new string[iUserCount];
			for(i = 0; i < iUserCount; i++)
			{
				strEnum[i] = m_Registry.Users[i].UserId;
			}
			return strEnum;
		}

		/// <summary>
		/// Returns the opposite of UserIdOk's answer for this id, and TestLogin uses this as its
		/// existence check.
		/// </summary>
		public bool UserExists(string userId)
		{
			return !m_Registry.Users.UserIdOk(userId);
		}

		/// <summary>
		/// Builds the user's test value from the password, then its key data, and only then appends
		/// the user to the registry's users.
		/// </summary>
		public void CreateUser(string firstName, string lastName, 
			string emailAddress, string userId, string password)
		{
			User usr = null;

			usr = new User();
			usr.EmailAddress = emailAddress;
			usr.FirstName = firstName;
			usr.LastName = lastName;
			usr.UserId = userId;
			usr.CreateTestValue(password);
			usr.GenerateKeyData();
			m_Registry.Users.Append(usr);
			usr = null;
		}

		/// <summary>
		/// Returns false without consulting the registry when UserExists reports the id as unknown.
		/// </summary>
		public bool TestLogin(string userId, string password)
		{
			bool bResult = false;

			if(UserExists(userId))
			{
				bResult = m_Registry.TestPassword(userId, password);
			}
			return bResult;
		}

		public byte[] GetUserTestValue(string userId)
		{
			byte[] binArray = null;
			User usr = null;

			usr = m_Registry.Users[userId];
			if(usr != null)
			{
				binArray = usr.TestValue;
			}
			usr = null;
			return binArray;
		}

		/// <summary>
		/// Returns null when the user is not found, and an empty collection when the user has no
		/// documents. Each entry wraps one of the user's documents, walked with the document
		/// collection's own cursor.
		/// </summary>
		public FileInfoEntryCollection GetUserDocumentList(string userId)
		{
			FileInfoEntryCollection entries = null;
			FileInfoEntry entry = null;
			User usr = null;

			usr = m_Registry.Users[userId];
			if(usr != null)
			{
				entries = new FileInfoEntryCollection();
				usr.Documents.MoveFirst();
				while(!usr.Documents.Eof)
				{
					entry = new FileInfoEntry(usr.Documents.Value);
					entries.Append(entry);
					usr.Documents.MoveNext();
				}
			}
			entry = null;
			usr = null;
			return entries;
		}

		/// <summary>
		/// Drops the user's document entries whose file no longer exists at path plus file name. It
		/// walks from the last index down so that each removal by index cannot shift an entry not
		/// yet checked; an upward walk would skip the entry after each removed one.
		/// </summary>
		public void ClearUserHistory(string userId)
		{
			User usr = null;
			string strFile = string.Empty;
			int i = 0;
			int iCount = 0;

			usr = m_Registry.Users[userId];
			if(usr != null)
			{
				iCount = usr.Documents.Count;
				i = iCount - 1;
				while(i >= 0)
				{
					strFile = Conversion.AddSlash(usr.Documents[i].DocumentPath) + 
						usr.Documents[i].DocumentFileName;
					if(File.Exists(strFile) == false)
					{
						usr.Documents.Remove(i);
					}
					i--;
				}
			}
			usr = null;
			strFile = null;
		}

		/// <summary>
		/// Compares path and file name ignoring case and stops at the first match. Returns an empty
		/// string when either the user or the document is not found.
		/// </summary>
		public string GetUserDocumentId(string userId, string path, string fileName)
		{
			User usr = null;
			string strId = string.Empty;

			usr = m_Registry.Users[userId];
			if(usr != null)
			{
				usr.Documents.MoveFirst();
				while(!usr.Documents.Eof && strId.Length == 0)
				{
					if(string.Compare(usr.Documents.Value.DocumentPath, path, true) == 0 && 
						string.Compare(usr.Documents.Value.DocumentFileName, fileName, true) == 0)
					{
						strId = usr.Documents.Value.DocumentId;
					}
					usr.Documents.MoveNext();
				}
			}
			usr = null;
			return strId;
		}

		/// <summary>
		/// Takes the document out of the user's collection before disposing it. Does nothing when
		/// either the user or the document id is unknown.
		/// </summary>
		public void DeleteUserDocument(string userId, string documentId)
		{
			User usr = null;
			UserDocument doc = null;

			usr = m_Registry.Users[userId];
			if(usr != null)
			{
				doc = usr.Documents[documentId];
				if(doc != null)
				{
					usr.Documents.Remove(documentId);
					doc.Dispose();
				}
			}
			doc = null;
			usr = null;
		}

		public string GetUserSmtpServer(string userId)
		{
			string strServer = string.Empty;

			if(m_Registry.Users[userId] != null)
			{
				strServer = m_Registry.Users[userId].SmtpServer;
			}
			return strServer;
		}

		public string GetUserPop3Server(string userId)
		{
			string strServer = string.Empty;
			
			if(m_Registry.Users[userId] != null)
			{
				strServer = m_Registry.Users[userId].Pop3Server;
			}
			return strServer;
		}

		public string GetUserEmail(string userId)
		{
			string strEmail = string.Empty;

			if(m_Registry.Users[userId] != null)
			{
				strEmail = m_Registry.Users[userId].EmailAddress;
			}
			return strEmail;
		}
	
		public string GetUserFirstName(string userId)
		{
			string strName = string.Empty;

			if(m_Registry.Users[userId] != null)
			{
				strName = m_Registry.Users[userId].FirstName;
			}
			return strName;
		}

		public string GetUserLastName(string userId)
		{
			string strName = string.Empty;

			if(m_Registry.Users[userId] != null)
			{
				strName = m_Registry.Users[userId].LastName;
			}
			return strName;
		}

		public string GetUserPwd(string userId)
		{
			return m_Registry.GetUserPassword();
		}
			
		public void SaveUserSmtpServer(string userId, string serverName)
		{
			if(m_Registry.Users[userId] != null)
			{
				m_Registry.Users[userId].SmtpServer = serverName;
			}
		}
	
		public void SaveUserPop3Server(string userId, string serverName)
		{
			if(m_Registry.Users[userId] != null)
			{
				m_Registry.Users[userId].Pop3Server = serverName;
			}
		}
	
		public void SaveUserEmail(string userId, string email)
		{
			if(m_Registry.Users[userId] != null)
			{
				m_Registry.Users[userId].EmailAddress = email;
			}
		}

		/// <summary>
		/// Saves on a new thread and returns at once. SaveRegistry takes this object's lock, as
		/// Deinitialize and Dispose do, so overlapping saves run one after another, and a checkpoint
		/// that runs after Dispose saves nothing.
		/// </summary>
		public void CheckPoint()
		{
			Thread thdSave = null;

			thdSave = new Thread(new ThreadStart(SaveRegistry));
			thdSave.Start();
		}

		private void SaveRegistry()
		{
			lock(this)
			{
				if(m_Registry != null)
				{
					m_Registry.Save();
				}
			}
		}

		internal AppRegistry GetRegistryInstance()
		{
			return m_Registry;
		}

		private void OnUpdate(ProgressEventArgs e)
		{
			if(Update != null)
			{
				Update(this, e);
			}
		}

		private void HandleUpdate(object sender, ProgressEventArgs e)
		{
			OnUpdate(e);
		}
	}
}
