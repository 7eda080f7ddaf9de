using System;
using System.Globalization;
using System.IO;
using TalviVel.Common;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Describes a protected document of a user
	/// </summary>
    internal sealed class UserDocument : IDisposable
	{
		#region Private Declarations

		private string							m_DocumentId = string.Empty;
		private string							m_Path = string.Empty;
		private string							m_File = string.Empty;
		private DateTime						m_LastFileTime;
		private ProtectedStorageUnit			m_TestValue = null;
		private EngineKey						m_StandardKey = null;
		private EngineKey						m_ExtendedKey = null;

		#endregion
		#region Construction

		/// <summary>
		/// Constructs a new document object and generates a new GUID for it
		/// </summary>
		public UserDocument() 
		{
			// Allocate crypto keys
			m_TestValue = new ProtectedStorageUnit();
			m_StandardKey = new EngineKey();
			m_ExtendedKey = new EngineKey();

			// Generate new id
			m_DocumentId = this.GenerateDocumentId();
		}

		/// <summary>
		/// Constructs a new user document by reading it from a file stream
		/// </summary>
		/// <param name="reader">The file reader stream</param>
		public UserDocument(BinaryReader reader) 
		{
			// Allocate crypto keys
			m_TestValue = new ProtectedStorageUnit();
			m_StandardKey = new EngineKey();
			m_ExtendedKey = new EngineKey();

			// Read from stream
			this.Read(reader);
		}

		/// <summary>
		/// Constructs a new user document
		/// </summary>
		/// <param name="id">The guid of this document</param>
		/// <param name="path">The path to this document</param>
		/// <param name="fileName">The file name of this document</param>
		/// <param name="lastTime">The time of this document</param>
		/// <param name="testValue">The file test value</param>
		public UserDocument(string id, string path, string fileName, DateTime lastTime, byte[] testValue) 
		{
			// Allocate crypto keys
			m_TestValue = new ProtectedStorageUnit();
			m_StandardKey=  new EngineKey();
			m_ExtendedKey = new EngineKey();

			// Store data
			m_TestValue.StoreData(testValue);
			m_DocumentId = id;
			m_Path = path;
			m_File = fileName;
			m_LastFileTime = lastTime;
		}

		/// <summary>
		/// Dispose of all managed resources
		/// </summary>
		public void Dispose() 
		{
			// Release
			if(m_TestValue != null) 
			{
				m_TestValue.Dispose();
			}
			if(m_StandardKey != null) 
			{
				m_StandardKey.Dispose();
			}
			if(m_ExtendedKey != null) 
			{
				m_ExtendedKey.Dispose();
			}
			
			// Empty references
			m_TestValue = null;
			m_StandardKey = null;
			m_ExtendedKey = null;
			m_DocumentId = null;
			m_Path = null;
			m_File = null;

			// Suppress finalize in garbage collector
			GC.SuppressFinalize(this);
		}

		#endregion
		#region Public Interface Methods

		/// <summary>
		/// Document GUID id
		/// </summary>
		public string DocumentId
		{
			get
			{
				return m_DocumentId;
			}
			set
			{
				m_DocumentId = value;
			}
		}

		/// <summary>
		/// Document file path
		/// </summary>
		public string DocumentPath
		{
			get
			{
				return m_Path;
			}
			set
			{
				m_Path = value;
			}
		}

		/// <summary>
		/// Document file name
		/// </summary>
		public string DocumentFileName
		{
			get
			{
				return m_File;
			}
			set
			{
				m_File = value;
			}
		}

		/// <summary>
		/// Document's last encrypted file time
		/// </summary>
		public DateTime LastFileTime
		{
			get
			{
				return m_LastFileTime;
			}
			set
			{
				m_LastFileTime = value;
			}
		}

		/// <summary>
		/// Document's test value
		/// </summary>
		public byte[] TestValue 
		{
			get 
			{
				return m_TestValue.ReadData();
			}
			set 
			{
				m_TestValue.StoreData(value);
			}
		}

		/// <summary>
		/// Document's standard crypto keys
		/// </summary>
		public EngineKey StandardKey 
		{
			get 
			{
				return m_StandardKey;
			}
		}

		/// <summary>
		/// Document's extended crypto keys
		/// </summary>
		public EngineKey ExtendedKey 
		{
			get 
			{
				return m_ExtendedKey;
			}
		}

		/// <summary>
		/// Save user document instance to specified stream file writer object
		/// </summary>
		/// <param name="writer">The stream file writer object</param>
		public void Save(BinaryWriter writer) 
		{
			// Write data key (these are encrypted data blocks
			// from the stronghold engine)
			writer.Write(m_DocumentId);
			writer.Write(m_Path);
			writer.Write(m_File);
			writer.Write(m_LastFileTime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
			byte[] tempData = m_TestValue.ReadData();
			writer.Write(tempData.Length);
			writer.Write(tempData);

			// Get keys
			tempData = m_StandardKey.KeyData;
			writer.Write(tempData.Length);
			writer.Write(tempData);
			tempData = m_ExtendedKey.KeyData;
			writer.Write(tempData.Length);
			writer.Write(tempData);

			// Clear out key data
			Array.Clear(tempData, 0, tempData.Length);
			tempData = null;
		}

		/// <summary>
		/// Reads user document instance from specified stream file reader object
		/// </summary>
		/// <param name="reader">The stream file reader object</param>
		public void Read(BinaryReader reader) 
		{
			// Buffers
			int iSize = 0;
			byte[] tempData = null;

			// Read basic information
			m_DocumentId = reader.ReadString();
			m_Path = reader.ReadString();
			m_File = reader.ReadString();
			m_LastFileTime = DateTime.Parse(reader.ReadString(), CultureInfo.InvariantCulture);

			// Read crypto data
			iSize = reader.ReadInt32();
			tempData = reader.ReadBytes(iSize);
			m_TestValue.StoreData(tempData);
			iSize = reader.ReadInt32();
			tempData = reader.ReadBytes(iSize);
			m_StandardKey.KeyData = tempData;
			iSize = reader.ReadInt32();
			tempData = reader.ReadBytes(iSize);
			m_ExtendedKey.KeyData = tempData;

			// Clear out key data
			Array.Clear(tempData, 0, tempData.Length);
			tempData = null;
		}

		#endregion
		#region Private Helpers

		/// <summary>
		/// Generate a new entry guid
		/// </summary>
		/// <returns>The document guid id</returns>
		private string GenerateDocumentId() 
		{
			// Hex encode a new guid
			return Conversion.ToHex(Guid.NewGuid().ToByteArray());
		}

		#endregion
	}
}
