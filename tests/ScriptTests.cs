/*
 * Runs game scripts inside the test process using Engine.Load and Engine.Frame. It checks that
 * GameGUI's ad call prints the interstitial line and that Number lays out digit sprites. The tests
 * in this assembly run one at a time because they swap Console.Out and the current directory,
 * which the whole process shares.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Scripts run on the stand-in's frames, in this process.</summary>
public class ScriptTests
{
    [Fact]
    public void StartedGameGuiInitializesAppodealAndAdShowShowsTheInterstitial()
    {
        GameGUI gui = null;
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so the ad message can be checked, then restored in finally.
        Console.SetOut(output);
        try
        {
            Engine.Load(() => gui = new GameObject("Main Camera").AddComponent<GameGUI>());
            gui.AdShow();
        }
        finally
        {
            Console.SetOut(console);
        }
        // Trim drops the newline that follows the single printed line.
        Assert.Equal("Appodeal shows interstitial", output.ToString().Trim());
    }

    /// <summary>
    /// Loads a scene with a Number that has one SpriteRenderer child, shows the value, and runs one
    /// frame. It returns the sprite names sorted by x as a string, along with the sorted x
    /// positions.
    /// </summary>
    private static (string digits, float[] x) Show(int value, bool directionLeft)
    {
        Number number = null;
        Engine.Load(() =>
        {
            number = new GameObject("Number").AddComponent<Number>();
            number.DirectionLeft = directionLeft;
            new GameObject("Digit").AddComponent<SpriteRenderer>().transform.parent = number.transform;
        });
        number.CreateNumbers(value);
        Engine.Frame();
        Transform[] digits = Enumerable.Range(0, number.transform.childCount).Select(number.transform.GetChild).ToArray();
        return (string.Concat(digits.OrderBy(d => d.localPosition.x).Select(d => d.GetComponent<SpriteRenderer>().sprite.name)),
            digits.Select(d => d.localPosition.x).OrderBy(x => x).ToArray());
    }

    [Fact]
    public void CreateNumbersShowsTheDigitsInOrderAndReplacesTheOldOnes()
    {
        (string digits, float[] x) right = Show(345, false), left = Show(345, true);
        // Digits read 3, 4, 5 from left to right. Extending right puts the leftmost digit at x 0,
        // and extending left puts the rightmost digit there.
        Assert.Equal("345", right.digits);
        Assert.Equal(0, right.x[0], 3);
        Assert.Equal("345", left.digits);
        Assert.Equal(0, left.x[2], 3);
        Assert.Equal("0", Show(0, false).digits);
        // A negative value shows a single 0, the same as zero.
        Assert.Equal("0", Show(-7, false).digits);
    }
}
