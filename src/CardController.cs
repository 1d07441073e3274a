/*
 * On start, opens one motion for every player and, when either match reports player 2, another one
 * before it.
 */
using UnityEngine;

public class CardController : MonoBehaviour 
{
	void Start ()
	{
				if(FilmQuizMatch.player == 2 || FilmQuizOpenMatch.player == 2)
				{
				EMMotionManager.Open ("Motioncab39");
				EMMotionManager.Open ("Motion9ceb7");
				}
				else
				EMMotionManager.Open ("Motion9ceb7");
	}
	
}
