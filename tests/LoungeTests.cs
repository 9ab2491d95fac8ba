/*
 * Drives the VIP lounge scene through HostRun to check the card layout, tier gating, local and
 * remote launches, and a machine that has no bundle.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class LoungeTests
{
    [Fact]
    public void LoungeLaysOutTheCardsAndPlaysAnUnlockedLocalOne()
    {
        // With default points, card 1 is locked at Gold, so clicking it does nothing; card 0 is
        // unlocked and launches locally.
        var output = HostRun.Run("VIPLounge", "wait 0.1", "show", "click PlayButton 1", "wait 0.1", "click PlayButton 0", "wait 0.1");
        Assert.Contains("    VIPLoungeCard(Clone) (-300, 44, 0)\n      Machine (-300, 44, 0) sprite=VIPDiamonds\n      PlayButton (-300, -56, 0) sprite=PlayButton\n      TierIcon (-300, 144, 0) sprite=Bronze\n    VIPLoungeCard(Clone) (-17, 44, 0)\n      Machine (-17, 44, 0) sprite=VIPDragon\n      PlayButton (-17, -56, 0) sprite=PlayButton\n      TierIcon (-17, 144, 0) sprite=Gold\n      Teaser (-17, 104, 0) text=\"Unlocks at Gold\"\n", output);
        Assert.NotNull(HostRun.Line(output, "Rope0"));
        Assert.Null(HostRun.Line(output, "Rope1"));
        // Nothing after Rope0 mentions VIPDragon, so the locked click selected nothing.
        Assert.DoesNotContain("VIPDragon", output.Substring(output.IndexOf("Rope0")));
        Assert.Contains("event selectMachine machine=VIPDiamonds\nTRANSITIONING TO VIPDiamonds\nlevel Slot machine=VIPDiamonds type=Local highRoller=False\n", output);
    }

    [Fact]
    public void RemoteCardDownloadsOnceThenLoadsTheSlot()
    {
        // 6000 points put the user past the 5,000 Gold threshold, so card 1 is unlocked.
        var folder = HostRun.SaveUser(u => u["Resources"]["VIPPoints"] = JObject.FromObject(new { Name = "VIPPoints", Count = 6000 }));
        var output = HostRun.RunIn(folder, "VIPLounge", "wait 0.1", "click PlayButton 1", "click PlayButton 1", "show", "wait 0.2");
        // The second immediate click reports that a download is already running, and the output
        // still ends with a single remote launch.
        Assert.Contains("Lobby already downloading", output);
        Assert.NotNull(HostRun.Line(output, "Progress"));
        Assert.Contains("Rope1", output);
        Assert.EndsWith("event selectMachine machine=VIPDragon\nTRANSITIONING TO VIPDragon\nlevel Slot machine=VIPDragon type=Remote highRoller=False\n", output);
    }

    [Fact]
    public void LoungeMachineWithoutABundleThrowsAndExitStillWorks()
    {
        // Removing the VIPDragon bundle from the save makes the lounge throw when it looks that
        // machine up.
        var folder = HostRun.SaveUser(u => u["LastBundleConfig"]["Bundles"].First(b => (string)b["Name"] == "VIPDragon").Remove());
        var output = HostRun.RunIn(folder, "VIPLounge", "wait 0.1", "click ExitButton", "wait 0.1");
        Assert.Contains("InvalidOperationException: Machine \"VIPDragon\" from VIPLounge tab not found in bundles", output);
        // Exit still reaches the loader after the exception.
        Assert.Contains("level LobbyLoader", output);
    }
}
