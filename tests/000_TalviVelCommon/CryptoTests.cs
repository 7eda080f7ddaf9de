using System;
using System.Linq;
using System.Text;
using TalviVel.Cryptography;
using Xunit;

namespace TalviVel.Tests
{
	/// <summary>
	/// The devices, engines, local key, checksum and compression of TalviVel.Cryptography and
	/// TalviVel.Compression
	/// </summary>
	public class CryptoTests
	{
		private static byte[] Sample(int length)
		{
			byte[] data = new byte[length];
			new Random(length).NextBytes(data);
			return data;
		}

		private static ICryptographicDevice Create(string name)
		{
			switch (name)
			{
				case "Aes": return new AesCryptographicDevice();
				case "Des": return new DesCryptographicDevice();
				case "TripleDes": return new TripleDesCryptographicDevice();
				case "Rc2": return new Rc2CryptographicDevice();
				case "Blowfish": return new BlowfishCryptographicDevice();
				case "AiLevelOne": return new AiLevelOneCryptographicDevice();
				default: return new RsaCryptographicDevice();
			}
		}

		[Theory]
		[InlineData("Aes")]
		[InlineData("Des")]
		[InlineData("TripleDes")]
		[InlineData("Rc2")]
		[InlineData("Blowfish")]
		[InlineData("AiLevelOne")]
		[InlineData("Rsa")]
		public void Device_RoundTrips_UnderItsKeyOnly(string name)
		{
			byte[] data = Sample(1000);
			using (ICryptographicDevice device = Create(name))
			using (ICryptographicDevice copy = Create(name))
			using (ICryptographicDevice other = Create(name))
			{
				byte[] secret = device.Encrypt(data);
				Assert.NotEqual(data, secret.Take(data.Length).ToArray());
				Assert.Equal(data, device.Decrypt(secret));
				Assert.Equal(new byte[0], device.Decrypt(device.Encrypt(new byte[0])));

				// Keyed only through Key and IV, as the engines do (RSA takes its private key as IV)
				RsaCryptographicDevice rsa = device as RsaCryptographicDevice;
				if (rsa != null)
				{
					((RsaCryptographicDevice)copy).GenerateNewKey();
					((RsaCryptographicDevice)other).GenerateNewKey();
				}
				copy.Key = device.Key;
				copy.IV = rsa != null ? rsa.PrivateKey : device.IV;
				Assert.Equal(data, copy.Decrypt(secret));

				byte[] wrong = other.Decrypt(secret);
				Assert.True(wrong == null || !wrong.SequenceEqual(data));
				Assert.Null(device.Decrypt(secret.Take(secret.Length - 1).ToArray()));
			}
		}

		[Fact]
		public void Aes_SameKeyAndIV_GiveSameBytes()
		{
			byte[] key = Sample(32);
			byte[] iv = Sample(16);
			using (AesCryptographicDevice first = new AesCryptographicDevice(key, iv))
			using (AesCryptographicDevice second = new AesCryptographicDevice(key, iv))
			{
				Assert.Equal(first.Encrypt(Sample(100)), second.Encrypt(Sample(100)));
			}
		}

		[Fact]
		public void Rsa_FromNew_ExportsFixedSizeKeys_AndDropsPrivateKeyOfAnotherModulus()
		{
			using (RsaCryptographicDevice rsa = new RsaCryptographicDevice())
			{
				byte[] data = Sample(300);
				byte[] secret = rsa.Encrypt(data);
				Assert.Equal(3 * 128, secret.Length);
				Assert.Equal(data, rsa.Decrypt(secret));
				Assert.Equal(128, rsa.Key.Length);
				Assert.Equal(128, rsa.PrivateKey.Length);

				byte[] oldKey = rsa.Key;
				rsa.GenerateNewKey();
				Assert.Equal(128, rsa.Key.Length);
				Assert.Equal(128, rsa.PrivateKey.Length);
				Assert.NotEqual(oldKey, rsa.Key);

				rsa.Key = oldKey;
				Assert.Null(rsa.Decrypt(secret));
			}
		}

		[Theory]
		[InlineData(6, 2)]
		[InlineData(3, 3)]
		[InlineData(4, 1)]
		public void RotatingClearTextEngine_RoundTrips(int start, int step)
		{
			byte[] data = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
			using (RotatingClearTextEngine engine = new RotatingClearTextEngine(start, step))
			{
				byte[] scrambled = engine.Encrypt(data);
				Assert.NotEqual(data, scrambled);
				Assert.Equal(data, engine.Decrypt(scrambled));
			}
		}

		[Fact]
		public void GenerateLocalKey_IsTheSameOnEveryCall()
		{
			byte[] key = KeyOperations.GenerateLocalKey();
			Assert.True(key.Length >= 48);
			Assert.Equal(key, KeyOperations.GenerateLocalKey());
		}

		[Fact]
		public void CRC32Checksum_OfCheckString_FedInTwoParts()
		{
			byte[] buffer = Encoding.ASCII.GetBytes("xx123456789");
			CRC32Checksum checksum = new CRC32Checksum();
			checksum.Update(buffer, 2, 4);
			checksum.Update(buffer, 6, 5);
			Assert.Equal(0xCBF43926L, checksum.Value);
		}

		[Fact]
		public void Compression_RoundTrips_EmptyAndLarge()
		{
			byte[] large = Enumerable.Range(0, 3000000).Select(i => (byte)(i % 251 ^ i / 7919)).ToArray();
			byte[] packed = Compression.Compression.Compress(large);
			Assert.True(packed.Length < large.Length);
			Assert.Equal(large, Compression.Compression.Decompress(packed));
			Assert.Equal(new byte[0], Compression.Compression.Decompress(Compression.Compression.Compress(new byte[0])));
		}
	}
}
