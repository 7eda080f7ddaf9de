using System;
using System.Security.Cryptography;

namespace TalviVel.Cryptography
{
	/// <summary>
	/// A stream cipher made of SHA-256, with its tag as a synthetic IV: a 16-byte tag, the first
	/// bytes of the HMAC-SHA-256 of the IV and the clear text under the key, is followed by the
	/// clear text added (XOR) to a stream of SHA-256 blocks over the key, the IV, the tag and a
	/// block counter. Decryption checks the tag, so data under another key or IV does not
	/// decrypt. Takes a key and IV of any length (32 and 16 as given).
	/// </summary>
	public sealed class AiLevelOneCryptographicDevice : KeyedCryptographicDevice
	{
		#region Private field declarations
		private const int TagLength = 16;
		#endregion

		#region Construction
		/// <summary>
		/// Creates a device with a random 32-byte key and 16-byte IV.
		/// </summary>
		public AiLevelOneCryptographicDevice() : base(32, 16)
		{
		}
		#endregion

		#region ICryptographicDevice implementation
		public override byte[] Encrypt(byte[] data)
		{
			byte[] tag = null;
			byte[] result = null;

			tag = ComputeTag(data, 0, data.Length);
			result = new byte[TagLength + data.Length];
			Array.Copy(tag, 0, result, 0, TagLength);
			Array.Copy(data, 0, result, TagLength, data.Length);
			ApplyKeyStream(tag, result, TagLength);
			return result;
		}

		/// <summary>
		/// Returns null when the data is shorter than a tag or its tag does not match.
		/// </summary>
		public override byte[] Decrypt(byte[] data)
		{
			byte[] tag = null;
			byte[] result = null;
			byte[] check = null;
			int difference = 0;
			int i = 0;

			if (data == null || data.Length < TagLength)
			{
				return null;
			}
			tag = new byte[TagLength];
			Array.Copy(data, 0, tag, 0, TagLength);
			result = new byte[data.Length - TagLength];
			Array.Copy(data, TagLength, result, 0, result.Length);
			ApplyKeyStream(tag, result, 0);
			check = ComputeTag(result, 0, result.Length);
			for (i = 0; i < TagLength; i++)
			{
				difference |= check[i] ^ tag[i];
			}
			if (difference != 0)
			{
				Array.Clear(result, 0, result.Length);
				return null;
			}
			return result;
		}
		#endregion

		#region Private methods declarations
		/// <summary>
		/// The first 16 bytes of HMAC-SHA-256 under the key over the IV and the clear text.
		/// </summary>
		private byte[] ComputeTag(byte[] data, int offset, int count)
		{
			byte[] hash = null;
			byte[] tag = null;

			using (HMACSHA256 mac = new HMACSHA256(m_Key))
			{
				mac.TransformBlock(m_IV, 0, m_IV.Length, null, 0);
				mac.TransformFinalBlock(data, offset, count);
				hash = mac.Hash;
			}
			tag = new byte[TagLength];
			Array.Copy(hash, 0, tag, 0, TagLength);
			return tag;
		}

		/// <summary>
		/// Adds (XOR) to buffer from offset on the stream of SHA-256(key, IV, tag, counter) blocks.
		/// </summary>
		private void ApplyKeyStream(byte[] tag, byte[] buffer, int offset)
		{
			byte[] seed = null;
			byte[] block = null;
			int counterAt = 0;
			uint counter = 0;
			int position = 0;
			int i = 0;

			seed = new byte[m_Key.Length + m_IV.Length + TagLength + 4];
			Array.Copy(m_Key, 0, seed, 0, m_Key.Length);
			Array.Copy(m_IV, 0, seed, m_Key.Length, m_IV.Length);
			Array.Copy(tag, 0, seed, m_Key.Length + m_IV.Length, TagLength);
			counterAt = seed.Length - 4;
			using (SHA256 hash = SHA256.Create())
			{
				for (position = offset; position < buffer.Length; position += block.Length)
				{
					seed[counterAt] = (byte)counter;
					seed[counterAt + 1] = (byte)(counter >> 8);
					seed[counterAt + 2] = (byte)(counter >> 16);
					seed[counterAt + 3] = (byte)(counter >> 24);
					block = hash.ComputeHash(seed);
					for (i = 0; i < block.Length && position + i < buffer.Length; i++)
					{
						buffer[position + i] ^= block[i];
					}
					counter++;
				}
			}
			Array.Clear(seed, 0, seed.Length);
		}
		#endregion
	}
}
