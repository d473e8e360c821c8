// Stand-in for the Facebook SDK's social share: logs what it would post; nothing is sent.
using System;
using UnityEngine;

namespace Facebook.Unity {
	public static class FB {
		public static void FeedShare(Uri link = null, string linkDescription = "", Uri picture = null) {
			Debug.Log("FB.FeedShare link: " + link + " description: " + linkDescription + " picture: " + picture);
		}
	}
}
