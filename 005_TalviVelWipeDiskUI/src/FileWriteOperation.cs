using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TalviVel.Common;

namespace TalviVel.WipeDisk.UI
{
	/// <summary>
	/// Writes a file on a worker thread while the caller waits, pumping messages so the dialog
	/// stays alive, and raises Update on the caller's thread each time the position has moved.
	/// </summary>
	public abstract class FileWriteOperation : IDisposable
	{
		protected const int BlockSize = 65536;
		private long m_Position = 0;
		private long m_ReportedPosition = -1;
		private Thread m_Worker = null;
		private Exception m_Error = null;

		public event ProgressEventHandler Update;

		/// <summary>
		/// Waits for the worker thread to end.
		/// </summary>
		public virtual void Dispose()
		{
			if(m_Worker != null)
			{
				m_Worker.Join();
				m_Worker = null;
			}
		}

		/// <summary>
		/// Bytes written so far.
		/// </summary>
		public long Position
		{
			get
			{
				return Interlocked.Read(ref m_Position);
			}
		}

		/// <summary>
		/// Starts Write on a worker thread.
		/// </summary>
		protected void BeginWrite()
		{
			m_Worker = new Thread(new ThreadStart(Run));
			m_Worker.IsBackground = true;
			m_Worker.Start();
		}

		/// <summary>
		/// Returns when the worker has ended, pumping messages and raising Update meanwhile. An
		/// error of the worker is thrown here, its message after the given text.
		/// </summary>
		protected void EndWrite(string failure)
		{
			Exception error = null;

			while(m_Worker != null && !m_Worker.Join(50))
			{
				RaiseUpdate();
				Application.DoEvents();
			}
			RaiseUpdate();

			error = Interlocked.Exchange(ref m_Error, null);
			if(error != null)
			{
				throw new IOException(failure + error.Message, error);
			}
		}

		/// <summary>
		/// Writes the file on the worker thread, telling SetPosition how far it has come.
		/// </summary>
		protected abstract void Write();

		/// <summary>
		/// The status and percentage to show at a position.
		/// </summary>
		protected abstract ProgressEventArgs GetProgress(long position);

		protected void SetPosition(long position)
		{
			Interlocked.Exchange(ref m_Position, position);
		}

		private void Run()
		{
			try
			{
				Write();
			}
			catch(Exception ex)
			{
				m_Error = ex;
			}
		}

		private void RaiseUpdate()
		{
			long position = this.Position;

			if(position != m_ReportedPosition)
			{
				m_ReportedPosition = position;
				if(Update != null)
				{
					Update(this, GetProgress(position));
				}
			}
		}
	}
}
