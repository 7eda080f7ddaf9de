/*
 * Keeps one byte payload in a memory stream only after compressing it, passing it through a
 * reversible transform and encrypting it, and undoes those steps in reverse order on reading.
 * StoreData runs compress, transform, encrypt, then hands the bytes to the filter. ReadData runs
 * filter, decrypt, restore, then decompress. Failures reported by the filter come in as events,
 * and the unit re-raises them after recording a fault in one shared field. Once that field leaves
 * PsuFault.None, StoreData returns false and ReadData returns null without doing any work.
 */
using System;
using System.IO;

using TalviVel.Common;
using TalviVel.Cryptography;
using TalviVel.Compression;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Container for private data that will always be encrypted both in the
	/// user space and in the kernel.  It is never 'exposed' outside this object's
	/// trusted boundaries.
	/// </summary>
	public sealed class ProtectedStorageUnit : IDisposable
	{
		#region events
		public event EventHandler ReadFailure;
		public event EventHandler WriteFailure;
		public event EventHandler MemoryTampering;
		public event EventHandler CompressionFailure;
		public event EventHandler DecompressionFailure;
		public event EventHandler CryptographicFailure;
		#endregion

		#region fault state
		/// <summary>
		/// Shared fault state, set by the event raisers and by CompressData and DecompressData.
		/// Nothing in this class sets it back to None, so a single failure blocks storing and
		/// reading for the rest of the unit's life.
		/// </summary>
		private PsuFault m_Fault = PsuFault.None;
		#endregion

		#region class members
		private DataTransformer m_Transformer = null;
		private DataProtectionFilter m_Filter = null;
		private MemoryStream m_Storage = null;
		private RsaCryptographicDevice m_Crypt = null;
		#endregion

		public ProtectedStorageUnit() : base()
		{
			m_Crypt = new RsaCryptographicDevice();
			m_Storage = new MemoryStream();
			// The filter is built over the same MemoryStream the unit holds, so stored bytes live
			// in m_Storage.
			m_Filter = new DataProtectionFilter(m_Storage);
			m_Transformer = new DataTransformer();
			// These handlers let filter failures record a fault in this unit before the matching
			// event is raised again.
			m_Filter.MemoryTampering += new System.EventHandler(this.HandleMemoryTampering);
			m_Filter.ReadFailure += new System.EventHandler(this.HandleReadFailure);
			m_Filter.WriteFailure += new System.EventHandler(this.HandleWriteFailure);
		}

		/// <summary>
		/// This will call Close and then clear all internal variables
		/// </summary>
		public void Dispose()
		{
			// Every member is checked for null because Dispose sets them all to null, so a second
			// call finds nothing left to release.
			if (m_Crypt != null)
				m_Crypt.Dispose();
			if (m_Storage != null)
				m_Storage.Close();
			if (m_Filter != null)
			{
				m_Filter.Dispose();
				m_Filter.MemoryTampering -= new System.EventHandler(this.HandleMemoryTampering);
				m_Filter.ReadFailure -= new System.EventHandler(this.HandleReadFailure);
				m_Filter.WriteFailure -= new System.EventHandler(this.HandleWriteFailure);
			}
			if (m_Transformer != null)
				m_Transformer.Dispose();

			// delete the class objects
			m_Crypt = null;
			m_Storage = null;
			m_Filter = null;
			m_Transformer = null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer
		/// </summary>
		~ProtectedStorageUnit()
		{
			Dispose();
		}

		/// <summary>
		/// This property returns the current error status.  If the value is PsuFault.None,
		/// the object is working fine - otherwise, it is in an error condition.
		/// </summary>
		public PsuFault FaultIndicator
		{
			get { return m_Fault; }
		}

		/// <summary>
		/// This method accepts unencrypted, uncompressed data and stores it
		/// encrypted, compressed, and protected in the memory stream.
		/// </summary>
		/// <param name="dataToBeStored">Unencrypted data object of any length.</param>
		/// <returns>true if the method was able to store the data in this PSU, false otherwise.</returns>
		public bool StoreData(byte[] dataToBeStored)
		{
			byte[] intermediateData = null;
			byte[] storageData = null;
			bool dataWasStored = false;

			// A faulted unit stores nothing and returns false.
			if (m_Fault == PsuFault.None)
			{
				// CompressData returns null on failure after setting the fault and raising
				// CompressionFailure, so a null here abandons the write.
				intermediateData = this.CompressData(dataToBeStored);
				if (intermediateData != null)
				{
					// apply data obfuscation
					m_Transformer.TransformData(ref intermediateData);

					// encrypt the data
					storageData = m_Crypt.Encrypt(intermediateData);
					// A null result from Encrypt counts as a cryptographic failure, which sets
					// PsuFault.Cryptographic and raises CryptographicFailure.
					if (storageData != null)
					{
						// store the encrypted data in the memory stream
						m_Filter.StoreData(storageData);
						// True means only that the filter received the bytes. Write problems
						// inside the filter arrive separately through WriteFailure and the fault
						// field.
						dataWasStored = true;
						Array.Clear(storageData, 0, storageData.Length);
					}
					else
					{
						this.OnCryptographicFailure(System.EventArgs.Empty);
					}
					// The compressed buffer is zeroed whether encryption succeeded or failed.
					Array.Clear(intermediateData, 0, intermediateData.Length);
				}
			}
			storageData = null;
			intermediateData = null;
			// The least we can do for this kind of memory clean-up is
			// suggest that a garbage collection run
			GC.Collect(2);

			return dataWasStored;
		}

		/// <summary>
		/// This method allows the user to access the data in its pre-encrypted, pre-
		/// compressed form.
		/// </summary>
		/// <returns>Data stored in this storage unit in its original, unencrypted, 
		/// and uncompressed form.</returns>
		public byte[] ReadData()
		{
			byte[] intermediateData = null;
			byte[] decryptedData = null;
			byte[] originalData = null;

			// A faulted unit returns null.
			if (m_Fault == PsuFault.None)
			{
				intermediateData = m_Filter.RetrieveData();
				// A null or empty array from the filter means there is nothing to read, so the
				// result stays null.
				if ((intermediateData != null) && (intermediateData.Length > 0))
				{
					// A null result from Decrypt counts as a cryptographic failure, as in StoreData.
					decryptedData = m_Crypt.Decrypt(intermediateData);
					if (decryptedData != null)
					{
						// restore the obfuscated data
						m_Transformer.RestoreData(ref decryptedData);

						// DecompressData returns null on failure after setting the fault and
						// raising DecompressionFailure.
						originalData = this.DecompressData(decryptedData);
						Array.Clear(decryptedData, 0, decryptedData.Length);
					}
					else
					{
						this.OnCryptographicFailure(System.EventArgs.Empty);
					}
					Array.Clear(intermediateData, 0, intermediateData.Length);
				}
			}
			intermediateData = null;
			decryptedData = null;
			// The least we can do for this kind of memory clean-up is
			// suggest that a garbage collection run
			GC.Collect(2);

			return originalData;
		}

		#region event raising routines
		private void OnReadFailure(System.EventArgs e)
		{
			m_Fault = PsuFault.StorageReadFailure;
			if (ReadFailure != null)
				ReadFailure(this, e);
		}
		private void OnWriteFailure(System.EventArgs e)
		{
			m_Fault = PsuFault.StorageWriteFailure;
			if (WriteFailure != null)
				WriteFailure(this, e);
		}
		private void OnMemoryTampering(System.EventArgs e)
		{
			m_Fault = PsuFault.MemoryTampering;
			if (MemoryTampering != null)
				MemoryTampering(this, e);
		}
		/// <summary>
		/// Unlike the read, write, tampering and cryptographic raisers, this one leaves m_Fault
		/// unchanged. CompressData sets PsuFault.Compression before calling it.
		/// </summary>
		private void OnCompressionFailure(System.EventArgs e)
		{
			if (CompressionFailure != null)
				CompressionFailure(this, e);
		}
		private void OnDecompressionFailure(System.EventArgs e)
		{
			if (DecompressionFailure != null)
				DecompressionFailure(this, e);
		}
		private void OnCryptographicFailure(System.EventArgs e)
		{
			m_Fault = PsuFault.Cryptographic;
			if (CryptographicFailure != null)
				CryptographicFailure(this, e);
		}
		#endregion

		#region perform data compression and decompression
		/// <summary>
		/// Turns any exception from Compress into a null result, PsuFault.Compression and a
		/// CompressionFailure event, and StoreData relies on that null to stop.
		/// </summary>
		private byte[] CompressData(byte[] originalData)
		{
			byte[] compressedData = null;

			try
			{
				compressedData = Compression.Compression.Compress(originalData);
			}
			catch(Exception)
			{
				m_Fault = PsuFault.Compression;
				compressedData = null;
				this.OnCompressionFailure(System.EventArgs.Empty);
			}
			return compressedData;
		}
		/// <summary>
		/// Follows the same pattern for decompression: any exception becomes null,
		/// PsuFault.Decompression and a DecompressionFailure event.
		/// </summary>
		private byte[] DecompressData(byte[] originalData)
		{
			byte[] decompressedData = null;
			
			try
			{
				decompressedData = Compression.Compression.Decompress(originalData);
			}
			catch
			{
				m_Fault = PsuFault.Decompression;
				decompressedData = null;
				this.OnDecompressionFailure(System.EventArgs.Empty);
			}
			return decompressedData;
		}
		#endregion

		#region events handlers
		/// <summary>
		/// Forwards the filter's event, so subscribers see this unit as the sender and the matching
		/// fault is recorded first.
		/// </summary>
		private void HandleReadFailure(object sender, System.EventArgs e)
		{
			OnReadFailure(e);
		}

		private void HandleWriteFailure(object sender, System.EventArgs e)
		{
			OnWriteFailure(e);
		}

		private void HandleMemoryTampering(object sender, System.EventArgs e)
		{
			OnMemoryTampering(e);
		}
		#endregion
	}
}
