namespace TalviVel.Kernel
{
	/// <summary>
	/// Names of the default entries that ApplicationKeyContainers.Generate adds.
	/// </summary>
	public enum ApplicationKeyContainerDefaultKeys
	{
		/// <summary>
		/// Machine the containers were made on
		/// </summary>
		MachineName,
		/// <summary>
		/// Rooms allowed to write
		/// </summary>
		WriteRooms,
		/// <summary>
		/// Container version
		/// </summary>
		Version,
		/// <summary>
		/// Hf entry
		/// </summary>
		Hf,
		/// <summary>
		/// Hash entry
		/// </summary>
		Hash,
		/// <summary>
		/// Key exchange algorithm
		/// </summary>
		KeyExchangeAlgorithm,
		/// <summary>
		/// Key size
		/// </summary>
		KeySize,
		/// <summary>
		/// Symmetric box algorithm
		/// </summary>
		SymmetricBoxAlgorithm
	}
}
