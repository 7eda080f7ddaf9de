using System;
using System.IO;
using TalviVel.Common;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// One pass over a drive's free space: a worker thread writes the pattern, repeated, into the
	/// control file "~CS.bin" in the drive's root from its start up to MaxBytes, and a full disk
	/// ends the pass sooner. Every pass overwrites the same space, since the file of the pass
	/// before is still there. Update is raised from EndWriteOperation, on the caller's thread.
	/// </summary>
	public sealed class DiskWriteOperation : FileWriteOperation
	{
		private byte[] m_Pattern = null;
		private string m_FileName = string.Empty;
		private long m_MaxBytes = 0;
		private volatile bool m_CancelOperation = false;

		public DiskWriteOperation(TalviVel.Common.DriveInfo drive, byte[] pattern)
		{
			m_Pattern = pattern;
			m_FileName = drive.Name + "~CS.bin";
			m_MaxBytes = drive.TotalFreeSpace;
			if(File.Exists(m_FileName))
			{
				m_MaxBytes += new FileInfo(m_FileName).Length;
			}
		}

		/// <summary>
		/// Waits for a running pass to stop before the operation goes.
		/// </summary>
		public override void Dispose()
		{
			m_CancelOperation = true;
			base.Dispose();
			m_Pattern = null;
		}

		#region Public Properties
		/// <summary>
		/// The bytes a pass writes at most: the free space plus what the control file holds.
		/// </summary>
		public long MaxBytes
		{
			get
			{
				return m_MaxBytes;
			}
		}

		/// <summary>
		/// Set to true to end the pass after the block being written.
		/// </summary>
		public bool CancelOperation
		{
			get
			{
				return m_CancelOperation;
			}
			set
			{
				m_CancelOperation = value;
			}
		}
		#endregion

		#region Public Methods
		public void BeginWriteOperation()
		{
			BeginWrite();
		}

		/// <summary>
		/// Returns when the pass has ended, pumping messages and raising Update meanwhile. It may
		/// be called again from a handler that runs while it pumps. An error of the pass is thrown
		/// here.
		/// </summary>
		public void EndWriteOperation()
		{
			EndWrite("Writing " + m_FileName + " failed: ");
		}
		#endregion

		protected override ProgressEventArgs GetProgress(long position)
		{
			return new ProgressEventArgs("Writing " + (position / 1024000).ToString("###,###,###,##0") + " of " +
				(m_MaxBytes / 1024000).ToString("###,###,###,##0") + " MB", m_MaxBytes > 0 ? (int)(position * 100 / m_MaxBytes) : 100);
		}

		/// <summary>
		/// The worker: blocks of whole pattern repeats, written unbuffered, then flushed to the
		/// disk so the pass reaches it before the next one overwrites it.
		/// </summary>
		protected override void Write()
		{
			byte[] block = new byte[m_Pattern.Length * Math.Max(1, BlockSize / m_Pattern.Length)];
			long position = 0;
			int count = 0;
			int i = 0;

			for(i = 0; i < block.Length; i++)
			{
				block[i] = m_Pattern[i % m_Pattern.Length];
			}

			using(FileStream fs = new FileStream(m_FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, 1))
			{
				try
				{
					while(!m_CancelOperation && position < m_MaxBytes)
					{
						count = (int)Math.Min(block.Length, m_MaxBytes - position);
						fs.Write(block, 0, count);
						position += count;
						SetPosition(position);
					}
				}
				catch(IOException ex)
				{
					// A full disk ends the pass; any other error is thrown on.
					if(ex.HResult != DiskFull && ex.HResult != HandleDiskFull)
					{
						throw;
					}
				}
				fs.Flush(true);
			}
		}

		/// <summary>
		/// HRESULTs of ERROR_DISK_FULL, as Windows gives it, and of ERROR_HANDLE_DISK_FULL, as
		/// Mono gives it for ENOSPC.
		/// </summary>
		private const int DiskFull = unchecked((int)0x80070070);
		private const int HandleDiskFull = unchecked((int)0x80070027);
	}
}
