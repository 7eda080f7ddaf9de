using System;
using System.IO;
using System.Security;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Destination file type stored in latest Stronghold file header
	/// </summary>
    internal enum ProtectedFileType
	{
		/// <summary>
		/// No file type determined
		/// </summary>
		None = 0,

		/// <summary>
		/// File is an application identity
		/// </summary>
		ApplicationIdentity = 1,

		/// <summary>
		/// File is an encrypted registry
		/// </summary>
		Registry = 2,

		/// <summary>
		/// File is an encrypted stronghold archive
		/// </summary>
		Archive = 3,

		/// <summary>
		/// File is an encrypted codebook
		/// </summary>
		Codebook = 4
	}
}
