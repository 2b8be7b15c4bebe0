// Stand-in for the device's native side (alerts, connectivity) and for Game Center, a sign-in
// service that is not rebuilt: alerts are logged, connectivity answers from the engine's
// reachability, and Game Center is never reached.
using UnityEngine;

public static class NativeFunctionsManager
{
	public delegate void NativeAnswer(string answer);

	public static bool activeNative = true;

	public static void ShowAlert(string header, string message)
	{
		Debug.Log("Alert: " + header + " - " + message);
	}

	public static void ConnectToGameCenter()
	{
		Debug.Log("Game Center is not available");
	}

	/// <summary>
	/// Answers "1" when the network is reachable, else "0".
	/// </summary>
	public static void CheckInternetConnectivity(NativeAnswer callback)
	{
		callback(Application.internetReachability != NetworkReachability.NotReachable ? "1" : "0");
	}
}
