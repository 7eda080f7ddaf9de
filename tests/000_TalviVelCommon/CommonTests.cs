/*
 * Checks small helpers of TalviVel.Common against results worked out by hand: joined and
 * de-duplicated string lists, removal by index, path and hex conversion, and typed stream writes
 * read back.
 */
using System;
using System.IO;
using TalviVel.Common;
using Xunit;

namespace TalviVel.Tests
{
	public class CommonTests
	{
		[Fact]
		public void StringCollection_ToStringJoinsWithSeparator()
		{
			StringCollection s = new StringCollection();
			s.Add("10.0.0.1");
			s.AddRange(new[] { "10.0.0.2", "::1" });

			Assert.Equal("10.0.0.1-10.0.0.2-::1", s.ToString("-"));
			// An empty collection joins to an empty string.
			Assert.Equal(string.Empty, new StringCollection().ToString("-"));
		}

		[Fact]
		public void UniqueStringCollection_KeepsEachStringOnce()
		{
			UniqueStringCollection u = new UniqueStringCollection();
			// A repeat is dropped whether it comes within one AddRange or across calls, and
			// first-seen order is kept.
			u.AddRange(new[] { "Ann", "Bob", "Ann" });
			u.AddRange(new[] { "Bob", "Cy" });

			Assert.Equal(3, u.Count);
			Assert.Equal("Cy", u[2]);
		}

		[Fact]
		public void IntegerCollection_RemoveByPosition()
		{
			IntegerCollection c = new IntegerCollection(4, 0);
			for(int i = 0; i < 4; i++)
			{
				c[i] = i * 10;
			}

			// Remove takes a position: removing index 1 drops the value 10 and shifts the rest
			// down.
			c.Remove(1);
			Assert.Equal(3, c.Count);
			Assert.Equal(new[] { 0, 20, 30 }, new[] { c[0], c[1], c[2] });
		}

		[Fact]
		public void Conversion_AddSlashEndsWithOneSeparator()
		{
			string sep = Path.DirectorySeparatorChar.ToString();

			Assert.Equal("/tmp/docs" + sep, Conversion.AddSlash("/tmp/docs"));
			Assert.Equal("/tmp/docs" + sep, Conversion.AddSlash("/tmp/docs" + sep));
			Assert.Equal("00FF10", Conversion.ToHex(new byte[] { 0x00, 0xFF, 0x10 }));
		}

		[Fact]
		public void VirtualMemoryStream_WriteRewindRead()
		{
			VirtualMemoryStream s = new VirtualMemoryStream();
			s.Write(3);
			s.Write(new byte[] { 7, 8, 9 });
			s.Write(-2);

			// 11 bytes is two 4-byte integers plus the 3-byte array.
			Assert.Equal(11, s.Length);
			s.Rewind();
			Assert.Equal(3, s.ReadInt32());
			Assert.Equal(new byte[] { 7, 8, 9 }, s.ReadBytes(3));
			Assert.Equal(-2, s.ReadInt32());
			// At the end, ReadBytes gives an empty array, while ReadInt32 throws.
			Assert.Empty(s.ReadBytes(1));
			Assert.Throws<EndOfStreamException>(() => s.ReadInt32());
			Assert.Equal(11, s.ToArray().Length);
		}
	}
}
