using System;
using System.IO;

using TalviVel.Common;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Class used to protect files on disk.
	/// </summary>
	internal sealed class ProtectedFileStream : IDisposable
	{
		private FileStream m_File;
		private ProtectedStorageUnit m_Content;
		private ProtectedFileType m_Type = ProtectedFileType.None;
		private string m_Path = string.Empty;
		private string m_FileName = string.Empty;

		/// <summary>
		/// Instantiate the object.
		/// </summary>
		/// <param name="pathAndFileName">File path and name.</param>
		/// <param name="type">Protected file type.  See <see cref="ProtectedFileType">ProtectedFileType</see>.</param>
		public ProtectedFileStream(string pathAndFileName, ProtectedFileType type)
		{
			m_Path = System.IO.Path.GetDirectoryName(pathAndFileName);
			m_FileName = System.IO.Path.GetFileName(pathAndFileName);
			m_Type = type;
			// first initialize our ProtectedStorageUnit container
			m_Content = new ProtectedStorageUnit();
			// ensure the file is existing
			EnsureFilePresent();
			// then open a filestream on the file
			LockFile();
		}

		/// <summary>
		/// Instantiate the object.
		/// </summary>
		/// <param name="pathAndFileName">Path and filename.</param>
		/// <param name="type">Protected file type.  See <see cref="ProtectedFileType">ProtectedFileType</see>.</param>
		/// <param name="content">The buffer containing the content to be placed in the file (optional).</param>
		public ProtectedFileStream(string pathAndFileName, ProtectedFileType type, byte[] content)
		{
			m_Path = System.IO.Path.GetDirectoryName(pathAndFileName);
			m_FileName = System.IO.Path.GetFileName(pathAndFileName);
			m_Type = type;
			m_Content = new ProtectedStorageUnit();
			m_Content.StoreData(content);
			EnsureFilePresent();
			LockFile();
		}

		/// <summary>
		/// Dispose object as well as its memory.
		/// </summary>
		public void Dispose()
		{
			// close stream
			Close();
			// dispose of any embedded objects
			if (m_Content != null) {
				m_Content.Dispose();
			}
			// break references
			m_File = null;
			m_Content = null;
			m_FileName = null;
			m_Path = null;
			// remove from garbage collection map
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Gets the path of the file.  Value is a string object.
		/// </summary>
		public string Path
		{
			get {
				return m_Path;
			}
		}

		/// <summary>
		/// Gets the name of the file.  Value is a string object.
		/// </summary>
		public string FileName
		{
			get {
				return m_FileName;
			}
		}

		/// <summary>
		/// Gets or sets the buffer containing the protected information to and from the file.  Value is a byte array.
		/// </summary>
		public byte[] Content
		{
			get {
				return m_Content.ReadData();
			}
			set {
				m_Content.StoreData(value);
			}
		}

		/// <summary>
		/// Breaks our link to the file.
		/// </summary>
		public void Close()
		{
			if (m_File != null) {
				m_File.Close();
			}
			m_File = null;
			if (m_Content != null) {
				m_Content.Dispose();
			}
		}

		/// <summary>
		/// Load the information in the defined file.
		/// </summary>
		/// <returns>Boolean.  True if successful, false otherwise.</returns>
		public bool Load()
		{
			BinaryReader reader = null;
			byte[] header = null;
			bool success = true;
			int length = 0;

			UnlockFile();
			// ensure protected storage properly by checking the system security file against this file content if it's a registry file
			if (m_Type == ProtectedFileType.Registry) {
				success = EnsureNoTampering();
			}
			if (success) {
				try {
					m_File = new FileStream(Conversion.AddSlash(m_Path) + m_FileName, FileMode.Open, FileAccess.Read);
					reader = new BinaryReader(m_File);
					// read and verify file header
					header = ReadHeader(reader);
					success = CheckFileHeader(header);
					if (success) {
						// read and verify file contents
						length = reader.ReadInt32();
						m_Content.StoreData(reader.ReadBytes(length));
						PrepareDataForRead();
					}
					reader.Close();
					m_File.Close();
					// clear content
					Array.Clear(header, 0, header.Length);
				} catch (IOException) {
					if (m_File != null) {
						m_File.Close();
					}
					success = false;
				}
			}
			reader = null;
			header = null;
			LockFile();
			return success;
		}

		/// <summary>
		/// Save protected information to the defined file.
		/// </summary>
		/// <returns>Boolean.  True if successful, false otherwise.</returns>
		public bool Save()
		{
			BinaryWriter writer = null;
			bool success = true;
			string path;
			byte[] content;
			byte[] rawData;

			UnlockFile();
			path = Conversion.AddSlash(m_Path) + m_FileName;
			// ensure file deletion
			try {
				if (File.Exists(path)) {
					File.Delete(path);
				}
			} catch (IOException) {
            }
			try {
				m_File = new FileStream(path, FileMode.CreateNew, FileAccess.Write);
				writer = new BinaryWriter(m_File);
				// write header
				WriteHeader(writer);
				// keep the raw data so it can be restored after the processed data is written
				rawData = m_Content.ReadData();
				PrepareDataForSave();
				// write content
				content = m_Content.ReadData();
				writer.Write(content.Length);
				writer.Write(content);
				m_Content.StoreData(rawData);
				// cleanup
				writer.Close();
				m_File.Close();
				Array.Clear(content, 0, content.Length);
				content = null;
			} catch (IOException) {
				if (m_File != null) {
					m_File.Close();
				}
				success = false;
			}
            // write backup content if the info is a registry container
            if (success && m_Type == ProtectedFileType.Registry)
            {
				WriteBackupContent();
            }
			writer = null;
			content = null;
			LockFile();
			return success;
        }

		/// <summary>
		/// Lock the file onto a read/write filestream.
		/// </summary>
		private void LockFile()
		{
			m_File = new FileStream(Conversion.AddSlash(m_Path) + m_FileName, FileMode.Open, FileAccess.ReadWrite);
		}

		/// <summary>
		/// Unlock the file from the read/write filestream.
		/// </summary>
		private void UnlockFile()
		{
			if (m_File != null) {
				m_File.Close();
			}
		}

		/// <summary>
		/// Ensure that the file is present.  If it does not exist, it will be created.
		/// </summary>
		private void EnsureFilePresent()
		{
			string path = Conversion.AddSlash(m_Path) + m_FileName;
			try {
				if (!File.Exists(path)) {
					m_File = new FileStream(path, FileMode.CreateNew, FileAccess.Write);
					m_File.Close();
				}
			} catch (IOException) {
            }
			path = null;
        }

		/// <summary>
		/// Ensure no tampering with internal storage files by comparing them with the backup copy.
		/// </summary>
		/// <returns>Boolean.  True if no tampering was detected, false otherwise.</returns>
		private bool EnsureNoTampering()
		{
			string ourFile = Conversion.AddSlash(m_Path) + m_FileName;
			string systemFile = Environment.GetFolderPath( Environment.SpecialFolder.Windows ) + "\\..\\Microsoft.NET\\Framework\\v1.1.4322\\Security.tlb";
			FileStream ourStream = null;
			FileStream systemStream = null;
			BinaryReader ourReader = null;
			BinaryReader systemReader = null;
			// get file contents
			byte[] ourContent = null;
			byte[] systemContent = null;
			int count = 0;
			int len = 0;
			bool success = true;

			if (File.Exists( systemFile )) {
				// open files
				try {
					ourStream = new FileStream( ourFile, FileMode.Open, FileAccess.Read );
					systemStream = new FileStream( systemFile, FileMode.Open, FileAccess.Read );
					ourReader = new BinaryReader( ourStream );
					systemReader = new BinaryReader( systemStream );
					ourContent = ourReader.ReadBytes( (int)ourStream.Length );
					systemContent = systemReader.ReadBytes( (int)systemStream.Length );
					ourReader.Close();
					systemReader.Close();
					ourStream.Close();
					systemStream.Close();
				} catch (IOException) {
					if (ourStream != null) {
						ourStream.Close();
					}
					success = false;
				}
				ourStream = null;
				systemStream = null;
				ourReader = null;
				systemReader = null;
				// check the arrays
				if ( success && ourContent.Length == systemContent.Length ) {
					len = ourContent.Length;
					do {
						if ( ourContent[count] != systemContent[count] ) {
							success = false;
						}
						count ++;
						if ( count >= len ) {
							break;
						}
					} while ( success );
				} else {
					success = false;
				}
			}
			ourContent = null;
			systemContent = null;
			return success;
		}

		/// <summary>
		/// Read the 3 byte header.
		/// </summary>
		/// <param name="reader">BinaryReader object pointing to file.</param>
		/// <returns>Byte array containing the three bytes read from the header.</returns>
		private byte[] ReadHeader(BinaryReader reader)
		{
			byte[] result = null;
			
			try {
				result = reader.ReadBytes(3);
			}
			catch (IOException) {
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Check the three byte header read against the standard 3 byte DFI header.
		/// </summary>
		/// <param name="content">Byte array containing the file header.</param>
		/// <returns>Boolean.  True if the file header is intact, false otherwise.</returns>
		private bool CheckFileHeader(byte[] content)
		{
			bool result = true;
			
			if (content == null || content.Length != 3)
			{
				result = false;
			}
			else if (content[0] != 42 || content[1] != 68 || content[2] != 70)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Write 3 byte header to the file pointed to by the BinaryWriter object.
		/// </summary>
		/// <param name="writer">BinaryWriter object pointing to the file being saved.</param>
		private void WriteHeader(BinaryWriter writer)
		{
			writer.Write((byte)42);
			writer.Write((byte)68);
			writer.Write((byte)70);
        }

		/// <summary>
		/// Copy the file to the backup location.
		/// </summary>
		private void WriteBackupContent()
		{
			string sourcePath = Conversion.AddSlash(m_Path) + m_FileName;
			string destPath = Environment.GetFolderPath( Environment.SpecialFolder.Windows ) + "\\..\\Microsoft.NET\\Framework\\v1.1.4322\\Security.tlb";
			
			try {
				if (File.Exists(destPath)) {
					File.Delete(destPath);
				}
			} catch (IOException) {
			}
			try {
				File.Copy( sourcePath, destPath, true );
			} catch (IOException e) {
				System.Diagnostics.Debug.WriteLine(e.Message);
            }
        }

		/// <summary>
		/// Private routine used to compress and encrypt content memory held for saving to disk.
		/// </summary>
		private void PrepareDataForSave()
		{
			byte[] content = null;
			AesCryptographicDevice aes = null;
			RotatingClearTextEngine rot1 = null;
			RotatingClearTextEngine rot2 = null;
			RotatingClearTextEngine rot3 = null;

			// get a key and salt for our cryptographic device
			byte[] key = KeyOperations.GenerateLocalKey();
			// parse into components
			byte[] rawKey = null;
			byte[] rawSalt = null;
			rawKey = new byte[32]; // 256 bits
			rawSalt = new byte[16]; // 128 bits
			Array.Copy( key, 0, rawKey, 0, 32 );
			Array.Copy( key, 32, rawSalt, 0, 16 );
			aes = new AesCryptographicDevice( rawKey, rawSalt );
			rot1 = new RotatingClearTextEngine( 6, 2 );
			rot2 = new RotatingClearTextEngine( 3, 3 );
			rot3 = new RotatingClearTextEngine( 4, 1 );
			content = TalviVel.Compression.Compression.Compress( rot1.Encrypt( m_Content.ReadData() ) );
			content = TalviVel.Compression.Compression.Compress( rot2.Encrypt( content ) );
			content = TalviVel.Compression.Compression.Compress( rot3.Encrypt( content ) );
			content = TalviVel.Compression.Compression.Compress( aes.Encrypt( content ) );
			m_Content.StoreData( content );
			Array.Clear( content, 0, content.Length );
			Array.Clear( key, 0, 48 );
			Array.Clear( rawKey, 0, 32 );
			Array.Clear( rawSalt, 0, 16 );
			aes.Dispose();
			rot1.Dispose();
			rot2.Dispose();
			rot3.Dispose();
			aes = null;
			key = null;
			rawKey = null;
			rawSalt = null;
			rot1 = null;
			rot2 = null;
			rot3 = null;
			GC.Collect();
			// compress the internal storage one last time
			m_Content.StoreData( TalviVel.Compression.Compression.Compress( m_Content.ReadData() ) );
		}

		/// <summary>
		/// Private routine used to decrypt and decompress the file contents read from disk.
		/// </summary>
		private void PrepareDataForRead()
		{
			AesCryptographicDevice aes = null;
			RotatingClearTextEngine rot1 = null;
			RotatingClearTextEngine rot2 = null;
			RotatingClearTextEngine rot3 = null;

			// get the key for our cryptographic device
			byte[] key = KeyOperations.GenerateLocalKey();
			// parse into components
			byte[] rawKey = null;
			byte[] rawSalt = null;
			// first decompress the internal storage for easier handling
			m_Content.StoreData( TalviVel.Compression.Compression.Decompress( m_Content.ReadData() ) );
			rawKey = new byte[32]; // 256 bits
			rawSalt = new byte[16]; // 128 bits
			// copy our raw key
			Array.Copy( key, 0, rawKey, 0, 32 );
			// copy our raw salt
			Array.Copy( key, 32, rawSalt, 0, 16 );
			aes = new AesCryptographicDevice( rawKey, rawSalt );
			rot1 = new RotatingClearTextEngine( 6, 2 );
			rot2 = new RotatingClearTextEngine( 3, 3 );
			rot3 = new RotatingClearTextEngine( 4, 1 );
			// do our work
			byte[] content = aes.Decrypt( TalviVel.Compression.Compression.Decompress( m_Content.ReadData() ) );
			content = rot3.Decrypt( TalviVel.Compression.Compression.Decompress( content ) );
			content = rot2.Decrypt( TalviVel.Compression.Compression.Decompress( content ) );
			content = rot1.Decrypt( TalviVel.Compression.Compression.Decompress( content ) );
			m_Content.StoreData( content );
			Array.Clear( content, 0, content.Length );
			Array.Clear( key, 0, 48 );
			Array.Clear( rawKey, 0, 32 );
			Array.Clear( rawSalt, 0, 16 );
			aes.Dispose();
			rot1.Dispose();
			rot2.Dispose();
			rot3.Dispose();
			aes = null;
			key = null;
			rawKey = null;
			rawSalt = null;
			content = null;
			rot1 = null;
			rot2 = null;
			rot3 = null;
			GC.Collect();
		}
	}
}
