/*
 * Checks the lobby's VIP member card: the one-time intro for a newly reached tier, the card opened
 * from the pass button with its tier table, the one-time grandfather points grant, and that
 * nothing appears outside the VIP experiment. VIPUser writes a save with VIP experiment 2, a given
 * point total and a last seen tier, and then applies any extra edit.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

public class VIPCardTests
{
    private static string VIPUser(double points, int lastSeenTier, Action<JObject> change = null)
    {
        return HostRun.SaveUser(u =>
        {
            u["Experiments"]["VIP"] = 2;
            u["Resources"]["VIPPoints"] = JObject.FromObject(new { Name = "VIPPoints", Count = points });
            u["Resources"]["VIPLastSeenTier"] = JObject.FromObject(new { Name = "VIPLastSeenTier", Count = lastSeenTier });
            if (change != null)
            {
                change(u);
            }
        });
    }

    [Fact]
    public void NewTierShowsTheIntroOnceAndContinueFlipsToTheMainView()
    {
        // 1000 points with tier 0 last seen means Silver is new, so the intro banner shows first.
        var folder = VIPUser(1000, 0);
        var output = HostRun.RunIn(folder, "Lobby", "wait 0.7", "show", "click Continue", "wait 0.7", "show");
        var shows = output.Split("Camera (0, 0, 0)");
        Assert.Equal("Banner1 (0, 0, 0) text=\"Congratulations!\\nYou're now a Silver VIP\"", HostRun.Line(shows[1], "Banner1"));
        Assert.Null(HostRun.Line(shows[1], "Main"));
        Assert.Null(HostRun.Line(shows[2], "Intro"));
        Assert.Equal("LevelName (0, 150, 0) text=\"Silver Member\"", HostRun.Line(shows[2], "LevelName"));
        // Continue stores tier 1 as seen, so the next run shows no dialog.
        Assert.Equal(1, (double)HostRun.SavedUser(folder)["Resources"]["VIPLastSeenTier"]["Count"]);
        Assert.DoesNotContain("VIPMemberDialog", HostRun.RunIn(folder, "Lobby", "wait 0.7", "show"));
    }

    [Fact]
    public void PassButtonFliesTheCardInWithTheTierTableAndCloseRunsOnce()
    {
        // Tier 1 has already been seen, so no intro appears; the two close clicks check that
        // closing happens only once.
        var output = HostRun.RunIn(VIPUser(3000, 1), "Lobby", "wait 0.1", "click VIPPassButton", "show", "wait 0.7", "show",
            "click CloseCard", "click CloseCard", "wait 0.7", "show");
        var shows = output.Split("Camera (0, 0, 0)");
        // The card starts at the corner scaled to zero and is centred 0.7 seconds later.
        Assert.Equal("VIPMemberDialog (-400, 300, 0) scale=(0, 0, 0)", HostRun.Line(shows[1], "VIPMemberDialog"));
        var card = shows[2];
        Assert.Equal("VIPMemberDialog (0, 0, 0)", HostRun.Line(card, "VIPMemberDialog"));
        Assert.Null(HostRun.Line(card, "Intro"));
        // 3000 points place the bar at clip 0.5 between the Silver and Gold icons.
        Assert.Contains("PointsText (0, 110, 0) text=\"3,000 VIP Points\"\n        CurrentLevelIcon (-200, 70, 0) sprite=Silver\n        NextLevelIcon (200, 70, 0) sprite=Gold\n        ProgressBar (0, 70, 0) sprite= clip=0.5\n", card);
        Assert.Contains("Line2 (0, -80, 0)\n          Icon (0, -80, 0) sprite=Gold\n          Name (40, -80, 0) text=\"Gold\"\n          Points (120, -80, 0) text=\"5,000\"\n          CreditBonus (200, -80, 0) text=\"+10 %\"\n          DailyBonus (280, -80, 0) text=\"+25 %\"\n        Line3", card);
        Assert.Single(card.Split('\n'), l => l.Trim().StartsWith("Highlight (0, -40, 0)"));
        Assert.Null(HostRun.Line(card, "Line4"));
        Assert.NotNull(HostRun.Line(card, "Exclusive"));
        Assert.Single(output.Split('\n'), l => l == "Closing VIPMemberDialog");
        Assert.DoesNotContain("VIPMemberDialog", shows[3]);
    }

    [Fact]
    public void GrandfatherPointsAreGrantedOnce()
    {
        var folder = VIPUser(0, 3, u =>
        {
            u["Stats"] = JObject.FromObject(new { SumPurchases = 200000 });
            u["Level"]["LevelNum"] = 5;
        });
        var output = HostRun.RunIn(folder, "Lobby", "wait 0.1");
        // Purchases of 200000 are reported as 200 points and level 5 as 500, and both are logged
        // in the event.
        Assert.Contains("[VIP] VIPLevel Points 500\nevent VIPGrandFatherPoints purchases=200, leveling=500", output);
        Assert.DoesNotContain("VIPGrandFatherPoints", HostRun.RunIn(folder, "Lobby", "wait 0.1"));
        var user = HostRun.SavedUser(folder);
        Assert.Equal(700, (double)user["Resources"]["VIPPoints"]["Count"]);
        // The 700 granted points are added to the balance and recorded under the grandfather
        // inflow; the second run grants nothing more.
        Assert.Equal(700, (double)user["Stats"]["VIPPointInflow"]["grandfather"]);
    }

    [Fact]
    public void NoCardOutsideTheVIPExperiment()
    {
        // With experiment value 1 neither the card nor the grandfather grant appears, even after
        // the pass button is clicked.
        var folder = VIPUser(1000, -1, u => u["Experiments"]["VIP"] = 1);
        var output = HostRun.RunIn(folder, "Lobby", "wait 0.1", "click VIPPassButton", "wait 0.7", "show");
        Assert.DoesNotContain("VIPMemberDialog", output);
        Assert.DoesNotContain("VIPGrandFather", output);
    }
}
