/*
 * Each frame it shows the running score rounded up. The score comes from FilmQuizMatch or
 * FilmQuizOpenMatch, checked in that order, when that class's fileName is "all00", and from
 * CheckAnswer otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerPoints : MonoBehaviour
{

  public Text APoints;
	
	// Update is called once per frame
	void Update ()
  { 
	  if(FilmQuizMatch.fileName == "all00")
    APoints.text = Mathf.CeilToInt(FilmQuizMatch.tempScore).ToString();
    else if(FilmQuizOpenMatch.fileName == "all00")
    APoints.text = Mathf.CeilToInt(FilmQuizOpenMatch.tempScore).ToString();
    else
    APoints.text= Mathf.CeilToInt(CheckAnswer.tempScore).ToString();
    
	}
}
