/*
 * Runs one timed multiple-choice question at a time: Update drains a radial countdown, and either
 * a button click (OnClicked) or the countdown reaching zero calls CheckAnswers. CheckAnswers turns
 * green the option whose text equals BtnTextController.ans5, shows a photo outside the "actors"
 * category, and passes control once per question to CheckCorrectAnswers. CheckCorrectAnswers
 * scores by time left, marks the progress square and plays a sound. WaitSeconds then closes the
 * photo motions, asks BtnTextController for the next question and calls ResetBtnColor to restart
 * the timer. btnPressed freezes the timer during a click or pause, and btnFlag keeps a question
 * from being scored twice.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CheckAnswer : MonoBehaviour {
    public Sprite greenBox,redBox;
    public Image circularCountDown;
    private int correctAns;
    private float timeRemaining;
    public static float tempScore;
    public static int unitScore;
    int loopCounter;
    /// <summary>
    /// Seconds for the countdown to drain from full to empty.
    /// </summary>
    float time = 45f;
    public static int correctAnswers;
    public GameObject checkMark,pause;
    public AudioClip rightAnsSnd,wrongAnsSnd;
    public Image[] sq;
    /// <summary>
    /// True until the current question has been scored; ResetBtnColor sets it back for the next
    /// one.
    /// </summary>
    bool btnFlag = true;
    bool btnPressed;
    /// <summary>
    /// Name of the clicked button, compared against "AnswerBtn1" to "AnswerBtn4"; it stays empty
    /// when the countdown runs out, so a timeout is scored as wrong.
    /// </summary>
    public static string buttonPressed;
    /// <summary>
    /// Index into sq, advanced once per scored question and reset only in Start, so sq needs one
    /// entry per question in a unit.
    /// </summary>
    private int sqCounter;
    public Text question;

    public GameObject button1, button2, button3, button4;
    public RawImage photoPortrait, photoLandscape;

    Image btnImg1, btnImg2, btnImg3, btnImg4;

    void Start () {
        btnImg1 =  button1.GetComponent<Image>();
        btnImg2 = button2.GetComponent<Image>();
        btnImg3 = button3.GetComponent<Image>();
        btnImg4 = button4.GetComponent<Image>();    

        circularCountDown.fillAmount = 1.0f;
        correctAnswers = 0;
        unitScore = 0;
        sqCounter = 0;
    }

    void Update () {
        if (!btnPressed) {
            if (circularCountDown != null) {
                // Each frame removes deltaTime/45 of the fill: at 60 fps that is about 0.00037, so
                // an untouched bar empties in 45 seconds.
                circularCountDown.fillAmount -= Time.deltaTime / time;
                if (circularCountDown.fillAmount <= 0 &&  question != null) {
                    // This fires every frame while the fill stays at zero; btnFlag lets only the
                    // first call score, and ResetBtnColor later refills the bar.
                    CheckAnswers ();
                }
            }
        } else {
            // Holding the fill at the captured value freezes the bar during a pause or after a
            // click.
            circularCountDown.fillAmount = timeRemaining;
        }
    }

    public void PausePressed() {
        pause.SetActive (true);
        btnPressed = true;
        // Saving the fill lets Update pin the bar here until ResumePlay clears btnPressed.
        timeRemaining = circularCountDown.fillAmount;
    }

    public void ResumePlay() {
        pause.SetActive (false);
        btnPressed = false;
    }

    public void CheckAnswers() {

        if(btnImg1 != null) {
            // If several options equal ans5, all of them turn green but only the first match is
            // scored, because CheckCorrectAnswers clears btnFlag.
            if (BtnTextController.ans1 == BtnTextController.ans5) {
                btnImg1.color = new Color(0f, 0.5f, 0f, 1f);

                correctAns = 1;
                if (btnFlag) {
                    
                        // The "actors" category shows no photo, and WaitSeconds closes a different
                        // motion for it.
                        if (CategorySelect.category != "actors") {
                        GetPhoto ();
                    }
                    
                    CheckCorrectAnswers ();
                }
            }
            if (BtnTextController.ans2 == BtnTextController.ans5) {
                btnImg2.color = new Color(0f, 0.5f, 0f, 1f);
                correctAns = 2;
                if (btnFlag) {
                    if (CategorySelect.category != "actors") {
                        GetPhoto ();
                    }
                    CheckCorrectAnswers ();
                }
            }
            if (BtnTextController.ans3 == BtnTextController.ans5) {
                btnImg3.color = new Color(0f, 0.5f, 0f, 1f);
                correctAns = 3;
                if (btnFlag) {
                    if (CategorySelect.category != "actors") {
                        GetPhoto ();
                    }
                    CheckCorrectAnswers ();
                }
            }
            if (BtnTextController.ans4 == BtnTextController.ans5) {
                btnImg4.color = new Color(0f, 0.5f, 0f, 1f);
                correctAns = 4;

                if (btnFlag) {
                    if (CategorySelect.category != "actors") {
                        GetPhoto ();
                    }
                    CheckCorrectAnswers ();
                }
            }
        }
    }

    public void ResetBtnColor() {
        loopCounter++;
        btnFlag = true;

        btnImg1.color = new Color(1f, 0.39f, 0f, 1f);
        btnImg2.color = new Color(1f, 0.39f, 0f, 1f);
        btnImg3.color = new Color(1f, 0.39f, 0f, 1f);
        btnImg4.color = new Color(1f, 0.39f, 0f, 1f);

        circularCountDown.fillAmount = 1.0f;
        btnPressed = false;
        buttonPressed=string.Empty;

        // Once BtnTextController reports the unit finished, the countdown image is hidden.
        if (BtnTextController.unitDoneFlag) {
            circularCountDown.enabled = false;
        }
    }

    public  void OnClicked(Button button) {
        btnPressed = true;
        // Captured before CheckAnswers runs, because the score is computed from it.
        timeRemaining = circularCountDown.fillAmount;
        buttonPressed = button.name;
        CheckAnswers ();
    }

    void CheckCorrectAnswers() {
        
        btnFlag = false;
        bool wrongAnswer = true;
        if (buttonPressed == "AnswerBtn1" && correctAns == 1) {
            
            // The score grows with time left: a click at fill 0.634 gives 63.4, which rounds up to
            // 64 points.
            tempScore = 100 * (timeRemaining);
            sq [sqCounter].sprite = greenBox;

            unitScore += Mathf.CeilToInt(tempScore);
            // For example, five answers at full fill (5 × 100) reach the 500 needed for the check
            // mark.
            if (unitScore >= 500) {
                checkMark.SetActive (true);
            }
            SoundManager.instance.RandomizeSfx(rightAnsSnd,rightAnsSnd);
            correctAnswers++;    

            EMMotionManager.Open("Motionfb903");
            wrongAnswer = false;
         
        }
        if (buttonPressed == "AnswerBtn2" && correctAns == 2) {

            tempScore = 100 * (timeRemaining);
            sq [sqCounter].sprite = greenBox;
            unitScore += Mathf.CeilToInt(tempScore);
            if (unitScore >= 500) {
                checkMark.SetActive (true);
            }
            SoundManager.instance.RandomizeSfx(rightAnsSnd,rightAnsSnd);
            correctAnswers++;

            EMMotionManager.Open("Motionfb903");
            wrongAnswer = false;
        }
        if (buttonPressed == "AnswerBtn3" && correctAns == 3) {

            tempScore = 100 * (timeRemaining);
            sq [sqCounter].sprite = greenBox;
            unitScore += Mathf.CeilToInt(tempScore);
            if (unitScore >= 500) {
                checkMark.SetActive (true);
            }
            SoundManager.instance.RandomizeSfx(rightAnsSnd,rightAnsSnd);
            correctAnswers++;

            EMMotionManager.Open("Motionfb903");
            wrongAnswer = false;
        }
        if (buttonPressed == "AnswerBtn4" && correctAns == 4) {

            tempScore = 100 * (timeRemaining);
            sq [sqCounter].sprite = greenBox;
            unitScore += Mathf.CeilToInt(tempScore);
            if (unitScore >= 500) {
                checkMark.SetActive (true);
            }
           
            SoundManager.instance.RandomizeSfx(rightAnsSnd,rightAnsSnd);
            correctAnswers++;

            EMMotionManager.Open("Motionfb903");
            wrongAnswer = false;
        }

        // Reached on a wrong click or a timeout; with an empty buttonPressed, none of the buttons
        // below turns red.
        if (wrongAnswer) {
            SoundManager.instance.RandomizeSfx(wrongAnsSnd, wrongAnsSnd);
            sq [sqCounter].sprite = redBox;

            if (buttonPressed == "AnswerBtn1") {
                btnImg1.color = Color.red;
            }
            if  (buttonPressed == "AnswerBtn2") {
                btnImg2.color = Color.red;
            }
            if  (buttonPressed == "AnswerBtn3") {
                btnImg3.color = Color.red;
            }
            if  (buttonPressed == "AnswerBtn4") {
                btnImg4.color = Color.red;
            }

        }
        sqCounter++;
        StartCoroutine (WaitSeconds());
    }

    IEnumerator WaitSeconds() {
        // Looked up before the waits, so BtnTextController must sit on a GameObject named
        // "Question".
        GameObject question = GameObject.Find ("Question");
        yield return new WaitForSeconds (2);
        if (CategorySelect.category == "actors") {
            EMMotionManager.Close ("Motion73e17");


        } else {
            EMMotionManager.Close ("Motiona8c59");
            EMMotionManager.Close ("Motionbffca");
        }


        yield return new WaitForSeconds (1);
       
         // The next question is loaded before ResetBtnColor restarts the timer and re-enables
         // scoring.
         question.GetComponent<BtnTextController> ().ShowAnswersLoop ();
        ResetBtnColor ();
    }

    void GetPhoto() {
        question.enabled = false;
        // Takes the first RawImage Unity finds in the scene and loads into it the bundle asset
        // named by photoNo, unless that is "-1". It then routes that texture by width.
        RawImage rImage = (RawImage)GameObject.FindObjectOfType (typeof(RawImage));
        if (BtnTextController.photoNo != "-1") {
            rImage.texture = DownloadPhotoBundle.bundle.LoadAsset (BtnTextController.photoNo) as Texture;
        }

        // A texture exactly 560 pixels wide goes to the landscape frame; any other width uses the
        // portrait frame.
        if (rImage.mainTexture.width == 560) {
           photoLandscape.texture = rImage.texture;  
           EMMotionManager.Open("Motionbffca");
        } else {
            photoPortrait.texture = rImage.texture;   
            EMMotionManager.Open("Motiona8c59");
        }
    }
}
