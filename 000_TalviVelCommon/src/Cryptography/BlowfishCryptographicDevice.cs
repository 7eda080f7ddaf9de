using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// Blowfish (the framework has none, BouncyCastle's engine does the work) in CBC mode with
	/// PKCS7 padding: a 4- to 56-byte key and an 8-byte IV.
	/// </summary>
	public sealed class BlowfishCryptographicDevice : KeyedCryptographicDevice
	{
		#region Construction
		/// <summary>
		/// Creates a device with a random 16-byte key and 8-byte IV.
		/// </summary>
		public BlowfishCryptographicDevice() : base(16, 8)
		{
		}
		#endregion

		#region ICryptographicDevice implementation
		public override byte[] Encrypt(byte[] data)
		{
			return Process(true, data);
		}

		/// <summary>
		/// Returns null when the data is not a whole number of blocks or its padding is wrong.
		/// </summary>
		public override byte[] Decrypt(byte[] data)
		{
			try
			{
				return Process(false, data);
			}
			catch (CryptoException)
			{
				return null;
			}
		}
		#endregion

		#region Private methods declarations
		private byte[] Process(bool forEncryption, byte[] data)
		{
			PaddedBufferedBlockCipher cipher = null;

			cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new BlowfishEngine()), new Pkcs7Padding());
			cipher.Init(forEncryption, new ParametersWithIV(new KeyParameter(m_Key), m_IV));
			return cipher.DoFinal(data);
		}
		#endregion
	}
}
