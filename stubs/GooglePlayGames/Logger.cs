// Stand-in for Google Play Games' GooglePlayGames.OurUtils.Logger: log lines behind a debug switch.
using System;
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
	public class Logger
	{
		public static bool DebugLogEnabled = false;

		public static void d(string msg) { if (DebugLogEnabled) Debug.Log("[Play Games] " + msg); }
		public static void w(string msg) { Debug.LogWarning("[Play Games] " + msg); }
		public static void e(string msg) { Debug.LogError("[Play Games] " + msg); }
		public static string describe(byte[] b) { return b == null ? "(null)" : "byte[" + b.Length + "]"; }
	}
}
