using System;
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// RSA with a 1024-bit modulus and the public exponent 65537 (BouncyCastle's engine, PKCS#1
	/// v1.5 padding). Data of any length is encrypted in pieces of 117 bytes, each giving a
	/// 128-byte block. Key is the 128-byte modulus and PrivateKey the 128-byte private exponent.
	/// A new device holds a key pair made once for the process, so it works with no key set.
	/// </summary>
	public sealed class RsaCryptographicDevice : ICryptographicDevice
	{
		#region Private field declarations
		private const int KeyLength = 128;
		private const int PieceLength = KeyLength - 11;

		private static readonly BigInteger PublicExponent = BigInteger.ValueOf(65537);
		private static readonly AsymmetricCipherKeyPair DefaultKeyPair = CreateKeyPair();

		private RsaKeyParameters m_Public = null;
		private RsaKeyParameters m_Private = null;
		private byte[] m_IV = new byte[0];
		#endregion

		#region Construction and destruction
		/// <summary>
		/// Creates a device with the process's key pair.
		/// </summary>
		public RsaCryptographicDevice()
		{
			SetKeyPair(DefaultKeyPair);
		}

		/// <summary>
		/// Drops the keys.
		/// </summary>
		public void Dispose()
		{
			m_Public = null;
			m_Private = null;
			m_IV = null;
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets the public key, the 128-byte modulus. Setting another modulus drops the
		/// private key, which belongs to the old one.
		/// </summary>
		public byte[] Key
		{
			get
			{
				return ToFixedLength(m_Public.Modulus);
			}
			set
			{
				BigInteger modulus = new BigInteger(1, value);

				if (!modulus.Equals(m_Public.Modulus))
				{
					m_Private = null;
				}
				m_Public = new RsaKeyParameters(false, modulus, PublicExponent);
			}
		}

		/// <summary>
		/// Gets or sets the private key, the 128-byte private exponent of the modulus in Key
		/// (128 zero bytes when the device has none).
		/// </summary>
		public byte[] PrivateKey
		{
			get
			{
				return ToFixedLength(m_Private == null ? BigInteger.Zero : m_Private.Exponent);
			}
			set
			{
				m_Private = new RsaKeyParameters(true, m_Public.Modulus, new BigInteger(1, value));
			}
		}

		/// <summary>
		/// RSA takes no IV. As the engines key a device only through Key and IV, an IV of 128
		/// bytes is taken as the private key; any other value is kept and unused.
		/// </summary>
		public byte[] IV
		{
			get
			{
				return (byte[])m_IV.Clone();
			}
			set
			{
				m_IV = (byte[])value.Clone();
				if (value.Length == KeyLength)
				{
					PrivateKey = value;
				}
			}
		}
		#endregion

		#region Public methods declarations
		/// <summary>
		/// Makes a new key pair for this device.
		/// </summary>
		public void GenerateNewKey()
		{
			SetKeyPair(CreateKeyPair());
		}

		/// <summary>
		/// Encrypts any length (an empty input gives one block); returns null when the public key
		/// cannot be used.
		/// </summary>
		public byte[] Encrypt(byte[] data)
		{
			IAsymmetricBlockCipher cipher = null;
			MemoryStream output = null;
			int offset = 0;
			int count = 0;

			try
			{
				cipher = new Pkcs1Encoding(new RsaEngine());
				cipher.Init(true, new ParametersWithRandom(m_Public, new SecureRandom()));
				output = new MemoryStream();
				do
				{
					count = Math.Min(PieceLength, data.Length - offset);
					output.Write(cipher.ProcessBlock(data, offset, count), 0, KeyLength);
					offset += count;
				} while (offset < data.Length);
				return output.ToArray();
			}
			catch (CryptoException)
			{
				return null;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null when the device has no private key or the data does not decrypt with it.
		/// </summary>
		public byte[] Decrypt(byte[] data)
		{
			IAsymmetricBlockCipher cipher = null;
			MemoryStream output = null;
			byte[] piece = null;
			int offset = 0;

			if (m_Private == null || data == null || data.Length == 0 || data.Length % KeyLength != 0)
			{
				return null;
			}
			try
			{
				cipher = new Pkcs1Encoding(new RsaEngine());
				cipher.Init(false, m_Private);
				output = new MemoryStream();
				for (offset = 0; offset < data.Length; offset += KeyLength)
				{
					piece = cipher.ProcessBlock(data, offset, KeyLength);
					output.Write(piece, 0, piece.Length);
				}
				return output.ToArray();
			}
			catch (CryptoException)
			{
				return null;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
		#endregion

		#region Private methods declarations
		private static AsymmetricCipherKeyPair CreateKeyPair()
		{
			RsaKeyPairGenerator generator = new RsaKeyPairGenerator();

			generator.Init(new RsaKeyGenerationParameters(PublicExponent, new SecureRandom(), KeyLength * 8, 80));
			return generator.GenerateKeyPair();
		}

		private void SetKeyPair(AsymmetricCipherKeyPair pair)
		{
			m_Public = (RsaKeyParameters)pair.Public;
			m_Private = (RsaKeyParameters)pair.Private;
		}

		/// <summary>
		/// The unsigned big-endian bytes of a value, padded at the front to 128 bytes.
		/// </summary>
		private static byte[] ToFixedLength(BigInteger value)
		{
			byte[] bytes = value.ToByteArrayUnsigned();
			byte[] result = new byte[KeyLength];

			Array.Copy(bytes, 0, result, KeyLength - bytes.Length, bytes.Length);
			return result;
		}
		#endregion
	}
}
