/*
 * Every frame, shows the category name for the current match's two-digit category code and opens a
 * motion, reading FilmQuizMatch in the Multiplay scene and FilmQuizOpenMatch in MultiOthersPlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class CategoryShow : MonoBehaviour {

	public Text categoryString;

	/// <summary>
	/// Runs each frame, so while a code matches, the label is rewritten and Open is called again on
	/// every frame, not just once.
	/// </summary>
	void Update(){

		// Scenes other than these two leave the label and motions untouched.
		if(SceneManager.GetActiveScene().name == "Multiplay"){
				// Codes "01" to "09" map to fixed names; any other value, including null, matches
				// no case and leaves the previous text in place.
				switch(FilmQuizMatch.catCode)
				{
					case "01":
					categoryString.text = "Directors";
					// Every case in this scene opens the same motion; only the label differs.
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "02":
					categoryString.text = "Film Quotes";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "03":
					categoryString.text = "Actors";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "04":
					categoryString.text = "Taglines";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "05":
					categoryString.text = "Box Office";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "06":
					categoryString.text = "Film School";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "07":
					categoryString.text = "Oscars";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "08":
					categoryString.text = "Cinerama";
					EMMotionManager.Open ("Motionb5f2b");
				break;

					case "09":
					categoryString.text = "Celluloid";
					EMMotionManager.Open ("Motionb5f2b");
				break;
				}
			}
			else if(SceneManager.GetActiveScene().name == "MultiOthersPlay"){
				// Same mapping as above, read from the open-match code and paired with a different
				// motion.
				switch(FilmQuizOpenMatch.catCode)
				{
					case "01":
					categoryString.text = "Directors";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "02":
					categoryString.text = "Film Quotes";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "03":
					categoryString.text = "Actors";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "04":
					categoryString.text = "Taglines";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "05":
					categoryString.text = "Box Office";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "06":
					categoryString.text = "Film School";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "07":
					categoryString.text = "Oscars";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "08":
					categoryString.text = "Cinerama";
					EMMotionManager.Open ("Motionf1add");
				break;

					case "09":
					categoryString.text = "Celluloid";
					EMMotionManager.Open ("Motionf1add");
				break;
				}
			}
	}


}
