// The scenes built in code: 0 the splash, 1 the game; and the PluginsManager prefab in Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using LanvaRa;
using LanvaRa.Solitaire;
using LanvaRa.Solitaire.Spider;
using LanvaRa.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Host.Build;

namespace Host
{
    public static class Scenes
    {
        public static readonly Vector2 CardSize = new Vector2(1f, 1.4f);
        private const float PileSpacing = 1.1f;
        private const float WindowHeight = 1920 - 188;

        private static readonly string[] Ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
        private static readonly string[] Suits = { "♥", "♦", "♣", "♠" };

        /// <summary>
        /// Registers both scene builders and the PluginsManager prefab; call after Engine.Reset.
        /// </summary>
        public static void Register()
        {
            SceneManager.Register(0, BuildSplash);
            SceneManager.Register(1, BuildGame);

            var audience = new GameObject("OneAudience");
            Resources.Register("Prefabs/OneAudience", audience);
            var oneAudience = audience.AddComponent<OneAudienceUnity>();

            var go = new GameObject("PluginsManager");
            Resources.Register("Singletons/PluginsManager", go);
            var plugins = go.AddComponent<PluginsManager>();
            var profile = ScriptableObject.CreateInstance<ProjectProfile>();
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ProjectProfile").text, profile);
            Set(plugins, "_profile", profile);
            Set(plugins, "_oneAudiencePrefab", oneAudience);
            Set(plugins, "_testDevicesIds", new List<string>());
            Set(plugins, "_targetFps", 30);
            Set(plugins, "_screenHeightSmall", 400f);
            Set(plugins, "_screenHeightMedium", 720f);
            Set(plugins, "_bannerHeightSmall", 32f);
            Set(plugins, "_bannerHeightMedium", 50f);
            Set(plugins, "_bannerHeightBig", 90f);
        }

        #region Splash
        private static void BuildSplash()
        {
            var root = Root("Splash");
            Obj("Main Camera", root.transform, new Vector3(0, 0, -10)).AddComponent<Camera>();

            var ui = Canvas(root.transform);
            var splash = Window<SplashScreenWindow>(ui.transform, true);
            var background = Stretch("Background", splash.transform).gameObject.AddComponent<Image>();
            Text("Loading", splash.transform, "LOADING_LABEL");
            Set(splash, "_splashScreenDelay", 1.5f);
            Set(splash, "_chartboostTimeout", 3f);
            Set(splash, "_backgroundImage", background);
            Set(splash, "_backgroundSprites", new List<Sprite>());
            Set(splash, "_cardBackgrounds", new List<Image>());
            Set(splash, "_cardBackgroundsSprites", new List<Sprite>());
            Set(splash, "_suits", new List<Image>());
            Set(splash, "_suitsSprites", new List<Sprite>());
            Set(ui, "_windowsBase", new List<UIWindow> { splash });

            root.SetActive(true);
        }
        #endregion

