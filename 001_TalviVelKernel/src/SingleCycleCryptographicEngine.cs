/*
 * Runs a single round. Encrypt encrypts OriginalData with the device on key and IV slot 1 and then
 * compresses it, while Decrypt decompresses first and then decrypts with the same slot. Progress
 * is reported as step 1 of 2 between StartUpdate and EndUpdate, and the output goes to Result.
 */
using System;
using TalviVel.Common;
using TalviVel.Cryptography;
using TalviVel.Compression;

namespace TalviVel.Kernel
{
	public sealed class SingleCycleCryptographicEngine : CryptographicEngineBlock
	{
		private ICryptographicDevice m_Crypto = null;
		private CryptographicAlgorithm m_Algorithm = CryptographicAlgorithm.None;

		public SingleCycleCryptographicEngine(CryptographicAlgorithm algorithm) : base()
		{
			m_Crypto = base.CreateDevice(algorithm);
			m_Algorithm = algorithm;
		}

		/// <summary>
		/// Disposes the device only when disposing is true, but always clears the reference before
		/// the base class disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && m_Crypto != null)
			{
				m_Crypto.Dispose();
			}
			m_Crypto = null;
			base.Dispose (disposing);
			GC.SuppressFinalize(this);
		}

		protected override void BuildEngine()
		{
			m_Crypto.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_Crypto.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
		}

		public override void Encrypt()
		{
			byte[] binInput = null;
			byte[] binOutput = null;
			
			base.StartUpdate();
			// Key and IV are reloaded from slot 1 on every call, so Encrypt does not rely on
			// BuildEngine having run.
			m_Crypto.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_Crypto.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			binInput = m_Crypto.Encrypt(base.OriginalData);
			base.OperationUpdate(1, 2);
			binOutput = Compression.Compression.Compress(binInput);
			base.EndUpdate();
			base.Result = binOutput;
			if(binInput != null)
			{
				Array.Clear(binInput, 0, binInput.Length);
			}
			if(binInput != null)
			{
				Array.Clear(binOutput, 0, binOutput.Length);
			}
			binInput = null;
			binOutput = null;
			GC.Collect();
		}

		public override void Decrypt()
		{
			byte[] binOutput = null;
			byte[] binInput = null;

			base.StartUpdate();
			binInput = base.OriginalData;
			// Compression is the outer layer of the encrypted form, so it comes off before
			// decryption. Swapping these steps would break round-tripping with Encrypt.
			binOutput = Compression.Compression.Decompress(binInput);
			base.OperationUpdate(1, 2);
			m_Crypto.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
			m_Crypto.IV = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
			binInput = m_Crypto.Decrypt(binOutput);
			base.EndUpdate();
			base.Result = binInput;
			if(binInput != null)
			{
				Array.Clear(binInput, 0, binInput.Length);
			}
			if(binInput != null)
			{
				Array.Clear(binOutput, 0, binOutput.Length);
			}
			binInput = null;
			binOutput = null;
			GC.Collect();
		}
	}
}
