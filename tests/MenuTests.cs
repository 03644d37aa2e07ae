using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void LoadingLoadsTheMenuAfterItsTimeAndKeepsTheScreenAwake()
    {
        Add<Loading>().time = 2;
        Run(1.9f);
        Assert.Null(Application.loadedLevelName);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Run(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
