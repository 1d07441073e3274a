/*
 * Fills two labels at start from the shared selection. The category code from CategorySelect
 * becomes its display title, and the two-digit unit code from UnitSelect becomes its number in
 * words.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryUnit : MonoBehaviour
{
  public Text categoryText,unitText;

  void Start()
  {
    // Codes are matched exactly and case-sensitively. An unknown or null category matches no case
    // and leaves the label with its scene text.
    switch(CategorySelect.category)
    {
      case "directors":
        categoryText.text = "Directors";
        break;
      case "fschool":
        categoryText.text = "Film School";
        break;
      case "quotes":
        categoryText.text = "Film Quotes";
        break;
      case "taglines":
        categoryText.text = "Taglines";
        break;
      // actors is the only category for which BtnTextController loads question photos.
      case "actors":
        categoryText.text = "Actors";
        break;
      case "oscars":
        categoryText.text = "Oscars";
        break;
      case "boxoffice":
        categoryText.text = "Box Office";
        break;
      case "cinerama":
        categoryText.text = "Cinerama";
        break;
      case "celluloid":
        categoryText.text = "Celluloid";
        break;
    }

    // Unit codes are zero-padded, so "7" matches nothing while "07" shows "Seven". The same padded
    // code also forms part of the PlayerPrefs pass key written by BtnTextController. Only 01 to 36
    // are covered; any other value leaves unitText with its scene text.
    switch(UnitSelect.unit)
    {
      case "01":
        unitText.text = "One";
        break;
      case "02":
        unitText.text = "Two";
        break;
      case "03":
        unitText.text = "Three";
        break;
      case "04":
        unitText.text = "Four";
        break;
      case "05":
        unitText.text = "Five";
        break;
      case "06":
        unitText.text = "Six";
        break;
      case "07":
        unitText.text = "Seven";
        break;
      case "08":
        unitText.text = "Eight";
        break;
      case "09":
        unitText.text = "Nine";
        break;
      case "10":
        unitText.text = "Ten";
        break;
      case "11":
        unitText.text = "Eleven";
        break;
      case "12":
        unitText.text = "Twelve";
        break;
      case "13":
        unitText.text = "Thirteen";
        break;
      case "14":
        unitText.text = "Fourteen";
        break;
      case "15":
        unitText.text = "Fifteen";
        break;
      case "16":
        unitText.text = "Sixteen";
        break;
      case "17":
        unitText.text = "Seventeen";
        break;
      case "18":
        unitText.text = "Eighteen";
        break;
      case "19":
        unitText.text = "Nineteen";
        break;
      case "20":
        unitText.text = "Twenty";
        break;
      // From 21 onward the words are the tens word plus the ones word, so "23" shows "Twenty
      // Three".
      case "21":
        unitText.text = "Twenty One";
        break;
      case "22":
        unitText.text = "Twenty Two";
        break;
      case "23":
        unitText.text = "Twenty Three";
        break;
      case "24":
        unitText.text = "Twenty Four";
        break;
      case "25":
        unitText.text = "Twenty Five";
        break;
      case "26":
        unitText.text = "Twenty Six";
        break;
      case "27":
        unitText.text = "Twenty Seven";
        break;
      case "28":
        unitText.text = "Twenty Eight";
        break;
      case "29":
        unitText.text = "Twenty Nine";
        break;
      case "30":
        unitText.text = "Thirty";
        break;
      case "31":
        unitText.text = "Thirty One";
        break;
      case "32":
        unitText.text = "Thirty Two";
        break;
      case "33":
        unitText.text = "Thirty Three";
        break;
      case "34":
        unitText.text = "Thirty Four";
        break;
      case "35":
        unitText.text = "Thirty Five";
        break;
      case "36":
        unitText.text = "Thirty Six";
        break;
    }
      
	}
}
