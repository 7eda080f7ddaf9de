using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// AES (Rijndael with a 128-bit block): a 32-byte key and a 16-byte IV.
	/// </summary>
	public sealed class AesCryptographicDevice : SymmetricCryptographicDevice
	{
		/// <summary>
		/// Creates a device with a random key and IV.
		/// </summary>
		public AesCryptographicDevice() : base(new RijndaelManaged())
		{
		}

		/// <summary>
		/// Creates a device with the given key and IV; the same pair always gives the same ciphertext.
		/// </summary>
		public AesCryptographicDevice(byte[] key, byte[] iv) : this()
		{
			Key = key;
			IV = iv;
		}
	}
}
