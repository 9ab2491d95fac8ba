/*
 * Builds the lobby scene, used for both the Lobby and LobbyLoader names. It creates a tk2d camera,
 * a load target, the UI logic with its dialog manager and hidden options menu, then the
 * LobbyOrthoLogic object with its buttons, counters and effect anchors. The page, daily bonus
 * wheel, flyup text and carousel card prefabs are built here and handed to the lobby and carousel.
 * VIPMemberDialog assembles one dialog prefab, and Map pairs a carousel type with its prefab.
 */
using System.Linq;
using Engine;
using UnityEngine;

/// <summary>
/// The lobby, as LobbyLoader builds it: the camera, the UI with its dialogs and menu, the pages,
/// the carousel, the daily bonus and the prefabs LobbyOrthoLogic makes.
/// </summary>
public static class LobbyScene
{
    public static void Lobby()
    {
        var camera = Scenes.Add<Camera>("Camera");
        var tk2d = camera.gameObject.AddComponent<tk2dCamera>();
        tk2d.nativeResolutionWidth = 1024;
        Scenes.Add<LoadTarget>("LoadTarget");
        var ui = Scenes.Add<UILogic>("UILogic");
        ui.DialogManager = Scenes.Add<DialogManager>("Dialogs", ui.transform);
        var watchToEarn = Scenes.Prefab("WatchToEarnDialog").AddComponent<WatchToEarnDialog>();
        watchToEarn.PlacementText = Scenes.Text("Placement", watchToEarn.transform);
        // DialogManager.CreateDialog looks prefabs up by object name, so WatchToEarnDialog and
        // VIPMemberDialog are the names it must be given.
        ui.DialogManager.Prefabs = new DialogView[] { watchToEarn, VIPMemberDialog() };
        ui.Menu = Scenes.Add<OptionsMenu>("OptionsMenu", ui.transform);
        ui.Menu.MusicToggle = Scenes.Button("MusicToggle", ui.Menu.transform);
        ui.Menu.CloseButton = Scenes.Button("CloseMenu", ui.Menu.transform, 100f, 100f);
        ui.Menu.gameObject.SetActive(false);

        var lobby = Scenes.Add<LobbyOrthoLogic>("Lobby");
        lobby.UIContainer = Scenes.Make("UI", lobby.transform);
        var uiRoot = lobby.UIContainer.transform;
        lobby.ScrollArea = Scenes.Add<tk2dUIScrollableArea>("PageScroll", uiRoot);
        lobby.PageContainer = Scenes.Make("Pages", lobby.ScrollArea.transform).transform;
        // The page scroll's content is the Pages object, the same one kept as PageContainer, so
        // pages placed there are what the area scrolls.
        lobby.ScrollArea.contentContainer = lobby.PageContainer.gameObject;
        lobby.NextPageButton = Scenes.Button("NextPage", uiRoot, 480f, 0f);
        lobby.PrevPageButton = Scenes.Button("PrevPage", uiRoot, -480f, 0f);
        lobby.MenuButton = Scenes.Button("MenuButton", uiRoot, 480f, 300f);
        lobby.DailyBonusButton = Scenes.Button("DailyBonusButton", uiRoot, 240f, -200f);
        lobby.DailyBonusText = Scenes.Text("DailyBonusText", lobby.DailyBonusButton.transform);
        lobby.DailyBonusImage = Scenes.Sprite("DailyBonusImage", lobby.DailyBonusButton.transform, "coins", 0f, 40f);
        lobby.WatchToEarnButton = Scenes.Button("WatchToEarnButton", uiRoot, 240f, -200f);
        lobby.WatchToEarnTimerText = Scenes.Text("WatchToEarnTimerText", lobby.WatchToEarnButton.transform);
        // The watch-to-earn button shares the daily bonus button's position (240, -200) and starts
        // inactive.
        lobby.WatchToEarnButton.gameObject.SetActive(false);
        lobby.VIPPassButton = Scenes.Button("VIPPassButton", uiRoot, -400f, 300f);
        lobby.DailyBonusCoinEmitter = Scenes.Add<DooberEmitter>("CoinEmitter", uiRoot, 240f, -160f);
        // One emitter serves both roles, so credits and daily bonus coins come from the same
        // point.
        lobby.CreditEmitter = lobby.DailyBonusCoinEmitter;
        lobby.CreditView = Scenes.Add<CreditView>("Credits", uiRoot, 0f, 300f);
        lobby.CreditView.Text = lobby.CreditView.gameObject.AddComponent<tk2dTextMesh>();
        lobby.LevelView = Scenes.Add<LevelView>("Level", uiRoot, -300f, 300f);
        lobby.LevelView.Text = lobby.LevelView.gameObject.AddComponent<tk2dTextMesh>();
        lobby.WheelContainer = Scenes.Make("WheelContainer", lobby.transform).transform;
        // The as cast leaves Music null if Audio/LobbyMusic is missing or is not an AudioClip.
        lobby.Music = Resources.Load("Audio/LobbyMusic") as AudioClip;

        lobby.DailyBonusVFX = Scenes.Make("DailyBonusVFX", uiRoot, 240f, -200f);
        lobby.GiftingVFX = Scenes.Make("GiftingVFX", uiRoot, -240f, -200f);
        lobby.VIPVFX = Scenes.Make("VIPVFX", uiRoot, -400f, 300f);
        lobby.BackgroundShimmerVFX = Scenes.Prefab("Shimmer");
        lobby.DailyBonusAnimationPrefab = Scenes.Prefab("DailyBonusCoins");
        // The same prefab serves as both the daily bonus coin animation and the credit win effect.
        lobby.CreditWinPrefab = lobby.DailyBonusAnimationPrefab;
        lobby.FlyupTextPrefab = Scenes.Prefab("Flyup").AddComponent<FlyupText>();
        lobby.FlyupTextPrefab.Text = lobby.FlyupTextPrefab.gameObject.AddComponent<tk2dTextMesh>();

        var page = Scenes.Prefab("Page").AddComponent<LobbyPage>();
        page.CardSpacing = 250f;
        page.Shine = Scenes.Make("Shine", page.transform);
        page.Shine.SetActive(false);
        // The machine card is built by Button, so it carries a sprite named MachineCard and a
        // tk2dUIItem. It starts as a root object and is passed to FrameLoop.MakePrefab directly
        // rather than made through Scenes.Prefab.
        page.CardPrefab = Scenes.Button("MachineCard", null).gameObject.AddComponent<DownloadableLobbyCard>();
        FrameLoop.MakePrefab(page.CardPrefab.gameObject);
        page.CardPrefab.ProgressText = Scenes.Text("Progress", page.CardPrefab.transform);
        // The progress text starts hidden; DownloadableLobbyCard shows it only between
        // ShowDownloadProgress and EndDownloadProgress.
        page.CardPrefab.ProgressText.gameObject.SetActive(false);
        lobby.LobbyPagePrefab = page;

        var wheel = Scenes.Prefab("DailyBonusWheel").AddComponent<LobbyWheel>();
        wheel.Wheel = Scenes.Sprite("WheelDisc", wheel.transform, "wheel").transform;
        // The four payout labels are children of the wheel disc, so they turn with it.
        wheel.PayoutLabels = Enumerable.Range(0, 4).Select(i => Scenes.Text("Payout" + i, wheel.Wheel)).ToArray();
        wheel.SpinButton = Scenes.Button("SpinWheel", wheel.transform, 0f, -300f);
        wheel.BackToLobbyButton = Scenes.Button("BackToLobby", wheel.transform, -400f, 300f);
        // The wheel has its own CreditView, separate from the lobby's.
        wheel.CreditView = Scenes.Add<CreditView>("WheelCredits", wheel.transform, 0f, 300f);
        wheel.CreditView.Text = wheel.CreditView.gameObject.AddComponent<tk2dTextMesh>();
        lobby.LobbyWheelPrefab = wheel;

        var carousel = Scenes.Add<LobbyCarousel>("Carousel", uiRoot, 0f, -300f);
        carousel.ScrollArea = Scenes.Add<tk2dUIScrollableArea>("CarouselScroll", carousel.transform);
        // The carousel's content is a fresh child of its scroll area, and nothing else keeps a
        // reference to it.
        carousel.ScrollArea.contentContainer = Scenes.Make("CarouselContent", carousel.ScrollArea.transform);
        carousel.LeftScrollArrow = Scenes.Button("CarouselLeft", carousel.transform, -60f, 0f);
        carousel.RightScrollArrow = Scenes.Button("CarouselRight", carousel.transform, 60f, 0f);
        var promo = Scenes.Prefab("CrossPromoCard").AddComponent<CarouselCrossPromoLogic>();
        promo.Image = Scenes.Sprite("PromoImage", promo.transform, "blank");
        promo.Button = promo.gameObject.AddComponent<tk2dUIItem>();
        var sale = Scenes.Prefab("SaleCard").AddComponent<SaleLobbyLogic>();
        sale.SaleButton = Scenes.Button("SaleButton", sale.transform);
        // The carousel picks a prefab per CarouselType from these pairs. Plain machine cards get
        // an empty prefab, cross-promos get the card with an image and button, and sales get the
        // card with a sale button.
        carousel.PrefabMapping = new[]
        {
            Map(CarouselType.Card, Scenes.Prefab("MachineCarouselCard")),
            Map(CarouselType.CrossPromo, promo.gameObject),
            Map(CarouselType.Sale, sale.gameObject),
        };
        lobby.Carousel = carousel;
    }

