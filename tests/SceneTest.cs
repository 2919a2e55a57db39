/*
 * Runs the example's game scene inside a test process: each test gets an empty preferences file
 * named through an environment variable, captured console output and a fresh GameScene. Tests
 * drive the scene with text commands through Run, then read back what was printed, which objects
 * are shown, and the state of the logic, screens and keys.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene with its own saved preferences and reads what it printed.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly string prefsFile = Path.GetTempFileName();
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    protected GameScene Scene;

    protected SceneTest()
    {
        // GetTempFileName creates the file, so deleting it makes every test start with no saved
        // preferences.
        File.Delete(prefsFile);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Console.SetOut(output);
        // The flag is static, so it is reset before the scene is built to keep one test's purchase
        // answer out of the next.
        Billing.AnswerPaid = false;
        Scene = new GameScene();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }

    protected CGameLogic Logic { get { return Scene.Logic; } }
    protected CPlayer Player { get { return Scene.Logic._Player; } }
    protected CGameScreen Game { get { return Scene.Logic._GameScreen; } }

    /// <summary>
    /// What the program printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string text = output.ToString();
        // Clearing the buffer makes each call return only new output, so calls between steps split
        // the output by step.
        output.GetStringBuilder().Clear();
        return text;
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Run(command);
        }
    }

    protected void Restart()
    {
        Application.Quit();
        // The new scene reads the same preferences file, so whatever was saved before quitting
        // carries over.
        Scene = new GameScene();
    }

    protected bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMesh>().text;
    }

    protected string Answer()
    {
        // Only active letter slots count, so hidden slots add nothing to the answer.
        return string.Concat(Game._GuessLetters.Where(s => s.gameObject.activeSelf).Select(s => s._CorrectLetter));
    }

    /// <summary>
    /// Taps, for each letter, a shown key that carries it.
    /// </summary>
    protected void TypeLetters(string letters)
    {
        foreach (char letter in letters)
        {
            // First throws if no shown key carries the letter, which fails the test.
            Run("tap " + Game._Keys.First(k => k.gameObject.activeSelf && k._Label.text == letter.ToString()).gameObject.name);
        }
    }
}
