using UnityEngine;
using System.Net;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckInternet : MonoBehaviour {
    public Canvas parent;

    public void CheckInternetConnection() {
        if (!CheckForInternetConnection()) {
            GameObject obj = (GameObject)Instantiate(Resources.Load("NoInternet", typeof(GameObject)));
            obj.transform.SetParent(parent.transform, false);
        } else {
            if (!LoginUI.isGSandFBconnect) {
                GameObject obj = (GameObject)Instantiate(Resources.Load("NoFacebookConnect", typeof(GameObject)));
                obj.transform.SetParent(parent.transform, false);
            } else {
                SceneManager.LoadScene("PreMultiplay");
            }
        }
    }

    public static bool CheckForInternetConnection() {
        try {
            using (var client = new WebClient()) {
                using (var stream = client.OpenRead("http://www.google.com")) {
                    return true;
                }
            }
        } catch {
            return false;
        }
    }
}
