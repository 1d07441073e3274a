/*
 * Stores the chosen category name in a static field that later scenes read.
 */
using UnityEngine;





public class CategorySelect : MonoBehaviour
{
  public static string category;

  public void categorySelect(string name)
  {
    category = name;
  }
 
}
