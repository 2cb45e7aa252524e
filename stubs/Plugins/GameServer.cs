// Stand-in for the game's server (not rebuilt here). GameManager sends it what the server would be
// told, a message type and its values; it keeps and prints each, answers nothing, and stops taking
// messages once disconnected.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameServer
{
	public static bool isConnected { get; private set; } = true;
	/// <summary>Each message as its type and values, space separated.</summary>
	public static readonly List<string> received = new List<string>();

	public static void Send(string messageType, params object[] values)
	{
		if (isConnected)
		{
			string message = string.Join(" ", new object[] { messageType }.Concat(values));
			received.Add(message);
			Debug.Log("[server] " + message);
		}
	}

	public static void Disconnect()
	{
		isConnected = false;
		Debug.Log("[server] disconnected");
	}

	internal static void Reset()
	{
		isConnected = true;
		received.Clear();
	}
}
