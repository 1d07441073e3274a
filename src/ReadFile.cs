/*
 * Loads a ten-question set from a text resource into the static qanda grid, and builds a random
 * order of the indices 0 to 9 in shuffledArray for other code to read.
 */
using UnityEngine;

public class ReadFile : MonoBehaviour {
    public static string[,] qanda = new string[10, 6];
    private static int fcount = 0;
    public static int[] shuffledArray = new int[10];
    private static string fileName;
    // Use this for initialization
    void Start () {
        ReadFromFile();
	}
	public static void ReadFromFile() {
        fileName = CategorySelect.category + UnitSelect.unit;
        fcount = -1;
        TextAsset data = Resources.Load(fileName) as TextAsset;
        string[] linedata = data.text.Split('\n');

        ShuffleArray();
        for (int i = 0; i < 10; i++)
        {
            fcount = fcount + 1;
            qanda[i,0] = linedata[fcount];
            for (int j = 1; j < 6; j++)
            {
                fcount = fcount + 1;
                qanda[i,j] = linedata[fcount];
            }
        }
    }
    public static void ShuffleArray() {
        for(int m = 0; m<10; m++)
        {
            shuffledArray[m] = m;
        }
        for (var t = 0; t < shuffledArray.Length; t++) {
            var tmp = shuffledArray[t];
            var r = Random.Range(t, 10);
            shuffledArray[t] = shuffledArray[r];
            shuffledArray[r] = tmp;
        }
    }
}
