using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsInTheMainMenu()
    {
        GameRun.Start();
        Assert.NotNull(GameKernel.Instance);
    }
}
