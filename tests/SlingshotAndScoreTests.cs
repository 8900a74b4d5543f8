/*
 * Checks two scene scripts by direct calls: the slingshot's parts moved and stretched by a pull,
 * and the score text showing a running total.
 */
using UnityEngine;
using Xunit;

public class SlingshotAndScoreTests : GameTest
{
    /// <summary>
    /// Floats are compared to four decimal places.
    /// </summary>
    private static void AssertVector(float x, float y, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 4);
        Assert.Equal(y, actual.y, 4);
    }

    [Fact]
    public void APullStretchesTheSlingshotWithinItsLimits()
    {
        Scene.Build(MissingList);
        // One frame runs each script's Start before the calls below.
        Play(1);
        SlingshotGraphics slingshot = GameObject.Find("Slingshot").GetComponent<SlingshotGraphics>();
        Transform left = GameObject.Find("GameSlingLeft").transform;
        Transform right = GameObject.Find("GameSlingRight").transform;
        Transform holder = GameObject.Find("GameSlingRockHolder").transform;

        slingshot.SetDeformVector(new Vector3(0.5f, -0.6f, 0));
        AssertVector(0.45f, -1.6f, holder.position);
        AssertVector(1.5f, 2.592f, left.localScale);
        AssertVector(0.5f, 2.592f, right.localScale);
        AssertVector(1f, 1.92f, holder.localScale);

        // This pull is four times as far sideways and five times as far down, yet the holder stops
        // at 0.72, -2.2, so large pulls are held to limits.
        slingshot.SetDeformVector(new Vector3(2f, -3f, 0));
        AssertVector(0.72f, -2.2f, holder.position);
        AssertVector(1.8f, 3.564f, left.localScale);
        AssertVector(0.2f, 3.564f, right.localScale);
        AssertVector(1f, 2.64f, holder.localScale);
    }

    [Fact]
    public void AddScoreShowsTheTotal()
    {
        Scene.Build(MissingList);
        Play(1);
        GameObject score = GameObject.Find("Score");

        score.GetComponent<ScoreText>().AddScore(3);
        score.GetComponent<ScoreText>().AddScore(4);

        Assert.Equal("7", score.GetComponent<TextMesh>().text);
    }
}
