/*
 * Drives engine classes directly inside the test process: a recorder stands in for the Hi-Lo view,
 * and the tests exercise the Hi-Lo ladder, VIP tier maths and its JSON round trip, the weighted
 * daily wheel, the lobby countdown and the mega wheel label check. Several tests change state
 * shared by the whole process, such as the persistent data path, the user manager's user and the
 * console writer, so they cannot safely overlap. Scene tests build a scene, look up its component,
 * adjust it and then advance the frame loop before reading its text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine;
using Xunit;

/// <summary>
/// Tests that call into a scene the example built in this process; they run one at a time.
/// </summary>
public class InProcessTests
{
    /// <summary>
    /// Stores what the machine would display instead of drawing it: every card value, every rung
    /// passed to UpdateRewards, the latest enabled state of the two buttons, and the game-over
    /// amount.
    /// </summary>
    private class HiLoViewRecorder : IHiLoBonusView
    {
        public readonly List<int> Cards = new List<int>();
        public readonly List<int> Rungs = new List<int>();
        public bool Higher;
        public bool Lower;
        /// <summary>
        /// Stays null until GameOver is called, so the ladder loop below uses it as the signal that
        /// the round has ended.
        /// </summary>
        public double? Over;

        public event Action OnComplete;
        public event Action OnDisplayCompleted;
        public event Action<HiLoChoice> OnHiLoChoice;

        public void Init(List<double> winTable)
        {
        }

        public void DisplayValue(int value, bool initial, bool success)
        {
            Cards.Add(value);
        }

        /// <summary>
        /// Keeps only whether each button is enabled; the selected flags are not needed by the
        /// assertions.
        /// </summary>
        public void SetButtonState(bool higher, bool lower, bool highSelected, bool lowSelected)
        {
            Higher = higher;
            Lower = lower;
        }

        public void UpdateRewards(int pos)
        {
            Rungs.Add(pos);
        }

        public void GameOver(double amount)
        {
            Over = amount;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Acts as the player by raising the choice event before the display-completed event.
        /// Neither event is checked for null, so Choose only works once the machine has subscribed
        /// during Start.
        /// </summary>
        public void Choose(HiLoChoice choice)
        {
            OnHiLoChoice(choice);
            OnDisplayCompleted();
        }
    }

    [Fact]
    public void HiLoMachineFollowsTheLadderRules()
    {
        // After n correct guesses the payout is table[n], so a round that climbs two rungs should
        // pay 30. The config is parsed from the same three values so that the two cannot disagree.
        var table = new List<double> { 10, 20, 30 };
        var config = new HiLoConfig(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("{\"WinTable\":[10,20,30]}")));
        // Cards are random, so 200 fresh rounds are played to reach both early losses and full
        // climbs.
        for (int round = 0; round < 200; round++)
        {
            var view = new HiLoViewRecorder();
            var machine = new HiLoBonusMachine(config);
            machine.Start(view);
            Assert.False(view.Higher || view.Lower);
            // The first guess is made while both buttons are still disabled.
            view.Choose(HiLoChoice.High);
            while (view.Over == null)
            {
                var card = view.Cards[view.Cards.Count - 1];
                // High is enabled only while the card is below 14, and Low only while it is above
                // 2. The player picks High whenever it is enabled, so a 14 forces a Low guess.
                Assert.Equal(card < 14, view.Higher);
                Assert.Equal(card > 2, view.Lower);
                view.Choose(view.Higher ? HiLoChoice.High : HiLoChoice.Low);
            }
            for (int i = 1; i < view.Cards.Count; i++)
            {
                Assert.InRange(view.Cards[i], 2, 14);
                // No card may repeat the one before it, so a guess can never tie.
                Assert.NotEqual(view.Cards[i - 1], view.Cards[i]);
            }
            // Each correct guess adds the next rung number, so the rungs must read 1, 2, …, n with
            // no gaps.
            Assert.Equal(Enumerable.Range(1, view.Rungs.Count), view.Rungs);
            Assert.Equal(table[view.Rungs.Count], view.Over);
            Assert.Equal(table[view.Rungs.Count], machine.Win);
            // Either the ladder topped out at two rungs, which is the last index of the
            // three-entry table, or the round ended on a wrong card. In that case there is one
            // card beyond the rung count plus the opening card: one rung means three cards, for
            // example.
            Assert.True(view.Rungs.Count == 2 || view.Cards.Count == view.Rungs.Count + 2);
        }
    }

    [Fact]
    public void VIPTierFollowsThePointsAndTheLastSeenTierIsSaved()
    {
        var tiers = PlatformConstants.GetConfig<VIPConfig>().Tiers;
        var user = new User();
        Assert.Equal(0, user.CalculateVIPTier(tiers));
        // 4999 points still gives tier 1, and adding the single point that reaches 5000 moves the
        // user to tier 2.
        user.AddVIPPoints(4999, "test");
        Assert.Equal(1, user.CalculateVIPTier(tiers));
        user.AddVIPPoints(1, "test");
        Assert.Equal(2, user.CalculateVIPTier(tiers));
        user.AddVIPPoints(50000, "other");
        Assert.Equal(3, user.CalculateVIPTier(tiers));
        // Inflow is summed per source label: 4999 + 1 under "test", while the 50000 is kept
        // separately under "other".
        Assert.Equal(5000, user.Stats.VIPPointInflow["test"]);
        // -1 means that no tier has been marked as seen yet.
        Assert.Equal(-1, user.LastSeenVIPTier());
        user.SetLastSeenVIPTier(2);
        // A JSON round trip checks that the seen tier and the point total (4999 + 1 + 50000 =
        // 55000) are kept in the serialized form.
        var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(Newtonsoft.Json.JsonConvert.SerializeObject(user));
        Assert.Equal(2, saved.LastSeenVIPTier());
        Assert.Equal(55000, saved.GetVIPPoints());
    }

    [Fact]
    public void WheelPicksRewardsByWeightAndCreditsTheirPayouts()
    {
        // Points the data path at a new folder before GameConfig.Instance is first read in this
        // test.
        UnityEngine.Application.persistentDataPath = HostRun.NewSaveFolder();
        var config = GameConfig.Instance;
        var user = new User();
        // The fixed seed makes the 4000 spins the same on every run.
        var machine = new Engine.Machine.LobbyDailyBonusWheelMachine(config.WheelRewards, config.WheelRewardPayouts, new Random(7), user);
        var counts = config.WheelRewards.ToDictionary(r => r.RewardType, r => 0);
        for (int i = 0; i < 4000; i++)
        {
            var result = machine.Spin();
            counts[result.WheelReward.RewardType]++;
            Assert.Equal(config.WheelRewardPayouts[result.WheelReward.RewardType], result.CreditGain);
        }
        var total = config.WheelRewards.Sum(r => r.Weight);
        // Each reward's observed share must fall within 0.03 of weight/total. For example, a
        // weight of 1 out of a total of 4 must land between 0.22 and 0.28.
        Assert.All(config.WheelRewards, r => Assert.InRange(counts[r.RewardType] / 4000.0, r.Weight / (double)total - 0.03, r.Weight / (double)total + 0.03));
        // The user's credits must equal the sum of all the payouts, which shows that Spin credited
        // the user passed to the machine.
        Assert.Equal(counts.Sum(c => c.Value * config.WheelRewardPayouts[c.Key]), user.Credits);
    }

    [Fact]
    public void LobbyCountsDownWithoutAWatchToEarnButton()
    {
        UnityEngine.Application.persistentDataPath = HostRun.NewSaveFolder();
        Scenes.Build("Lobby");
        var lobby = UnityEngine.Object.FindObjectOfType<LobbyOrthoLogic>();
        // Removing the button checks that the countdown still updates without it.
        lobby.WatchToEarnButton = null;
        // Marking a collection just now leaves almost a full day, so 0.1 seconds later the text
        // must read 23:59:5x.
        UserManager.Instance.User.LastCollection = DateTime.Now;
        UnityEngine.FrameLoop.Run(0.1f);
        Assert.Matches("^23:59:5[0-9]$", lobby.DailyBonusText.text);
    }

    [Fact]
    public void MegaWheelLeavesTheLabelsWhenThePayoutCountDoesNotMatch()
    {
        Scenes.Build("MegaWheel");
        var view = UnityEngine.Object.FindObjectOfType<MegaWheelBonusView>();
        var log = new StringWriter();
        // Console output is captured so that the mismatch message written by Populate can be
        // checked.
        Console.SetOut(log);
        view.Populate(new List<double> { 1, 2, 3 });
        Assert.Contains("MegaWheel Config defines 3 items on the wheel but the wheel prefab has 8 Payout Textfields", log.ToString());
        // The three payouts do not fit the eight text fields, so every label is left empty.
        Assert.All(view.PayoutText, t => Assert.Equal(string.Empty, t.text));
    }
}
