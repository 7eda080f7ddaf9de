using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// Triple DES: a 16- or 24-byte key and an 8-byte IV.
	/// </summary>
	public sealed class TripleDesCryptographicDevice : SymmetricCryptographicDevice
	{
		/// <summary>
		/// Creates a device with a random key and IV.
		/// </summary>
		public TripleDesCryptographicDevice() : base(new TripleDESCryptoServiceProvider())
		{
		}
	}
}
