using System;
using System.Security.Cryptography;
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
	public sealed class BlowfishCryptographicDevice : ICryptographicDevice
	{
		#region Private field declarations
		private byte[] m_Key = null;
		private byte[] m_IV = null;
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Creates a device with a random 16-byte key and 8-byte IV.
		/// </summary>
		public BlowfishCryptographicDevice()
		{
			m_Key = new byte[16];
			m_IV = new byte[8];
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
			{
				generator.GetBytes(m_Key);
				generator.GetBytes(m_IV);
			}
		}

		/// <summary>
		/// Clears the key and IV.
		/// </summary>
		public void Dispose()
		{
			if (m_Key != null)
			{
				Array.Clear(m_Key, 0, m_Key.Length);
			}
			if (m_IV != null)
			{
				Array.Clear(m_IV, 0, m_IV.Length);
			}
			m_Key = null;
			m_IV = null;
			GC.SuppressFinalize(this);
		}
		#endregion

		#region ICryptographicDevice implementation
		public byte[] Key
		{
			get
			{
				return (byte[])m_Key.Clone();
			}
			set
			{
				m_Key = (byte[])value.Clone();
			}
		}

		public byte[] IV
		{
			get
			{
				return (byte[])m_IV.Clone();
			}
			set
			{
				m_IV = (byte[])value.Clone();
			}
		}

		public byte[] Encrypt(byte[] data)
		{
			return Process(true, data);
		}

		/// <summary>
		/// Returns null when the data is not a whole number of blocks or its padding is wrong.
		/// </summary>
		public byte[] Decrypt(byte[] data)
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
