/*
 * Runs a two-stage pipeline over the base block's OriginalData. Encryption goes: encrypt with a
 * first device, compress, encrypt with a second device of the same algorithm, compress again;
 * decryption is the exact reverse. Keys and IVs for the two devices come from the base class's
 * distributor under slots 1 and 2 and are reloaded before each use. Progress is reported through
 * StartUpdate, OperationUpdate steps 1 to 3 of 4, and EndUpdate, and the output is placed in
 * Result.
 */
using System;
using TalviVel.Compression;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
    public sealed class DualCycleCryptographicEngine: CryptographicEngineBlock
    {
        #region Private field declarations
        /// <summary>
        /// Two separate devices of one algorithm, so each stage keeps its own key and IV.
        /// </summary>
        ICryptographicDevice         m_CryptoFirst    = null;
        ICryptographicDevice         m_CryptoSecond   = null;
        CryptographicAlgorithm       m_Algorithm      = CryptographicAlgorithm.None;
        #endregion

        #region Engine block construction and destruction implementations
        public DualCycleCryptographicEngine(CryptographicAlgorithm algorithm)
                                                          // Default constructor.
        {
            m_CryptoFirst  = CreateDevice(algorithm);
            m_CryptoSecond = CreateDevice(algorithm);
            m_Algorithm = algorithm;
        }

        /// <summary>
        /// The devices are disposed only when disposing is true. The references are cleared in both
        /// cases before the base class runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_CryptoFirst != null)
                {
                    m_CryptoFirst.Dispose();
                }
                if (m_CryptoSecond != null)
                {
                    m_CryptoSecond.Dispose();
                }
            }
            m_CryptoFirst  = null;
            m_CryptoSecond = null;
            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Cryptographic engine implementation methods
        /// <summary>
        /// Loads slot 1 key material into the first device and slot 2 into the second. Encrypt and
        /// Decrypt repeat these assignments, so a change in the distributor between calls still
        /// takes effect.
        /// </summary>
        protected override void BuildEngine()
        {
            m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
            m_CryptoFirst.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
            m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
            m_CryptoSecond.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
        }

        /// <summary>
        /// Each encryption is followed by compression, so Decrypt must decompress before each
        /// decryption and undo the stages from the outside in.
        /// </summary>
        public override void Encrypt()
        {
            byte[]      result = null;

            StartUpdate();
            m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
            m_CryptoFirst.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
            result = m_CryptoFirst.Encrypt(OriginalData);
            OperationUpdate(1, 4);
            result = Compression.Compression.Compress(result);
            OperationUpdate(2, 4);
            m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
            m_CryptoSecond.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
            result = m_CryptoSecond.Encrypt(result);
            OperationUpdate(3, 4);
            result = Compression.Compression.Compress(result);
            EndUpdate();
            Result = result;
            Array.Clear(result, 0, result.Length);
            result = null;
            GC.Collect();
        }

        /// <summary>
        /// Mirror of Encrypt: decompress, decrypt with the second device, decompress, then decrypt
        /// with the first. An exception from any step leaves the method before EndUpdate runs and
        /// before Result is set.
        /// </summary>
        public override void Decrypt()
        {
            byte[]      result = null;

            StartUpdate();
            result = Compression.Compression.Decompress(OriginalData);
            OperationUpdate(1, 4);
            m_CryptoSecond.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 2);
            m_CryptoSecond.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 2);
            result = m_CryptoSecond.Decrypt(result);
            OperationUpdate(2, 4);
            result = Compression.Compression.Decompress(result);
            OperationUpdate(3, 4);
            m_CryptoFirst.Key = m_Distributor.GetKeyForAlgorithm(m_Algorithm, 1);
            m_CryptoFirst.IV  = m_Distributor.GetIVForAlgorithm(m_Algorithm, 1);
            result = m_CryptoFirst.Decrypt(result);
            EndUpdate();
            Result = result;
            if (result != null)
            {
                Array.Clear(result, 0, result.Length);
            }
            result = null;
            GC.Collect();
        }
        #endregion
    }
}
