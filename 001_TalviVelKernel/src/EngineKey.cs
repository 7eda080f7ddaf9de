/*
 * Keeps one 1024-byte key block in a ProtectedStorageUnit and hands out fixed slices of it as AES
 * keys and IVs, two RSA parts and a generic key. GenerateNewData fills the block from a
 * random-number generator, four AES key/IV pairs and a fresh RSA key, in the order the slice
 * offsets expect. Each slice property reads the stored block again and returns a new array.
 * Setting the first AES pair rewrites the whole block.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace TalviVel.Kernel
{
    public sealed class EngineKey: IDisposable
    {
        private ProtectedStorageUnit m_KeyBlob = null;

        #region Construction and destruction
        public EngineKey()
        {
            m_KeyBlob = new ProtectedStorageUnit();
        }

        public void Dispose()
        {
            if (m_KeyBlob != null)
            {
                m_KeyBlob.Dispose();
            }
            m_KeyBlob = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public properties
        public byte[] KeyData
        {
            get
            {
                return m_KeyBlob.ReadData();
            }
            set
            {
                // Any array that is not exactly 1024 bytes, including null, is ignored without an
                // error, and the previous block stays in place.
                if ((value != null) && (value.Length == 1024))
                {
                    m_KeyBlob.StoreData(value);
                }
            }
        }

        /// <summary>
        /// Layout by offset: 0–287 random bytes; 288–479 four AES pairs, each a 32-byte key then a
        /// 16-byte IV; 480–607 the RSA public part; 608–735 the RSA private part; 736–863 the
        /// generic key. Bytes 864–1023 are in the block but no property reads them.
        /// </summary>
        public byte[] FirstAesKey
        {
            get
            {
                return DataExtract(288, 32);
            }
            set
            {
                SetData(288, 32, value);
            }
        }

        public byte[] FirstAesIV
        {
            get
            {
                return DataExtract(320, 16);
            }
            set
            {
                SetData(320, 16, value);
            }
        }

        /// <summary>
        /// The second through fourth pairs are read-only; only the first pair can be replaced,
        /// through SetData.
        /// </summary>
        public byte[] SecondAesKey
        {
            get
            {
                return DataExtract(336, 32);
            }
        }

        public byte[] SecondAesIV
        {
            get
            {
                return DataExtract(368, 16);
            }
        }

        public byte[] ThirdAesKey
        {
            get
            {
                return DataExtract(384, 32);
            }
        }

        public byte[] ThirdAesIV
        {
            get
            {
                return DataExtract(416, 16);
            }
        }

        public byte[] FourthAesKey
        {
            get
            {
                return DataExtract(432, 32);
            }
        }

        public byte[] FourthAesIV
        {
            get
            {
                return DataExtract(464, 16);
            }
        }

        public byte[] RsaPublicKey
        {
            get
            {
                return DataExtract(480, 128);
            }
        }

        public byte[] RsaPrivateKey
        {
            get
            {
                return DataExtract(608, 128);
            }
        }

        /// <summary>
        /// Reads only the first 128 of the 288 random bytes that GenerateNewData writes after the
        /// RSA parts.
        /// </summary>
        public byte[] GenericKey
        {
            get
            {
                return DataExtract(736, 128);
            }
        }
        #endregion

        #region Public methods declarations
        /// <summary>
        /// Writes the block in layout order, then stores it through KeyData. 288 + 4 × (32 + 16) =
        /// 480 bytes come before the RSA parts and 288 come after them, so the block is stored only
        /// if the RSA Key and PrivateKey together add 256 bytes. Otherwise KeyData's length check
        /// drops it silently.
        /// </summary>
        public void GenerateNewData()
        {
            RNGCryptoServiceProvider                 generator  = null;
            TalviVel.Cryptography.RsaCryptographicDevice rsaEngine  = null;
            RijndaelManaged                          aesEngine  = null;
            MemoryStream                             stream     = null;
            BinaryWriter                             writer     = null;
            byte[]                                   randomData = null;
            int                                      i          = 0;
            
            generator = new RNGCryptoServiceProvider();
            // Allocation.
            aesEngine = new RijndaelManaged();
            rsaEngine = new TalviVel.Cryptography.RsaCryptographicDevice();
            stream    = new MemoryStream();
            writer    = new BinaryWriter(stream);
                                                          // Essential key data.
            randomData = new byte[288];
            // The same buffer is reused for the trailing 288 random bytes and is cleared once at
            // the end.
            generator.GetBytes(randomData);
            writer.Write(randomData);
                                                          // Primary AES key chain.
            for (i=0; i < 4; i++)
            {
                // GenerateKey and GenerateIV give RijndaelManaged's default 32-byte key and
                // 16-byte IV, which matches the 48-byte stride of the AES slices.
                aesEngine.GenerateKey();
                aesEngine.GenerateIV();
                writer.Write(aesEngine.Key);
                writer.Write(aesEngine.IV);
            }
                                                          // RSA key chain.
            rsaEngine.GenerateNewKey();
            writer.Write(rsaEngine.Key);
            writer.Write(rsaEngine.PrivateKey);
                                                          // Generic encryption key.
            generator.GetBytes(randomData);
            writer.Write(randomData);
                                                          // Store and secure the protected key structure.
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            KeyData = stream.ToArray();
            writer.Close();
            stream.Close();
            aesEngine.Clear();
            rsaEngine.Dispose();
            Array.Clear(randomData, 0, randomData.Length);
            generator.Dispose();
            generator  = null;
            randomData = null;
            rsaEngine = null;
            stream    = null;
            writer    = null;
            aesEngine = null;
        }
        #endregion

        #region Private methods declarations
        /// <summary>
        /// Copies one slice out of the stored block. With no block stored, it returns length zero
        /// bytes instead of null. A stored block shorter than startPosition + length makes
        /// Array.Copy throw.
        /// </summary>
        private byte[] DataExtract(int startPosition, int length)
        {
            byte[]       workBuffer  = null;
            byte[]       returnBytes = null;

            returnBytes = new byte[length];
            workBuffer = m_KeyBlob.ReadData();
            if (workBuffer != null)
            {
                Array.Copy(workBuffer, startPosition, returnBytes, 0, length);
                // Clears the buffer that ReadData returned once the slice has been copied out.
                Array.Clear(workBuffer, 0, workBuffer.Length);
                workBuffer = null;
            }
            return returnBytes;
        }

        /// <summary>
        /// Rewrites the whole block to change one slice; with no block stored, it starts from an
        /// all-zero block, as DataExtract reads one.
        /// </summary>
        private void SetData(int position, int length, byte[] data)
        {
            byte[]    workBuffer = null;

            workBuffer = m_KeyBlob.ReadData();
            if (workBuffer == null)
            {
                workBuffer = new byte[1024];
            }
            // data must hold at least length bytes, or Array.Copy throws before anything is
            // stored.
            Array.Copy(data, 0, workBuffer, position, length);
            m_KeyBlob.StoreData(workBuffer);
            Array.Clear(workBuffer, 0, workBuffer.Length);
            workBuffer = null;
        }
        #endregion
    }
}
