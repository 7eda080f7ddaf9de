using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using TalviVel.Common;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Erases one file: a worker thread overwrites its contents in place with random bytes and
	/// flushes them to the disk, and EndEraseFile waits for that and deletes the file. Update is
	/// raised from EndEraseFile, on the caller's thread.
	/// </summary>
	public sealed class SecureFileEraser : IDisposable
	{
		private const int BlockSize = 65536;
		private string m_Path = string.Empty;
		private int m_TotalFiles = 0;
		private int m_CurrentFile = 0;
		private long m_Length = 0;
		private long m_Position = 0;
		private long m_ReportedPosition = -1;
		private Thread m_Worker = null;
		private Exception m_Error = null;

		public event ProgressEventHandler Update;

		public SecureFileEraser(string path)
		{
			m_Path = path;
		}

		public void Dispose()
		{
			if(m_Worker != null)
			{
				m_Worker.Join();
				m_Worker = null;
			}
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
			m_Worker = new Thread(new ThreadStart(Overwrite));
			m_Worker.IsBackground = true;
			m_Worker.Start();
		}

		/// <summary>
		/// Waits for the overwrite, pumping messages and raising Update meanwhile, then deletes
		/// the file. An error of the overwrite is thrown here and leaves the file in place.
		/// </summary>
		public void EndEraseFile()
		{
			while(m_Worker != null && !m_Worker.Join(50))
			{
				RaiseUpdate();
				Application.DoEvents();
			}
			RaiseUpdate();

			if(m_Error != null)
			{
				throw new IOException("Erasing " + m_Path + " failed: " + m_Error.Message, m_Error);
			}
			File.Delete(m_Path);
		}
		#endregion

		private void RaiseUpdate()
		{
			long position = Interlocked.Read(ref m_Position);

			if(position != m_ReportedPosition)
			{
				m_ReportedPosition = position;
				if(Update != null)
				{
					Update(this, new ProgressEventArgs("Erasing Temporary Files (" + m_CurrentFile.ToString() + " of " + m_TotalFiles.ToString() + ")",
						m_Length > 0 ? (int)(position * 100 / m_Length) : 100));
				}
			}
		}

		private void Overwrite()
		{
			byte[] block = new byte[BlockSize];
			long position = 0;
			int count = 0;

			try
			{
				using(RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
				using(FileStream fs = new FileStream(m_Path, FileMode.Open, FileAccess.Write, FileShare.None, 1))
				{
					while(position < m_Length)
					{
						count = (int)Math.Min(block.Length, m_Length - position);
						rng.GetBytes(block);
						fs.Write(block, 0, count);
						position += count;
						Interlocked.Exchange(ref m_Position, position);
					}
					fs.Flush(true);
				}
			}
			catch(Exception ex)
			{
				m_Error = ex;
			}
		}
	}
}
