using System;
using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// A device that holds its own key and IV, for the ciphers the framework doesn't have.
	/// </summary>
	public abstract class KeyedCryptographicDevice : ICryptographicDevice
	{
		#region Field declarations
		protected byte[] m_Key = null;
		protected byte[] m_IV = null;
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Creates a device with a random key and IV of the given lengths.
		/// </summary>
		protected KeyedCryptographicDevice(int keyLength, int ivLength)
		{
			m_Key = new byte[keyLength];
			m_IV = new byte[ivLength];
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

		public abstract byte[] Encrypt(byte[] data);

		public abstract byte[] Decrypt(byte[] data);
		#endregion
	}
}
