/*
 * Keeps a byte block in an in-memory stream together with its CRC32 value, and on reading it back
 * recomputes the checksum to detect any change since it was stored. StoreData and RetrieveData
 * share the stream and the saved checksum; RetrieveData compares against the checksum from the
 * last StoreData call, or 0 if none has run. Failures are not thrown to the caller. They become
 * the ReadFailure, WriteFailure and MemoryTampering events, and RetrieveData returns null in those
 * cases.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using TalviVel.Common;
using TalviVel.Compression;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
    internal sealed class DataProtectionFilter: IDisposable
    {
        #region Private field declarations
        /// <summary>
        /// Checksum of the most recently stored block; RetrieveData compares its freshly computed
        /// CRC32 against this value.
        /// </summary>
        long          m_OriginalValue  = 0;
        /// <summary>
        /// Replaced with a fresh MemoryStream on each StoreData, so the stream given to the
        /// constructor is closed and dropped at the first store.
        /// </summary>
        Stream        m_RelatedStream  = null;
        #endregion

        #region Public events declarations
        public  event EventHandler    ReadFailure;
        public  event EventHandler    WriteFailure;
        public  event EventHandler    MemoryTampering;
        #endregion

        #region Construction and destruction
        public DataProtectionFilter(Stream relatedStream)
        {                                                 // Initialization.
            m_RelatedStream = relatedStream;
        }

        public void Dispose()
        {
            m_RelatedStream = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Process method implementation
        public void StoreData(byte[] contentToBeStored)
        {
            CRC32Checksum checksum        = null;
            BinaryWriter  writer          = null;

            try
            {
                checksum = new CRC32Checksum();
                checksum.Update(contentToBeStored, 0, contentToBeStored.Length);
                m_OriginalValue = checksum.Value;
                checksum = null;
                // The old stream is closed and a new one takes its place, so a new block never
                // follows earlier content in the same stream.
                m_RelatedStream.Close();
                m_RelatedStream = new MemoryStream();
                writer = new BinaryWriter(m_RelatedStream);
                // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the
                // stream length equals the block length, which RetrieveData relies on when it
                // reads everything back.
                writer.Write(contentToBeStored);
                writer.Flush();
                writer  = null;
            }
            catch
            {
                OnWriteFailure(EventArgs.Empty);
            }
        }

        public byte[] RetrieveData()
        {
            BinaryReader  reader          = null;
            CRC32Checksum checksum        = null;
            byte[]  bufferedContent       = null;

            try
            {
                m_RelatedStream.Seek(0, SeekOrigin.Begin);
                reader          = new BinaryReader(m_RelatedStream);
                // Reads the whole stream in one call; the int cast limits a block to int.MaxValue
                // bytes.
                bufferedContent = reader.ReadBytes((int)m_RelatedStream.Length);
                reader          = null;
                checksum        = new CRC32Checksum();
                checksum.Update(bufferedContent, 0, bufferedContent.Length);
                // On a mismatch, MemoryTampering is raised and the caller gets null rather than
                // the altered bytes.
                if (checksum.Value != m_OriginalValue)
                {
                    OnMemoryTampering(EventArgs.Empty);
                    bufferedContent = null;
                }
            }
            catch
            {
                // Any exception, such as one from a null stream after Dispose, becomes a
                // ReadFailure event and a null result.
                OnReadFailure(EventArgs.Empty);
                bufferedContent = null;
            }
            reader          = null;
            checksum        = null;
            return bufferedContent;
        }
        #endregion

        #region Event method raise declarations
        /// <summary>
        /// Each raise helper calls handlers only when one is attached; with none attached, the
        /// failure produces no signal at all.
        /// </summary>
        private void OnReadFailure(EventArgs e)
        {
            if (ReadFailure != null)
            {
                ReadFailure(this, e);
            }
        }

        private void OnWriteFailure(EventArgs e)
        {
            if (WriteFailure != null)
            {
                WriteFailure(this, e);
            }
        }

        private void OnMemoryTampering(EventArgs e)
        {
            if (MemoryTampering != null)
            {
                MemoryTampering(this, e);
            }
        }
        #endregion
    }
}