        #region Game
        private static void BuildGame()
        {
            var root = Root("Game").transform;
            var prefabs = Obj("Prefabs", root);
            prefabs.SetActive(false);

            var cameraObject = Obj("Main Camera", root, new Vector3(0, 0, -10));
            var camera = cameraObject.AddComponent<Camera>();
            camera.orthographic = true;
            var cameraFit = cameraObject.AddComponent<CameraFit>();
            Set(cameraFit, "_portraitWidth", 11.2f);
            Set(cameraFit, "_landscapeWidth", 16f);
            Set(cameraFit, "_camera", camera);

            var backgroundRenderer = Obj<SpriteRenderer>("Background", root, new Vector3(0, 0, 10));
            backgroundRenderer.sprite = Sprite("background");
            var background = backgroundRenderer.gameObject.AddComponent<BackgroundBehaviour>();
            Set(background, "_cameraFit", cameraFit);
            Set(background, "_renderer", backgroundRenderer);

            var eventSystem = Obj<EventSystem>("EventSystem", root);
            Set(eventSystem.gameObject.AddComponent<PhysicalDragThreshold>(), "_eventSystem", eventSystem);

            Obj<AutoChangeCultureInfo>("Localization", root);
            var bridge = Obj<InAppBrowserBridge>("InAppBrowser", root);
            bridge.gameObject.AddComponent<JSExecute>();

            var timer = Obj<Timer>("Timer", root);
            var hint = Obj<Hint>("Hint", root);
            Set(hint, "_hintCardsZOffset", 2f);

            var boardManager = Obj<BoardManager>("BoardManager", root);
            Set(boardManager, "_cardPrefab", CardPrefab(prefabs.transform));
            Set(boardManager, "_cardDecks", new[] { Deck("Big", true, prefabs.transform), Deck("Normal", false, prefabs.transform) });
            Set(boardManager, "_cardsCreatePosition", Vector3.zero);

            var deckPlaceManager = Board(root, cameraFit, timer, hint, boardManager);
            Set(Obj<TouchInput>("TouchInput", root), "_deckPlaceManager", deckPlaceManager);

            Windows(root, deckPlaceManager);

            root.gameObject.SetActive(true);
        }

        private static DeckPlaceManager Board(Transform root, CameraFit cameraFit, Timer timer, Hint hint, BoardManager boardManager)
        {
            var portrait = Positions(new Vector3(0, 0, 0), new Vector3(-4.55f, 0, 0), new Vector3(0, -2f, 1), new Vector3(1.1f, 0, 0));
            var landscape = Positions(new Vector3(0, 0, 0), new Vector3(6.6f, 0, 0), new Vector3(0, -1.5f, 1), new Vector3(-6.6f, 0, 0));

            var board = Obj("Board", root);
            var deckPlaceManager = board.AddComponent<DeckPlaceManager>();

            var piles = Obj<DeckPlaceSetPos>("Piles", board.transform);
            Set(piles, "_distance", PileSpacing);
            int[] startCounts = { 6, 6, 6, 6, 5, 5, 5, 5, 5, 5 };
            for (int i = 0; i < startCounts.Length; i++)
            {
                var pile = Pile<SpiderDeckPlaceController>("Pile" + (i + 1), piles.transform, new Vector3(PileSpacing * i - (startCounts.Length - 1) * PileSpacing / 2, 0, 0), true);
                Set(pile, "_startCardCount", startCounts[i]);
            }

            var rows = Obj<DealOnePlaceSetPos>("DealRows", board.transform, Get<Vector3>(portrait, "_dealOneDeckPos"));
            Set(rows, "_portraitDistance", 0.2f);
            Set(rows, "_landscapeDistance", 0.2f);
            Set(rows, "_screenMode", Orientation.Portrait);
            Set(rows, "_portraitColliderSize", new Vector2(4.6f, 1.5f));
            Set(rows, "_landscapeColliderSize", new Vector2(1f, 3.4f));
            for (int i = 0; i < 5; i++)
            {
                var row = Pile<DealOneDeckPlaceController>("Row" + (i + 1), rows.transform, new Vector3(0.2f * i - 0.4f, 0, 0.1f * i), false);
                Set(row, "_collider", row.GetComponent<BoxCollider2D>());
            }

            Pile<DealDeckPlaceController>("Stock", board.transform, Get<Vector3>(portrait, "_dealDeckPos"), false);

            var place = Obj<SpriteRenderer>("Foundations", board.transform, Get<Vector3>(portrait, "_winDeckPos"));
            place.sprite = Sprite("foundations");
            var foundations = place.gameObject.AddComponent<WinDeckPlaceManager>();
            Set(foundations, "_screenMode", Orientation.Portrait);
            Set(foundations, "_portraitDistance", 1.1f);
            Set(foundations, "_landscapeDistance", -0.35f);
            Set(foundations, "_place", place);
            Set(foundations, "_portraitPlaceSize", new Vector2(8.8f, 1.5f));
            Set(foundations, "_landscapePlaceSize", new Vector2(1.5f, 3.9f));
            for (int i = 0; i < 8; i++)
            {
                Pile<WinDeckPlaceController>("F" + (i + 1), foundations.transform, new Vector3(1.1f * i - 3.85f, 0, 0), false);
            }

            var order = new List<int>();
            for (int i = 0; i < 104; i++) order.Add(i % 52);
            Set(deckPlaceManager, "_previousDealCardsOrder", order);
            Set(deckPlaceManager, "_portraitDeckPositions", portrait);
            Set(deckPlaceManager, "_landscapeDeckPositions", landscape);
            Set(deckPlaceManager, "_spiderTransform", piles.transform);
            Set(deckPlaceManager, "_dealOneSetPos", rows);
            Set(deckPlaceManager, "_hint", hint);
            Set(deckPlaceManager, "_boardManager", boardManager);
            Set(deckPlaceManager, "_mainCamera", cameraFit);
            Set(deckPlaceManager, "_cardSize", CardSize);
            Set(deckPlaceManager, "_timer", timer);
            return deckPlaceManager;
        }

