/*
 * Builds the VIP lounge scene: a load target, the lounge logic with its exit button, card holder,
 * tier view and two rope toggles, and the lounge card prefab the logic makes its cards from.
 */
using UnityEngine;

/// <summary>
/// The VIP lounge: its cards are made from the user's bundle config at Start.
/// </summary>
public static class LoungeScene
{
    public static void VIPLounge()
    {
        Scenes.Add<LoadTarget>("LoadTarget");
        var logic = Scenes.Add<VIPLoungeLogic>("VIPLounge");
        logic.ExitButton = Scenes.Button("ExitButton", logic.transform, -600f, 300f);
        logic.LobbyCardHolder = Scenes.Make("CardHolder", logic.transform, -300f, 0f);
        logic.LobbyCardView = Scenes.Add<VIPLobbyView>("VIPLobbyView", logic.transform, 0f, 300f);
        logic.LobbyCardView.TierIcon = Scenes.Sprite("TierIcon", logic.LobbyCardView.transform, "Bronze");
        logic.LobbyCardView.TierText = Scenes.Text("TierText", logic.LobbyCardView.transform, 60f, 0f);
        // Two rope toggles, both at y 44, one at x -160 and one at x 120.
        logic.Ropes = new[] { Scenes.Add<VisibilityToggle>("Rope0", logic.transform, -160f, 44f), Scenes.Add<VisibilityToggle>("Rope1", logic.transform, 120f, 44f) };
        var card = Scenes.Prefab("VIPLoungeCard").AddComponent<VIPLoungeCard>();
        card.CardSprite = Scenes.Sprite("Machine", card.transform, "card");
        card.PlayButton = Scenes.Button("PlayButton", card.transform, 0f, -100f);
        card.TierIcon = Scenes.Sprite("TierIcon", card.transform, "Bronze", 0f, 100f);
        card.Text = Scenes.Text("Teaser", card.transform, 0f, 60f);
        card.ProgressText = Scenes.Text("Progress", card.transform);
        // The card's progress text starts hidden, as on the lobby's machine card.
        card.ProgressText.gameObject.SetActive(false);
        logic.LoungeCardPrefab = card;
    }
}
