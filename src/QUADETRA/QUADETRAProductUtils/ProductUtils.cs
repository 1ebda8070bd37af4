using UnityEngine;

namespace QUADETRA.QUADETRAProductUtils
{
	public static class ProductUtils
	{
		/// <summary>
		/// Android's share chooser with the text and, when the game has a share id, its short link.
		/// </summary>
		public static void ShowInviteView(string text, string gameId)
		{
			if (!string.IsNullOrEmpty(gameId))
				text += "\nhttp://links.example/" + gameId;

			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", intentClass.GetStatic<string>("ACTION_SEND"));
			intent.Call<AndroidJavaObject>("setType", "text/plain");
			intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Invite friends");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			unity.GetStatic<AndroidJavaObject>("currentActivity").Call("startActivity", chooser);
		}
	}
}
