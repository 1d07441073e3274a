/*
 * Runs one quiz unit. Each ShowAnswersLoop call puts the next question from ReadFile.qanda, in
 * ReadFile.shuffledArray order, and its five answers into the text fields and the static ans
 * copies; for actors it also loads a photo from DownloadPhotoBundle.bundle. When the unit ends it
 * doubles CheckAnswer.unitScore under a booster. It then takes a star below 500, or on a first
 * pass of 500 or more adds score, a unit, coins and a PlayerPrefs mark, before loading Unit
 * Results. Start clears the static flags and shows the first question.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class BtnTextController : MonoBehaviour
{
  /// <summary>
  /// unitDoneFlag is set whenever the unit ends, while justUnitDone is set only on a first pass
  /// that paid rewards; Start clears both.
  /// </summary>
  public static bool unitDoneFlag, justUnitDone;
  public Text question,answerTxt1,answerTxt2,answerTxt3,answerTxt4,answer5;
  /// <summary>
  /// These are overwritten with each question, and photoNo is "-1" when the question carries no
  /// photo.
  /// </summary>
  public static string ans1,ans2,ans3,ans4,ans5,photoNo;
  /// <summary>
  /// This is true only when a failed unit actually took a star.
  /// </summary>
  public static bool starLost;
  /// <summary>
  /// questionIndex selects the shuffledArray slot and wraps at ten. questionsShown is never reset
  /// here, so it counts every call since this object was created.
  /// </summary>
  int questionIndex, questionsShown;
  string photoMark;

  void Start()
  {
    justUnitDone = false;
    starLost = false;
	unitDoneFlag = false;
    ShowAnswersLoop();
  }

  public void ShowAnswersLoop()
  {
    if(!question.enabled)
    {
      question.enabled = true;    
    }
    
    // The first column must be non-empty. A leading '&' marks a photo question: characters 1 to 4
    // are the photo code and the question text starts at index 5, so "&a012Who is this?" gives
    // photoNo "a012" and the question "Who is this?".
    photoMark = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 0].Substring(0,1);
    if(photoMark == "&")
    {
      question.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 0].Substring(5); 
      photoNo = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 0].Substring(1, 4);
    }        
    else
    {
      question.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 0];
      photoNo = "-1";
    }

    // Only the actors category touches the photo; other categories leave the image as it is.
    if (CategorySelect.category == "actors")
    {
      GetActorPhoto();
    }

    // Columns 1 to 5 of the qanda row hold the five answers, shown in file order.
    answerTxt1.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 1];
    answerTxt2.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 2];
    answerTxt3.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 3];
    answerTxt4.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 4];
    answer5.text = ReadFile.qanda[ReadFile.shuffledArray[questionIndex], 5];
    ans1 = answerTxt1.text;
    ans2 = answerTxt2.text;
    ans3 = answerTxt3.text;
    ans4 = answerTxt4.text;
    ans5 = answer5.text;
    // questionIndex cycles 0 to 9 through shuffledArray, while questionsShown counts every call,
    // so the unit ends on the eleventh call.
    questionIndex++;
    questionsShown++;
		if (questionIndex> 9) 
		{
			questionIndex= 0;	
		}
    // The eleventh question has already been written to the screen when this branch runs.
    // Unload(false) releases the bundle but keeps assets already loaded from it, such as the
    // current photo texture.
    if (questionsShown > 10)
    {
			unitDoneFlag = true;
      DownloadPhotoBundle.bundle.Unload(false);
			
      // unitDoneMark is "YES" when this category and unit were already passed (see UnitDone).
      string unitDoneMark = PlayerPrefs.GetString (CategorySelect.category + UnitSelect.unit);
      print(ScoreSystem.booster);
      // Doubling happens before the thresholds are checked, so with a booster a raw 300 becomes
      // 600 and passes the unit.
      if(ScoreSystem.booster)
      {
        CheckAnswer.unitScore *= 2;
      }

      // Below 500 the unit fails. The time is saved for Check4Stars to measure its ten-minute star
      // timer, and a star is taken only when stars is under 99.
      if (CheckAnswer.unitScore < 500)
      {
        ScoreSystem.timeNow = System.DateTime.Now.ToString();
        if (ScoreSystem.stars < 99)
        {
          starLost = true;
          ScoreSystem.stars--;
        }
        ScoreSystem.Save();
        SceneManager.LoadScene("Unit Results");

				// LoadScene takes effect later in the frame, so this search still finds tagged
				// objects in the current scene and hides them.
				GameObject[] toDisable = GameObject.FindGameObjectsWithTag ("ToDisable");

				foreach (GameObject obj in toDisable) {  
						
					obj.SetActive (false);
				}
      }
      else if (CheckAnswer.unitScore >= 500 && unitDoneMark == "YES")
      {
        SceneManager.LoadScene("Unit Results");
                GameObject[] toDisable = GameObject.FindGameObjectsWithTag ("ToDisable");

				foreach (GameObject obj in toDisable) {  
						
					obj.SetActive (false);
				}
      }
      else if (CheckAnswer.unitScore >= 500 && CheckAnswer.unitScore < 700 && unitDoneMark != "YES")
      {
        ScoreSystem.score += CheckAnswer.unitScore;
        ScoreSystem.unitsDone++;
        SendAchievement();
        ScoreSystem.coins += 10;
        ScoreSystem.Save();
        UnitDone();
        justUnitDone = true;
        SceneManager.LoadScene("Unit Results");
                GameObject[] toDisable = GameObject.FindGameObjectsWithTag ("ToDisable");

				foreach (GameObject obj in toDisable) {  
						
					obj.SetActive (false);
				}
      }
      else if (CheckAnswer.unitScore >= 700  && CheckAnswer.unitScore < 900 && unitDoneMark != "YES")
      {
        ScoreSystem.score += CheckAnswer.unitScore;
        ScoreSystem.unitsDone++;
        SendAchievement();
        ScoreSystem.coins += 15;
        ScoreSystem.Save();
        UnitDone();
        justUnitDone = true;
        SceneManager.LoadScene("Unit Results");
                GameObject[] toDisable = GameObject.FindGameObjectsWithTag ("ToDisable");

				foreach (GameObject obj in toDisable) {  
						
					obj.SetActive (false);
				}
      }
      else if (CheckAnswer.unitScore >= 900 && unitDoneMark != "YES")
      {
        ScoreSystem.score += CheckAnswer.unitScore;
        ScoreSystem.unitsDone++;
        SendAchievement();
        ScoreSystem.coins += 20;
        ScoreSystem.Save();
        UnitDone();
        justUnitDone = true;
        SceneManager.LoadScene("Unit Results");
                GameObject[] toDisable = GameObject.FindGameObjectsWithTag ("ToDisable");

				foreach (GameObject obj in toDisable) {  
						
					obj.SetActive (false);
				}
      }

      
    }
  }
  /// <summary>
  /// Reports an achievement as 100 percent complete only when unitsDone equals exactly 1, 5, 20, 50
  /// or 100. It runs right after each increment, so each milestone is reported when it is reached,
  /// and the callback only logs the result.
  /// </summary>
  void SendAchievement()
  {
    
    if (ScoreSystem.unitsDone == 1)
    {
      Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool result) => {
        if (result)
        {
          Debug.Log("Successfully reported achievement progress");
        }
        else
        {
          Debug.Log("Failed to report achievement");
        }
      print(result);
      });
    }

    if (ScoreSystem.unitsDone == 5)
    {
      Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0f, (bool result) => {
        if (result)
        {
          Debug.Log("Successfully reported achievement progress");
        }
        else
        {
          Debug.Log("Failed to report achievement");
        }
      print(result);
      });
    }

    if (ScoreSystem.unitsDone == 20)
    {
      Social.ReportProgress("YOUR_ACHIEVEMENT_ID_20", 100.0f, (bool result) => {
        if (result)
        {
          Debug.Log("Successfully reported achievement progress");
        }
        else
        {
          Debug.Log("Failed to report achievement");
        }
      print(result);
      });
    }

    if (ScoreSystem.unitsDone == 50)
    {
      Social.ReportProgress("YOUR_ACHIEVEMENT_ID_50", 100.0f, (bool result) => {
        if (result)
        {
          Debug.Log("Successfully reported achievement progress");
        }
        else
        {
          Debug.Log("Failed to report achievement");
        }
      print(result);
      });
    }

    if (ScoreSystem.unitsDone == 100)
    {
      Social.ReportProgress("YOUR_ACHIEVEMENT_ID_100", 100.0f, (bool result) => {
        if (result)
        {
          Debug.Log("Successfully reported achievement progress");
        }
        else
        {
          Debug.Log("Failed to report achievement");
        }
      print(result);
      });
    }
    
  }

  /// <summary>
  /// The key is category plus unit, for example "actors07". When that unit ends again, this mark is
  /// read back and rewards are skipped.
  /// </summary>
  void UnitDone()
  {
    string unitKey = CategorySelect.category + UnitSelect.unit;
    PlayerPrefs.SetString(unitKey, "YES");
    PlayerPrefs.Save();
  }

  void GetActorPhoto()
  {
    // FindObjectOfType returns the first active RawImage it finds, so the photo goes to whichever
    // RawImage that is.
    RawImage actorImage = (RawImage)FindObjectOfType(typeof(RawImage));
    // A question without a photo hides the image, so no earlier photo stays beside it.
    if (photoNo != "-1")
    {
      actorImage.enabled = true;
      // The photo code is used as the asset name inside the downloaded bundle, and the cast yields
      // null if that asset is not a Texture.
      actorImage.texture = DownloadPhotoBundle.bundle.LoadAsset(photoNo) as Texture;
      EMMotionManager.Open("Motion73e17");
    }
    else
    {
      actorImage.enabled = false;
    }
  }
}
