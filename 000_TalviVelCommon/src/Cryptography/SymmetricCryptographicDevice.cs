using System;
using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// A device over one of the framework's symmetric algorithms, in CBC mode with PKCS7 padding.
	/// </summary>
	public abstract class SymmetricCryptographicDevice : ICryptographicDevice
	{
		#region Private field declarations
		private SymmetricAlgorithm m_Algorithm = null;
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Wraps an algorithm, which keeps the random key and IV it was created with until they are set.
		/// </summary>
		protected SymmetricCryptographicDevice(SymmetricAlgorithm algorithm)
		{
			m_Algorithm = algorithm;
			m_Algorithm.Mode = CipherMode.CBC;
			m_Algorithm.Padding = PaddingMode.PKCS7;
		}

		/// <summary>
		/// Clears the key material and releases the algorithm.
		/// </summary>
		public void Dispose()
		{
			if (m_Algorithm != null)
			{
				m_Algorithm.Clear();
			}
			m_Algorithm = null;
			GC.SuppressFinalize(this);
		}
		#endregion

		#region ICryptographicDevice implementation
		public byte[] Key
		{
			get
			{
				return m_Algorithm.Key;
			}
			set
			{
				m_Algorithm.Key = value;
			}
		}

		public byte[] IV
		{
			get
			{
				return m_Algorithm.IV;
			}
			set
			{
				m_Algorithm.IV = value;
			}
		}

		public byte[] Encrypt(byte[] data)
		{
			using (ICryptoTransform transform = m_Algorithm.CreateEncryptor())
			{
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>
		/// Returns null when the data is not a whole number of blocks or its padding is wrong,
		/// as it is after a wrong key or IV.
		/// </summary>
		public byte[] Decrypt(byte[] data)
		{
			try
			{
				using (ICryptoTransform transform = m_Algorithm.CreateDecryptor())
				{
					return transform.TransformFinalBlock(data, 0, data.Length);
				}
			}
			catch (CryptographicException)
			{
				return null;
			}
			catch (ArgumentException)
			{
				// Mono's transform throws this for a length that is not a whole number of blocks.
				return null;
			}
		}
		#endregion
	}
}
