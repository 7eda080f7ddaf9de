using System;
using System.Security.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Hands the cryptographic engines a key and an IV for each algorithm and cycle from one
	/// 1024-byte key block: AES takes the block's key and IV for the cycle, RSA the block's key
	/// pair, and the others keys derived from the block's generic key. The same block always
	/// gives the same ones.
	/// </summary>
	public sealed class KeyDistributor : IDisposable
	{
		/// <summary>
		/// The key block the engines set.
		/// </summary>
		private EngineKey m_KeyData;

		/// <summary>
		/// Creates a distributor with an empty key block.
		/// </summary>
		public KeyDistributor()
		{
			m_KeyData	=	new EngineKey();
		}

		/// <summary>
		/// Releases the key block.
		/// </summary>
		public void Dispose()
		{
			if(m_KeyData != null)
			{
				m_KeyData.Dispose();
			}
			m_KeyData	=	null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The 1024-byte key block.
		/// </summary>
		public EngineKey KeyData
		{
			get{	return m_KeyData;}
		}

		/// <summary>
		/// The key of the size the algorithm takes, for a cycle from 1 to 4. For AES it is the
		/// block's AES key of that cycle (FirstAesKey to FourthAesKey); for RSA it is the block's
		/// public key, the same in every cycle.
		/// </summary>
		public byte[] GetKeyForAlgorithm(CryptographicAlgorithm algorithm, int cycle)
		{
			if(algorithm == CryptographicAlgorithm.RSA)
			{
				return m_KeyData.RsaPublicKey;
			}
			if(algorithm == CryptographicAlgorithm.AES)
			{
				return GetAesSlice(cycle, true);
			}
			return Derive(algorithm, cycle, 1, GetKeySize(algorithm));
		}

		/// <summary>
		/// The IV of the size the algorithm takes, for a cycle from 1 to 4. For AES it is the
		/// block's AES IV of that cycle (FirstAesIV to FourthAesIV). RSA takes no IV, and its
		/// device takes the private key in its place.
		/// </summary>
		public byte[] GetIVForAlgorithm(CryptographicAlgorithm algorithm, int cycle)
		{
			if(algorithm == CryptographicAlgorithm.RSA)
			{
				return m_KeyData.RsaPrivateKey;
			}
			if(algorithm == CryptographicAlgorithm.AES)
			{
				return GetAesSlice(cycle, false);
			}
			return Derive(algorithm, cycle, 2, GetIVSize(algorithm));
		}

		/// <summary>
		/// The block's AES key (FirstAesKey to FourthAesKey) or IV (FirstAesIV to FourthAesIV)
		/// of a cycle from 1 to 4.
		/// </summary>
		private byte[] GetAesSlice(int cycle, bool key)
		{
			switch(cycle)
			{
				case 1:
					return key ? m_KeyData.FirstAesKey : m_KeyData.FirstAesIV;
				case 2:
					return key ? m_KeyData.SecondAesKey : m_KeyData.SecondAesIV;
				case 3:
					return key ? m_KeyData.ThirdAesKey : m_KeyData.ThirdAesIV;
				default:
					return key ? m_KeyData.FourthAesKey : m_KeyData.FourthAesIV;
			}
		}

		/// <summary>
		/// Key size in bytes of each algorithm.
		/// </summary>
		private static int GetKeySize(CryptographicAlgorithm algorithm)
		{
			switch(algorithm)
			{
				case CryptographicAlgorithm.DES:
					return 8;
				case CryptographicAlgorithm.TripleDES:
					return 24;
				case CryptographicAlgorithm.RC2:
				case CryptographicAlgorithm.Blowfish:
					return 16;
				default:
					return 32;
			}
		}

		/// <summary>
		/// IV size in bytes (the block size) of each algorithm.
		/// </summary>
		private static int GetIVSize(CryptographicAlgorithm algorithm)
		{
			switch(algorithm)
			{
				case CryptographicAlgorithm.DES:
				case CryptographicAlgorithm.TripleDES:
				case CryptographicAlgorithm.RC2:
				case CryptographicAlgorithm.Blowfish:
					return 8;
				default:
					return 16;
			}
		}

		/// <summary>
		/// The first length bytes of SHA-512 over the block's 128-byte generic key, the
		/// algorithm, the cycle and the purpose (1 for a key, 2 for an IV).
		/// </summary>
		private byte[] Derive(CryptographicAlgorithm algorithm, int cycle, int purpose, int length)
		{
			byte[]		block		=	null;
			byte[]		hash		=	null;
			byte[]		input		=	null;
			byte[]		result		=	null;

			block		=	m_KeyData.GenericKey;
			input		=	new byte[block.Length + 3];
			Array.Copy(block, 0, input, 0, block.Length);
			input[block.Length]		=	(byte)algorithm;
			input[block.Length + 1]	=	(byte)cycle;
			input[block.Length + 2]	=	(byte)purpose;
			using(SHA512 sha = SHA512.Create())
			{
				hash	=	sha.ComputeHash(input);
			}
			result		=	new byte[length];
			Array.Copy(hash, 0, result, 0, length);
			Array.Clear(block, 0, block.Length);
			Array.Clear(input, 0, input.Length);
			Array.Clear(hash, 0, hash.Length);
			return result;
		}
	}
}
