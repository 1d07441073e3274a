using UnityEngine;
using System.Collections;
using Facebook.Unity;
using UnityEngine.UI;

//THIS CAN BE USED TO TAKE A SCREENSHOT OF THE CURRENT STATE OF THE SCREEN AND PUSH THIS SCREENSHOT TO FB AS A STATUS UPDATE.

public class TakeScreenShotFB : MonoBehaviour {

	public Button takeScreeshotBtn;

	void Start () {
		takeScreeshotBtn.GetComponent<Image>().enabled = true;
	}

	public void TakeScreenshotNShare() {
		// Hiding the button's image before the capture keeps the button out of the screenshot.
		takeScreeshotBtn.GetComponent<Image> ().enabled = false;
		StartCoroutine(TakeScreenshot());
	}

	private IEnumerator TakeScreenshot() {
		// ReadPixels needs the frame fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		// RGB24 without mipmaps, so the PNG has no alpha channel.
		var tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels( new Rect(0f, 0f, width, height), 0, 0 );
		tex.Apply();
		takeScreeshotBtn.GetComponent<Image>().enabled = true;
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);

		var wwwForm = new WWWForm();
		
		// The PNG goes as a multipart form field named "image".
		wwwForm.AddBinaryData("image", screenshot, "Screenshot.png");
		
		FB.API("me/photos", HttpMethod.POST, delegate (IGraphResult result)
		{
			if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
				// Check if we posted the photo successfully on Facebook
			{
			}
		}, 
		                      
		                      wwwForm);
	}
}