        /// <summary>
        /// DeckPlaceManager's private DeckPositions: X and Z of each part; Y is worked out at run time.
        /// </summary>
        private static object Positions(Vector3 spider, Vector3 dealOne, Vector3 deal, Vector3 win)
        {
            var type = typeof(DeckPlaceManager).GetNestedType("DeckPositions", BindingFlags.NonPublic);
            var positions = Activator.CreateInstance(type, true);
            Set(positions, "_spiderDeckPos", spider);
            Set(positions, "_dealOneDeckPos", dealOne);
            Set(positions, "_dealDeckPos", deal);
            Set(positions, "_winDeckPos", win);
            return positions;
        }

        /// <summary>
        /// A pile: its collider, view and controller. Tableau piles fan their cards down; the others stack them.
        /// </summary>
        private static T Pile<T>(string name, Transform parent, Vector3 position, bool fan) where T : DeckPlaceController
        {
            var go = Obj(name, parent, position);
            var collider = go.AddComponent<BoxCollider2D>();
            collider.size = CardSize;
            var view = go.AddComponent<DeckPlaceView>();
            var stack = new Vector3(0, 0, -0.01f);
            Set(view, "_cardOffset", fan ? new Vector3(0, -0.35f, -0.01f) : stack);
            Set(view, "_faceDownCardOffset", fan ? new Vector3(0, -0.15f, -0.01f) : stack);
            Set(view, "_minCompressedCardOffset", fan ? new Vector3(0, -0.1f, -0.01f) : stack);
            Set(view, "_downCardDistance", 2.4f);
            if (fan) Set(view, "_collider", collider);
            var pile = go.AddComponent<T>();
            Set(pile, "_view", view);
            Set(pile, "_showOnlyUpperCard", !fan);
            return pile;
        }

        private static CardView CardPrefab(Transform prefabs)
        {
            var card = Obj("Card", prefabs);
            var back = card.AddComponent<SpriteRenderer>();
            var collider = card.AddComponent<BoxCollider2D>();
            collider.size = CardSize;
            var sortingGroup = card.AddComponent<SortingGroup>();
            var view = card.AddComponent<CardView>();
            var drag = card.AddComponent<DragCard>();
            Set(view, "_dragCard", drag);
            Set(view, "_back", back);
            Set(view, "_collider", collider);
            Set(drag, "_cardView", view);
            Set(drag, "_sortingGroup", sortingGroup);
            return view;
        }

