// Stand-in for the Google Play Games sign-in plugin: no account is ever signed in.
using System;
using UnityEngine;

namespace Allerio
{
	public static class GooglePlayGame
	{
		public static void Init()
		{
			Debug.Log("GooglePlayGame: no account is signed in");
		}

		public static void Login()
		{
			Debug.Log("GooglePlayGame: no account is signed in");
		}

		public static void PlayAchivement(string achievementId, double progress, Action<bool> callback)
		{
			if (callback != null) callback(false);
		}

		public static void ShowAchivement()
		{
		}
	}
}
