namespace TalviVel.UI
{
	using System;

	/// <summary>
	/// Describes one row of the document list: the archive's file name and path, and whether the
	/// host is asked to open it or to delete its entry.
	/// </summary>
	public sealed class DocumentItemEventArgs : EventArgs
	{
		private string m_FileName = string.Empty;
		private string m_FilePath = string.Empty;
		private bool m_Open;
		private bool m_Delete;

		public DocumentItemEventArgs(string fileName, string filePath, bool open, bool delete)
		{
			m_FileName = fileName;
			m_FilePath = filePath;
			m_Open = open;
			m_Delete = delete;
		}

		/// <summary>
		/// Gets the archive's file name.
		/// </summary>
		public string FileName
		{
			get {return m_FileName;}
		}

		/// <summary>
		/// Gets the folder that holds the archive.
		/// </summary>
		public string FilePath
		{
			get {return m_FilePath;}
		}

		/// <summary>
		/// Gets whether the archive is to be opened.
		/// </summary>
		public bool Open
		{
			get {return m_Open;}
		}

		/// <summary>
		/// Gets whether the archive's entry is to be deleted.
		/// </summary>
		public bool Delete
		{
			get {return m_Delete;}
		}
	}
}
