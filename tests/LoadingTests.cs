/*
 * Starts a new device in the Loading scene and checks its timing: no slider before 3 s, then a
 * rising slider value, then a switch to the Menu scene with its MenuManager about four seconds in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void TheLoadingSceneShowsTheSliderAfterThreeSecondsAndThenLoadsTheMenu()
    {
        TestGame.NewDevice();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Engine.Run(2.9f);
        Assert.Null(TestGame.Find<Slider>());
        Engine.Run(0.2f);
        float shown = TestGame.Find<Slider>().value;
        Engine.Run(0.2f);
        Assert.Equal(("Loading", true), (SceneManager.GetActiveScene().name, 0 < shown && shown < TestGame.Find<Slider>().value));
        Engine.Run(0.7f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(TestGame.Find<MenuManager>());
    }
}