        /// <summary>
        /// A card art set: 13 fronts (index = rank) and blank sprites named for what they show.
        /// The big set has no face pictures.
        /// </summary>
        private static CardDeck Deck(string name, bool big, Transform prefabs)
        {
            var fronts = Ranks.Select(rank => Front("Front " + rank + " (" + name + ")", prefabs, !big)).ToList();

            var sprites = new CardSprites();
            Set(sprites, "_ranksSprites", Ranks.Select(Sprite).ToList());
            Set(sprites, "_suitsSprites", Suits.Select(Sprite).ToList());
            Set(sprites, "_facesSprites", Suits.Select(suit =>
            {
                var faces = new CardSprites.FacesList();
                Set(faces, "_ranks", Ranks.Select(rank => Sprite("face " + rank + suit)).ToList());
                return faces;
            }).ToList());
            Set(sprites, "_ranksColors", new List<Color> { new Color(0.8f, 0f, 0f, 1f), Color.black });
            Set(sprites, "_backsSprites", new List<Sprite> { Sprite(big ? "back (big)" : "back") });

            var deck = ScriptableObject.CreateInstance<CardDeck>();
            deck.name = name;
            Set(deck, "_prefabs", fronts);
            Set(deck, "_sprites", sprites);
            return deck;
        }

        private static FrontView Front(string name, Transform prefabs, bool withFace)
        {
            var go = Obj(name, prefabs);
            var front = go.AddComponent<FrontView>();
            var rank = Obj<RankView>("Rank", go.transform, new Vector3(-0.3f, 0.5f, -0.001f));
            Set(rank, "_rank", rank.gameObject.AddComponent<SpriteRenderer>());
            var suit = Obj<SuitView>("Suit", go.transform, new Vector3(0.3f, 0.5f, -0.001f));
            Set(suit, "_suit", suit.gameObject.AddComponent<SpriteRenderer>());
            var faces = new List<FaceView>();
            if (withFace)
            {
                var face = Obj<FaceView>("Face", go.transform, new Vector3(0, -0.1f, -0.001f));
                Set(face, "_face", face.gameObject.AddComponent<SpriteRenderer>());
                faces.Add(face);
            }
            var overlay = Obj<SpriteRenderer>("Overlay", go.transform, new Vector3(0, 0, -0.002f));
            overlay.sprite = Sprite("overlay");
            overlay.gameObject.SetActive(false);
            Set(front, "_rankView", rank);
            Set(front, "_suitView", suit);
            Set(front, "_faceViews", faces);
            Set(front, "_overlay", overlay.gameObject);
            return front;
        }
        #endregion

        #region UI
        /// <summary>
        /// The root canvas at the screen's size, in pixels from the bottom-left corner, with the UIManager.
        /// </summary>
        private static UIManager Canvas(Transform parent)
        {
            var rect = UI("Canvas", parent, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, new Vector2(Screen.width, Screen.height));
            var canvas = rect.gameObject.AddComponent<Canvas>();
            var ui = rect.gameObject.AddComponent<UIManager>();
            Set(ui, "_rootCanvas", canvas);
            return ui;
        }

        /// <summary>
        /// A window anchored to the bottom edge; an overlay one gets a backdrop behind it and starts
        /// parked below the screen.
        /// </summary>
        private static T Window<T>(Transform canvas, bool fullscreen) where T : UIWindow
        {
            UIFade fade = fullscreen ? null : Fade(canvas);
            var rect = fullscreen
                ? UI(typeof(T).Name, canvas, Vector2.zero, Vector2.one, new Vector2(0.5f, 0f), Vector2.zero, Vector2.zero)
                : UI(typeof(T).Name, canvas, Vector2.zero, new Vector2(1f, 0f), new Vector2(0.5f, 0f), new Vector2(0, -WindowHeight), new Vector2(0, WindowHeight));
            var window = rect.gameObject.AddComponent<T>();
            Set(window, "_mode", fullscreen ? WindowMode.Fullscreen : WindowMode.Overlay);
            Set(window, "_ignoreBanner", fullscreen);
            Set(window, "_fade", fade);
            return window;
        }

        private static UIFade Fade(Transform canvas)
        {
            var rect = Stretch("Backdrop", canvas);
            var image = rect.gameObject.AddComponent<Image>();
            image.color = new Color(0f, 0f, 0f, 0f);
            image.raycastTarget = false;
            var button = rect.gameObject.AddComponent<Button>();
            var fade = rect.gameObject.AddComponent<UIFade>();
            Set(fade, "_image", image);
            button.onClick.AddListener(fade.HandleButtonClicked);
            return fade;
        }

