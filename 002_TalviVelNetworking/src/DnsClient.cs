using System;
using TalviVel.Common;
using System.Net;

namespace TalviVel.Networking
{
	/// <summary>
	/// DnsClient has static methods for interacting with DNS.
	/// </summary>
	public sealed class DnsClient
	{

		/// <summary>
		/// This class can't be instance constructed.
		/// </summary>
		private DnsClient()
		{
		}

		/// <summary>Get the IP address list for the <paramref name="remoteHostNameOrIP"/>. You may provide either an unqualified hostname to query DNS or an IP address to perform reverse DNS lookups against the provided address.</summary>
		/// <param name="remoteHostNameOrIP">The unqualified hostname to query DNS against or an IP address to perform a reverse DNS query against.</param>
		public static StringCollection GetIPAddressList(string remoteHostNameOrIP)
		{
			StringCollection result=null;
			IPHostEntry hostInfo=null;
			int i=0;
			int j=0;
			
			result=new StringCollection();
			
			try
			{
				// Any lookup failure, including a null or unknown name, is swallowed and yields an
				// empty collection rather than an exception.
				hostInfo=Dns.GetHostByName(remoteHostNameOrIP);
			}
			catch(Exception)
			{
				hostInfo=null;
				//ignore failures
			}
			
			if(hostInfo!=null)
			{
				j=hostInfo.AddressList.Length;
				for(i=0;i<j;i++)
				{
					result.Add(hostInfo.AddressList[i].ToString());
				}
			}
			
			//cleanup
			hostInfo=null;
			return result;
		}

		/// <summary>Get the host name list for the <paramref name="remoteHostNameOrIP"/>. You may provide either an unqualified hostname or an IP address.</summary>
		/// <param name="remoteHostNameOrIP">The unqualified hostname or IP address to query DNS against.</param>
		public static StringCollection GetHostNameList(string remoteHostNameOrIP)
		{
			StringCollection result=null;
			StringCollection ipList=null;
			IPHostEntry hostInfo=null;
			int i=0;
			
			result=new StringCollection();
			//get host addresses
			if(IsIPAddress(remoteHostNameOrIP)==false)
			{
				// A name is first resolved to its addresses, and each address is then
				// reverse-looked-up to collect host names.
				ipList=GetIPAddressList(remoteHostNameOrIP);
			}
			else
			{
				ipList=new StringCollection();
				ipList.Add(remoteHostNameOrIP);
			}
			
			//loop thru all addresses
			for(i=0;i<ipList.Count;i++)
			{
				string ipAddress=ipList[i];
				try
				{
					// A failed reverse lookup for one address is skipped so the remaining
					// addresses still contribute names.
					hostInfo=Dns.GetHostByAddress(ipAddress);
				}
				catch(Exception)
				{
					hostInfo=null;//ignore failures
				}
				
				if(hostInfo!=null)
				{
					result.Add(hostInfo.HostName);
					// Duplicate names across addresses are kept; the collection is not
					// de-duplicated.
					result.AddRange(hostInfo.Aliases);
				}
			}//end for loop
					
			//cleanup
			ipList.Clear();
			ipList=null;
			hostInfo=null;
			return result;
		}//end fn
		
		/// <summary>Convenience method for determining whether the provided string is a valid IP address.</summary>
		/// <param name="stringToTest">The string to test.</param>
		public static bool IsIPAddress(string stringToTest)
		{
			bool result=true;
			try
			{
				// Parse throws on null or malformed text, and any exception is treated as "not an
				// address".
				System.Net.IPAddress.Parse(stringToTest);
			}
			catch(Exception)
			{
				result=false;
			}
			return result;
		}//end fn
		
		/// <summary>Get the first IP address of the local host.</summary>
		public static string GetLocalIPAddress()
		{
			//get the list of local LAN IP addresses
			string result=string.Empty;
			StringCollection localIPList=null;
			
			localIPList=DnsClient.GetLocalIPAddressList();
			
			//get the first value hopefully it is the local LAN address
			if(localIPList!=null && localIPList.Count>0)
			{
				// The order comes from the resolver, so the first entry is not guaranteed to be a
				// LAN address; an empty string is returned when none exist.
				result=localIPList[0];
			}
			
			//cleanup
			localIPList=null;
			return result;
		}//end fn
		
		/// <summary>Get the IP address list of the local host.</summary>
		public static StringCollection GetLocalIPAddressList()
		{
			// An empty name passed to Dns.GetHostByName resolves the local machine, so this
			// returns the local host's own addresses.
			return DnsClient.GetIPAddressList(string.Empty);
		}//end fn
	}//end class
}//end name space
