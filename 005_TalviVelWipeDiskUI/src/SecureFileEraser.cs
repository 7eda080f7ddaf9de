using System;
using System.IO;
using System.Security.Cryptography;
using TalviVel.Common;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Erases one file: a worker thread overwrites its contents in place with random bytes and
	/// flushes them to the disk, and EndEraseFile waits for that and deletes the file. Update is
	/// raised from EndEraseFile, on the caller's thread.
	/// </summary>
	public sealed class SecureFileEraser : FileWriteOperation
	{
		private string m_Path = string.Empty;
		private int m_TotalFiles = 0;
		private int m_CurrentFile = 0;
		private long m_Length = 0;

		public SecureFileEraser(string path)
		{
			m_Path = path;
		}

		#region Public Properties
		/// <summary>
		/// How many files the caller erases in all; shown in the status text.
		/// </summary>
		public int TotalFiles
		{
			get
			{
				return m_TotalFiles;
			}
			set
			{
				m_TotalFiles = value;
			}
		}

		/// <summary>
		/// Which of TotalFiles this one is, counted from 1; shown in the status text.
		/// </summary>
		public int CurrentFile
		{
			get
			{
				return m_CurrentFile;
			}
			set
			{
				m_CurrentFile = value;
			}
		}
		#endregion

		#region Public Methods
		public void BeginEraseFile()
		{
			m_Length = new FileInfo(m_Path).Length;
			BeginWrite();
		}

		/// <summary>
		/// Waits for the overwrite, pumping messages and raising Update meanwhile, then deletes
		/// the file. An error of the overwrite is thrown here and leaves the file in place.
		/// </summary>
		public void EndEraseFile()
		{
			EndWrite("Erasing " + m_Path + " failed: ");
			File.Delete(m_Path);
		}
		#endregion

		protected override ProgressEventArgs GetProgress(long position)
		{
			return new ProgressEventArgs("Erasing Temporary Files (" + m_CurrentFile.ToString() + " of " + m_TotalFiles.ToString() + ")",
				m_Length > 0 ? (int)(position * 100 / m_Length) : 100);
		}

		protected override void Write()
		{
			byte[] block = new byte[BlockSize];
			long position = 0;
			int count = 0;

			using(RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			using(FileStream fs = new FileStream(m_Path, FileMode.Open, FileAccess.Write, FileShare.None, 1))
			{
				while(position < m_Length)
				{
					count = (int)Math.Min(block.Length, m_Length - position);
					rng.GetBytes(block);
					fs.Write(block, 0, count);
					position += count;
					SetPosition(position);
				}
				fs.Flush(true);
			}
		}
	}
}