        private static UILabel Label(string name, Transform parent, string term, string value, Vector2 anchor, Vector2 position)
        {
            var rect = UI(name, parent, anchor, anchor, anchor, position, new Vector2(300, 50));
            var label = rect.gameObject.AddComponent<UILabel>();
            Set(label, "_title", Text("Title", rect, term));
            Set(label, "_value", Text("Value", rect, null, value));
            return label;
        }

        private static void Anchor(Component control, float from, float to)
        {
            var rect = (RectTransform)control.transform;
            rect.anchorMin = new Vector2(from, 0f);
            rect.anchorMax = new Vector2(to, 1f);
            rect.sizeDelta = new Vector2(-10, -10);
        }

        private static void Windows(Transform root, DeckPlaceManager deckPlaceManager)
        {
            var ui = Canvas(root);
            var canvas = ui.transform;

            var hud = Hud(canvas, deckPlaceManager);

            var pause = Window<PauseWindow>(canvas, false);
            Set(pause, "_resumeButton", Button("Resume", pause.transform, "RESUME_BUTTON", pause.OnResumeButtonClicked).gameObject);
            Set(pause, "_cancelButton", Button("Cancel", pause.transform, "CANCEL_BUTTON", pause.OnResumeButtonClicked).gameObject);
            Button("NewDeal", pause.transform, "RANDOM_SHUFFLE_BUTTON", () => pause.OnDealButtonClicked((int)DealType.Random));
            Set(pause, "_replayButton", Button("Restart", pause.transform, "RESTART_BUTTON", () => pause.OnDealButtonClicked((int)DealType.Restart)).gameObject);
            Set(pause, "_deckPlaceManager", deckPlaceManager);

            var settings = Settings(canvas, deckPlaceManager);

            var statistics = Window<StatisticsWindow>(canvas, false);
            Text("Title", statistics.transform, "STATISTICS_TITLE");
            var rows = new List<UIRow>();
            var modes = new[] { ("OneSuit", "DEAL_ONE_SUIT_LABEL"), ("TwoSuits", "DEAL_TWO_SUITS_LABEL"), ("FourSuits", "DEAL_FOUR_SUITS_LABEL") };
            var figures = new[]
            {
                ("TotalWins", "STATS_WINS_LABEL"), ("TotalLosses", "STATS_LOSSES_LABEL"), ("FormattedRate", "STATS_RATE_LABEL"),
                ("TotalWinsWithoutUndo", "STATS_WINS_WO_UNDO_LABEL"), ("HighScore", "STATS_HIGH_SCORE_LABEL"),
                ("AverageScore", "STATS_AVERAGE_SCORE_LABEL"), ("FormattedBestTime", "STATS_BEST_TIME_LABEL"),
                ("FormattedAverageTime", "STATS_AVERAGE_TIME_LABEL"), ("FormattedWorstTime", "STATS_WORST_TIME_LABEL"),
                ("LeastMoves", "STATS_LEAST_MOVES_LABEL"), ("MostMoves", "STATS_MOST_MOVES_LABEL"),
                ("AverageMoves", "STATS_AVERAGE_MOVES_LABEL"), ("StreakCurrent", "STATS_CURRENT_STREAK_LABEL"),
                ("StreakBest", "STATS_BEST_STREAK_LABEL")
            };
            foreach (var (mode, modeTerm) in modes)
            {
                var section = UI(mode, statistics.transform);
                Text("Title", section, modeTerm);
                foreach (var (property, term) in figures)
                {
                    var rowRect = UI(property, section);
                    Text("Title", rowRect, term);
                    var row = rowRect.gameObject.AddComponent<UIRow>();
                    Set(row, "_valueLabel", Text("Value", rowRect));
                    Set(row, "_propertyName", mode + "." + property);
                    rows.Add(row);
                }
            }
            Button("Reset", statistics.transform, "RESET_BUTTON", statistics.OnResetButtonClicked);
            Button("Achievements", statistics.transform, "ACHIEVEMENTS_LABEL", statistics.OnAchievementsButtonClicked);
            Button("Leaderboards", statistics.transform, "LEADERBOARDS_LABEL", statistics.OnLeaderboardsButtonClicked);
            Button("Done", statistics.transform, "DONE_BUTTON", statistics.OnDoneButtonClicked);
            Set(statistics, "_rows", rows);
            Set(statistics, "_deckPlaceManager", deckPlaceManager);

            var win = Window<WinWindow>(canvas, false);
            Text("Title", win.transform, "CONGRATS_TITLE");
            Set(win, "_dealLabel", Text("Deal", win.transform));
            var header = UI("Header", win.transform);
            Text("Current", header, "CURRENT_LABEL");
            Text("Best", header, "BEST_LABEL");
            foreach (var (row, term) in new[] { ("Score", "SCORE_LABEL"), ("Time", "TIME_LABEL"), ("Moves", "MOVES_LABEL") })
            {
                var rowRect = UI(row, win.transform);
                Text("Title", rowRect, term);
                Set(win, "_current" + row + "Label", Text("Current", rowRect));
                Set(win, "_best" + row + "Label", Text("Best", rowRect));
            }
            Button("NewGame", win.transform, "PLAY_BUTTON", win.OnNewGameButtonClicked);
            Button("Share", win.transform, "SHARE_BUTTON", win.OnShareButtonClicked);
            Button("Done", win.transform, "DONE_BUTTON", win.OnDoneButtonClicked);
            Set(win, "_deckPlaceManager", deckPlaceManager);

            var tutorial = Window<TutorialWindow>(canvas, false);
            Text("Title", tutorial.transform, "TUTORIAL_TITLE");
            Text("Body", tutorial.transform, "TUTORIAL_TEXT");
            Button("LetsPlay", tutorial.transform, "LETS_PLAY_BUTTON", tutorial.OnLetsPlayButtonClicked);

            var scoring = Window<ScoringWindow>(canvas, false);
            Text("Title", scoring.transform, "SCORING_TITLE");
            Set(scoring, "_sizeFitter", Text("Body", scoring.transform, "SCORING_BODY").gameObject.AddComponent<ContentSizeFitter>());
            Button("Done", scoring.transform, "DONE_BUTTON", scoring.OnDoneButtonClicked);

            var alert = Window<AlertWindow>(canvas, false);
            Set(alert, "_titleLabel", Text("Title", alert.transform));
            Set(alert, "_bodyLabel", Text("Body", alert.transform));
            var ok = Button("Ok", alert.transform, null, alert.HandleOkButtonClicked);
            var cancel = Button("Cancel", alert.transform, null, alert.HandleCancelButtonClicked);
            Set(alert, "_okButton", LabelledButton(ok));
            Set(alert, "_cancelButton", LabelledButton(cancel));
            Set(alert, "_deckManager", deckPlaceManager);

            Set(ui, "_windowsBase", new List<UIWindow> { hud, pause, settings, statistics, win, tutorial, scoring, alert });
        }

