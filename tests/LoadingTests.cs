/*
 * Starts the game fresh and checks that the loading bar is about half full midway, then that the
 * menu shows level one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingBarFillsOverNineSecondsThenOpensTheMenu()
    {
        Game.Start();
        Game.Wait(4.5f);
        Assert.InRange(GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        Game.Wait(5f);
        Assert.Equal("1", Game.Text("LevelNo"));
        Assert.Equal("2", Game.Text("NextLevelNo"));
    }
}
