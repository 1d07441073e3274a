// The start: the host's part of the game. It builds MainLogin, steps frames, signs in by device,
// lets the player choose a category and unit, runs the countdown, plays the unit by typed answers
// and prints the Unit Results screen.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Only these names are accepted at the category prompt, and each one also starts a question
    /// file name: "quotes" with unit "01" looks for Resources/quotes01.txt.
    /// </summary>
    static readonly string[] Categories =
        { "directors", "quotes", "actors", "taglines", "boxoffice", "fschool", "oscars", "cinerama", "celluloid" };

    public static int Main()
    {
        // Start resets the engine and hooks scene building. It has to come first because MainLogin
        // builds the login objects itself rather than through that hook.
        Scenes.Start();
        LoginUI login = Scenes.MainLogin();
        EngineHost.Run(1f);
        Console.WriteLine("Stars " + ScoreSystem.stars + ", coins " + ScoreSystem.coins + ", score " + ScoreSystem.score);

        // Repeats until signing in moves the game off MainLogin. Each pass sends the typed display
        // name and then steps the engine so the sign-in can finish.
        while (SceneManager.GetActiveScene().name == "MainLogin")
        {
            login.displayNameInput.text = Ask("Display name: ");
            login.DevAuthCheckifName();
            EngineHost.Run(0.5f);
            if (EMMotionManager.IsOpen("Motionbf484") && SceneManager.GetActiveScene().name == "MainLogin")
                Console.WriteLine("The name panel opens: a display name is needed.");
        }
        Console.WriteLine("Signed in as " + LoginUI.userNameField + "; " + Scenes.Label("Version").text);

        Scenes.Find<LevelManager>().LoadLevel("Select Category");
        EngineHost.Step();
        string category;
        // The prompt repeats until the trimmed answer matches a listed name exactly, case
        // included.
        while (Array.IndexOf(Categories, category = Ask("Category (" + string.Join(", ", Categories) + "): ")) < 0)
            Console.WriteLine("No such category.");
        Scenes.Find<CategorySelect>().categorySelect(category);
        Scenes.Find<LevelManager>().LoadLevel("Select Unit");
        EngineHost.Step();
        // The typed unit only has to name an existing question file for the category. An empty
        // answer checks for the category name followed directly by ".txt".
        while (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", category + Ask("Unit (01): ") + ".txt")))
            Console.WriteLine("No questions for that unit here.");
        Scenes.Find<UnitSelect>().unitSelect("01");
        // CheckifUnitDone chooses the next scene, and any scene other than Countdown is taken to
        // mean the unit is finished.
        Scenes.Find<LevelManager>().CheckifUnitDone();
        EngineHost.Step();
        if (SceneManager.GetActiveScene().name != "Countdown")
        {
            Console.WriteLine("This unit is already done.");
            return 0;
        }

        Console.WriteLine(Scenes.Label("CategoryText").text + " : " + Scenes.Label("UnitText").text + " - " + Scenes.Label("Message").text);
        // Waits at most 100 steps for the ready motion or for NoInternetCon. That object is built
        // hidden and GameObject.Find sees only active objects, so it is found only once the game
        // shows it.
        for (int i = 0; i < 100 && !EMMotionManager.IsOpen("Motiond3785") && !GameObject.Find("NoInternetCon"); i++)
            EngineHost.Step(0.1f);
        if (GameObject.Find("NoInternetCon"))
        {
            Console.WriteLine("No internet connection: the photos cannot be downloaded.");
            return 1;
        }
        Console.WriteLine(Scenes.Label("Message").text);
        Scenes.Find<LevelManager>().LoadLevelFromCntdown();
        EngineHost.Run(1f);

        CheckAnswer check = Scenes.Find<CheckAnswer>();
        Text question = Scenes.Label("Question");
        for (int n = 1; SceneManager.GetActiveScene().name != "Unit Results"; n++)
        {
            Console.WriteLine();
            // A photoNo of "-1" marks a question without a photo.
            Console.WriteLine(n + ". " + question.text + (BtnTextController.photoNo != "-1" ? " [photo " + BtnTextController.photoNo + "]" : ""));
            for (int a = 1; a <= 4; a++)
                Console.WriteLine("   " + a + ") " + Scenes.Label("AnswerTxt" + a).text);
            string typed;
            // The empty body just asks again until the answer is exactly 1, 2, 3 or 4.
            while ((typed = Ask("Answer 1-4: ")) is not ("1" or "2" or "3" or "4"))
            {
            }
            check.OnClicked(GameObject.Find("AnswerBtn" + typed).GetComponent<Button>());
            // The square of question n is sq[n - 1], and a sprite named greenBox there is read as
            // a right answer.
            Console.WriteLine(check.sq[n - 1].sprite.name == "greenBox" ? "Right!" : "Wrong: " + BtnTextController.ans5);
            string shown = question.text;
            // Steps until the next question replaces the text or the results scene loads, at most
            // 100 times, and then steps once more.
            for (int i = 0; i < 100 && question.text == shown && SceneManager.GetActiveScene().name != "Unit Results"; i++)
                EngineHost.Step(0.1f);
            EngineHost.Step(0.1f);
        }

        Console.WriteLine();
        Console.WriteLine("UNIT RESULTS");
        // Find sees only active panels, so only the panels UnitResults turned on are printed.
        foreach (string panel in new[] { "DidItPanel", "DidNotPanel", "DidPanelAlready", "DidPanelAlreadyLost" })
            if (GameObject.Find(panel))
                Console.WriteLine(panel);
        foreach (string label in new[] { "CorrectAnswers", "UnitTotal", "PointsEarned", "TotalPoints", "CoinsWon", "CoinsEarned", "BonusCoins" })
            Console.WriteLine(label + ": " + Scenes.Label(label).text);
        Console.WriteLine("Stars " + ScoreSystem.stars);
        return 0;
    }

    static string Ask(string prompt)
    {
        Console.Write(prompt);
        string line = Console.ReadLine();
        // When input ends, the program exits with code 0.
        if (line == null)
            Environment.Exit(0);
        return line.Trim();
    }
}
