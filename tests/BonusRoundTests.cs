/*
 * Drives the three bonus scenes through the host with scripted clicks and waits, then checks the
 * printed objects and the saved user. Each test reads "show" lines with HostRun.Line and takes a
 * text value as the part between the first pair of quotes. Credits are checked against 10000, the
 * balance in a new save, plus the win that was shown.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BonusRoundTests
{
    /// <summary>
    /// FindPair wins that must leave one of the named quest resources in the saved user; any other
    /// win must leave Resources empty.
    /// </summary>
    private static readonly Dictionary<string, string> KoiQuests = new Dictionary<string, string>
    {
        { "100", "ChineseGarden_Bonus_Gold" },
        { "1,000", "ChineseGarden_Bonus_Spotted" },
        { "2,500", "ChineseGarden_Bonus_Red" },
    };

    /// <summary>
    /// Clicks Tile0 to Tile8 with 0.6 s between picks, then shows the scene, waits 8 s and shows it
    /// again; the nine picks make the first 18 commands, which is what Take(18) keeps in the E3
    /// test.
    /// </summary>
    private static string[] PickEveryTile()
    {
        return Enumerable.Range(0, 9).SelectMany(i => new[] { "click Tile" + i, "wait 0.6" })
            .Concat(new[] { "show", "wait 8", "show" }).ToArray();
    }

    [Fact]
    public void FindPairCompletesThePairCreditsTheWinAndResets()
    {
        var folder = HostRun.NewSaveFolder();
        var output = HostRun.RunIn(folder, "FindPair", new[] { "wait 0.1" }.Concat(PickEveryTile()).ToArray());
        // Splitting on the scene root's line gives shows[1] as the first show, right after the
        // last pick, and shows[2] as the show after the 8 s wait.
        var shows = output.Split("FindPairBonus (0, 0, 0)");
        var won = HostRun.Line(shows[1], "WinningText").Split('"')[1];
        // Amount texts carry no thousands separator, so a win of "1,000" must match at least two
        // Amount lines with text="1000".
        Assert.True(shows[1].Split('\n').Count(l => l.Contains("Amount") && l.Contains("text=\"" + won.Replace(",", "") + "\"")) >= 2);
        Assert.Equal("WinText (0, 0, 0) text=\"" + won + "\"", HostRun.Line(output, "WinText"));
        // After the 8 s wait the round has reset: WinningText is blank again and Tile8 is back in
        // its place.
        Assert.Equal("WinningText (200, 200, 0) text=\"\"", HostRun.Line(shows[2], "WinningText"));
        Assert.Contains("Tile8 (400, -400, 0)", shows[2]);
        var user = HostRun.SavedUser(folder);
        // double.Parse reads the comma as a thousands separator under a culture that uses one, so
        // a win of "2,500" must leave 12500 credits.
        Assert.Equal(10000 + double.Parse(won), (double)user["Credits"]);
        if (KoiQuests.ContainsKey(won))
        {
            Assert.Equal(1.0, (double)user["Resources"][KoiQuests[won]]["Count"]);
        }
        else
        {
            Assert.Empty(user["Resources"]);
        }
    }

    [Fact]
    public void FindPairIgnoresAPickDuringTheFlash()
    {
        // Tile1 is clicked straight after Tile0 with no wait, so it lands during the flash and
        // must be ignored: Tile0 has gone from the show, Tile1 is still there and only one
        // Result(Clone) exists.
        var output = HostRun.Run("FindPair", "wait 0.1", "click Tile0", "click Tile1", "show");
        Assert.Null(HostRun.Line(output, "Tile0"));
        Assert.NotNull(HostRun.Line(output, "Tile1"));
        Assert.Single(output.Split('\n'), l => l.Contains("Result(Clone)"));
    }

    [Fact]
    public void FindPairPlaysTheBVariantForE3Buckets()
    {
        var bVariant = new[] { "150", "300", "600", "1,200", "3,000" };
        // Setting E3 to 3 in the saved user must make every win come from the B table, whose
        // amounts differ from the KoiQuests keys.
        var folder = HostRun.SaveUser(u => u["Experiments"]["E3"] = 3);
        // Take(18) keeps the nine picks and drops the trailing show, wait and show, so the one
        // show comes right after the last pick.
        var output = HostRun.RunIn(folder, "FindPair", new[] { "wait 0.1" }.Concat(PickEveryTile().Take(18)).Concat(new[] { "show" }).ToArray());
        Assert.Contains(HostRun.Line(output, "WinningText").Split('"')[1], bVariant);
    }

    [Fact]
    public void HiLoClimbsUntilAMissOrTheTopAndCreditsTheRung()
    {
        var folder = HostRun.NewSaveFolder();
        var commands = new List<string> { "wait 1.6", "show" };
        for (int i = 0; i < 6; i++)
        {
            // Each round clicks both Hi and Lo and then waits 3.2 s; six rounds give the game time
            // to run up the six rungs or stop on a miss.
            commands.AddRange(new[] { "click HiButton", "click LoButton", "wait 3.2" });
        }
        commands.AddRange(new[] { "wait 6", "show" });
        var output = HostRun.RunIn(folder, "HiLo", commands.ToArray());
        var table = new[] { "100", "200", "400", "800", "1,600", "5,000" };
        // The first six Amount lines, in printed order, must be the ladder from 100 up to 5,000.
        Assert.Equal(table, output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Amount")).Take(6).Select(l => l.Split('"')[1]));
        // A card value shown is one rank from 2 to 10, J, Q, K or A.
        Assert.Matches("Value .* text=\"([2-9]|10|J|Q|K|A)\"", output);
        var won = HostRun.Line(output, "WinText").Split('"')[1];
        Assert.Contains(won, table);
        Assert.Equal(10000 + double.Parse(won), (double)HostRun.SavedUser(folder)["Credits"]);
    }

    [Fact]
    public void MegaWheelLabelsThePayoutsAndSpinsForEightSecondsIgnoringClicks()
    {
        var folder = HostRun.NewSaveFolder();
        // The spin starts at 0.1 s; the second click at 4.1 s falls inside it and must be ignored,
        // and the shows at 7.9 s and 8.3 s fall 7.8 s and 8.2 s after the spin began, either side
        // of its 8 seconds.
        var output = HostRun.RunIn(folder, "MegaWheel", "wait 0.1", "show", "click SpinButton", "wait 4", "click SpinButton", "wait 3.8", "show", "wait 0.4", "show");
        var labels = output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Label")).Take(8).Select(l => l.Split('"')[1]);
        // The first eight labels, in printed order, must be the payouts in the wheel's order.
        Assert.Equal(new[] { "100", "500", "200", "1000", "300", "2000", "400", "5000" }, labels);
        var shows = output.Split("MegaWheelBonus (0, 0, 0)");
        Assert.DoesNotContain("MT - Stopped", shows[1]);
        Assert.Contains("MT - Stopped", shows[2]);
        // The saved credits are still 10000 when the run ends.
        Assert.Equal(10000.0, (double)HostRun.SavedUser(folder)["Credits"]);
    }
}
