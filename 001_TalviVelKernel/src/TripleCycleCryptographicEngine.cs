/*
 * Encrypts and decrypts a byte block in three rounds, each using its own device loaded with key
 * and IV slot 1, 2 or 3 from m_Distributor. Encrypt sends OriginalData through device 1 and then
 * compression, and repeats this with devices 2 and 3. Decrypt reverses these steps, starting with
 * decompression and ending with device 1. Progress goes through StartUpdate, five OperationUpdate
 * calls out of 6 and EndUpdate, and the output is stored in Result.
 */
using System;
using TalviVel.Common;
using TalviVel.Cryptography;
using TalviVel.Compression;

namespace TalviVel.Kernel
{
	public sealed class TripleCycleCryptographicEngine : CryptographicEngineBlock
	{
		private ICryptographicDevice m_CryptoFirst = null;
		private ICryptographicDevice m_CryptoSecond = null;
		private ICryptographicDevice m_CryptoThird = null;
		private CryptographicAlgorithm m_Algorithm = CryptographicAlgorithm.None;

		/// <summary>
		/// The algorithm is stored first, so the three devices are created from the field. All
		/// three use the same algorithm and are told apart by the key slot each receives.
		/// </summary>
		public TripleCycleCryptographicEngine(CryptographicAlgorithm algorithm) : base()
		{
			m_Algorithm = algorithm;
			m_CryptoFirst = base.CreateDevice(m_Algorithm);
			m_CryptoSecond = base.CreateDevice(m_Algorithm);
			m_CryptoThird = base.CreateDevice(m_Algorithm);
		}

		/// <summary>
		/// Disposes the devices only when disposing is true, yet always clears their references
		/// before the base class runs its own disposal.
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
			}
			m_CryptoFirst = null;
			m_CryptoSecond = null;
			m_CryptoThird = null;
			base.Dispose (disposing);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Sets each device to the key and IV of its own slot. Encrypt and Decrypt set these again
		/// before each round, so they work without this having run.
		/// </summary>
		protected override void BuildEngine()
		{
			m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_CryptoFirst.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
		}

		public override void Encrypt()
		{
			byte[] binArray = null;
			base.StartUpdate();
			m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_CryptoFirst.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			binArray = m_CryptoFirst.Encrypt(base.OriginalData);
			base.OperationUpdate(1, 6);
			binArray = Compression.Compression.Compress(binArray);
			base.OperationUpdate(2, 6);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			binArray = m_CryptoSecond.Encrypt(binArray);
			base.OperationUpdate(3, 6);
			binArray = Compression.Compression.Compress(binArray);
			base.OperationUpdate(4, 6);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
			binArray = m_CryptoThird.Encrypt(binArray);
			base.OperationUpdate(5, 6);
			binArray = Compression.Compression.Compress(binArray);
			base.EndUpdate();
			base.Result = binArray;
			Array.Clear(binArray, 0, binArray.Length);
			binArray = null;
			GC.Collect();
		}

		/// <summary>
		/// Must stay the exact mirror of Encrypt: decompress, device 3, decompress, device 2,
		/// decompress, device 1. A changed slot number or step order here or in Encrypt leaves
		/// earlier output undecryptable.
		/// </summary>
		public override void Decrypt()
		{
			byte[] binArray = null;
			base.StartUpdate();
			binArray = Compression.Compression.Decompress(base.OriginalData);
			base.OperationUpdate(1, 6);
			m_CryptoThird.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 3);
			m_CryptoThird.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 3);
			binArray = m_CryptoThird.Decrypt(binArray);
			base.OperationUpdate(2, 6);
			binArray = Compression.Compression.Decompress(binArray);
			base.OperationUpdate(3, 6);
			m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
			m_CryptoSecond.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
			binArray = m_CryptoSecond.Decrypt(binArray);
			base.OperationUpdate(4, 6);
			binArray = Compression.Compression.Decompress(binArray);
			base.OperationUpdate(5, 6);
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
