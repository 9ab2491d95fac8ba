/*
 * Runs the Barrel scene twice, each in a fresh save folder: after 3 s of game time the barrels sit
 * at -600 and 600, and after 13 s each is on the opposite side at 1404 and -1404.
 */
using Xunit;

public class BarrelTests
{
    [Fact]
    public void BarrelsMoveApartAndWrapAtTheEdge()
    {
        var output = HostRun.Run("Barrel", "wait 3", "show");
        Assert.Equal("LeftBarrel (-600, 0, 0)", HostRun.Line(output, "LeftBarrel"));
        Assert.Equal("RightBarrel (600, 0, 0)", HostRun.Line(output, "RightBarrel"));

        output = HostRun.Run("Barrel", "wait 13", "show");
        Assert.Equal("LeftBarrel (1404, 0, 0)", HostRun.Line(output, "LeftBarrel"));
        Assert.Equal("RightBarrel (-1404, 0, 0)", HostRun.Line(output, "RightBarrel"));
    }
}
