/*
 * Logs an analytics event, then opens the Facebook mobile app invite dialog with an app link and
 * preview image.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Analytics;
using System;


public class FBInvite : MonoBehaviour {

	public void FacebookInvite2()
	{

		Analytics.CustomEvent ("FBInviteSimpleStyle");

		FB.Mobile.AppInvite (
			new Uri ("https://fb.me/YOUR_APP_LINK_ID"),
			new Uri ("https://www.gamestudio.example/images/fqinviteimg.jpg"), 
			(IAppInviteResult result) => {
				// The callback returns early on a cancel, an error or an empty raw response.
				if (result.Cancelled) {
					return;
				}
				if (!string.IsNullOrEmpty (result.Error)) {
					return;
				}
				if (string.IsNullOrEmpty (result.RawResult)) {
					return;
				}

			});
	}

}