        /// <summary>
        /// A UIButton on a button, showing the text it is given.
        /// </summary>
        private static UIButton LabelledButton(Button button)
        {
            var uiButton = button.gameObject.AddComponent<UIButton>();
            Set(uiButton, "_label", Text("Label", button.transform));
            return uiButton;
        }

        private static HudWindow Hud(Transform canvas, DeckPlaceManager deckPlaceManager)
        {
            var hud = Window<HudWindow>(canvas, true);
            var t = hud.transform;

            var top = new Vector2(0.5f, 1f);
            var banner = UI("Banner", t, top, top, top, Vector2.zero, new Vector2(1080, 180));
            var bannerLabel = Text("Label", banner, "BANNER_TEXT");

            var score = Label("Score", t, "SCORE_LABEL", "0", Vector2.zero, new Vector2(20, 110));
            var labels = UI("LabelsPanel", t, Vector2.zero, new Vector2(1f, 0f), new Vector2(0.5f, 0f), new Vector2(0, 160), new Vector2(0, 50));
            var labelsPanel = labels.gameObject.AddComponent<UIElement>();
            var time = Label("Time", labels, "TIME_LABEL", "00:00", Vector2.zero, new Vector2(20, 0));
            var moves = Label("Moves", labels, "MOVES_LABEL", "0", new Vector2(1f, 0f), new Vector2(-20, 0));

            var hintText = UI("HintText", t).gameObject.AddComponent<UIHintText>();
            Set(hintText, "_hintText", Text("Text", hintText.transform));

            var panel = UI("BottomPanel", t, Vector2.zero, new Vector2(1f, 0f), new Vector2(0.5f, 0f), Vector2.zero, new Vector2(0, 100));
            var bottomPanel = panel.gameObject.AddComponent<UIElement>();
            panel.gameObject.AddComponent<NonDrawingGraphic>();
            Anchor(Button("Settings", panel, "SETTINGS_BUTTON", hud.OnSettingsButtonClicked), 0f, 0.2f);
            Anchor(Button("Statistics", panel, "STATISTICS_BUTTON", hud.OnStatisticsButtonClicked), 0.2f, 0.4f);
            Anchor(Button("Play", panel, "PLAY_BUTTON", hud.OnPlayButtonClicked), 0.4f, 0.6f);
            Anchor(Button("Hint", panel, "HINT_BUTTON", hud.OnHintButtonClicked), 0.6f, 0.8f);
            Anchor(Button("Undo", panel, "UNDO_BUTTON", hud.OnUndoButtonClicked), 0.8f, 1f);

            var deckButton = (RectTransform)Button("Deck", t, null, hud.OnPlayButtonClicked, 100, 140).transform;
            deckButton.anchorMin = deckButton.anchorMax = Vector2.zero;

            Set(hud, "_delayBeforeTutorial", 0.5f);
            Set(hud, "_rootCanvas", (RectTransform)canvas);
            Set(hud, "_bannerPlaceholder", banner);
            Set(hud, "_bannerPlaceholderLabel", bannerLabel);
            Set(hud, "_labelsPanel", labelsPanel);
            Set(hud, "_bottomPanel", bottomPanel);
            Set(hud, "_score", score);
            Set(hud, "_timer", time);
            Set(hud, "_moves", moves);
            Set(hud, "_deckPlaceManager", deckPlaceManager);
            Set(hud, "_hintText", hintText);
            Set(hud, "_deck", deckPlaceManager.GetComponentInChildren<DealDeckPlaceController>(true).transform);
            Set(hud, "_deckButton", deckButton);
            return hud;
        }

