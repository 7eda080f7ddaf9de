using System;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// A cipher keyed by a key and an initialization vector that encrypts and decrypts whole buffers.
	/// </summary>
	public interface ICryptographicDevice : IDisposable
	{
		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		byte[] Key
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the initialization vector.
		/// </summary>
		byte[] IV
		{
			get;
			set;
		}

		/// <summary>
		/// Encrypts a whole buffer.
		/// </summary>
		byte[] Encrypt(byte[] data);

		/// <summary>
		/// Decrypts a whole buffer; returns null when the data does not decrypt with this key.
		/// </summary>
		byte[] Decrypt(byte[] data);
	}
}
