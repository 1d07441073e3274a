/*
 * A leaderboard row showing rank, username and coins. When facebookID is not empty, it downloads
 * that user's Facebook profile picture into the RawImage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinsLBentry : MonoBehaviour {

    public Text rank,
        username,
        coins;
    public string facebookID;
    public RawImage FBprofilePic;

    // Use this for initialization
    void Start() {
        if (facebookID != string.Empty) {
            StartCoroutine(getFBPicture());
        }
    }

    public IEnumerator getFBPicture() {

        WWW www = new WWW("http://graph.facebook.com/" + facebookID + "/picture?width=80&height=80");
        yield return www;
        // The texture is assigned without checking whether the request succeeded.
        FBprofilePic.texture = www.texture;
    }
}
