/*
 * Most checks compare an operation with its inverse or with a second call; only the checksum is
 * held to a fixed expected value.
 */
using System;
using System.Linq;
using System.Text;
using TalviVel.Cryptography;
using Xunit;

namespace TalviVel.Tests
{
	/// <summary>
	/// The clear-text engine, local key, checksum and compression of TalviVel.Cryptography and
	/// TalviVel.Compression
	/// </summary>
	public class CryptoTests
	{
		[Fact]
		public void RotatingClearTextEngine_RoundTrips()
		{
			// All 256 byte values pass through the engine.
			byte[] data = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
			using (RotatingClearTextEngine engine = new RotatingClearTextEngine(6, 2))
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
			// Bytes 2 to 5 and then 6 to 10 cover the nine characters after the two-character
			// prefix, so the result must not depend on the split.
			checksum.Update(buffer, 2, 4);
			checksum.Update(buffer, 6, 5);
			Assert.Equal(0xCBF43926L, checksum.Value);
		}

		[Fact]
		public void Compression_RoundTrips_EmptyAndLarge()
		{
			// Each byte is (i mod 251) XOR (i / 7919), a repeating pattern that shifts every 7919
			// bytes.
			byte[] large = Enumerable.Range(0, 3000000).Select(i => (byte)(i % 251 ^ i / 7919)).ToArray();
			byte[] packed = Compression.Compression.Compress(large);
			Assert.True(packed.Length < large.Length);
			Assert.Equal(large, Compression.Compression.Decompress(packed));
			// An empty array must survive the round trip too.
			Assert.Equal(new byte[0], Compression.Compression.Decompress(Compression.Compression.Compress(new byte[0])));
		}
	}
}
