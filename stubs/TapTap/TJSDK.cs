// Stand-in for the TapTap ad SDK (TJSDK): ads, billing and sharing are not rebuilt; each call logs what it would do.
using System;
using UnityEngine;

namespace TapTap.TapAd.Internal
{
	public class TJSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<T>();
				if (instance == null)
				{
					var g = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(g);
					instance = g.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

namespace TapTap.TapAd
{
	public class AdLocation
	{
		public enum AdLocState { UnInit, Open, Close }
	}

	public class TJSDK : Internal.TJSingleton<TJSDK>
	{
		public AdLocation.AdLocState adLocState = AdLocation.AdLocState.Open; // answered after Setup; a test may set another
		public bool paySucceeds; // only a test's own code sets it true
		bool setUp;

		static void Log(string s) => Debug.Log("TJSDK: " + s);

		public void Setup() { setUp = true; Log("Setup"); }
		public void ShowBanner(Action callback) => Log("ShowBanner: a banner ad would show");
		public void SetBannerUp(bool up) => Log("SetBannerUp " + up);
		public bool IsInsertReady() { Log("IsInsertReady false"); return false; }
		public void ShowInsert(Action callback) => Log("ShowInsert: an interstitial ad would show");
		public void QuitGame() { Log("QuitGame"); Application.Quit(); }

		public AdLocation.AdLocState GetAdLocState() => setUp ? adLocState : AdLocation.AdLocState.UnInit;

		public void PayAndroid(string price, string name, string extra, Action<bool> callback)
		{
			Log("PayAndroid price " + price + ", name " + name + ": " + (paySucceeds ? "paid" : "unpaid"));
			callback?.Invoke(paySucceeds);
		}

		public void Share(string title, string text, string imagePath, string link, Action callback) =>
			Log("Share title \"" + title + "\", text \"" + text + "\", image " + imagePath + ", link " + link + " (nothing sent)");
	}
}
