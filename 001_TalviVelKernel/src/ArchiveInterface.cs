/*
 * Public facade over Archive for code outside the assembly. Each constructor gets the registry
 * instance and the current user, then builds the Archive. It can build it from a user id and test
 * value, from those plus a file path, or from a document already stored for the user. Properties
 * and operations are forwarded to the Archive. Its Update and SubUpdate progress events are raised
 * again with this object as sender. After Dispose or Close the fields are null, so members that
 * use the archive can no longer be called.
 */
namespace TalviVel.Kernel
{
	using System;
	using TalviVel.Common;
	using TalviVel.Cryptography;

	public sealed class ArchiveInterface : IDisposable 
	{
		// action
		public event ProgressEventHandler Update;
		public event ProgressEventHandler SubUpdate;

		// storage
		private Archive m_Archive;
		private AppRegistry m_Registry;
		private User m_CurrentUser;

		#region Constructors...
		/// <summary>
		/// constructor
		/// </summary>
		public ArchiveInterface(RegistryInterface registry, string userId, byte[] testValue)
		{
			m_Registry = registry.GetRegistryInstance();

			m_Archive = new Archive(userId, testValue);
			// The user is looked up by the same id that was passed to the Archive.
			m_CurrentUser = m_Registry.Users[userId];

			m_Archive.Update += new ProgressEventHandler(HandleArchiveUpdate);
			m_Archive.SubUpdate += new ProgressEventHandler(HandleArchiveSubUpdate);
		}

		public ArchiveInterface(RegistryInterface registry, string userId, byte[] testValue, string pathAndFileName)
		{
			m_Registry = registry.GetRegistryInstance();

			m_Archive = new Archive(userId, testValue, pathAndFileName);
			m_CurrentUser = m_Registry.Users[userId];

			m_Archive.Update += new ProgressEventHandler(HandleArchiveUpdate);
			m_Archive.SubUpdate += new ProgressEventHandler(HandleArchiveSubUpdate);
		}

		public ArchiveInterface(RegistryInterface registry, string userId, string userDocumentId)
		{
			m_Registry = registry.GetRegistryInstance();

			// Opens a document already recorded under this user in the registry.
			m_Archive = new Archive(userId, m_Registry.Users[userId].Documents[userDocumentId]);
			m_CurrentUser = m_Registry.Users[userId];

			m_Archive.Update += new ProgressEventHandler(HandleArchiveUpdate);
			m_Archive.SubUpdate += new ProgressEventHandler(HandleArchiveSubUpdate);		
		}
		#endregion

