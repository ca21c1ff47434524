/*
 * Static helpers that choose a server address family and route connect, send, receive and close
 * calls through public wrappers. GetIpType splits a "host&&type" string from GetIPv6 and maps the
 * type to an AddressFamily. Each public connection method forwards to a private counterpart with
 * the same arguments.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;


public class IPV6Manager
{

	private static string GetIPv6(string host, String port)
	{
		// Appends the literal ipv4 tag, so GetIpType always gets two parts back and reports IPv4.
		return host + "&&ipv4";
	}

	private static int _connectSserver(string host, string port)
	{
		return 0;
	}


	private static void _sendIOSData(byte[] sendbuffer, int bufflength)
	{

	}

	private static IntPtr _recvIOSData(out int bufflength)
	{
		bufflength = 0;
		return System.IntPtr.Zero;
	}

	private static void _closeConnect()
	{
	}



	public static int connectSserver(string host, string port)
	{
		return _connectSserver(host, port);
	}

	public static void sendData(byte[] sendbuffer, int bufflength)
	{
		_sendIOSData(sendbuffer, bufflength); 
	}

	public static IntPtr recvData(out int bufflength)
	{
		bufflength = 0;
		return _recvIOSData(out bufflength);
	}

	public static void closeConnect()
	{
		 
		_closeConnect(); 
	}



	private static string GetHostIPv6(string host)
	{
		return host;
	}

	/// <summary>
	/// 仅对IOS有效
	/// 获取serverIp、serverPort 对应的IP地址类型
	/// </summary>
	public static void GetIpType(string serverIp, string serverPort, out string newServerIp, out AddressFamily newServerAddressFamily)
	{
		// These defaults stay when the string is empty, has no separator, names another type, or
		// throws.
		newServerAddressFamily = AddressFamily.InterNetwork;
		newServerIp = serverIp;
		try
		{
			string ipType = GetIPv6(serverIp, serverPort);
			if (!string.IsNullOrEmpty(ipType))
			{
				// Example: "example.com&&ipv4" splits into ["example.com", "ipv4"]; ips[0] becomes
				// the IP and ips[1] picks InterNetwork.
				string[] ips = Regex.Split(ipType, "&&");
				if (ips.Length >= 2)
				{
					string type = ips[1];
					if (type == "ipv6")
					{
						newServerIp = ips[0];
						newServerAddressFamily = AddressFamily.InterNetworkV6;
					}
					else if (type == "ipv4")
					{
						newServerIp = ips[0];
						newServerAddressFamily = AddressFamily.InterNetwork;
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
	}

	public static string GetIpV6(string hostOrHostName)
	{
        return hostOrHostName;
	}

	private static string GetIPV6Adress(string hostName)
	{
		if (!Socket.OSSupportsIPv6 || string.IsNullOrEmpty(hostName))
		{
			return null;
		}
		string ad = "";

		try
		{
			// Each IPv4 or IPv6 entry overwrites ad, so the last one in lookup order wins; a
			// failed lookup leaves the empty string.
			foreach (IPAddress tem in Dns.GetHostEntry(hostName).AddressList)
			{
				if (tem.AddressFamily == AddressFamily.InterNetwork)
				{
					ad = tem.ToString();
				}
				else if (tem.AddressFamily == AddressFamily.InterNetworkV6)
				{
					ad = tem.ToString();
				}

			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
		}


		Debug.Log("---connectIP--- " + ad);

		return ad;
	}

	private static bool IsIPAdress(string str)
	{
		// Matches four dotted groups of one to three digits anywhere in the text, without bounding
		// each group to 255.
		return Regex.Match(str, @"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b").Success;
	}



	public static string FinalUrl(string url)
	{
		return url;
	}

}
