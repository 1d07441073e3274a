using UnityEngine;
using UnityEngine.Analytics;

//THIS CAN BE USED TO POST TO TWITTER, BOTH HARD CODED TEXT AND TEXT EXTRACTED FROM THE SCORES OF THE GAME.
//AND IT CAN OPEN TWITTER AND FOLLOW A SPECIFIC USER.
public class TwitterPost : MonoBehaviour 
{
	const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	const string TWEET_LANGUAGE = "en";


	public void ShareToTwitter(string textToDisplay)
	{
		Analytics.CustomEvent("ShareOnTwitter");
        textToDisplay = "I have " + ScoreSystem.score + " points on #thefilmquiz! Can you beat that? Awesome quiz game! quiz.example/get";
		// Both values are URL-escaped so spaces, '#' and '?' in the text keep the query string
		// intact.
		Application.OpenURL(TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(textToDisplay) + "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}

	public void FollowTwitter()
	{
		Analytics.CustomEvent("FollowOnTwitter");
		Application.OpenURL("https://twitter.com/examplequizapp");
	}
}
