using System;

using TalviVel.Common;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Defines the base operations for a cryptographic engine block, a type of cryptographic engine
	/// that supports buffering of data to be processed.
	/// </summary>
	public abstract class CryptographicEngineBlock : IDisposable
	{
		private ProgressEventHandler m_UpdateEvent;

		private byte [] m_DataFeed;
		private byte [] m_Result;

        protected KeyDistributor m_Distributor;

        /// <summary>
		/// Creates an instance of the <see cref="CryptographicEngineBlock"/> object with
		/// no predefined data.
		/// </summary>
		public CryptographicEngineBlock()
		{
			m_DataFeed = new byte[0];
			m_Result = new byte[0];
			m_Distributor = new KeyDistributor();
		}

        /// <summary>
        /// Contains instantiation and initiation logic for am underlying cryptographic engine.
        /// </summary>
        protected abstract void BuildEngine();

        /// <summary>
        /// Encrypts the original data and stores the outcome in the result.
        /// </summary>
        public abstract void Encrypt();

        /// <summary>
        /// Decrypts the result data and stores the outcome in the original data.
        /// </summary>
        public abstract void Decrypt();

        /// <summary>
		/// Releases the resources used by this instance.
		/// </summary>
		/// <param name="disposing">Value indicating whether the resources are being disposed or released.</param>
        protected virtual void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (m_DataFeed != null)
                {
                    Array.Clear(m_DataFeed, 0, m_DataFeed.Length);
                }

                if (m_Result != null)
                {
                    Array.Clear(m_Result, 0, m_Result.Length);
                }

                if (m_Distributor != null)
                {
                    m_Distributor.Dispose();
                }
            }

            m_Distributor = null;
			m_DataFeed = null;
			m_Result = null;

			GC.SuppressFinalize(this);
        }

        /// <summary>
		/// Releases the resources used by this instances.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Before the instance if collected by the garbage collector, the resources are disposed.
		/// </summary>
		~CryptographicEngineBlock()
		{
			Dispose(false);
		}

		/// <summary>
		/// Gets a value indicating the data before encryption or after decryption.
		/// </summary>
		public byte [] OriginalData
		{
			get
			{
				return m_DataFeed;
			}
			set
			{
				if (value == null)
				{
					m_DataFeed = null;
					return;
				}

				m_DataFeed = new byte[value.Length];

				Array.Copy(value, 0, m_DataFeed, 0, value.Length);
			}
		}

		/// <summary>
		/// Gets a value indicating the data after encryption or before decryption.
		/// </summary>
		public byte [] Result
		{
			get
			{
				if (m_Result == null)
				{
					return null;
				}

				byte [] result = new byte[m_Result.Length];

				Array.Copy(m_Result, 0, result, 0, m_Result.Length);

				return result;
			}
			set
			{
				if (value != null)
				{
					m_Result = new byte[value.Length];

					Array.Copy(value, 0, m_Result, 0, value.Length);
				}
				else
				{
					m_Result = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the key data as an array of bytes that is used to encrypt the original message in conjuction
		/// with the shared key.
		/// </summary>
		public byte [] KeyData
		{
			get
			{
				return m_Distributor.KeyData.KeyData;
			}
			set
			{
                m_Distributor.KeyData.KeyData = value;
			}
		}

        protected ICryptographicDevice CreateDevice(CryptographicAlgorithm algorithm)
		{
			ICryptographicDevice device = null;

			switch (algorithm)
			{
				case CryptographicAlgorithm.AES:
				{
					device = new AesCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.AiLevelOne:
				{
					device = new AiLevelOneCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.AiLevelTwo:
				{
					device = new AiLevelOneCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.Blowfish:
				{
					device = new BlowfishCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.DES:
				{
					device = new DesCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.RC2:
				{
					device = new Rc2CryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.RSA:
				{
					device = new RsaCryptographicDevice();
					break;
				}
				case CryptographicAlgorithm.TripleDES:
				{
					device = new TripleDesCryptographicDevice();
					break;
				}
			}

			return device;
		}

        public event ProgressEventHandler Update
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_UpdateEvent += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_UpdateEvent -= value;
            }
        }

        protected virtual void OnUpdate(ProgressEventArgs e)
        {
            if (m_UpdateEvent != null)
            {
                m_UpdateEvent(this, e);
            }
        }

		protected void StartUpdate()
		{
			ProgressEventArgs eventArgs = null;

			eventArgs = new ProgressEventArgs("Processing...", 0);

			OnUpdate(eventArgs);

			eventArgs = null;
		}

		protected void EndUpdate()
		{
			ProgressEventArgs eventArgs = null;

			eventArgs = new ProgressEventArgs("Processing...", 100);

            OnUpdate(eventArgs);

			eventArgs = null;
		}

		protected void OperationUpdate(int partNumber, int totalNumber)
		{
			ProgressEventArgs eventArgs = null;

			int percentage = 0;

			percentage = (int)(((float)partNumber / (float)totalNumber) * 100);

			eventArgs = new ProgressEventArgs("Processing...", percentage);

			OnUpdate(eventArgs);

			eventArgs = null;
		}
	}
}