        private static SettingsWindow Settings(Transform canvas, DeckPlaceManager deckPlaceManager)
        {
            var settings = Window<SettingsWindow>(canvas, false);
            var t = settings.transform;
            Text("Title", t, "SETTINGS_TITLE");

            var game = UI("Game", t);
            Text("Title", game, "SECTION_GENERAL_TITLE");
            var suits = UI("Suits", game).gameObject.AddComponent<UISegmentControl>();
            Text("Title", suits.transform, "SUITS_NUMBER_LABEL");
            var segments = new List<UISegmentElement>();
            foreach (var (name, value, term) in new[] { ("OneSuit", 1, "DEAL_ONE_SUIT_LABEL"), ("TwoSuits", 2, "DEAL_TWO_SUITS_LABEL"), ("FourSuits", 4, "DEAL_FOUR_SUITS_LABEL") })
            {
                var button = Button(name, suits.transform, term, null);
                var segment = button.gameObject.AddComponent<UISegmentElement>();
                Set(segment, "_value", value);
                Set(segment, "_button", button);
                Set(segment, "_label", button.GetComponentInChildren<TextMeshProUGUI>(true));
                Set(segment, "_textNormalColor", Color.black);
                Set(segment, "_textSelectedColor", Color.white);
                segments.Add(segment);
            }
            Set(suits, "_elements", segments);
            Set(settings, "_suitsNumber", suits);
            Set(settings, "_unrestrictedDealToggle", Toggle("UnrestrictedDeal", game, "UNRES_DEAL_LABEL"));
            Set(settings, "_unrestrictedUndoToggle", Toggle("UnrestrictedUndo", game, "UNRES_UNDO_LABEL"));
            Set(settings, "_autoHintsToggle", Toggle("AutoHints", game, "AUTOHINT_LABEL"));
            Set(settings, "_soundsToggle", Toggle("Sounds", game, "SOUNDS_LABEL"));

            var appearance = UI("Appearance", t);
            Text("Title", appearance, "SECTION_APPEARANCE_TITLE");
            Set(settings, "_bigCardsToggle", Toggle("BigCards", appearance, "BIG_CARDS_LABEL"));
            Set(settings, "_highlightCardsToggle", Toggle("Highlight", appearance, "CARD_HIGHLIGHTING_LABEL"));
            Set(settings, "_timeMovesToggle", Toggle("TimeMoves", appearance, "TIME_MOVES_LABEL"));
            var language = UI("Language", appearance);
            language.gameObject.AddComponent<Image>();
            language.gameObject.AddComponent<Dropdown>();
            language.gameObject.AddComponent<SetLanguageDropdown>();
            Text("Label", language, "LANGUAGE_LABEL");

            var info = UI("Info", t);
            Text("Title", info, "SECTION_INFO_TITLE");
            Button("Tutorial", info, "TUTORIAL_TITLE", settings.OnTutorialButtonClicked);
            Button("Scoring", info, "SCORING_TITLE", settings.OnScoringButtonClicked);
            Button("Rate", info, "RATE_GAME_BUTTON", settings.OnRateButtonClicked);
            Button("Support", info, "SUPPORT_BUTTON", settings.OnCustomerSupportButtonClicked);
            Button("Privacy", info, "PRIVACY_BUTTON", settings.OnPrivacyPolicyButtonClicked);
            var removeAds = Button("RemoveAds", info, "REMOVE_ADS_BUTTON", settings.OnRemoveAdsButtonClicked);
            var removeAdsButton = removeAds.gameObject.AddComponent<UIButton>();
            Set(removeAdsButton, "_label", removeAds.GetComponentInChildren<TextMeshProUGUI>(true));
            Set(settings, "_removeAdsButton", removeAdsButton);
            Button("MoreGames", info, "MORE_GAMES_BUTTON", settings.OnMoreGamesButtonClicked);

            var social = UI("Social", t);
            Text("Title", social, "SECTION_SOCIAL_TITLE");
            Button("Like", social, "FB_LIKE_BUTTON", settings.OnLikeButtonClicked);
            Button("Follow", social, "TWITTER_FOLLOW_BUTTON", settings.OnFollowButtonClicked);
            Button("Invite", social, "INVITE_BUTTON", settings.OnInviteButtonClicked);

            var browser = UI("Browser", t).gameObject.AddComponent<BrowserOpener>();
            Text("Title", browser.transform, null, "In-app browser");
            Button("OpenPage", browser.transform, null, browser.OnButtonClicked);
            Text("Label", browser.transform.Find("OpenPage"), null, "Open page");
            Button("ClearCache", browser.transform, null, browser.OnClearCacheClicked);
            Text("Label", browser.transform.Find("ClearCache"), null, "Clear cache");

            var version = Text("Version", t, "VERSION_LABEL");
            Set(settings, "_versionLabel", version.gameObject.AddComponent<LocalizationParamsManager>());

            Button("Done", t, "DONE_BUTTON", settings.OnDoneButtonClicked);
            Set(settings, "_deckPlaceManager", deckPlaceManager);
            return settings;
        }
        #endregion
    }
}
