using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// DES: an 8-byte key and an 8-byte IV.
	/// </summary>
	public sealed class DesCryptographicDevice : SymmetricCryptographicDevice
	{
		/// <summary>
		/// Creates a device with a random key and IV.
		/// </summary>
		public DesCryptographicDevice() : base(new DESCryptoServiceProvider())
		{
		}

		/// <summary>
		/// Creates a device with the given key and IV.
		/// </summary>
		public DesCryptographicDevice(byte[] key, byte[] iv) : this()
		{
			Key = key;
			IV = iv;
		}
	}
}
