/*
 * Holds one file kept inside an archive: its name, folder, size and timestamp, its own AES key and
 * IV, and its content in stored form in a VirtualMemoryStream. PrepareDataForAppend reads a file
 * from disk in chunks of at most 8388608 bytes, compresses, encrypts and compresses each chunk
 * again, and stores each result with a length prefix. RestoreFile and ViewFile run that chain in
 * reverse to write the original bytes out. Save and Load move the whole entry through a
 * BinaryWriter/BinaryReader in one fixed field order, so the two must be changed together.
 * ViewFile writes a restored temporary copy and opens it with the application returned for the
 * file name; that copy is deleted when the process exits or the entry is disposed.
 */
namespace TalviVel.Kernel
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Windows.Forms;
	using System.Diagnostics;

	using TalviVel.Common;
	using TalviVel.Compression;
	using TalviVel.Cryptography;

	internal sealed class ArchiveFileEntry : IDisposable 
	{
		// actions
		public event ProgressEventHandler Update;

		// storage
		private string m_OriginalName = string.Empty;
		private string m_OriginalPath = string.Empty;
		private long m_OriginalSize;
		private DateTime m_ActionDate;

		private string m_TempFile = string.Empty;
		private VirtualMemoryStream m_FileData;
		private Process m_Process;

		/// <summary>
		/// Key material for this entry. The constructor fills it with new data, and Load overwrites
		/// the AES IV and key with the ones stored in the archive.
		/// </summary>
		private EngineKey m_Keys;

		/// <summary>
		/// Constructor
		/// </summary>
		public ArchiveFileEntry()
		{
			m_Keys = new EngineKey();
			// A new entry gets fresh keys, so each appended file is encrypted with its own AES key
			// and IV.
			m_Keys.GenerateNewData();
		}

		// free
		public void Dispose()
		{
			if (m_Process != null)
			{
				// Failures here are swallowed so that the temp file, keys and content stream are
				// still released.
				try
				{
					m_Process.CloseMainWindow();
					m_Process.Close();
					m_Process.Dispose();
				}
				catch {}
			}

			// The decrypted copy made for the viewer goes with the entry.
			if ((m_TempFile != null) && (m_TempFile.Length > 0))
			{
				try
				{
					File.Delete(m_TempFile);
				}
				catch {}
			}

			if (m_Keys != null)
			{
				m_Keys.Dispose();
			}

			if (m_FileData != null)
			{
				m_FileData.Close();
			}

			m_Keys = null;
			m_TempFile = null;
			m_Process = null;
			m_OriginalName = null;
			m_OriginalPath = null;
			m_FileData = null;

			GC.SuppressFinalize(this);
		}

		#region Properties...
		public string OriginalName 
		{
			get { return m_OriginalName; }
			set
			{
				if (m_OriginalName == value)
				{
					return;
				}

				m_OriginalName = value;
			}
		}

		public string OriginalPath 
		{
			get { return m_OriginalPath; }
			set
			{
				if (m_OriginalPath == value)
				{
					return;
				}

				m_OriginalPath = value;
			}
		}

		public long OriginalSize 
		{
			get { return m_OriginalSize; }
			set
			{
				if (m_OriginalSize == value)
				{
					return;
				}

				m_OriginalSize = value;
			}
		}

		/// <summary>
		/// Created on first access, so callers get an empty stream rather than null before Load or
		/// PrepareDataForAppend has filled it.
		/// </summary>
		public VirtualMemoryStream FileData 
		{
			get
			{
				if (m_FileData == null)
				{
					m_FileData = new VirtualMemoryStream();
				}
				return m_FileData;
			}
		}

		public DateTime ActionDate 
		{
			get { return m_ActionDate; }
			set
			{
				if (m_ActionDate == value)
				{
					return;
				}

				m_ActionDate = value;
			}
		}

		#endregion
		#region Methods...
		/// <summary>
		/// Field order here must match Load exactly. The date is stored as invariant text to the
		/// second, so any fraction of a second is lost on a round trip.
		/// </summary>
		public void Save(BinaryWriter writer)
		{
			writer.Write(m_OriginalName);
			writer.Write(m_OriginalPath);
			writer.Write(m_OriginalSize);

			writer.Write(m_ActionDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));

			// keys
			writer.Write(m_Keys.FirstAesIV);
			// IV and key go out as raw bytes with no length prefix; Load reads back exactly 16 and
			// 32 bytes, so the arrays must have those sizes.
			writer.Write(m_Keys.FirstAesKey);
		
			m_FileData.Rewind();
			// Length is an int (it is assigned to an int in ProcessFileForRestoration), so this is
			// the 4-byte prefix that Load reads with ReadInt32.
			writer.Write(m_FileData.Length);
			writer.Write(m_FileData.ToArray());
		}

		public void Load(BinaryReader reader)
		{
			int len = 0;

			m_OriginalName = reader.ReadString();
			m_OriginalPath = reader.ReadString();
			m_OriginalSize = reader.ReadInt64();
			// Parses the MM/dd/yyyy HH:mm:ss text that Save wrote, using the same invariant
			// culture.
			m_ActionDate = DateTime.Parse(reader.ReadString(), CultureInfo.InvariantCulture);

			// keys
			m_Keys.FirstAesIV = reader.ReadBytes(16);
			m_Keys.FirstAesKey = reader.ReadBytes(32);

			m_FileData = new VirtualMemoryStream();
			len = reader.ReadInt32();
			m_FileData.Write(reader.ReadBytes(len));			
			// Rewound so that restoration starts at the first length-prefixed chunk.
			m_FileData.Rewind();
		}

		public void ViewFile()
		{
			string appPath = string.Empty;
			appPath = FileShellInfo.GetRelatedApplication(m_OriginalName);

			// Only one viewer runs per entry: a non-empty m_TempFile means a copy is already open.
			// Nothing happens if no application is found for the name.
			if (m_TempFile.Length == 0 && appPath.Length > 0)
			{
				m_TempFile = CreateTempFile();
				if (m_TempFile.Length > 0)
				{
					try 
					{
						// start the program and used the associated app.
						m_Process = Process.Start(new ProcessStartInfo(appPath, m_TempFile));
						// Exited is only raised with this flag set; HandleProcessExit then deletes
						// the copy.
						m_Process.EnableRaisingEvents = true;
						m_Process.Exited += new EventHandler(HandleProcessExit);
					} 
					catch
					{
						// If the viewer cannot start, the copy is removed and the state reset, so
						// a later ViewFile call can try again.
						m_Process = null;
						if (File.Exists(m_TempFile))
						{
							File.Delete(m_TempFile);
						}
						m_TempFile = string.Empty;
					}
				}
			}
		}

		public void RestoreFile()
		{
			FileStream fs = null;
			BinaryWriter writer = null;
			string outFile = string.Empty;

			// The target is the original folder and name joined by AddSlash, so restoring
			// overwrites the file at its original location.
			outFile = Conversion.AddSlash(m_OriginalPath) + m_OriginalName;
			try 
			{
				// An existing target is deleted first; otherwise the folder is created if it is
				// missing. IOException is ignored here, so an unusable path surfaces when the
				// FileStream is opened below.
				if (File.Exists(outFile))
				{
					File.Delete(outFile);
				}
				else if (!Directory.Exists(m_OriginalPath))
				{
					Directory.CreateDirectory(m_OriginalPath);
				}
			} 
			catch (System.IO.IOException)
			{
			}
			
			try 
			{
				fs = new FileStream(outFile, FileMode.Create, FileAccess.ReadWrite);
				writer = new BinaryWriter(fs);

				ProcessFileForRestoration(writer);

				writer.Close();
				fs.Close();
			} 
			catch
			{
				// The stream is closed and the exception rethrown; the partly written file is left
				// on disk.
				if (fs != null)
				{
					fs.Close();
				}
				throw;
			}
			
			outFile = null;
			fs = null;
			writer = null;
		}

		public string MimeEncode()
		{
			// Encodes the stored, processed chunks, not the original file bytes.
			return Convert.ToBase64String(m_FileData.ToArray());
		}

		public void PrepareDataForAppend(string originalFile)
		{
			FileStream fs = null;
			BinaryReader reader = null;

			// Any earlier content is closed before it is replaced.
			if (m_FileData != null)
			{
				m_FileData.Close();
			}

			// If the file does not exist, no new content stream is built.
			if (File.Exists(originalFile))
			{
				try 
				{
					fs = new FileStream(originalFile, FileMode.Open, FileAccess.Read);
					reader = new BinaryReader(fs);
					m_FileData = new VirtualMemoryStream();
					ProcessFileForStorage(reader);
					
					reader.Close();
					fs.Close();

					// Rewound so that Save and restoration read from the first chunk.
					m_FileData.Rewind();
				}
				catch (System.IO.IOException)
				{
					if (fs != null)
					{
						fs.Close();
					}
					throw;
				}
			}

			reader = null;
			fs = null;
		}

		#endregion
		#region Event Handlers...
		private void HandleProcessExit(object sender, EventArgs e)
		{
			try 
			{
				// Unsubscribes, releases the process and deletes the copy. Errors are ignored, and
				// the fields are reset either way so ViewFile can open the file again.
				m_Process.Exited -= new EventHandler(HandleProcessExit);
				if (!m_Process.HasExited)
				{
					m_Process.CloseMainWindow();
					m_Process.Close();
				}
				m_Process.Dispose();
				File.Delete(m_TempFile);
			} 
			catch {}
			m_Process = null;
			m_TempFile = string.Empty;
		}
		#endregion

		#region Private Methods...
		private string CreateTempFile()
		{
			FileStream fs = null;
			BinaryWriter writer = null;
			string tempFile = string.Empty;
			
			// GetTempFileName creates an empty file; it is deleted and recreated under the same
			// name with the restored bytes. An empty return value tells ViewFile that writing
			// failed.
			tempFile = Path.GetTempFileName();
			if (File.Exists(tempFile))
			{
				File.Delete(tempFile);
			}
			try 
			{
				fs = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite);
				writer = new BinaryWriter(fs);

				ProcessFileForRestoration(writer);

				writer.Close();
				fs.Close();
			} 
			catch
			{
				tempFile = string.Empty;
			}

			fs = null;
			writer = null;
			return tempFile;
		}

		#region Events...
		private void OnUpdate(ProgressEventArgs e)
		{
			if (Update != null)
			{
				Update(this, e);
			}
		}
		#endregion
		#region Cryptography...
		private byte[] EncryptForStorage(byte[] content)
		{
			AesCryptographicDevice aes1 = null;
			DesCryptographicDevice des = null;

			byte[] key = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 }; // placeholder
			byte[] vector = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 }; // placeholder

			byte[] encr = null;

			aes1 = new AesCryptographicDevice(m_Keys.FirstAesKey, m_Keys.FirstAesIV);
			des = new DesCryptographicDevice(key, vector);

			// Three layers: DES, then AES with this entry's key and IV, then DES again with the
			// same DES key and vector. DecryptFromStorage removes them in reverse order.
			encr = des.Encrypt(content);
			encr = aes1.Encrypt(encr);
			encr = des.Encrypt(encr);

			des.Dispose();
			aes1.Dispose();
			aes1 = null;
			des = null;

			return encr;
		}

		private byte[] DecryptFromStorage(byte[] content)
		{
			AesCryptographicDevice aes1 = null;
			DesCryptographicDevice des = null;

			byte[] key = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 }; // placeholder
			byte[] vector = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 }; // placeholder

			byte[] encr = null;

			aes1 = new AesCryptographicDevice(m_Keys.FirstAesKey, m_Keys.FirstAesIV);
			des = new DesCryptographicDevice(key, vector);

			// DES is the outermost layer, so it is removed first, then AES, then the inner DES
			// layer.
			encr = des.Decrypt(content);
			encr = aes1.Decrypt(encr);
			encr = des.Decrypt(encr);

			des.Dispose();
			aes1.Dispose();
			aes1 = null;
			des = null;

			return encr;
		}
		#endregion

		private void ProcessFileForStorage(BinaryReader reader)
		{
			ProgressEventArgs e = null;
			byte[] buffer = null;

			int nRead = 0;
			int nLength = 0;
			int fileLength = 0;
			int origSize = 0;
		
			e = new ProgressEventArgs("Processing " + m_OriginalName + "...", 0);
			OnUpdate(e);
    
			fileLength = (int) reader.BaseStream.Length;
			origSize = fileLength;

			// A do-while loop, so even an empty file produces one stored chunk.
			do
			{
				// Chunks are at most 8388608 bytes. A 20 MiB file gives chunks of 8, 8 and 4 MiB
				// and reports 40, 80 and 100 percent, each before that chunk is processed.
				if (fileLength > 8388608) 
				{
					nLength = 8388608;
				}
				else
				{
					nLength = fileLength;
				}
				
				nRead += nLength;
				e.PercentComplete = (int) ((float) nRead / (float) origSize * 100);
				OnUpdate(e);

				// Compress, encrypt, compress; ProcessFileForRestoration undoes these steps in the
				// opposite order.
				buffer = Compression.Compress(reader.ReadBytes(nLength));
				buffer = EncryptForStorage(buffer);
				buffer = Compression.Compress(buffer);

				// Each record is an Int32 length followed by that many bytes; restoration relies
				// on this layout.
				m_FileData.Write(buffer.Length);
				m_FileData.Write(buffer);

				// The processed bytes are cleared once they have been copied into the stream.
				Array.Clear(buffer, 0, buffer.Length);
				fileLength -= nLength;
			} while (fileLength > 0);

			e.PercentComplete = 100;
			OnUpdate(e);

			e = null;
			buffer = null;
		}

		private void ProcessFileForRestoration(BinaryWriter writer)
		{
			byte[] buffer = null;

			int nLen = 0;
			int nRead = 0;
			int compSize = 0;

			// Records are read until the bytes consumed reach the stream length. Each record
			// counts its length plus 4 for the prefix: records of 100 and 50 bytes give 104 + 54 =
			// 158, which ends the loop.
			compSize = m_FileData.Length;
			m_FileData.Rewind();
			do
			{
				nLen = m_FileData.ReadInt32();
				buffer = m_FileData.ReadBytes(nLen);
				nRead += (nLen + 4);

				// Reverses the storage chain: decompress, decrypt, decompress.
				buffer = Compression.Decompress(buffer);
				buffer = DecryptFromStorage(buffer);
				buffer = Compression.Decompress(buffer);
				writer.Write(buffer);

				Array.Clear(buffer, 0, buffer.Length);
			} while (nRead < compSize);

			buffer = null;
		}
		#endregion
	}
}
