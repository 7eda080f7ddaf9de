/*
 * Encrypts and decrypts a byte block in four rounds, each using its own device with its own key
 * and IV slot from m_Distributor. Encrypt passes OriginalData through device 1 and then compresses
 * it, and repeats this with devices 2, 3 and 4, so the output ends with a compression. Decrypt
 * undoes these steps in exact reverse, decompressing first and finishing with device 1. Both
 * methods report progress through StartUpdate, seven OperationUpdate calls out of 8 and EndUpdate,
 * then store the output in Result. The constructor creates every device for the same algorithm,
 * and the engine disposes them.
 */
using System;
using TalviVel.Common;
using TalviVel.Cryptography;
using TalviVel.Compression;

namespace TalviVel.Kernel
{
	public sealed class QuadCycleCryptographicEngine : CryptographicEngineBlock
	{
		/// <summary>
		/// Device for round 1. Round n always takes key and IV slot n, so each device must stay
		/// paired with its slot for earlier output to decrypt.
		/// </summary>
		private ICryptographicDevice m_CryptoFirst = null;
		private ICryptographicDevice m_CryptoSecond = null;
		private ICryptographicDevice m_CryptoThird = null;
		private ICryptographicDevice m_CryptoFourth = null;
		private CryptographicAlgorithm m_Algorithm = CryptographicAlgorithm.None;

		public QuadCycleCryptographicEngine(CryptographicAlgorithm algorithm) : base()
		{
			m_CryptoFirst = base.CreateDevice(algorithm);
			m_CryptoSecond = base.CreateDevice(algorithm);
			m_CryptoThird = base.CreateDevice(algorithm);
			m_CryptoFourth = base.CreateDevice(algorithm);
			m_Algorithm = algorithm;
		}

		/// <summary>
		/// Disposes the four devices only when disposing is true, but clears the references in both
		/// cases before the base class runs its own disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_CryptoFirst != null)
				{
					m_CryptoFirst.Dispose();
				}
				if(m_CryptoSecond != null)
				{
					m_CryptoSecond.Dispose();
				}
				if(m_CryptoThird != null)
				{
					m_CryptoThird.Dispose();
				}
				if(m_CryptoFourth != null)
				{
					m_CryptoFourth.Dispose();
				}
			}
			m_CryptoFirst = null;
			m_CryptoSecond = null;
			m_CryptoThird = null;
			m_CryptoFourth = null;
			base.Dispose (disposing);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Loads each device with the key and IV of its slot number. Encrypt and Decrypt set the
		/// same values again before every round, so they work even if this has not run.
		/// </summary>
		protected override void BuildEngine()
		{
			m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_CryptoFirst.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
			m_CryptoFourth.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 4);
			m_CryptoFourth.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 4);
		}

		/// <summary>
		/// Runs four encrypt-then-compress rounds and reports them as steps 1 to 7 of 8, with
		/// EndUpdate closing the last compression instead of an eighth OperationUpdate. Device n
		/// gets slot n just before it runs.
		/// </summary>
		public override void Encrypt()
		{
			byte[] binArray = null;
			base.StartUpdate();
			m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_CryptoFirst.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			binArray = m_CryptoFirst.Encrypt(base.OriginalData);
			base.OperationUpdate(1, 8);
			binArray = Compression.Compression.Compress(binArray);
			base.OperationUpdate(2, 8);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			binArray = m_CryptoSecond.Encrypt(binArray);
			base.OperationUpdate(3, 8);
			binArray = Compression.Compression.Compress(binArray);
			base.OperationUpdate(4, 8);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
			binArray = m_CryptoThird.Encrypt(binArray);
			base.OperationUpdate(5, 8);
			binArray = Compression.Compression.Compress(binArray);
			base.OperationUpdate(6, 8);
			m_CryptoFourth.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 4);
			m_CryptoFourth.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 4);
			binArray = m_CryptoFourth.Encrypt(binArray);
			base.OperationUpdate(7, 8);
			binArray = Compression.Compression.Compress(binArray);
			base.EndUpdate();
			base.Result = binArray;
			Array.Clear(binArray, 0, binArray.Length);
			binArray = null;
			GC.Collect();
		}

		/// <summary>
		/// Mirror of Encrypt. A change to the round order, the slot numbers or the place of
		/// compression must be made in both methods, or data written earlier no longer comes back.
		/// </summary>
		public override void Decrypt()
		{
			byte[] binArray = null;
			base.StartUpdate();
			// The input ends with a compression step, so it is decompressed before round 4 is
			// undone.
			binArray = Compression.Compression.Decompress(base.OriginalData);
			base.OperationUpdate(1, 8);
			m_CryptoFourth.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 4);
			m_CryptoFourth.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 4);
			binArray = m_CryptoFourth.Decrypt(binArray);
			base.OperationUpdate(2, 8);
			binArray = Compression.Compression.Decompress(binArray);
			base.OperationUpdate(3, 8);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
			binArray = m_CryptoThird.Decrypt(binArray);
			base.OperationUpdate(4, 8);
			binArray = Compression.Compression.Decompress(binArray);
			base.OperationUpdate(5, 8);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			binArray = m_CryptoSecond.Decrypt(binArray);
			base.OperationUpdate(6, 8);
			binArray = Compression.Compression.Decompress(binArray);
			base.OperationUpdate(7, 8);
			m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_CryptoFirst.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			binArray = m_CryptoFirst.Decrypt(binArray);
			base.EndUpdate();
			base.Result = binArray;
			Array.Clear(binArray, 0, binArray.Length);
			binArray = null;
			GC.Collect();
		}
	}
}
