/*
 * Builds the three bonus-round scenes in code (find-a-pair, hi-lo and mega wheel), each registered
 * by name in Scenes. Each builder first calls Setup, which sets the config and machine names and
 * gives the view its own GameLogic with a hidden win dialog. It then wires up the view's tiles,
 * rungs, buttons, card prefab or wheel labels.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The bonus rounds as the slot shows them: the view with its tiles, cards or wheel, and the
/// slot's GameLogic with its win dialog.
/// </summary>
public static class BonusScenes
{
    public static void FindPair()
    {
        var view = Scenes.Add<FindPairBonusView>("FindPairBonus");
        Setup(view, "ChineseGarden");
        view.RewardScale = 1f;
        // Nine tiles in a 3×3 grid, 200 units apart: i % 3 gives the column and i / 3 the row
        // going down. So tile 4 sits at (200, -200) and tile 8 at (400, -400).
        view.Items = Enumerable.Range(0, 9).Select(i => Scenes.Button("Tile" + i, view.transform, (i % 3) * 200f, (i / 3) * -200f)).ToArray();
        view.WinningText = Scenes.Text("WinningText", view.transform, 200f, 200f);
        var result = Scenes.Prefab("Result");
        Scenes.Sprite("Prize", result.transform, "coin");
        Scenes.Text("Amount", result.transform, 0f, -60f);
        view.ResultPrefab = result;
    }

    public static void HiLo()
    {
        var view = Scenes.Add<HiLoBonusView>("HiLoBonus");
        Setup(view, "HiLo");
        view.RewardAmounts = Enumerable.Range(0, 6).Select(i =>
        {
            // Six paytable rungs stack upward 80 units apart at x 500, with rung 0 at y 0 and rung
            // 5 at y 400. The view keeps each rung object, and its Amount text is a child.
            var rung = Scenes.Sprite("Rung" + i, view.transform, "rung", 500f, i * 80f);
            Scenes.Text("Amount", rung.transform);
            return rung.gameObject;
        }).ToArray();
        view.HiButton = Scenes.Button("HiButton", view.transform, 0f, -300f);
        view.LoButton = Scenes.Button("LoButton", view.transform, 200f, -300f);
        view.HiSprite = view.HiButton.GetComponent<tk2dSprite>();
        view.LoSprite = view.LoButton.GetComponent<tk2dSprite>();
        view.RewardSprite = Scenes.Sprite("Result", view.transform, "choice_correct", -300f, 0f);
        view.RewardFrame = Scenes.Make("RewardFrame", view.transform);
        view.PaytableCurrentColor = new Color(1f, 0.8f, 0f, 1f);
        view.PaytableReachedColor = new Color(0.4f, 0.4f, 0.4f, 1f);
        view.PaytableUnreachedColor = Color.white;
        // The card's value text and suit sprite sit under Face, apart from the Back sprite.
        var card = Scenes.Prefab("Card").AddComponent<PlayingCard>();
        card.Face = Scenes.Make("Face", card.transform);
        card.Back = Scenes.Sprite("Back", card.transform, "card_back").gameObject;
        card.ValueText = Scenes.Text("Value", card.Face.transform);
        card.SuitSprite = Scenes.Sprite("Suit", card.Face.transform, "Club");
        view.CardPrefab = card;
    }

    public static void MegaWheel()
    {
        var view = Scenes.Add<MegaWheelBonusView>("MegaWheelBonus");
        Setup(view, "MegaWheel");
        view.WheelSprite = Scenes.Sprite("Wheel", view.transform, "wheel");
        view.WheelTicker = Scenes.Sprite("Ticker", view.transform, "ticker", 0f, 700f);
        view.SpinButton = Scenes.Button("SpinButton", view.transform, 0f, -800f);
        // The eight payout labels are children of the wheel sprite, not the view, so they move and
        // turn with the wheel's transform.
        view.PayoutText = Enumerable.Range(0, 8).Select(i => Scenes.Text("Label" + i, view.WheelSprite.transform)).ToArray();
    }

    private static void Setup(BonusView view, string config)
    {
        view.ConfigName = config;
        view.MachineName = config;
        // Each bonus scene makes its own GameLogic as a separate root object, not under the view.
        view.GameLogic = Scenes.Add<GameLogic>("GameLogic");
        view.GameLogic.WinDialog = Scenes.Make("WinDialog", view.GameLogic.transform);
        view.GameLogic.WinDialog.SetActive(false);
        view.GameLogic.WinText = Scenes.Text("WinText", view.GameLogic.WinDialog.transform);
    }
}