		#region IDisposable Implementation...
		/// <summary>
		/// Dispose  -  Cleanup storage
		/// </summary>
		public void Dispose()
		{
			if (m_Archive != null)
			{
				// Handlers are detached before disposal so the archive holds no reference back to
				// this object.
				m_Archive.Update -= new ProgressEventHandler(HandleArchiveUpdate);
				m_Archive.SubUpdate -= new ProgressEventHandler(HandleArchiveSubUpdate);

				m_Archive.Dispose();
			}

			m_Registry = null;
			m_Archive = null;
			m_CurrentUser = null;
			GC.Collect();
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Properties...
		public string DocumentId 
		{
			get { return m_Archive.DocumentId; }
			set
			{
				m_Archive.DocumentId = value;
			}
		}

		public string FileName 
		{
			get { return m_Archive.FileName; }
			set

			{
				m_Archive.FileName = value;
			}
		}

		public bool AesOption
		{
			get { return m_Archive.AesOption; }
			set { m_Archive.AesOption = value; }
		}

		public bool Ai1Option
		{
			get { return m_Archive.Ai1Option; }
			set { m_Archive.Ai1Option = value; }
		}
		
		public bool Ai2Option
		{
			get { return m_Archive.Ai2Option; }
			set { m_Archive.Ai2Option = value; }
		}

		public bool BlowfishOption
		{
			get { return m_Archive.BlowfishOption; }
			set { m_Archive.BlowfishOption = value; }
		}

		public bool DesOption
		{
			get { return m_Archive.DesOption; }
			set { m_Archive.DesOption = value; }
		}

		public bool TripleDesOption
		{
			get { return m_Archive.TripleDesOption; }
			set { m_Archive.TripleDesOption = value; }
		}

		public bool Rc2Option
		{
			get { return m_Archive.Rc2Option; }
			set { m_Archive.Rc2Option = value; }
		}

		public int CycleCount
		{
			get { return m_Archive.CycleCount; }
			set { m_Archive.CycleCount = value; }
		}

		public FileInfoEntryCollection Files 
		{
			get { return m_Archive.GetUiFileList(); }
		}
		#endregion

		#region Events...
		private void OnUpdate(ProgressEventArgs e)
		{
			if (Update != null)
			{
				Update(this, e);
			}
		}

		private void OnSubUpdate(ProgressEventArgs e)
		{
			if (SubUpdate != null)
			{
				SubUpdate(this, e);
			}
		}
		#endregion
		#region Methods...
		public void CreateNew() 
		{
			// Passes the archive's own current property values back to it, so the name, cipher
			// options and cycle count must be set before this call. The registry is saved
			// afterwards.
			m_Archive.CreateNew(m_Archive.FileName, m_Archive.AesOption, m_Archive.Ai1Option, m_Archive.Ai2Option, m_Archive.DesOption, m_Archive.TripleDesOption, m_Archive.Rc2Option, m_Archive.BlowfishOption, m_Archive.CycleCount);
			m_Registry.Save();
		}


		public void AddNewFile(string fileName) 
		{
			m_Archive.AppendFile(m_CurrentUser, fileName);
		}

		public void Save()
		{
			UserDocument doc = null;

			// The archive's document is added to the user's document list only when its DocumentId
			// is not already there, so repeated saves do not add duplicates.
			if (m_CurrentUser.Documents[m_Archive.DocumentId] == null)
			{
				doc = m_Archive.Document;
				m_CurrentUser.Documents.Append(doc);
			}

			m_Archive.AsyncSave();
		}

		public void Close()
		{
			// After Close the fields are null, so a later Dispose finds no archive and skips the
			// release steps.
			m_Archive.Close();
			m_Archive.Dispose();

			m_Archive = null;
			m_Registry = null;
			m_CurrentUser = null;
		}

		public void AsyncLoad()
		{
			m_Archive.AsyncLoad();
		}

		public void EndAsyncLoad()
		{
			m_Archive.EndAsyncLoad();
		}

		public void Load()
		{
			m_Archive.Load();
		}

		public void DeleteSelected(string[] fileList)
		{
			// Each name is a key into the archive's file collection; the archive is saved once,
			// after all removals.
			foreach (string name in fileList)
			{
				m_Archive.Files.Remove(name);
			}
			m_Archive.Save();
		}

		public void ExtractSelected(string[] fileList)
		{
			ArchiveFileEntry file = null;
			foreach (string name in fileList)
			{
				file = m_Archive.Files[name];
				// Names without a matching entry are skipped. Each match is written back to its
				// original folder, replacing any file already there.
				if (file != null)
				{
					file.RestoreFile();
				}
			}
		}

		public void ViewSelected(string[] fileList)
		{
			ArchiveFileEntry file = null;
			foreach (string name in fileList)
			{
				file = m_Archive.Files[name];
				if (file != null)
				{
					// Each match opens its own temporary copy in its associated application.
					file.ViewFile();
				}
			}
			file = null;
		}
		#endregion
		#region Event Handlers...
		private void HandleArchiveUpdate(object sender, ProgressEventArgs e)
		{
			OnUpdate(e);
		}

		private void HandleArchiveSubUpdate(object sender, ProgressEventArgs e)
		{
			OnSubUpdate(e);
		}
		#endregion
	}
}
