/*
 * Plays minigame 1 through mouse input. Tapping a board button opens the writing board with that
 * symbol. Dragging across the tracing points either completes the parts in their order or counts
 * errors, and a finished symbol shows a medal and goes back to the board. The constructor builds
 * the whole scene under an inactive root, and StartScene wakes it and waits a second before any
 * input. Other tests cover the loader and the board at start, the writing board's buttons, both
 * ends of the board, composite symbols, the bonus bank and the loader screen's fade.
 */
using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Minigame 1 wired as its scene: board buttons a, b, ab at y -3; symbol a of parts 1-2 then 2-3, b of part
    /// 1-2 with a bonus point, ab a composite of a 1-2 child and a 2-3 child; points 1, 2, 3 at P[1..3], the bonus at P[0].
    /// </summary>
    public class MinigameTest : EngineTest
    {
        /// <summary>
        /// P[1] is top left, P[2] top right and P[3] bottom right; P[0] sits below the middle.
        /// </summary>
        static readonly Vector2[] P = { new Vector2(0, -1.5f), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) };
        readonly GameObject root, help;
        readonly MinigameAController controller;
        readonly SymbolsBoardA board;
        readonly SymbolsBoardGuiB boardGui;
        readonly WritingBoardGuiA writing;
        readonly MedalScreen medal;
        readonly Transform symbols;

        public MinigameTest()
        {
            root = Root("Minigame1");
            // Level 1 is recorded as played, matching the mg1_ events and the GameProfile calls
            // with 1 below.
            GamePropertyManager.Instance.PlayedLevel = 1;
            Tracking.StartTraking();
            // Screen's pixel mapping assumes this camera: centred on the origin, with a view 10
            // units high on a 1024x768 screen.
            new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
            controller = Child(root, "Controller").AddComponent<MinigameAController>();
            board = Child(root, "Board").AddComponent<SymbolsBoardA>();
            string[] ids = { "a", "b", "ab" };
            for (int i = 0; i < 3; i++)
            {
                GameObject b = Child(board.gameObject, ids[i], typeof(Collider2D));
                b.tag = "Symbol button";
                // Buttons a, b and ab sit at x -2, 0 and 2, the same x that Tap presses for
                // buttons 0 to 2.
                b.transform.position = new Vector3(2 * i - 2, -3, 0);
                SymbolButtonA button = b.AddComponent<SymbolButtonA>();
                Set(button, "_symbolId", ids[i]);
                Set(button, "_coloredTransform", Child(b, "Colored").transform);
                Set(button, "_shadowTransform", Child(b, "Shadow").transform);
                Set(button, "_isDoneCheckmark", Child(b, "Done"));
            }
            // The CanvasGroup is what going back to the menu turns non-interactive.
            boardGui = Child(root, "BoardGui", typeof(CanvasGroup)).AddComponent<SymbolsBoardGuiB>();
            TotalProgress progress = Child(boardGui.gameObject, "Progress", typeof(Image)).AddComponent<TotalProgress>();
            Set(progress, "_fillImage", progress.GetComponent<Image>());
            Set(boardGui, "_totalProgress", progress);

            symbols = Child(root, "Symbols").AddComponent<SymbolsManager>().transform;
            Symbol(symbols, "a", new[] { 1, 2 }, new[] { 2, 3 });
            GameObject bonus = Child(Child(Symbol(symbols, "b", new[] { 1, 2 }), "Bonus points"), "Bonus", typeof(Collider2D));
            bonus.tag = "Bonus point";
            bonus.transform.position = P[0];
            GameObject ab = Child(symbols.gameObject, "ab");
            Set(ab.AddComponent<CompositeSymbol>(), "_id", "ab");
            Symbol(ab.transform, "ab1", new[] { 1, 2 });
            Symbol(ab.transform, "ab2", new[] { 2, 3 });

            writing = Child(root, "Writing").AddComponent<WritingBoardGuiA>();
            BonusBank bank = Child(writing.gameObject, "Bank", typeof(Text)).AddComponent<BonusBank>();
            Set(bank, "_amountText", bank.GetComponent<Text>());
            Set(writing, "_bonusBank", bank);
            medal = Child(root, "Medal").AddComponent<MedalScreen>();
            foreach (string m in new[] { "_bronze", "_silver", "_gold" }) Set(medal, m, Child(medal.gameObject, m));
            help = Child(root, "Help");
            foreach (BaseMinigameGui gui in new BaseMinigameGui[] { boardGui, writing }) Set(gui, "_minigameController", controller);
            Set(board, "_gui", boardGui);
            Set(controller, "_symbolsBoard", board);
            Set(controller, "_symbolsManager", symbols.GetComponent<SymbolsManager>());
            Set(controller, "_writingBoardGui", writing);
            Set(controller, "_medalScreen", medal);
            Set(controller, "_help", help);
        }

        /// <summary>
        /// Each symbol gets tracing points 1 to 3 at P[1] to P[3]. Each order becomes a part whose
        /// Start marker is on its first point and whose priority is its place in the list, so the
        /// parts are expected to be traced in that sequence.
        /// </summary>
        static GameObject Symbol(Transform parent, string id, params int[][] orders)
        {
            GameObject s = Child(parent.gameObject, id, typeof(SpriteRenderer));
            for (int i = 1; i <= 3; i++)
            {
                GameObject point = Child(s, "Point" + i, typeof(Collider2D));
                point.tag = "TracingPoint";
                point.transform.localPosition = P[i];
                Set(point.AddComponent<TracingPoint>(), "_index", i);
            }
            for (int i = 0; i < orders.Length; i++)
            {
                GameObject part = Child(s, "Part" + i, typeof(SpriteRenderer));
                Child(part, "Start").transform.localPosition = P[orders[i][0]];
                TracingPart tracingPart = part.AddComponent<TracingPart>();
                Set(tracingPart, "_order", orders[i]);
                Set(tracingPart, "_priority", i);
                // Red is the colour a part is expected to take once it succeeds.
                Set(tracingPart, "_lightColor", Color.red);
            }
            Set(s.AddComponent<Symbol>(), "_id", id);
            return s;
        }

        void StartScene()
        {
            root.SetActive(true);
            // The second after activation lets the scene's opening finish before any input.
            Seconds(1);
        }

        static Vector2 Screen(Vector2 world)
        {
            // The screen is 1024x768 at 76.8 pixels per unit, so its 768-pixel height spans 10
            // units around the origin. For example, P[1] at (-1, 1) maps to (435.2, 460.8).
            return new Vector2(512 + world.x * 76.8f, 384 + world.y * 76.8f);
        }

        static void Tap(int button)
        {
            // The mouse goes down and then up over button i at x 2i-2, y -3, one step each.
            Engine.SetMouse(Screen(new Vector2(2 * button - 2, -3)), true);
            Engine.Step();
            Engine.SetMouse(Screen(new Vector2(2 * button - 2, -3)), false);
            Engine.Step();
        }

        /// <summary>
        /// The mouse is held on each listed point for one step in turn and released over the first
        /// point. A single point makes a tap on it.
        /// </summary>
        static void Drag(params int[] points)
        {
            foreach (int i in points)
            {
                Engine.SetMouse(Screen(P[i]), true);
                Engine.Step();
            }
            Engine.SetMouse(Screen(P[points[0]]), false);
            Engine.Step();
        }

        BaseSymbol Current { get { return Get<BaseSymbol>(controller, "_symbol"); } }
        TracingPart[] Parts(string symbol) { return symbols.FindChild(symbol).GetComponentsInChildren<TracingPart>(true); }
        int Errors { get { return Get<int>(controller, "_errors"); } }

        [Fact]
        public void TappingAButtonAndTracingEachPartInOrderCompletesTheSymbolWithAMedal()
        {
            MiniGameData.MEDAL none;
            GameProfile.Instance.OnSymbolMedalDone(1, "x", 0, out none);
            GameProfile.Instance.OnSymbolMedalDone(1, "y", 0, out none);
            // The ad screen count before play: finishing a symbol counts as one more screen,
            // modulo 3.
            int screens = Get<int>(AdManager.Instance, "currentCount");
            StartScene();

            Tap(0);
            Assert.Contains("FlurryAgent.logEvent mg1_play_a {}", Log);
            Assert.True(writing.gameObject.activeSelf);
            // Points 1, 2, 2 trace the first part of a (1 to 2), which succeeds and turns red.
            // Symbol a is not done until its second part is traced.
            Drag(1, 2, 2);
            TracingPart[] parts = Parts("a");
            Assert.True(parts[0].IsSucceeded);
            Assert.Equal(Color.red, parts[0].GetComponent<SpriteRenderer>().color);
            Assert.False(GameProfile.Instance.IsSymbolDone(1, "a"));

            // The second part, 2 to 3, completes a: it is saved as done, tracked, counted as an ad
            // screen, and the medal screen opens.
            Drag(2, 3);
            Assert.True(GameProfile.Instance.IsSymbolDone(1, "a"));
            Assert.Contains("FlurryAgent.logEvent mg1_success_a {}", Log);
            Assert.Equal((screens + 1) % 3, Get<int>(AdManager.Instance, "currentCount"));
            Assert.True(medal.gameObject.activeSelf);
            Assert.True(Get<GameObject>(medal, "_bronze").activeSelf);

            // Within a second of Continue, the medal screen and symbol a are hidden, and the board
            // is back with a's Done mark showing.
            medal.ContinueClick();
            Seconds(1);
            Assert.False(medal.gameObject.activeSelf);
            Assert.False(symbols.FindChild("a").gameObject.activeSelf);
            Assert.True(board.IsShown);
            Assert.True(board.transform.FindChild("a/Done").gameObject.activeSelf);
        }

        [Fact]
        public void TheBoardHidesTheLoaderShowsDoneSymbolsBobsAndGoesBackToTheMenu()
        {
            // The loader is shown first, and starting the board is expected to hide it.
            Loader.Instance.ShowLoading();
            Seconds(1.2f);
            MiniGameData.MEDAL none;
            // Only b is recorded as done, so only b shows its Done mark.
            GameProfile.Instance.OnSymbolMedalDone(1, "b", 0, out none);
            StartScene();
            Seconds(1.2f);

            Assert.False(Loader.Instance.canvas.activeSelf);
            Assert.True(board.transform.FindChild("b/Done").gameObject.activeSelf);
            Assert.False(board.transform.FindChild("a/Done").gameObject.activeSelf);
            Transform colored = board.transform.FindChild("a/Colored");
            // Over five frames the coloured part of a's button moves, so the buttons keep bobbing.
            float y = colored.localPosition.y;
            Frames(5);
            Assert.NotEqual(y, colored.localPosition.y);
            boardGui.SetTotalProgress(0.5f);
            Assert.Equal(0.5f, boardGui.GetComponentInChildren<Image>().fillAmount);

            // Going back to the menu stops input on the board and shows the loader at once. The
            // Menu level loads only after about 1.2 seconds.
            boardGui.BackToMenu();
            Assert.False(boardGui.GetComponent<CanvasGroup>().interactable);
            Assert.True(Loader.Instance.canvas.activeSelf);
            Assert.DoesNotContain("Loaded level Menu", Log);
            Seconds(1.2f);
            Assert.Contains("Loaded level Menu", Log);
        }

        [Fact]
        public void WritingBoardButtonsMoveAlongTheBoardRestartHelpShowTheNameAndGoBack()
        {
            StartScene();
            Tap(0);
            // Next and previous follow the board order a, b, ab, and each hides the symbol it
            // leaves.
            writing.LoadNextSymbol();
            Assert.Equal("b", Current.Id);
            Assert.False(symbols.FindChild("a").gameObject.activeSelf);
            writing.LoadPreviousSymbol();
            Assert.Equal("a", Current.Id);

            // Tracing 1 to 2 completes part one. Then 3 to 2 runs against part two's order of 2 to
            // 3 and counts one error.
            Drag(1, 2);
            Drag(3, 2);
            // RestartWriting clears the traced parts but keeps the error count, while RestartTask
            // clears the errors as well.
            writing.RestartWriting();
            Assert.False(Parts("a")[0].IsSucceeded);
            Assert.Equal(1, Errors);
            writing.RestartTask();
            Assert.Equal(0, Errors);
            // Help is placed at the start of the first part not yet traced, P[1], and that part's
            // Start mark is shown.
            writing.ShowHelpScreen();
            Assert.True(help.activeSelf);
            Assert.Equal((Vector3)P[1], help.transform.position);
            Assert.True(Parts("a")[0].StartMark.activeSelf);

            WritingBoardGuiB guiB = new GameObject("WritingB").AddComponent<WritingBoardGuiB>();
            SymbolsData data = ScriptableObject.CreateInstance<SymbolsData>();
            // ItemData is a non-public nested type, so it is created through reflection.
            object item = System.Activator.CreateInstance(typeof(SymbolsData).GetNestedType("ItemData", System.Reflection.BindingFlags.NonPublic), true);
            Set(item, "_symbolId", "A");
            Set(item, "_symbolName", "Apple");
            Get<IList>(data, "_items").Add(item);
            Set(guiB, "_symbolData", data);
            Set(guiB, "_symbolNameText", Child(guiB.gameObject, "Name", typeof(Text)).GetComponent<Text>());
            Set(guiB, "_symbolIdText", Child(guiB.gameObject, "Id", typeof(Text)).GetComponent<Text>());
            // The data lists id A while the current symbol is a, yet the name Apple is found, so
            // the lookup is expected to ignore case. The id text shows the symbol's own id.
            guiB.SetSymbolText(Current);
            Assert.Equal("Apple", Get<Text>(guiB, "_symbolNameText").text);
            Assert.Equal("a", Get<Text>(guiB, "_symbolIdText").text);

            // Going back shows the board and hides the help, the writing board and the symbol.
            writing.BackToSymbolsBoard();
            Assert.True(board.IsShown);
            Assert.False(help.activeSelf);
            Assert.False(writing.gameObject.activeSelf);
            Assert.False(symbols.FindChild("a").gameObject.activeSelf);
        }

        [Fact]
        public void NothingMovesPastEitherEndOfTheBoard()
        {
            StartScene();
            Tap(0);
            // At the first symbol, previous keeps a current and shown.
            writing.LoadPreviousSymbol();
            Assert.Equal("a", Current.Id);
            Assert.True(symbols.FindChild("a").gameObject.activeSelf);

            // Three nexts from a pass b and stop at ab, the last symbol, which stays shown.
            writing.LoadNextSymbol();
            writing.LoadNextSymbol();
            writing.LoadNextSymbol();
            Assert.Equal("ab", Current.Id);
            Assert.True(symbols.FindChild("ab").gameObject.activeSelf);
        }

        [Fact]
        public void ACompositeIsTracedChildAfterChildAndAnotherOrderCountsAnError()
        {
            StartScene();
            // Button 2 opens the composite ab. Only the part of its first child is drawn until
            // that child is done.
            Tap(2);
            TracingPart[] parts = Parts("ab");
            Assert.True(parts[0].GetComponent<SpriteRenderer>().enabled);
            Assert.False(parts[1].GetComponent<SpriteRenderer>().enabled);

            // 2 to 3 belongs to the second child, and 2 to 1 runs against the first child's part.
            // Each counts an error, and neither part succeeds.
            Drag(2, 3);
            Assert.Equal(1, Errors);
            Drag(2, 1);
            Assert.Equal(2, Errors);
            Assert.False(parts[0].IsSucceeded || parts[1].IsSucceeded);

            // Tracing the first child draws the second child's part, and ab is done only after
            // both.
            Drag(1, 2);
            Assert.True(parts[0].IsSucceeded);
            Assert.True(parts[1].GetComponent<SpriteRenderer>().enabled);
            Assert.False(GameProfile.Instance.IsSymbolDone(1, "ab"));
            Drag(2, 3);
            Assert.True(parts[1].IsSucceeded);
            Assert.True(GameProfile.Instance.IsSymbolDone(1, "ab"));
        }

        [Fact]
        public void ABonusPointIsCollectedOnceAndShownInTheBank()
        {
            StartScene();
            Text bank = writing.GetComponentInChildren<Text>(true);
            Assert.Equal("0", bank.text);
            Tap(1);

            // Tapping P[0] twice within symbol b collects its bonus only once, so the amount and
            // the bank text are both 1.
            Drag(0);
            Drag(0);
            Assert.Equal(1, GameProfile.Instance.GetBonusesAmount(1));
            Assert.Equal("1", bank.text);
        }

        [Fact]
        public void LoaderScreenFadesInOnTopAndOutBelow()
        {
            GameObject canvas = new GameObject("Canvas");
            Child(canvas, "Board");
            LoaderScreen screen = Child(canvas, "Loader", typeof(Image)).AddComponent<LoaderScreen>();
            Image bg = screen.GetComponent<Image>();
            Set(screen, "_bg", bg);
            Set(screen, "_fadeTime", 0.5f);
            // The loader starts as the first sibling under the canvas. Showing it moves it after
            // Board so that it covers it, and hiding it puts it first again.
            screen.transform.SetAsFirstSibling();

            screen.StartCoroutine(screen.Show());
            // 15 frames are a quarter second of the 0.5-second fade, so the alpha is about half.
            Frames(15);
            Assert.InRange(bg.color.a, 0.4f, 0.6f);
            Assert.Equal(1, screen.transform.GetSiblingIndex());
            Seconds(0.5f);
            Assert.Equal(1f, bg.color.a);

            screen.StartCoroutine(screen.Hide());
            Seconds(0.5f);
            Assert.Equal(0f, bg.color.a);
            Assert.Equal(0, screen.transform.GetSiblingIndex());
        }
    }
}