    /// <summary>
    /// Builds the VIP member dialog prefab: two sliced-sprite backings, a tier icon and close
    /// button, an intro view and a main view. Each view is a plain object whose children hold its
    /// texts and buttons.
    /// </summary>
    private static VIPMemberDialog VIPMemberDialog()
    {
        var card = Scenes.Prefab("VIPMemberDialog").AddComponent<VIPMemberDialog>();
        var transform = card.transform;
        card.BackgroundSprite = Scenes.Make("CardBackground", transform).AddComponent<tk2dSlicedSprite>();
        card.BackOfCardSprite = Scenes.Make("CardBack", transform).AddComponent<tk2dSlicedSprite>();
        card.Icon = Scenes.Sprite("TierIcon", transform, "Bronze", 0f, 200f);
        card.CloseButton = Scenes.Button("CloseCard", transform, 300f, 200f);
        card.IntroView = new VIPIntroView { View = Scenes.Make("Intro", transform) };
        card.IntroView.BannerText1 = Scenes.Text("Banner1", card.IntroView.View.transform);
        card.IntroView.BannerText2 = Scenes.Text("Banner2", card.IntroView.View.transform, 0f, -40f);
        card.IntroView.ContinueButton = Scenes.Button("Continue", card.IntroView.View.transform, 0f, -150f);
        var main = Scenes.Make("Main", transform).transform;
        // The main view's exclusive-content column sits 250 units right of the main view's centre.
        card.MainView = new VIPMainView { View = main.gameObject, ExclusiveContentColumn = Scenes.Make("Exclusive", main, 250f, 0f) };
        card.MainView.LevelName = Scenes.Text("LevelName", main, 0f, 150f);
        card.MainView.PointsText = Scenes.Text("PointsText", main, 0f, 110f);
        card.MainView.CurrentLevelIcon = Scenes.Sprite("CurrentLevelIcon", main, "Bronze", -200f, 70f);
        card.MainView.NextLevelIcon = Scenes.Sprite("NextLevelIcon", main, "Silver", 200f, 70f);
        card.MainView.ProgressBarSprite = Scenes.Make("ProgressBar", main, 0f, 70f).AddComponent<tk2dClippedSprite>();
        card.MainView.Lines = Enumerable.Range(0, 5).Select(i =>
        {
            var line = Scenes.Add<VIPInfoLine>("Line" + i, main, 0f, i * -40f);
            line.Icon = Scenes.Sprite("Icon", line.transform, "blank");
            line.LevelName = Scenes.Text("Name", line.transform, 40f);
            line.PointsRequiredText = Scenes.Text("Points", line.transform, 120f);
            line.CreditBonusText = Scenes.Text("CreditBonus", line.transform, 200f);
            line.DailyBonusText = Scenes.Text("DailyBonus", line.transform, 280f);
            line.BackingHighlight = Scenes.Make("Highlight", line.transform);
            return line;
        }).ToArray();
        return card;
    }

    /// <summary>
    /// Pairs a carousel type with its prefab for the carousel's PrefabMapping array.
    /// </summary>
    private static LobbyCarousel.CarouselPrefabMap Map(CarouselType type, GameObject prefab)
    {
        return new LobbyCarousel.CarouselPrefabMap { CarouselType = type, Prefab = prefab };
    }
}
