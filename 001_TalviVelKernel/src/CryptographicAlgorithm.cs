namespace TalviVel.Kernel
{
	/// <summary>
	/// Supported cryptographic algorithms
	/// </summary>
    public enum CryptographicAlgorithm
	{
		/// <summary>
		/// No algorithm selected
		/// </summary>
		None = 0,

		/// <summary>
		/// DES cipher
		/// </summary>
		DES = 1,

		/// <summary>
		/// Triple des cipher
		/// </summary>
		TripleDES = 2,

		/// <summary>
		/// RC2 cipher
		/// </summary>
		RC2 = 3,

		/// <summary>
		/// AES rijndael
		/// </summary>
		AES = 4,

		/// <summary>
		/// Blowfish cipher
		/// </summary>
		Blowfish = 5,

		/// <summary>
		/// RSA algorithm
		/// </summary>
		RSA = 6,

		/// <summary>
		/// Proprietary cipher (level one)
		/// </summary>
		AiLevelOne = 7,

		/// <summary>
		/// Proprietary cipher (level two)
		/// </summary>
		AiLevelTwo = 8
	}
}
