/*
 * Checks the name-resolution helpers against the local machine: forward lookup of localhost and of
 * this host's own name, reverse lookup from an address and from a name, telling address strings
 * from host names (null included), listing this machine's addresses, and that a name under the
 * reserved .invalid domain yields empty lists instead of an exception.
 */
using System.Collections.Generic;
using System.Net;
using TalviVel.Common;
using TalviVel.Networking;
using Xunit;

namespace TalviVel.Tests
{
	public class DnsClientTests
	{
		/// <summary>
		/// Copies a StringCollection into a List so that xUnit's collection assertions, such as
		/// Contains and All, can inspect it.
		/// </summary>
		private static List<string> Items(StringCollection c)
		{
			List<string> items = new List<string>();
			foreach(string s in c)
			{
				items.Add(s);
			}
			return items;
		}

		[Fact]
		public void GetIPAddressList_ResolvesLocalhostAndThisHost()
		{
			Assert.Contains("127.0.0.1", Items(DnsClient.GetIPAddressList("localhost")));
			Assert.NotEqual(0, DnsClient.GetIPAddressList(Dns.GetHostName()).Count);
		}

		[Fact]
		public void GetHostNameList_ReverseLooksUpAnAddressAndAName()
		{
			Assert.Contains("localhost", Items(DnsClient.GetHostNameList("127.0.0.1")));
			Assert.NotEqual(0, DnsClient.GetHostNameList("localhost").Count);
		}

		[Fact]
		public void IsIPAddress_TellsAddressesFromNames()
		{
			Assert.True(DnsClient.IsIPAddress("127.0.0.1"));
			Assert.True(DnsClient.IsIPAddress("::1"));
			Assert.False(DnsClient.IsIPAddress("localhost"));
			Assert.False(DnsClient.IsIPAddress(null));
		}

		[Fact]
		public void GetLocalIPAddressList_GivesThisHostsAddresses()
		{
			List<string> local = Items(DnsClient.GetLocalIPAddressList());

			Assert.NotEmpty(local);
			Assert.All(local, a => Assert.True(DnsClient.IsIPAddress(a)));
		}

		[Fact]
		public void UnresolvableName_GivesEmptyLists()
		{
			Assert.Equal(0, DnsClient.GetIPAddressList("no-such-host.invalid").Count);
			Assert.Equal(0, DnsClient.GetHostNameList("no-such-host.invalid").Count);
		}
	}
}
