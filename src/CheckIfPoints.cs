/*
 * Gates one unit button on the player's coin total and marks units that are already finished.
 * Start builds a PlayerPrefs key from the current category and the button name. It disables the
 * button when ScoreSystem.coins is below shouldHaveCoins. When that key exists, it swaps in the
 * finished sprite with white normal and highlighted colors. WhyIsDisabled acts only when Start
 * locked the button: it picks a message by the button's two-digit name, fills atLeastCoins with
 * the coin threshold and opens the motion "Motiona518e".
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckIfPoints : MonoBehaviour {

    public Button btnU;
    /// <summary>
    /// Coin minimum set per button; the unlock check in Start compares against this value, not
    /// against the numbers written in the messages below.
    /// </summary>
    public int shouldHaveCoins;
    public Text atLeastCoins;
    /// <summary>
    /// Static, so one value is shared by every instance; each Start overwrites it with its own
    /// category and button name, leaving the value from the last one to run.
    /// </summary>
    public static string fileKey;
    /// <summary>
    /// Set only by Start when coins fall short; it is the sole condition WhyIsDisabled checks.
    /// </summary>
    bool unitDisabled = false;
    public Sprite unitDoneImage;

    // Use this for initialization
    void Start () {
   
        // ColorBlock is a struct, so this is a copy; edits take effect only when assigned back to
        // a button's colors below.
        ColorBlock colorBlock = btnU.colors;
        Image img = btnU.image;


        // For example, category "actors" and button "05" give the key "actors05"; the same button
        // name under another category is a separate key.
        fileKey = CategorySelect.category + btnU.name;

        // A button with shouldHaveCoins 600 stays locked at 599 coins and opens at 600, since the
        // test is strictly less than.
        if (ScoreSystem.coins < shouldHaveCoins) {
            btnU.interactable = false;
            unitDisabled = true;
        }

        // Only the key's presence matters, not its stored value; a finished unit gets the new look
        // even when it is also locked for coins.
        if (PlayerPrefs.HasKey(fileKey)) {
            img.sprite = unitDoneImage;
            colorBlock.normalColor = new Color32(255, 255, 255, 255);
            colorBlock.highlightedColor = new Color32(255, 255, 255, 255);
            // The colors and image are applied to the Button on this GameObject, while the reads
            // above came from btnU.
            GetComponent<Button>().colors = colorBlock;
            GetComponent<Button>().image = img;
        }
    }

    /// <summary>
    /// Does nothing for an unlocked button, and also nothing for a locked one whose name falls
    /// outside "02" to "36", such as "01".
    /// </summary>
    public void WhyIsDisabled() {
        if (unitDisabled) {
            // The threshold in each message grows by 150 per unit: the number is 150 × (unit − 1),
            // so "02" says 150 and "36" says 35 × 150 = 5250.
            switch (btnU.name) {
                // Case labels match the name exactly, so a button named "2" or "002" reaches no
                // case.
                case "02":
                    // The color tags are Unity rich text; they color the number and the question
                    // only when the Text component has rich text enabled, and otherwise they
                    // appear literally.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>150</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    // Every case opens the same motion; only the message text differs between
                    // cases.
                    EMMotionManager.Open("Motiona518e");
                    // Each case ends with break, since C# does not let a case with statements fall
                    // through to the next label.
                    break;
                case "03":
                    // For "03" the formula gives 2 × 150 = 300; this literal has to be kept in
                    // step with the shouldHaveCoins set on that button, as nothing links the two.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>300</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "04":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>450</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "05":
                    // Unit "05" is 4 × 150 = 600, so a player with 599 coins on a button requiring
                    // 600 is shown this message.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>600</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "06":
                    // Five steps of 150 above zero give 750 for "06".
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>750</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "07":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>900</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "08":
                    // For "08", 7 × 150 = 1050, the first threshold with four digits.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1050</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "09":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1200</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "10":
                    // From "10" on, the names carry no leading zero but are still two characters,
                    // matching these label strings exactly.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1350</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "11":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1500</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "12":
                    // For "12", 11 × 150 = 1650.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1650</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "13":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1800</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "14":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>1950</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "15":
                    // For "15", 14 × 150 = 2100.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2100</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "16":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2250</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "17":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2400</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "18":
                    // For "18", 17 × 150 = 2550.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2550</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "19":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2700</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "20":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>2850</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "21":
                    // For "21", 20 × 150 = 3000.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3000</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "22":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3150</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "23":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3300</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "24":
                    // For "24", 23 × 150 = 3450.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3450</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "25":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3600</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "26":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3750</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "27":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>3900</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "28":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4050</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "29":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4200</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "30":
                    // For "30", 29 × 150 = 4350.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4350</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "31":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4500</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "32":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4650</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "33":
                    // For "33", 32 × 150 = 4800.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4800</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "34":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>4950</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "35":
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>5100</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
                case "36":
                    // This is the last case, at 35 × 150 = 5250; a button named "37" or higher
                    // gets no message and no motion.
                    atLeastCoins.text = "This Unit will unlock when you reach <color=yellow>5250</color> coins. Earn more coins by completing other open Units. Or you can buy some. <color=yellow>Would you like to buy coins?</color>";
                    EMMotionManager.Open("Motiona518e");
                    break;
            }
        }
    }
}
