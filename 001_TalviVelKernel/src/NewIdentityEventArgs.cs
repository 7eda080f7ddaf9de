using System;

namespace TalviVel.Kernel
{
	/// <summary>
	/// This event argument class contains the details pertaining to the change to more identity details.
	/// </summary>
	public sealed class NewIdentityEventArgs : EventArgs
	{
		private bool m_Male;
		private bool m_Cancel;
		private string m_Name = string.Empty;
		private string m_Id = string.Empty;

		/// <summary>
		/// Empty constructor.  Shouldn't be used.
		/// </summary>
		public NewIdentityEventArgs()
		{
		}

		/// <summary>
		/// Constructor initializes the class with the identity and name values for the new identity.
		/// </summary>
		/// <param name="id">Identity string.</param>
		/// <param name="name">Name string.</param>
		public NewIdentityEventArgs(string id, string name)
		{
			m_Id = id;
			m_Name = name;
		}

		/// <summary>
		/// Destructor.  Called when object is discarded.
		/// </summary>
		~NewIdentityEventArgs()
		{
			m_Id = null;
			m_Name = null;
		}

		/// <summary>
		/// Gets or sets the computed name of the identity.  Value is a string object.
		/// </summary>
		public string NewName
		{
			get {
				return m_Name;
			}
			set {
				m_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the computed identity value for this identity.  Value is a string object.
		/// </summary>
		public string ApplicationId
		{
			get {
				return m_Id;
			}
			set {
				m_Id = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of whether this identity is male.  Value is a boolean.
		/// </summary>
		public bool IsMale
		{
			get {
				return m_Male;
			}
			set {
				m_Male = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of whether to cancel the identity generation.  Valus is a boolean.
		/// </summary>
		public bool CancelOperation
		{
			get {
				return m_Cancel;
			}
			set {
				m_Cancel = value;
			}
		}
	}
}
