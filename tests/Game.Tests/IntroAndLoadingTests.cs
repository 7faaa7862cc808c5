using UnityEngine;
using Xunit;

public class IntroAndLoadingTests : World
{
    [Fact]
    public void IntroPassesOnToTheLoadingScreen()
    {
        Application.LoadLevel(0);
        UnityPlayer.Frame();

        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find<SplashScreenScript>());
    }
}
