using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using TalviVel.Cryptography;

namespace TalviVel.Kernel
{
	/// <summary>
	/// Writes the bytes of a ProtectedStorageUnit to a stream encrypted with a key made from this
	/// machine's local key and the given name, and reads them back.
	/// </summary>
	internal sealed class ApplicationProtectedFile : IDisposable
	{
		/// <summary>
		/// AES key.
		/// </summary>
		private byte[] m_Key;
		/// <summary>
		/// AES IV.
		/// </summary>
		private byte[] m_IV;

		/// <summary>
		/// Makes the key and IV from the local key and the name.
		/// </summary>
		public ApplicationProtectedFile(string name)
		{
			byte[]		local		=	null;
			byte[]		text		=	null;
			byte[]		input		=	null;
			byte[]		hash		=	null;

			local		=	KeyOperations.GenerateLocalKey();
			text		=	Encoding.UTF8.GetBytes(name == null ? String.Empty : name);
			input		=	new byte[local.Length + text.Length];
			Array.Copy(local, 0, input, 0, local.Length);
			Array.Copy(text, 0, input, local.Length, text.Length);
			using(SHA512 sha = SHA512.Create())
			{
				hash	=	sha.ComputeHash(input);
			}
			m_Key		=	new byte[32];
			m_IV		=	new byte[16];
			Array.Copy(hash, 0, m_Key, 0, 32);
			Array.Copy(hash, 32, m_IV, 0, 16);
			Array.Clear(local, 0, local.Length);
			Array.Clear(input, 0, input.Length);
			Array.Clear(hash, 0, hash.Length);
		}

		/// <summary>
		/// Clears the key and IV.
		/// </summary>
		public void Dispose()
		{
			if(m_Key != null)
			{
				Array.Clear(m_Key, 0, m_Key.Length);
			}
			if(m_IV != null)
			{
				Array.Clear(m_IV, 0, m_IV.Length);
			}
			m_Key	=	null;
			m_IV	=	null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Writes the unit's bytes encrypted, as a length and the encrypted bytes. The stream is
		/// left open.
		/// </summary>
		public void Save(ProtectedStorageUnit data, Stream output)
		{
			AesCryptographicDevice		aes			=	null;
			BinaryWriter				writer		=	null;
			byte[]						plain		=	null;
			byte[]						cipher		=	null;

			plain		=	data.ReadData();
			aes			=	new AesCryptographicDevice(m_Key, m_IV);
			cipher		=	aes.Encrypt(plain);
			aes.Dispose();
			writer		=	new BinaryWriter(output);
			writer.Write(cipher.Length);
			writer.Write(cipher);
			writer.Flush();
			Array.Clear(plain, 0, plain.Length);
			Array.Clear(cipher, 0, cipher.Length);
		}

		/// <summary>
		/// Reads what Save wrote and returns the unit's bytes, or null when they do not decrypt.
		/// </summary>
		public byte[] Load(Stream input)
		{
			AesCryptographicDevice		aes			=	null;
			BinaryReader				reader		=	null;
			byte[]						cipher		=	null;
			byte[]						result		=	null;

			reader		=	new BinaryReader(input);
			cipher		=	reader.ReadBytes(reader.ReadInt32());
			aes			=	new AesCryptographicDevice(m_Key, m_IV);
			result		=	aes.Decrypt(cipher);
			aes.Dispose();
			Array.Clear(cipher, 0, cipher.Length);
			return result;
		}
	}
}
