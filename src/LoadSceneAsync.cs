/*
 * Loads the scene named by levelName asynchronously, either at start or when loadLevelAsync is
 * called, and activates this object for the load. If nothing loads at start, the object is hidden,
 * and an empty name skips the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneAsync : MonoBehaviour
{
  public string levelName;
  public bool loadLevelOnStart;
  AsyncOperation asyncOperation;

  void Start()
  {
    if (loadLevelOnStart)
    {
      loadLevelAsync();
    }
    else
    {
      gameObject.SetActive(false);
    }
  }

  public void loadLevelAsync()
  {
    gameObject.SetActive(true);
    if (levelName != string.Empty)
    {
      asyncOperation = SceneManager.LoadSceneAsync(levelName);
    }
  }
}
