using System.Security;

namespace TalviVel.Kernel
{
	/// <summary>
	/// PSU fault identifier
	/// </summary>
    public enum PsuFault
	{
		/// <summary>
		/// The default state
		/// </summary>
		None = 0,

		/// <summary>
		/// Fault in cryptographic cipher
		/// </summary>
		Cryptographic = 1,

		/// <summary>
		/// Fault in compression cipher
		/// </summary>
		Compression = 2,

		/// <summary>
		/// Fault in decompression cipher
		/// </summary>
		Decompression = 3,

		/// <summary>
		/// Could not store physical resource
		/// </summary>
		StorageWriteFailure = 4,

		/// <summary>
		/// Could not load physical resource
		/// </summary>
		StorageReadFailure = 5,

		/// <summary>
		/// Virtual storage has been tampered with
		/// </summary>
		MemoryTampering = 6,

		/// <summary>
		/// Other error, not caused by the PSU class
		/// </summary>
		Other = 7
	}
}
