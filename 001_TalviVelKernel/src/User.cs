using System;
using System.IO;
using TalviVel.Common;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Describes a user of the Stronghold.Kernel
	/// </summary>
    internal sealed class User : IDisposable
	{
		#region Private Fields

		private string							m_UserId = string.Empty;
		private string							m_FirstName = string.Empty;
		private string							m_LastName = string.Empty;
		private string							m_EmailAddress = string.Empty;
		private string							m_SmtpServer = string.Empty;
		private string							m_Pop3Server = string.Empty;
		private ProtectedStorageUnit			m_TestValue = null;
		private UserDocumentCollection			m_Documents = null;
		private EngineKey						m_LargeKeyData = null;
		private EngineKey						m_SmallKeyData = null;

		#endregion
		#region Construction

		/// <summary>
		/// Constructs a new user
		/// </summary>
		public User()
		{
			// Construct a new document collection
			m_Documents = new UserDocumentCollection();

			// Construct keys
			m_LargeKeyData = new EngineKey();
			m_SmallKeyData = new EngineKey();

			// PSUs
			m_TestValue = new ProtectedStorageUnit();
		}

		/// <summary>
		/// Constructs a new user and reads the data from a file
		/// </summary>
		/// <param name="reader">The reader to use</param>
		public User(BinaryReader reader):this()
		{
			// Read
			this.Read(reader);
		}

		#endregion
		#region Public Interface Methods

		/// <summary>
		/// Dispose of all managed resources
		/// </summary>
		public void Dispose() 
		{
			// Release documents
			if(m_Documents != null) 
			{
				m_Documents.Dispose();
			}

			// Release managed resources
			if(m_LargeKeyData != null) 
			{
				m_LargeKeyData.Dispose();
			}

			if(m_SmallKeyData != null) 
			{
				m_SmallKeyData.Dispose();
			}

			// Test value
			if(m_TestValue != null) 
			{
				m_TestValue.Dispose();
			}

			// Get rid of references
			m_SmtpServer    = null;
			m_Pop3Server    = null;

			m_TestValue     = null;
			m_SmallKeyData  = null;
			m_LargeKeyData  = null;
			m_Documents     = null;
			m_UserId        = null;
			m_FirstName     = null;
			m_LastName      = null;
			m_EmailAddress  = null;

			// Suppress finalize in gc
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// User id property
		/// </summary>
		public string UserId
		{
			get
			{
				return m_UserId;
			}
			set
			{
				m_UserId = value;
			}
		}

		/// <summary>
		/// First name of the user
		/// </summary>
		public string FirstName
		{
			get
			{
				return m_FirstName;
			}
			set
			{
				m_FirstName = value;
			}
		}

		/// <summary>
		/// Last name of the user
		/// </summary>
		public string LastName
		{
			get
			{
				return m_LastName;
			}
			set
			{
				m_LastName = value;
			}
		}

		/// <summary>
		/// Email address of the user
		/// </summary>
		public string EmailAddress
		{
			get
			{
				return m_EmailAddress;
			}
			set
			{
				m_EmailAddress = value;
			}
		}

		/// <summary>
		/// Pointer to user documents collection
		/// </summary>
		public UserDocumentCollection Documents
		{
			get
			{
				return m_Documents;
			}
		}

		/// <summary>
		/// Test value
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
		/// Large keys
		/// </summary>
		public EngineKey LargeKeys
		{
			get 
			{
				return m_LargeKeyData;
			}
		}

		/// <summary>
		/// Small keys
		/// </summary>
		public EngineKey SmallKeys 
		{
			get 
			{
				return m_SmallKeyData;
			}
		}

		/// <summary>
		/// SMTP server
		/// </summary>
		public string SmtpServer 
		{
			get 
			{
				return m_SmtpServer;
			}
			set 
			{
				m_SmtpServer = value;
			}
		}

		/// <summary>
		/// POP3 server
		/// </summary>
		public string Pop3Server 
		{
			get 
			{
				return m_Pop3Server;
			}
			set 
			{
				m_Pop3Server = value;
			}
		}

		/// <summary>
		/// Creates a test value.
		/// </summary>		
		public void CreateTestValue(string newPassword) 
		{
			AesCryptographicDevice cipher = null;
			byte[]             keyBytes = null;
			byte[]             IVBytes = null;
			int                j = 0;
			
			// Allocate arrays
			keyBytes = new byte[32];
			IVBytes = new byte[16];

			// Marshal key
			for(j = 0; j < newPassword.Length && j < 32; j++) 
			{
				keyBytes[j] = (byte)newPassword[j];
			}
		
			// Pad out the rest
			for(j = newPassword.Length; j < 32; j++) 
			{
				// Pad out rest
				keyBytes[j] = 1;
			}

			// Build IV
			for(j = 0; j < 16; j++)
			{
				IVBytes[j] = (byte)(j + 50);
			}

			// Create cipher 
			cipher = new AesCryptographicDevice(keyBytes, IVBytes);

			// Create new references if needed
			if(m_TestValue == null) m_TestValue = new ProtectedStorageUnit();

			// Encrypt it
			m_TestValue.StoreData(cipher.Encrypt(AppConstants.PV));

			// Dispose of crypto cipher
			cipher.Dispose();
			cipher = null;

			// Clear out arrays
			Array.Clear(keyBytes, 0, 32);
			Array.Clear(IVBytes, 0, 16);
			keyBytes = null;
			IVBytes = null;
		}

		/// <summary>
		/// Compares the password with the known encrypted test value
		/// </summary>		
		public bool TestPassword(string password) 
		{
			AesCryptographicDevice cipher = null;
			byte[]             keyBytes = null;
			byte[]             IVBytes = null;
			byte[]			   testBytes = null;
			byte[]			   cipherText = null;
			bool                valid = true;
			int                 j = 0;
			
			// Allocate arrays
			keyBytes = new byte[32];
			IVBytes = new byte[16];

			// Marshal key

			for(j = 0; j < password.Length && j < 32; j++) 
			{
				keyBytes[j] = (byte)password[j];
			}
		
			// Pad out the rest
			for(j = password.Length; j < 32; j++) 
			{
				// Pad out rest
				keyBytes[j] = 1;
			}

			// Build IV
			for(j = 0; j < 16; j++)
			{
				IVBytes[j] = (byte)(j + 50);
			}

			// Create cipher 
			cipher = new AesCryptographicDevice(keyBytes, IVBytes);

			// Encrypt the password value using provided password
			cipherText = cipher.Encrypt(AppConstants.PV);
			testBytes = m_TestValue.ReadData();

			// Valid password?
			if(testBytes.Length != cipherText.Length)
			{
				valid = false;
			}
			else 
			{
				// Compare bytes
				for(j = 0; j < testBytes.Length; j++)
				{
					// Valid until now?
					if(testBytes[j] != cipherText[j])
					{
						valid = false;
					}

					// Break out
					if(valid == false) break;
				}
			}

			// Dispose of crypto cipher
			cipher.Dispose();
			cipher = null;

			// Clear out arrays
			Array.Clear(keyBytes, 0, 32);
			Array.Clear(IVBytes, 0, 16);
			Array.Clear(cipherText, 0, cipherText.Length);
			Array.Clear(testBytes, 0, testBytes.Length);
			cipherText = null;
			testBytes = null;
			keyBytes = null;
			IVBytes = null;

			// Return result
			return valid;
		}

		/// <summary>
		/// Save user instance to specified stream file writer object
		/// </summary>
		/// <param name="writer">The stream file writer object</param>
		public void Save(BinaryWriter writer) 
		{
			// Write data key (these are encrypted data blocks
			// from the stronghold engine)
			writer.Write(m_UserId);
			writer.Write(m_FirstName);
			writer.Write(m_LastName);
			writer.Write(m_EmailAddress);
			writer.Write(m_SmtpServer);
			writer.Write(m_Pop3Server);
			byte[] tempData = m_TestValue.ReadData();
			writer.Write(tempData.Length);
			writer.Write(tempData);

			// Save large keys
			tempData = m_LargeKeyData.KeyData;
			writer.Write(tempData.Length);
			writer.Write(tempData);

			// Save small keys
			tempData = m_SmallKeyData.KeyData;
			writer.Write(tempData.Length);
			writer.Write(tempData);

			// Clear out temp data
			Array.Clear(tempData, 0, tempData.Length);
			tempData = null;

			// Save documents
			m_Documents.Save(writer);
		}

		/// <summary>
		/// Reads user instance from specified stream file reader object
		/// </summary>
		/// <param name="reader">The stream file reader object</param>
		public void Read(BinaryReader reader) 
		{
			// User information
			int iSize =  0;

			// Read basic information
			m_UserId = reader.ReadString();
			m_FirstName = reader.ReadString();
			m_LastName = reader.ReadString();
			m_EmailAddress = reader.ReadString();
			m_SmtpServer = reader.ReadString();
			m_Pop3Server = reader.ReadString();

			// Test value
			iSize = reader.ReadInt32();
			m_TestValue.StoreData(reader.ReadBytes(iSize));

			// Large keys
			iSize = reader.ReadInt32();
			m_LargeKeyData.KeyData = reader.ReadBytes(iSize);

			// Small keys
			iSize = reader.ReadInt32();
			m_SmallKeyData.KeyData = reader.ReadBytes(iSize);

			// Read documents
			m_Documents.Read(reader);
		}

		/// <summary>
		/// Generates new key block data
		/// </summary>
		public void GenerateKeyData()
		{
			m_LargeKeyData.GenerateNewData();
			m_SmallKeyData.GenerateNewData();
		}

		#endregion
	}
}
