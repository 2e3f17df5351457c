// One run of the game on the engine stand-in: the player loop, typed commands, mouse and key input, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DG.Tweening;
using LanvaRa.Solitaire;
using LanvaRa.Solitaire.Spider;
using LanvaRa.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Host.Build;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Keeps no fields of its own: every accessor looks its objects up in the running scene again,
    /// so results follow scene loads. Start must come first; after that, Run turns each command
    /// into fake input over a few frames, lets the game settle and returns Screen.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Each Frame advances the engine by this step, so Frames(1) runs 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        /// <summary>
        /// At 30 frames a second, Settle runs at most 1800 frames.
        /// </summary>
        public const float MaxSettleTime = 60f;

        public const string Help =
            "commands:\n" +
            "  tap P [N]      tap card N of pile P (default its top card; 0 = the pile's spot below its top card)\n" +
            "  drag P N Q     drag card N of pile P onto pile Q\n" +
            "  press NAME     press a button, toggle or segment on screen (by name or label)\n" +
            "  select NAME I  choose option I of a dropdown\n" +
            "  key escape     press Escape\n" +
            "  rotate         swap the screen's width and height\n" +
            "  wait S         let S seconds pass\n" +
            "  js MESSAGE     a message from the in-app browser's page\n" +
            "  screen, help, quit\n" +
            "piles: 1-10 tableau, R1-R5 deal rows, S stock, F1-F8 foundations, B the bare board; N counts from the bottom, 1-based";

        /// <summary>
        /// A fresh engine with its data folder, the splash loaded and run until the game has settled.
        /// A seed makes the deals repeatable.
        /// </summary>
        public static Session Start(string dataFolder, int? seed = null)
        {
            // The engine is reset first, so the folder, resolution and seed below apply to a fresh
            // engine.
            Engine.Reset();
            Application.persistentDataPath = dataFolder;
            // Starts in portrait at 1080x1920; Rotate swaps the two sizes.
            UnityEngine.Screen.SetResolution(1080, 1920, true);
            UnityEngine.Screen.dpi = 320;
            if (seed.HasValue)
            {
                // The seed goes into Shuffler's private static random through reflection; without
                // a seed that field is left as it is.
                typeof(Shuffler).GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(seed.Value));
            }
            Scenes.Register();
            // Only loads scene 0; Settle then runs frames until the game is quiet.
            SceneManager.LoadScene(0);
            var session = new Session();
            session.Settle();
            return session;
        }

        #region Accessors
        /// <summary>
        /// Null when the current scene has no board, so callers check it before using piles.
        /// </summary>
        public DeckPlaceManager Board => Object.FindObjectOfType<DeckPlaceManager>();

        public UIManager UI => Object.FindObjectOfType<UIManager>();

        /// <summary>
        /// The open windows, bottom first.
        /// </summary>
        public List<UIWindow> OpenWindows
        {
            get
            {
                var ui = UI;
                // Reads the manager's private window stack through reflection. A Stack enumerates
                // top first, so Reverse gives bottom first. A missing UI or stack gives an empty
                // list.
                var stack = ui == null ? null : Get<Stack<UIWindow>>(ui, "_activeWindows");
                return stack == null ? new List<UIWindow>() : stack.Reverse().ToList();
            }
        }

        /// <summary>
        /// A pile by name: 1-10, R1-R5, S, F1-F8; null for another name.
        /// </summary>
        public DeckPlaceController Pile(string name)
        {
            var board = Board;
            // Upper-casing lets "r2", "f1" and "s" work too.
            name = name.ToUpperInvariant();
            int index;
            // Checks go stock, rows, foundations, then tableau; a row or foundation number out of
            // range falls through and ends as null, since "R9" is not an integer.
            if (name == "S") return board.DealDeckPlaceController;
            if (name.StartsWith("R") && int.TryParse(name.Substring(1), out index) && index >= 1 && index <= board.DealOneDeckPlaceControllers.Count)
                return board.DealOneDeckPlaceControllers[index - 1];
            // Foundations come in hierarchy order, and their number is whatever the scene holds.
            var foundations = board.WinDeckPlaceManager.GetComponentsInChildren<WinDeckPlaceController>();
            if (name.StartsWith("F") && int.TryParse(name.Substring(1), out index) && index >= 1 && index <= foundations.Length)
                return foundations[index - 1];
            // Tableau names are 1-based: "1" is index 0.
            if (int.TryParse(name, out index) && index >= 1 && index <= board.SpiderDeckPlaceControllers.Count)
                return board.SpiderDeckPlaceControllers[index - 1];
            return null;
        }

        /// <summary>
        /// A pile's cards, bottom first, as drawn: "##" face down, "7♠" face up, "(7♠)" dimmed, "--" hidden.
        /// </summary>
        public List<string> Cards(string pile)
        {
            return Pile(pile).GetCards().Select(card => CardText(card.GetTransform())).ToList();
        }

        public static string CardText(Transform card)
        {
            // An enabled renderer on the card itself is read as the back showing, before the face
            // is looked at.
            if (card.GetComponent<SpriteRenderer>().enabled) return "##";
            // The face is the first direct child with a FrontView; none, or an inactive one, reads
            // as hidden.
            var front = card.Cast<Transform>().Select(child => child.GetComponent<FrontView>()).FirstOrDefault(f => f != null);
            if (front == null || !front.gameObject.activeSelf) return "--";
            // The text is the rank sprite's name followed by the suit sprite's name, so those
            // names are what Screen shows.
            var text = front.GetComponentInChildren<RankView>(true).GetComponent<SpriteRenderer>().sprite.name
                + front.GetComponentInChildren<SuitView>(true).GetComponent<SpriteRenderer>().sprite.name;
            // An active private overlay means the card is dimmed, shown in parentheses.
            return Get<GameObject>(front, "_overlay").activeSelf ? "(" + text + ")" : text;
        }
        #endregion

        #region Loop
        public void Frame()
        {
            Engine.Step(FrameTime);
        }

        public void Frames(float seconds)
        {
            // The count is rounded: wait 2 runs 60 frames, 0.05 runs 2 (1.5 rounds to even), 0.01
            // runs none.
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime); i++) Frame();
        }

        /// <summary>
        /// Runs frames until no tween plays and no scene load or wait ends soon; at most MaxSettleTime seconds.
        /// </summary>
        public void Settle()
        {
            // At least one frame always runs; after 60 seconds the loop stops quietly even if work
            // remains.
            for (float time = 0f; time < MaxSettleTime; time += FrameTime)
            {
                Frame();
                // Quiet means no tween playing and nothing the engine reports due within the next
                // 1.5 seconds.
                if (DOTween.TotalPlayingTweens() == 0 && !Engine.HasPendingWork(1.5f)) return;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Runs one command and returns the screen after it, or a message when it is refused.
        /// </summary>
        public string Run(string command)
        {
            // Repeated spaces and tabs give no empty words.
            var words = command.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing, not even a frame.
            if (words.Length == 0) return "";
            // Null means the command acted; a message means it was refused and is returned without
            // settling.
            string refused;
            switch (words[0].ToLowerInvariant())
            {
                case "tap":
                    // Usage errors return before any input is set or frame run.
                    if (words.Length < 2 || words.Length > 3) return "usage: tap P [N]";
                    refused = Tap(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "drag":
                    if (words.Length != 4) return "usage: drag P N Q";
                    refused = Drag(words[1], words[2], words[3]);
                    break;
                case "press":
                    if (words.Length < 2) return "usage: press NAME";
                    // The rest of the line is the name, so "press New Game" looks for "New Game".
                    refused = Press(string.Join(" ", words.Skip(1)));
                    break;
                case "select":
                    int option;
                    // The last word is the option and the words between are the name: "select Card
                    // Size 1" gives name "Card Size", option 1.
                    if (words.Length < 3 || !int.TryParse(words[words.Length - 1], out option)) return "usage: select NAME I";
                    refused = Select(string.Join(" ", words.Skip(1).Take(words.Length - 2)), option);
                    break;
                case "key":
                    if (words.Length != 2 || words[1].ToLowerInvariant() != "escape") return "usage: key escape";
                    // The key is set down and one frame runs so the game sees it in that frame.
                    Input.SetKeyDown(KeyCode.Escape);
                    Frame();
                    refused = null;
                    break;
                case "rotate":
                    Rotate();
                    refused = null;
                    break;
                case "wait":
                    float seconds;
                    if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait S";
                    // Frames only; Settle still runs afterwards below.
                    Frames(seconds);
                    refused = null;
                    break;
                case "js":
                    var bridge = Object.FindObjectOfType<InAppBrowserBridge>();
                    if (bridge == null) return "js: no in-app browser";
                    // The message is taken from the trimmed command, not the words, so its inner
                    // spacing is kept: "js  a  b" sends "a  b".
                    bridge.onJSCallback.Invoke(command.Trim().Substring(2).Trim());
                    refused = null;
                    break;
                case "screen":
                    // Returns at once, with no frame and no settling.
                    return Screen();
                case "help":
                    return Help;
                default:
                    return "unknown command: " + words[0] + " (try help)";
            }
            if (refused != null) return refused;
            Settle();
            return Screen();
        }

        private string Tap(string pileName, string cardNumber)
        {
            Vector3 point;
            // A tap needs only the touch point, not the card's centre.
            var refused = CardPoint(pileName, cardNumber, out point, out _);
            if (refused != null) return refused;
            // Press in one frame, release in the next, both at the card's screen position.
            Input.mousePosition = Camera.main.WorldToScreenPoint(point);
            Input.SetMouseButton(0, true);
            Frame();
            Input.SetMouseButton(0, false);
            Frame();
            return null;
        }

        /// <summary>
        /// Presses on the card, moves so that the card's centre ends on the target's drop point over
        /// half a second, and lets go.
        /// </summary>
        private string Drag(string pileName, string cardNumber, string targetName)
        {
            Vector3 start, centre;
            var refused = CardPoint(pileName, cardNumber, out start, out centre);
            if (refused != null) return refused;
            var target = Board == null ? null : Pile(targetName);
            if (target == null) return "no pile " + targetName;
            var targetCards = target.GetCards();
            // Drops on the pile's top card, or on the pile's own spot when it is empty.
            var drop = targetCards.Count > 0 ? targetCards[targetCards.Count - 1].GetTransform().position : target.transform.position;
            // Keeps the grab offset: grabbing 0.3 above a card's centre ends 0.3 above the drop
            // point, so the centre lands on it.
            var end = drop + (start - centre);

            var camera = Camera.main;
            Input.mousePosition = camera.WorldToScreenPoint(start);
            Input.SetMouseButton(0, true);
            Frame();
            // Fifteen move frames after the press frame make about half a second at 30 frames a
            // second.
            const int steps = 15;
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = camera.WorldToScreenPoint(Vector3.Lerp(start, end, i / (float)steps));
                Frame();
            }
            Input.SetMouseButton(0, false);
            Frame();
            return null;
        }

        /// <summary>
        /// The world point to touch for card N of a pile: its centre when nothing lies on it, else the
        /// middle of the strip the next card leaves uncovered. N = 0 is the pile's free spot below its
        /// top card, or the pile itself when empty.
        /// </summary>
        private string CardPoint(string pileName, string cardNumber, out Vector3 point, out Vector3 centre)
        {
            // Both outs are set first, so every return leaves them defined.
            point = centre = Vector3.zero;
            if (Board == null) return "no board on screen";
            // The bare board needs no pile or card number.
            if (pileName.ToUpperInvariant() == "B")
            {
                point = centre = Background();
                return null;
            }
            var pile = Pile(pileName);
            if (pile == null) return "no pile " + pileName;
            var cards = pile.GetCards();
            // With no number given, n is the count, so the top card is touched.
            int n = cards.Count;
            // Accepts 0 to the count; anything else, or a non-number, is refused with the pile's
            // size.
            if (cardNumber != null && (!int.TryParse(cardNumber, out n) || n < 0 || n > cards.Count))
                return "pile " + pileName + " has no card " + cardNumber + " (it holds " + cards.Count + ")";
            // An empty pile can only be asked for card 0, and touches the pile's spot.
            if (cards.Count == 0)
            {
                point = centre = pile.transform.position;
                return null;
            }
            var top = cards[cards.Count - 1].GetTransform();
            // The top card's collider height serves for every card of the pile.
            float halfHeight = top.GetComponent<BoxCollider2D>().size.y / 2;
            if (n == 0)
            {
                // 1.5 half-heights below the top card's centre: with half-height 1, the point is
                // 0.5 below its lower edge.
                point = centre = top.position + new Vector3(0, -halfHeight * 1.5f, 0);
                return null;
            }
            point = centre = cards[n - 1].GetTransform().position;
            if (n < cards.Count)
            {
                var next = cards[n].GetTransform().position;
                // Only when the next card lies lower: the point is midway between this card's top
                // edge and the next card's, e.g. centre 0, half-height 1, next at -0.4 gives 0.8,
                // between edges 1 and 0.6.
                if (next.y < centre.y) point.y = centre.y + halfHeight + (next.y - centre.y) / 2;
            }
            return null;
        }

        /// <summary>
        /// A point of the board where neither a card, a pile nor a control takes the touch: the first
        /// free one on a line across the middle of the screen.
        /// </summary>
        private static Vector3 Background()
        {
            var camera = Camera.main;
            // The UI check reads the mouse position, so it is moved for the test and put back on
            // both returns.
            var saved = Input.mousePosition;
            // Scans the screen's middle row left to right in 2-pixel steps.
            for (float x = 0.5f; x < UnityEngine.Screen.width; x += 2f)
            {
                Input.mousePosition = new Vector3(x, UnityEngine.Screen.height / 2f, 0f);
                var world = camera.ScreenToWorldPoint(Input.mousePosition);
                // A zero-direction raycast finds colliders at the point; the second test finds UI
                // under the mouse set above.
                if (Physics2D.RaycastAll(world, Vector2.zero).Length == 0 && !EventSystem.current.IsPointerOverGameObject())
                {
                    Input.mousePosition = saved;
                    return world;
                }
            }
            Input.mousePosition = saved;
            // With no free point, falls back to the screen's bottom-left corner.
            return camera.ScreenToWorldPoint(Vector3.zero);
        }

        /// <summary>
        /// The controls a player can reach: those of the top window, and its backdrop.
        /// </summary>
        private List<Selectable> Controls()
        {
            var windows = OpenWindows;
            // With no window open nothing can be pressed or selected.
            if (windows.Count == 0) return new List<Selectable>();
            var top = windows[windows.Count - 1];
            // GetComponentsInChildren leaves out inactive objects, so only interactable controls
            // and their CanvasGroups remain to check.
            var controls = top.GetComponentsInChildren<Selectable>()
                .Where(c => c.interactable && Reachable(c.transform))
                .ToList();
            // The window's private fade, when set, is added as a button so its backdrop can be
            // pressed.
            var fade = Get<UIFade>(top, "_fade");
            if (fade != null) controls.Add(fade.GetComponent<Button>());
            return controls;
        }

        private static bool Reachable(Transform control)
        {
            // Any CanvasGroup from the control up to the root that is not interactable or fully
            // transparent blocks it.
            for (var t = control; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || group.alpha <= 0f)) return false;
            }
            return true;
        }

        private static string LabelOf(Component control)
        {
            var label = control.GetComponentInChildren<TextMeshProUGUI>();
            // The first label in the control or its children; no label gives an empty string.
            return label == null ? "" : label.text;
        }

        private Selectable Find(string name, Func<Selectable, bool> kind)
        {
            var controls = Controls().Where(kind).ToList();
            // Object names are tried before labels, both ignoring case; among duplicates the first
            // in hierarchy order wins.
            return controls.FirstOrDefault(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase))
                ?? controls.FirstOrDefault(c => string.Equals(LabelOf(c).Trim(), name, StringComparison.OrdinalIgnoreCase));
        }

        private string Press(string name)
        {
            var control = Find(name, c => c is Button || c is Toggle);
            if (control == null) return "press: no button, toggle or segment \"" + name + "\" on screen";
            var toggle = control as Toggle;
            // Neither path uses pointer input: a toggle's isOn is flipped and a button's onClick
            // is invoked straight away.
            if (toggle != null) toggle.isOn = !toggle.isOn;
            else ((Button)control).onClick.Invoke();
            return null;
        }

        private string Select(string name, int option)
        {
            var dropdown = Find(name, c => c is Dropdown) as Dropdown;
            if (dropdown == null) return "select: no dropdown \"" + name + "\" on screen";
            // With three options the message reads "options 0-2".
            if (option < 0 || option >= dropdown.options.Count) return "select: " + name + " has options 0-" + (dropdown.options.Count - 1);
            dropdown.value = option;
            return null;
        }

        private void Rotate()
        {
            // Width and height swap, so 1080x1920 becomes 1920x1080; CameraFit sees the new size
            // on its next Update, which the Settle in Run supplies.
            int width = UnityEngine.Screen.height, height = UnityEngine.Screen.width;
            UnityEngine.Screen.SetResolution(width, height, true);
            var ui = UI;
            // The UI root is resized to the new screen size.
            if (ui != null) ((RectTransform)ui.transform).sizeDelta = new Vector2(width, height);
        }
        #endregion

        #region Screen
        /// <summary>
        /// The screen as text: open windows, the board, the hint, and the log lines since the last screen.
        /// </summary>
        public string Screen()
        {
            var text = new StringBuilder();
            var windows = OpenWindows;
            // Header with the screen size and the windows from bottom to top, joined by ">".
            text.AppendLine("=== " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + "  windows: " + (windows.Count == 0 ? "none" : string.Join(" > ", windows.Select(w => w.name))));
            foreach (var window in windows)
            {
                text.AppendLine("--- " + window.name);
                // Each window's children are dumped one level in.
                foreach (Transform child in window.transform) Dump(child, 1, text);
            }

            var board = Board;
            if (board != null)
            {
                // The card size is judged from the first card's back sprite; any name but "back
                // (big)" reads as normal.
                var back = Get<BoardManager>(board, "_boardManager").AllCards[0].GetComponent<SpriteRenderer>().sprite;
                text.AppendLine("=== board (" + (back.name == "back (big)" ? "big" : "normal") + " cards)");
                for (int i = 1; i <= board.SpiderDeckPlaceControllers.Count; i++)
                {
                    text.AppendLine(i.ToString().PadLeft(4) + ": " + string.Join(" ", Cards(i.ToString())));
                }
                text.Append("  rows:");
                // Deal rows show only how many cards they hold.
                for (int i = 1; i <= board.DealOneDeckPlaceControllers.Count; i++) text.Append(" R" + i + " " + Pile("R" + i).GetCards().Count);
                text.AppendLine("   stock: " + Pile("S").GetCards().Count);
                text.Append("  foundations:");
                // Counts up from F1 until Pile gives null, so every foundation the scene holds is
                // listed.
                for (int i = 1; Pile("F" + i) != null; i++)
                {
                    var cards = Cards("F" + i);
                    // Each foundation shows its top card and count, or "-" when empty.
                    text.Append(" F" + i + " " + (cards.Count == 0 ? "-" : cards[cards.Count - 1] + "(" + cards.Count + ")"));
                }
                text.AppendLine();
                var hint = HintText(board);
                if (hint != null) text.AppendLine("  hint: " + hint);
            }

            // Takes the log lines gathered since the last Screen, so each line appears once.
            var lines = Debug.TakeLines();
            if (lines.Count > 0)
            {
                text.AppendLine("=== log");
                foreach (var line in lines) text.AppendLine("  " + line);
            }
            return text.ToString().TrimEnd();
        }

        /// <summary>
        /// The cards the hint shows and the tableau pile whose hint spot is nearest to them.
        /// </summary>
        private string HintText(DeckPlaceManager board)
        {
            var hint = Get<Hint>(board, "_hint");
            // The hint shows through an active child copy; with none active there is no hint line.
            var copy = hint.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeInHierarchy);
            if (copy == null) return null;
            var cards = copy.GetComponentsInChildren<CardView>().Select(c => CardText(c.transform));
            var piles = board.SpiderDeckPlaceControllers;
            // Picks the tableau pile whose hint spot is nearest the copy in 2D; on a tie the
            // stable sort keeps the lower pile. Shown 1-based.
            int target = Enumerable.Range(0, piles.Count)
                .OrderBy(i => ((Vector2)piles[i].GetComponent<DeckPlaceView>().GetDeckPlaceModel().HintCardPos - (Vector2)copy.position).sqrMagnitude)
                .First();
            return string.Join(" ", cards) + " -> " + (target + 1);
        }

        /// <summary>
        /// One line per object: its own text and its children's plain labels and buttons; toggles,
        /// segments and dropdowns get lines of their own. Hidden and faded-out parts are left out.
        /// </summary>
        private static void Dump(Transform node, int depth, StringBuilder text)
        {
            // Inactive or fully transparent nodes are skipped with everything under them.
            if (!node.gameObject.activeInHierarchy) return;
            var group = node.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f) return;
            string indent = new string(' ', depth * 2);
            // A control takes one line and its children are not walked.
            string control = ControlText(node);
            if (control != null)
            {
                text.AppendLine(indent + control);
                return;
            }

            var items = new List<string>();
            var label = node.GetComponent<TextMeshProUGUI>();
            if (label != null && Visible(label)) items.Add(label.text);
            var nested = new List<Transform>();
            foreach (Transform child in node)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                var childLabel = child.GetComponent<TextMeshProUGUI>();
                // Childless labels and non-segment buttons join this node's line; every other
                // child gets walked one level deeper.
                if (child.childCount == 0 && childLabel != null)
                {
                    if (Visible(childLabel)) items.Add(childLabel.text);
                }
                else if (child.GetComponent<Button>() != null && child.GetComponent<UISegmentElement>() == null)
                {
                    items.Add(ControlText(child));
                }
                else
                {
                    nested.Add(child);
                }
            }
            // Items are joined by two spaces, and a label's own line breaks keep the indent.
            if (items.Count > 0) text.AppendLine(indent + string.Join("  ", items).Replace("\n", "\n" + indent));
            foreach (var child in nested) Dump(child, depth + 1, text);
        }

        private static bool Visible(TextMeshProUGUI label)
        {
            // Empty text or a transparent colour counts as not shown.
            return !string.IsNullOrEmpty(label.text) && label.color.a > 0f;
        }

        private static string ControlText(Transform node)
        {
            var segments = node.GetComponent<UISegmentControl>();
            if (segments != null)
            {
                // The title is the first direct child with a label, else the node's name.
                var title = node.Cast<Transform>().Select(c => c.GetComponent<TextMeshProUGUI>()).FirstOrDefault(l => l != null);
                var elements = Get<List<UISegmentElement>>(segments, "_elements");
                return (title == null ? node.name : title.text) + ": " + string.Join(" | ", elements.Select(e =>
                    (e == segments.SelectedElement ? "<" : "") + e.name + " \"" + LabelOf(e) + "\"" + (e == segments.SelectedElement ? ">" : "")));
            }
            var toggle = node.GetComponent<Toggle>();
            // A toggle reads [x] when on, [ ] when off, then its name and label.
            if (toggle != null) return (toggle.isOn ? "[x] " : "[ ] ") + node.name + " \"" + LabelOf(toggle) + "\"";
            var dropdown = node.GetComponent<Dropdown>();
            if (dropdown != null)
            {
                // The selected option is wrapped as <index text>.
                return node.name + " \"" + LabelOf(dropdown) + "\": " + string.Join(" ", dropdown.options.Select((o, i) => i == dropdown.value ? "<" + i + " " + o.text + ">" : i + " " + o.text));
            }
            var button = node.GetComponent<Button>();
            if (button != null)
            {
                var label = LabelOf(button);
                // The label is shown only when it is not empty and differs from the name ignoring
                // case: name Close with label "close" gives [Close].
                return "[" + node.name + (label == "" || string.Equals(label, node.name, StringComparison.OrdinalIgnoreCase) ? "" : " \"" + label + "\"") + "]";
            }
            return null;
        }
        #endregion
    }
}
