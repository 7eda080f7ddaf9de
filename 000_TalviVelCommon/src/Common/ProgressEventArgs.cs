using System;

namespace TalviVel.Common
{
	/// <summary>
	/// Handles a progress report.
	/// </summary>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	/// <summary>
	/// A progress report: a status text and how much of the work is done.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		#region Fields
		private string m_Status = string.Empty;
		private int m_PercentComplete = 0;
		#endregion

		#region Construction
		/// <summary>
		/// An empty report at 0 percent.
		/// </summary>
		public ProgressEventArgs()
		{
		}

		/// <summary>
		/// A report with the given status and percentage.
		/// </summary>
		public ProgressEventArgs(string status, int percentComplete)
		{
			m_Status = status;
			m_PercentComplete = percentComplete;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The status text.
		/// </summary>
		public string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
			}
		}

		/// <summary>
		/// How much of the work is done, in percent.
		/// </summary>
		public int PercentComplete
		{
			get
			{
				return m_PercentComplete;
			}
			set
			{
				m_PercentComplete = value;
			}
		}
		#endregion
	}
}
