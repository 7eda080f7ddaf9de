using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// RC2: a 5- to 16-byte key and an 8-byte IV.
	/// </summary>
	public sealed class Rc2CryptographicDevice : SymmetricCryptographicDevice
	{
		/// <summary>
		/// Creates a device with a random key and IV.
		/// </summary>
		public Rc2CryptographicDevice() : base(new RC2CryptoServiceProvider())
		{
		}
	}
}
