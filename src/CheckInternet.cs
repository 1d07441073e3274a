/*
 * Picks the screen that follows a connectivity check. If no connection is found, a "NoInternet"
 * prefab is loaded from Resources and placed under the parent canvas. If connected but
 * LoginUI.isGSandFBconnect is false, a "NoFacebookConnect" prefab is placed there instead.
 * Otherwise the "PreMultiplay" scene loads.
 */
using UnityEngine;
using System.Net;
using System.Threading.Tasks;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckInternet : MonoBehaviour {
    public Canvas parent;

    public async void CheckInternetConnection() {
        if (!await CheckForInternetConnection()) {
            GameObject obj = (GameObject)Instantiate(Resources.Load("NoInternet", typeof(GameObject)));
            // Passing false to SetParent keeps the prefab's local position, rotation and scale
            // relative to the canvas.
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

    /// <summary>
    /// Returns true only if a stream to the address opens. The stream is disposed without being
    /// read, and an exception of any type returns false.
    /// </summary>
    public static async Task<bool> CheckForInternetConnection() {
        try {
            using (var client = new WebClient()) {
                using (var stream = await client.OpenReadTaskAsync("http://www.google.com")) {
                    return true;
                }
            }
        } catch {
            return false;
        }
    }
}
