using System;
using System.Collections.Generic;
using System.IO;
using TalviVel.Common;
using Xunit;

namespace TalviVel.Tests
{
	public class CommonTests
	{
		/// <summary>
		/// Used the way the kernel's collections use the base: keyed Append, Remove disposing.
		/// </summary>
		private sealed class NamedCollection : AdaptiveCollectionBase
		{
			public readonly List<string> Disposed = new List<string>();

			public void Append(string name)
			{
				BaseAdd(name, name);
			}

			public override void Remove(int index)
			{
				Dispose((string)PreRemove(index));
			}

			public override void Remove(string key)
			{
				Dispose((string)PreRemove(key));
			}

			private void Dispose(string item)
			{
				if(item != null)
				{
					Disposed.Add(item);
				}
			}
		}

		private static List<object> Walk(AdaptiveCollectionBase c)
		{
			List<object> seen = new List<object>();
			c.MoveFirst();
			while(!c.Eof)
			{
				seen.Add(c.Value);
				c.MoveNext();
			}
			return seen;
		}

		[Fact]
		public void AdaptiveCollection_CursorWalksInInsertionOrder()
		{
			NamedCollection c = new NamedCollection();
			c.MoveFirst();
			Assert.True(c.Eof);

			c.Append("b");
			c.Append("a");
			c.Append("c");
			Assert.Equal(new object[] { "b", "a", "c" }, Walk(c));
			Assert.Equal("a", c[1]);
		}

		[Fact]
		public void AdaptiveCollection_KeyedLookupAndMissingKey()
		{
			NamedCollection c = new NamedCollection();
			c.Append("x");
			c.Append("y");

			Assert.Equal("y", c["y"]);
			Assert.Null(c["z"]);
		}

		[Fact]
		public void AdaptiveCollection_RemoveGoesThroughSubclassAndClearRemovesAll()
		{
			NamedCollection c = new NamedCollection();
			c.Append("a");
			c.Append("b");
			c.Append("c");
			c.Append("d");

			c.Remove(0);
			c.Remove("c");
			c.Remove("missing");
			Assert.Equal(new[] { "a", "c" }, c.Disposed);
			Assert.Equal(new object[] { "b", "d" }, Walk(c));
			Assert.Null(c["c"]);

			c.Clear();
			Assert.Equal(0, c.Count);
			Assert.Equal(4, c.Disposed.Count);
		}

		[Fact]
		public void AdaptiveCollection_RemovingBeforeCursorKeepsItsItem()
		{
			NamedCollection c = new NamedCollection();
			c.Append("a");
			c.Append("b");
			c.Append("c");
			c.MoveFirst();
			c.MoveNext();

			c.Remove(0);
			Assert.Equal("b", c.Value);
		}

		[Fact]
		public void StringCollection_ToStringJoinsWithSeparator()
		{
			StringCollection s = new StringCollection();
			s.Add("10.0.0.1");
			s.AddRange(new[] { "10.0.0.2", "::1" });

			Assert.Equal("10.0.0.1-10.0.0.2-::1", s.ToString("-"));
			Assert.Equal(string.Empty, new StringCollection().ToString("-"));
		}

		[Fact]
		public void UniqueStringCollection_KeepsEachStringOnce()
		{
			UniqueStringCollection u = new UniqueStringCollection();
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

			Assert.Equal(11, s.Length);
			s.Rewind();
			Assert.Equal(3, s.ReadInt32());
			Assert.Equal(new byte[] { 7, 8, 9 }, s.ReadBytes(3));
			Assert.Equal(-2, s.ReadInt32());
			Assert.Empty(s.ReadBytes(1));
			Assert.Throws<EndOfStreamException>(() => s.ReadInt32());
			Assert.Equal(11, s.ToArray().Length);
		}

		[Fact]
		public void ComputerSystem_IsPopulatedWithNameAndVersion()
		{
			using(ComputerSystem cs = new ComputerSystem())
			{
				Assert.True(cs.Populated);
				Assert.NotEqual(string.Empty, cs.Name);
				Assert.NotEqual(string.Empty, cs.Version);
				Assert.NotNull(cs.PlusProductID);
			}
		}

		[Fact]
		public void DriveInfo_ReportsTheSizesOfTheMountHoldingTheRoot()
		{
			using(ScratchMount m = new ScratchMount(8))
			{
				TalviVel.Common.DriveInfo d = new TalviVel.Common.DriveInfo(m.Path.TrimEnd('/'));

				Assert.Equal(m.Path, d.Name);
				Assert.Equal(8L * 1024 * 1024, d.TotalSize);
				Assert.Equal(d.TotalSize, d.TotalFreeSpace);

				File.WriteAllBytes(d.Name + "fill.bin", new byte[1024 * 1024]);
				Assert.Equal(7L * 1024 * 1024, d.TotalFreeSpace);
			}
		}
	}
}
