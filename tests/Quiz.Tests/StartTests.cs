/*
 * Runs the console example program from start to end: sends it a fixed input script and checks the
 * printed sign-in, ten questions and unit results, and the scene it ends on.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void ExampleSignsInPlaysAUnitAndPrintsTheResults()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Script: an empty line, the name Tester, the quotes category, 01, then the answer 2 for
        // each of ten questions.
        Console.SetIn(new StringReader("\nTester\nquotes\n01\n" + string.Concat(System.Linq.Enumerable.Repeat("2\n", 10))));
        try
        {
            Assert.Equal(0, Program.Main());
        }
        finally
        {
            // Gives Console back the real standard output so later tests do not write into this
            // StringWriter.
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        }
        string text = output.ToString();
        Assert.Contains("The name panel opens", text);
        Assert.Contains("Signed in as Tester", text);
        Assert.Contains("10. ", text);
        Assert.Contains("UNIT RESULTS", text);
        Assert.Contains("CorrectAnswers: " + CheckAnswer.correctAnswers, text);
        Assert.Equal("Unit Results", Scene);
    }
}
