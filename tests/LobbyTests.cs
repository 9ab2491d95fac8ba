/*
 * Runs the game through HostRun with a scripted list of commands such as wait, show and click,
 * then checks the text it prints: scene dumps, events, level loads and log lines. Save folders are
 * built by editing a user JSON before a run and read back afterwards, and some runs use a program
 * whose game config text has been rewritten. Every show dump starts at the camera line, so
 * splitting on that line and dropping the first piece gives one chunk per show, in order.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Builds a save whose LastCollection lies the given span before now.
    /// </summary>
    private static string UserCollectedAgo(TimeSpan ago)
    {
        return HostRun.SaveUser(u => u["LastCollection"] = DateTime.Now - ago);
    }

    [Fact]
    public void PagesStepOnePageUpToTheEndsAndACardDownloadsThenLoadsItsMachine()
    {
        var output = HostRun.Run("Lobby", "wait 0.1", "show", "click PrevPage", "wait 0.3", "show",
            "click NextPage", "wait 0.3", "click NextPage", "wait 0.3", "show", "click PrevPage", "wait 0.3", "show",
            "click MachineCard(Clone) 1", "show", "wait 0.2");
        var shows = output.Split("Camera (0, 0, 0)").Skip(1).ToArray();
        // Each split takes the x coordinate of Pages. It stays 0 when PrevPage is clicked on the
        // first page, reaches -1024 after two NextPage clicks (so the second click moves nothing
        // at the last page), and goes back to 0.
        Assert.Equal(new[] { "0", "0", "-1024", "0" }, shows.Take(4).Select(s => HostRun.Line(s, "Pages").Split('(', ',')[1]));
        Assert.Contains("Page(Clone) (1024, 0, 0)", shows[0]);
        Assert.Contains("MachineCard(Clone) (250, 0, 0) sprite=VIPDragon", shows[0]);
        // A Progress line right after the card click shows that a download is under way before the
        // machine loads.
        Assert.NotNull(HostRun.Line(shows[4], "Progress"));
        Assert.Contains("event selectMachine machine=VIPDragon\nlevel Slot machine=VIPDragon type=Remote", output);
    }

    [Fact]
    public void CountdownRunsUntilDueAndWatchToEarnTakesTheBonusButtonsPlace()
    {
        var folder = UserCollectedAgo(TimeSpan.FromMinutes(1));
        var output = HostRun.RunIn(folder, "Lobby", "wait 0.1", "show");
        // A collection one minute ago leaves 23:58:5x on the countdown.
        Assert.Matches("DailyBonusText .* text=\"23:58:5[0-9]\"", HostRun.Line(output, "DailyBonusText"));
        Assert.Null(HostRun.Line(output, "WatchToEarnButton"));

        output = HostRun.RunWith(AppContext.BaseDirectory, "1", folder, "Lobby", "wait 0.1", "show", "click WatchToEarnButton", "wait 0.1", "show");
        // On the second run the watch-to-earn button replaces the daily bonus button, and clicking
        // it opens its dialog with the "lobby" placement.
        Assert.Null(HostRun.Line(output, "DailyBonusButton"));
        Assert.Matches("text=\"23:5[0-9]:[0-9][0-9]\"", HostRun.Line(output, "WatchToEarnTimerText"));
        Assert.Contains("WatchToEarnDialog (0, 0, 0)\n      Placement (0, 0, 0) text=\"lobby\"", output);

        // Without a prepared folder the bonus becomes due during the run, so the text reads Ready
        // and the image is no longer the coins sprite line at that spot.
        output = HostRun.Run("Lobby", "wait 0.2", "show", "wait 0.8", "show");
        Assert.Equal("DailyBonusText (240, -200, 0) text=\"Ready\"", HostRun.Line(output, "DailyBonusText"));
        Assert.NotEqual("DailyBonusImage (240, -160, 0) sprite=coins", output.Split('\n').First(l => l.Contains("DailyBonusImage")).Trim());
    }

    [Fact]
    public void CollectCreditsTheBonusWithTheVIPShareOnlyWhenDue()
    {
        var folder = HostRun.SaveUser(u =>
        {
            u["Credits"] = 1000;
            u["Resources"]["VIPPoints"] = JObject.FromObject(new { Name = "VIPPoints", Count = 1000 });
        });
        var output = HostRun.RunIn(folder, "Lobby", "wait 0.1", "click DailyBonusButton", "show", "wait 1.1", "click DailyBonusButton", "wait 0.1", "show");
        Assert.Contains("Flyup(Clone) (240.1, -164.9, 412) text=\"+1000 Credits\"", output);
        Assert.Contains("Flyup(Clone) (240.1, -140, 412) text=\"+200 Bonus\"", output);
        // Only the first click collects. The second click comes 1.1 seconds later, when the
        // countdown has just restarted, so there must be exactly one collect event.
        Assert.Single(output.Split('\n'), l => l.StartsWith("event collectDailyBonus playerLevel=1, credits=1100"));
        Assert.Contains("Daily bonus reminder at", output);
        Assert.Matches("text=\"23:59:5[0-9]\"", HostRun.Line(output, "DailyBonusText"));
        var user = HostRun.SavedUser(folder);
        // 1000 starting credits, plus the 1000 bonus, plus the 200 VIP share, gives 2200.
        Assert.Equal(2200, (double)user["Credits"]);
        Assert.Equal(10, (double)user["WinPoints"]);
        Assert.Equal(1, (double)user["Resources"]["Daily_Bonus_Collected"]["Count"]);
    }

    [Fact]
    public void WheelSpinsOnceAPeriodCreditsAWeightedRewardAndReturns()
    {
        // Switching the bonus type in the config makes the bonus button open the wheel.
        var program = HostRun.ProgramWithGameConfig(c => c.Replace("\"CollectCoin\"", "\"Wheel\""));
        var folder = HostRun.NewSaveFolder();
        var output = HostRun.RunWith(program, null, folder, "Lobby", "wait 0.1", "click DailyBonusButton", "wait 0.1", "show",
            "click SpinWheel", "wait 3.1", "show", "wait 6.2", "show", "click DailyBonusButton", "wait 0.1", "show");
        var shows = output.Split("Camera (0, 0, 0)").Skip(1).ToArray();
        Assert.Null(HostRun.Line(shows[0], "UI"));
        var payouts = shows[0].Split('\n').Where(l => l.Contains("Payout")).Select(l => l.Split('"')[1]).ToArray();
        Assert.Equal(new[] { "1,000", "2,500", "5,000", "25,000" }, payouts);
        var turned = System.Text.RegularExpressions.Regex.Match(HostRun.Line(shows[1], "WheelDisc"), @"rot=\(0, 0, ([\d.]+)\)");
        var angle = 360 - (turned.Success ? float.Parse(turned.Groups[1].Value) : 0);
        // The landed quarter comes from the disc's z rotation. For example, z 270 gives an angle
        // of 90 and index 1, which is "2,500". When no rotation is printed the angle is 360, which
        // rounds to 4 and wraps to index 0.
        var won = payouts[(int)Math.Round(angle / 90) % 4];
        Assert.Equal("WheelCredits (0, 300, 0) text=\"10,000\"", HostRun.Line(shows[1], "WheelCredits"));
        // After the spin, the balance is the starting 10,000 plus the payout of the landed
        // quarter, formatted with group separators.
        Assert.Equal("Credits (0, 300, 0) text=\"" + (10000 + double.Parse(won)).ToString("#,0") + "\"", HostRun.Line(shows[2], "Credits"));
        Assert.Null(HostRun.Line(shows[2], "WheelDisc"));
        // Clicking the bonus button again does not reopen the wheel, which shows there is one spin
        // per period.
        Assert.Null(HostRun.Line(shows[3], "WheelDisc"));
        Assert.Equal(10000 + double.Parse(won), (double)HostRun.SavedUser(folder)["Credits"]);
    }

    [Fact]
    public void MenuMusicToggleMutesAndUnmutesTheLobbyMusic()
    {
        var output = HostRun.Run("Lobby", "wait 0.1", "click MenuButton", "wait 0.1", "click MusicToggle", "show", "click MusicToggle", "show");
        Assert.Contains("event optionsClick", output);
        var music = output.Split('\n').Where(l => l.Contains("audio=LobbyMusic")).Select(l => l.Trim()).ToArray();
        // The first toggle sets the lobby music to volume 0 and the second sets it back to 1.
        Assert.Equal(new[] { "SlotsAudioManager (0, 0, 0) audio=LobbyMusic volume=0", "SlotsAudioManager (0, 0, 0) audio=LobbyMusic volume=1" }, music);
    }

    [Fact]
    public void CarouselFiltersItsItemsAdvancesWrapsAndHandsOnClicks()
    {
        var output = HostRun.Run("Lobby", "wait 0.3", "show", "wait 6.4", "show", "click CarouselRight", "wait 0.3", "click CarouselRight", "wait 0.3", "show",
            "click CarouselLeft", "wait 0.3", "show", "click CrossPromoCard(Clone)", "click SaleButton");
        var shows = output.Split("Camera (0, 0, 0)").Skip(1).ToArray();
        // The carousel items sit 18 apart in x. Only the first three appear.
        Assert.Contains("MachineCarouselCard(Clone) (0, -300, 0)\n          CrossPromoCard(Clone) (18, -300, 0)\n            PromoImage (18, -300, 0) sprite=OtherGame\n          SaleCard(Clone) (36, -300, 0)\n", shows[0]);
        // The content x is -18 after the timed advance. Two right clicks give -36 and then wrap to
        // 0, and a left click from 0 wraps back to -36.
        Assert.Equal(new[] { "-18", "0", "-36" }, shows.Skip(1).Select(s => HostRun.Line(s, "CarouselContent").Split('(', ',')[1]));
        Assert.Contains("event clickCarousel item=CrossPromo\nevent crossPromo link=https://example.com/othergame\nOpenURL https://example.com/othergame\nevent clickCarousel item=Sale\n", output);

        var folder = HostRun.SaveUser(u =>
        {
            // Turns on the carousel experiment and adds an item of type 7, which has no prefab.
            // The error is logged and a card still appears at x 54.
            u["Experiments"]["Carousel"] = 1;
            ((JArray)u["LastBundleConfig"]["LobbyCarouselItems"]).Add(JObject.FromObject(new { CarouselType = 7 }));
        });
        output = HostRun.RunIn(folder, "Lobby", "wait 0.1", "show");
        Assert.Contains("Error: Unable to find carousel prefab for 7", output);
        Assert.Contains("MachineCarouselCard(Clone) (54, -300, 0)", output);
    }

    [Fact]
    public void EffectsTickEverySecondAndProgressivesFollowTheConfig()
    {
        var output = HostRun.Run("Lobby", "wait 1.1", "show", "wait 2", "show");
        var shows = output.Split("Camera (0, 0, 0)").Skip(1).ToArray();
        // After 1.1 seconds exactly one shimmer exists. The gifting effect is present then and
        // gone two seconds later.
        Assert.Single(shows[0].Split('\n'), l => l.StartsWith("Shimmer(Clone)"));
        Assert.NotNull(HostRun.Line(shows[0], "Shine"));
        Assert.NotNull(HostRun.Line(shows[0], "GiftingVFX"));
        Assert.Null(HostRun.Line(shows[1], "GiftingVFX"));
        Assert.DoesNotContain("Jackpot reset logic", output);

        var folder = HostRun.SaveUser(u => u["Experiments"]["Progressive"] = 1);
        // The jackpot reset only starts under the Progressive experiment, and it is reported as
        // suspended when the config's machine list is emptied.
        Assert.Contains("Jackpot reset logic started", HostRun.RunIn(folder, "Lobby", "wait 0.1"));
        var program = HostRun.ProgramWithGameConfig(c => c.Replace("[\n    \"ChineseGarden\"\n  ]", "[]"));
        Assert.Contains("Jackpot reset logic suspended", HostRun.RunWith(program, null, folder, "Lobby", "wait 0.1"));
    }
}
