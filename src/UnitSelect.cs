/*
 * Shows the title sprite for the category chosen earlier and stores the unit picked by a button in
 * the static unit field, which UnitResults joins with the category to form its PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

	//THIS SCRIPT SIMPLY SETS WHICH UNIT HAS BEEN SELECTED BY THE PLAYER, BASED ON THE BUTTON PRESS
public class UnitSelect : MonoBehaviour {

	public Sprite directorsSq, quotesSq, actorsSq, boxofficeSq, fschoolSq, taglinesSq,
	oscarsSq, cineramaSq, celluloidSq;
	public Image titleSquare;
	public static string unit;

	void Start() {

		// An unmatched category leaves the Image's existing sprite in place.
		if (CategorySelect.category == "directors") {
			titleSquare.sprite = directorsSq;
		}

		if (CategorySelect.category == "quotes") {
			titleSquare.sprite = quotesSq;
		}

		if (CategorySelect.category == "actors") {
			titleSquare.sprite = actorsSq;
		}

		if (CategorySelect.category == "taglines") {
			titleSquare.sprite = taglinesSq;
		}

		if (CategorySelect.category == "boxoffice") {
			titleSquare.sprite = boxofficeSq;
		}

		if (CategorySelect.category == "fschool") {
			titleSquare.sprite = fschoolSq;
		}

		if (CategorySelect.category == "oscars") {
			titleSquare.sprite = oscarsSq;
		}

		if (CategorySelect.category == "cinerama") {
			titleSquare.sprite = cineramaSq;
		}

		if (CategorySelect.category == "celluloid") {
			titleSquare.sprite = celluloidSq;
		}

	}

	/// <summary>
	/// The string is stored unchanged; nothing checks that it names a real unit.
	/// </summary>
	public void unitSelect(string numbr) {
		unit = numbr;
	}
}
