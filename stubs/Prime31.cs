// Stand-in for Prime31's Android plug-ins: Facebook (a sign-in service: not rebuilt, a plain session kept in memory),
// Etcetera (the device's alert and mail composer: printed) and StoreKit (only its namespace is imported).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	// The namespace that StoreKitEventListener imports; nothing in it is called.
	public static class StoreKitManager { }
}

public enum FacebookSessionDefaultAudience { Everyone }

public static class FacebookAndroid
{
	static List<object> permissions;

	public static void init(bool printKeyHash) { Debug.Log("Facebook: init"); }
	public static bool isSessionValid() { return permissions != null; }
	public static List<object> getSessionPermissions() { return permissions ?? new List<object>(); }

	public static void loginWithPublishPermissions(string[] asked)
	{
		Debug.Log("Facebook: login asking " + string.Join(", ", asked));
		permissions = new List<object>(asked);
	}

	public static void reauthorizeWithPublishPermissions(string[] asked, FacebookSessionDefaultAudience audience)
	{
		Debug.Log("Facebook: reauthorize asking " + string.Join(", ", asked) + " for " + audience);
		foreach (string p in asked) if (!permissions.Contains(p)) permissions.Add(p);
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();

	public void postMessage(string message, Action<string, object> completionHandler)
	{
		Debug.Log("Facebook: post \"" + message + "\"");
		completionHandler(null, message);
	}
}

public static class ResultLogger
{
	public static void logObject(object result) { Debug.Log("result: " + result); }
}

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string button) { Debug.Log("Alert: " + title + " | " + message + " [" + button + "]"); }

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("Mail composer: to " + toAddress + " | " + subject + "\n" + text);
	}
}
