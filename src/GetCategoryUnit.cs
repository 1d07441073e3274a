/*
 * Labels the screen with a readable category name and the selected unit, so category "fschool"
 * with unit "3" shows "Film School : 3".
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCategoryUnit : MonoBehaviour {
	public Text categoryUnit;

		

	// Use this for initialization
	void Start () {

		// A category not listed here leaves the label text unchanged.
		switch (CategorySelect.category) {
		
			case ("directors"):
				categoryUnit.text = "Directors : " + UnitSelect.unit;
				break;
		
			case ("fschool"):
				categoryUnit.text = "Film School : " + UnitSelect.unit;
				break;
		
			case ("quotes"):
				categoryUnit.text = "Film Quotes : " + UnitSelect.unit;
				break;

			case ("taglines"):
				categoryUnit.text = "Taglines : " + UnitSelect.unit;
				break;

			case ("actors"):
				categoryUnit.text = "Actors : " + UnitSelect.unit;
				break;

			case ("oscars"):
				categoryUnit.text = "Oscars : " + UnitSelect.unit;
				break;

			case ("boxoffice"):
				categoryUnit.text = "Box Office : " + UnitSelect.unit;
				break;

			case ("cinerama"):
				categoryUnit.text = "Cinerama : " + UnitSelect.unit;
				break;

			case ("celluloid"):
				categoryUnit.text = "Celluloid : " + UnitSelect.unit;
				break;

		}

	}
	



}
