// The scene that Unity would load, built in code: the objects and links that the scripts' public fields
// name, valued as the scene holds them. It runs the player loop, passes on the user's clicks to the
// controls and tells what the screen shows. Art is blank: the objects carry no images.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public class Scene
    {
        /// <summary>
        /// Each frame advances the clock by 1/64 s, so "wait 1" runs Math.Round(1 / (1/64)) = 64
        /// frames. The value is exact in binary, so Time.time adds up without drift.
        /// </summary>
        public const float FrameStep = 1f / 64;
        /// <summary>
        /// Length passed to both tank clips built in Fluid.
        /// </summary>
        const float ClipLength = 10;
        /// <summary>
        /// The order is binding. Index 0 is the language whose children start active, and "language
        /// N" commands use these indices. Labels rows must follow the same order.
        /// </summary>
        static readonly string[] Languages = { "EN", "DE" };
        /// <summary>
        /// One entry per tutorial page, so its length sets the page count: Page1 to Page6 under
        /// each language. It is also handed to the tutorial as a list.
        /// </summary>
        static readonly bool[] PagesWithPlayAction = { false, false, true, true, true, false };
        // Per language: fill, empty, automatic, slow motion, change fluid, teach.
        static readonly string[][] Labels =
        {
            new[] { "FILL TANK", "EMPTY TANK", "AUTOMATIC", "SLOW MOTION", "CHANGE FLUID", "TEACH" },
            new[] { "TANK FÜLLEN", "TANK LEEREN", "AUTOMATIK", "ZEITLUPE", "FLUID WECHSELN", "EINLERNEN" },
        };

        /// <summary>
        /// Maps the space-joined command words to a gating object and the action. The click goes
        /// through only while that object is reachable; a null object means nothing on screen gates
        /// the command.
        /// </summary>
        readonly Dictionary<string, (GameObject control, Action click)> controls = new Dictionary<string, (GameObject, Action)>();
        readonly MainScript main;
        readonly FluidLevel fluidLevel;
        readonly FluidLevel2 fluidLevel2;
        readonly LEDcontroll leds;
        readonly SchematicsController schematics;
        readonly TutorialTextChange tutorial;
        readonly PlayActions hand;
        readonly ButtonController buttonController;
        readonly GameObject fillEmpty, automatic, slowMotion, changeFluid, playButton, fade, blocker, infoBox;
        readonly Text pageText, playText;
        readonly Mesh fluidMesh;

        /// <summary>
        /// Player.Reset must come first, because every GameObject constructor registers in
        /// Player.Objects. Without it, a second Scene would also run the previous scene's objects.
        /// The links below must be set before the final Player.Frame, which runs Awake and Start.
        /// </summary>
        public Scene()
        {
            Player.Reset();
            var canvas = Make(null, "Canvas", typeof(RectTransform), typeof(Canvas));
            main = Make(null, "MainScriptHolder", typeof(MainScript)).GetComponent<MainScript>();
            // Fluid1 spans 650 (full) to 250 (empty). Fluid2 spans 620 to 280 and starts inactive,
            // so only Fluid1 takes part in frames until it is switched. Activating it later
            // rebinds its animator.
            var fluid1 = Fluid("Fluid1", 650, 250, typeof(FluidLevel), typeof(MeshFilter), typeof(MorphTargets));
            var fluid2 = Fluid("Fluid2", 620, 280, typeof(FluidLevel2));
            fluid2.SetActive(false);

            var ledsObject = Make(null, "CD34_LEDS", typeof(LEDcontroll));
            leds = ledsObject.GetComponent<LEDcontroll>();
            // Each LED starts with its Off object active and its On object inactive; Screen
            // reports the On objects.
            leds.LEDGreen_Off = Make(ledsObject, "LEDGreen_Off");
            leds.LEDYellow_Off = Make(ledsObject, "LEDYellow_Off");
            leds.LEDGreen_On = Make(ledsObject, "LEDGreen_On", false);
            leds.LEDYellow_On = Make(ledsObject, "LEDYellow_On", false);

            var schematicsObject = Make(null, "Schematics", typeof(SchematicsController));
            schematics = schematicsObject.GetComponent<SchematicsController>();
            schematics.MainScriptHolder = main.gameObject;
            schematics.ImgTeachButtonOpen = Make(schematicsObject, "ImgTeachButtonOpen");
            schematics.ImgTeachButtonClosed = Make(schematicsObject, "ImgTeachButtonClosed", false);
            schematics.ImgRelay1Open = Make(schematicsObject, "ImgRelay1Open");
            schematics.ImgRelay1Closed = Make(schematicsObject, "ImgRelay1Closed", false);
            schematics.ImgBulb1 = Make(schematicsObject, "ImgBulb1", false);

            // The fill/empty button: a child a language, each with a Text of its own and the fill and empty texts.
            fillEmpty = Control(canvas, "BtnFillOrEmptyTank", 1800, 800);
            // Only the language-0 child is active. The Empty text is disabled, so at start Texts
            // gives fillbtn="FILL TANK": the EN child's own empty Text is dropped and the DE child
            // is inactive.
            for (int language = 0; language < Languages.Length; language++)
            {
                var child = Make(fillEmpty, Languages[language], language == 0, typeof(Text));
                Make(child, "Fill", true, typeof(Text)).GetComponent<Text>().text = Labels[language][0];
                var empty = Make(child, "Empty", true, typeof(Text)).GetComponent<Text>();
                empty.text = Labels[language][1];
                empty.enabled = false;
            }
            // The last argument picks the Labels column: 2 automatic, 3 slow motion, 4 change
            // fluid, 5 teach.
            automatic = Control(canvas, "ButtonAutomatic", 1800, 700, 2);
            slowMotion = Control(canvas, "ButtonSlowMotion", 1800, 600, 3);
            changeFluid = Control(canvas, "ButtonChangeFluid", 1800, 500, 4);
            var teach = Control(canvas, "ButtonTeach", 1500, 300, 5);
            main.Fluid1 = fluid1;
            main.Fluid2 = fluid2;
            main.CD34_LEDS = ledsObject;
            main.Schematics = schematicsObject;
            // Markers are children of their buttons, so hiding a button also takes its marker out
            // of the hierarchy.
            main.ButtonAutomaticMarker = Make(automatic, "Marker");
            main.ButtonSlowMotionMarker = Make(slowMotion, "Marker");

            // The tutorial window: a child a language, a page under it each, only the first page shown.
            var window = Make(canvas, "TutorialWindow", typeof(RectTransform), typeof(TutorialTextChange));
            window.transform.position = new Vector3(300, 700, 0);
            foreach (var language in Languages)
            {
                var pages = Make(window, language);
                for (int page = 0; page < PagesWithPlayAction.Length; page++)
                {
                    // Only EN/Page1 starts active. Each page grows 40 taller than the last: Page3
                    // (page = 2) gets 600x280.
                    var pageObject = Make(pages, "Page" + (page + 1), language == Languages[0] && page == 0, typeof(RectTransform));
                    ((RectTransform)pageObject.transform).sizeDelta = new Vector2(600, 200 + 40 * page);
                }
            }
            pageText = Make(canvas, "PageOfPage", true, typeof(Text)).GetComponent<Text>();
            playButton = Control(canvas, "PlayActionButton", 300, 400);
            playText = Make(playButton, "PlayActionButtonText", true, typeof(Text)).GetComponent<Text>();
            playText.text = "PLAY ACTION";

            fade = Make(canvas, "FadeInOut", typeof(CanvasGroup), typeof(PlayActionFadeInOut));
            // The fade starts fully transparent, shown by Screen as fade=0.00.
            fade.GetComponent<CanvasGroup>().alpha = 0;
            // Starts inactive. While it is active, Run refuses every click, including commands
            // with no gating object.
            blocker = Make(canvas, "UserBlockingObject", false);
            infoBox = Make(canvas, "InfoBox", false, typeof(InfoBoxShowHide));

            var handObject = Make(canvas, "Hand", typeof(PlayActions));
            // The hand's starting position, printed by Screen as hand=960,40.
            handObject.transform.position = new Vector3(960, 40, 0);
            hand = handObject.GetComponent<PlayActions>();
            hand.thisObject = handObject;
            hand.HandImg1 = Make(handObject, "HandImg1");
            hand.HandImg2 = Make(handObject, "HandImg2", false);
            hand.HandImg3 = Make(handObject, "HandImg3", false);
            hand.HandImg4 = Make(handObject, "HandImg4", false);
            hand.PointingArrow = Make(handObject, "PointingArrow", false);
            hand.FadeInOut = fade;
            hand.MainScriptHolder = main.gameObject;
            hand.SchematicsController = schematicsObject;
            hand.Fluid1 = fluid1;
            hand.Fluid2 = fluid2;
            hand.UserBlockingObject = blocker;
            hand.canvas = canvas.GetComponent<Canvas>();
            hand.TeachButton = teach;
            hand.SlowButton = slowMotion;
            hand.AutomaticButton = automatic;
            hand.FillButton = fillEmpty;
            hand.PlayActionButtonText = playText.gameObject;

            tutorial = window.GetComponent<TutorialTextChange>();
            tutorial.MainScriptHolder = main.gameObject;
            tutorial.PageOfPage = pageText.gameObject;
            tutorial.PlayActionButton = playButton;
            tutorial.PagesWithPlayAction = PagesWithPlayAction.ToList();
            tutorial.Languages = Languages.ToList();
            tutorial.PlayActionScript = handObject;
            tutorial.ButtonFillEmpty = fillEmpty;
            tutorial.ButtonAutomatic = automatic;
            tutorial.ButtonSlowMotion = slowMotion;
            tutorial.ButtonChangeFluid = changeFluid;

            fluidLevel = fluid1.GetComponent<FluidLevel>();
            // Child 0 is the LevelIndicator that Fluid created first. Screen reads the same
            // child's local y as the level.
            fluidLevel.LevelIndicator = fluid1.transform.GetChild(0).gameObject;
            fluidLevel.BtnFillOrEmptyTank = fillEmpty;
            fluidLevel.AutomaticFillAndEmpty = true;
            fluidLevel.PlayActionScriptHolder = handObject;
            fluidLevel.TutorialTextChange = window;
            fluidLevel2 = fluid2.GetComponent<FluidLevel2>();
            fluidLevel2.LevelIndicator = fluid2.transform.GetChild(0).gameObject;
            fluidLevel2.BtnFillOrEmptyTank = fillEmpty;
            fluidLevel2.AutomaticFillAndEmpty = true;
            fluidLevel2.PlayActionScriptHolder = handObject;
            fluidLevel2.TutorialTextChange = window;

            // The fluid film: a placeholder quad whose top edge the morph target raises.
            fluidMesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) } };
            var filmMesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1.5f, 0), new Vector3(1, 1.5f, 0) } };
            fluid1.GetComponent<MeshFilter>().mesh = fluidMesh;
            fluid1.GetComponent<MorphTargets>().Morphs = new[] { new MorphStage { Name = "Film", MorphMesh = filmMesh } };

            var logo = Control(canvas, "ButtonLogo", 100, 1000);
            buttonController = Make(canvas, "ButtonController", typeof(ButtonController)).GetComponent<ButtonController>();
            buttonController.ButtonsToShowHide = new List<GameObject> { automatic, slowMotion, changeFluid, teach, fillEmpty };
            buttonController.ButtonLogo = logo.GetComponent<Button>();

            controls["automatic"] = (automatic, main.SetFluidAutomaticAnim);
            controls["slow"] = (slowMotion, main.SetFluidAnimSpeed);
            controls["fluid"] = (changeFluid, main.ChangeFluid);
            // The active tank is chosen when the click happens, not when the scene is built. After
            // a fluid change, the same command drives FluidLevel2.
            controls["tank"] = (fillEmpty, () => { if (fluid1.activeSelf) fluidLevel.FillOrEmptyTank(); else fluidLevel2.FillOrEmptyTank(); });
            // Press and release are separate commands, and both are gated by the teach button.
            controls["teach down"] = (teach, () => schematics.TeachIn(true));
            controls["teach up"] = (teach, () => schematics.TeachIn(false));
            controls["next"] = (null, tutorial.NextPage);
            controls["prev"] = (null, tutorial.PrevPage);
            for (int language = 0; language < Languages.Length; language++)
            {
                // Copies the loop index. The lambdas would otherwise share the single for
                // variable, and every "language N" would call ChangeLanguage(2), the value it
                // holds after the loop.
                int selected = language;
                controls["language " + language] = (null, () => tutorial.ChangeLanguage(selected));
            }
            controls["play"] = (playButton, hand.PlayAction);
            // "info show" has no gating object, while "info hide" works only while the info box is
            // active. The box has no Button, and Run counts that as interactable.
            controls["info show"] = (null, infoBox.GetComponent<InfoBoxShowHide>().ShowInfoBox);
            controls["info hide"] = (infoBox, infoBox.GetComponent<InfoBoxShowHide>().HideInfoBox);
            controls["buttons hide"] = (null, buttonController.HideButtons);
            controls["buttons show"] = (null, buttonController.ShowButtons);
            controls["exit"] = (null, main.ExitApp);

            // The first frame, so Awake and Start have run before Main prints the first screen.
            Player.Frame(FrameStep);
        }

        static GameObject Make(GameObject parent, string name, params Type[] components) => Make(parent, name, true, components);

        /// <summary>
        /// Parent is set before the active state. SetActive(true) on a fresh object triggers no
        /// rebind, since it is already active.
        /// </summary>
        static GameObject Make(GameObject parent, string name, bool active, params Type[] components)
        {
            var gameObject = new GameObject(name, components);
            gameObject.transform.parent = parent?.transform;
            gameObject.SetActive(active);
            return gameObject;
        }

        // A button at a screen position; with a label, a child a language that carries it.
        static GameObject Control(GameObject canvas, string name, float x, float y, int label = -1)
        {
            // Asking for RectTransform makes the transform a RectTransform. Screen reads the
            // Button's interactable flag and the Image's alpha.
            var button = Make(canvas, name, typeof(RectTransform), typeof(Button), typeof(Image));
            button.transform.position = new Vector3(x, y, 0);
            // The label >= 0 test in the loop condition means an unlabelled control gets no
            // language children.
            for (int language = 0; label >= 0 && language < Languages.Length; language++)
            {
                Make(button, Languages[language], language == 0, typeof(Text)).GetComponent<Text>().text = Labels[language][label];
            }
            return button;
        }

        // A tank: its level indicator and the animator with the emptying clip (the default) and the filling clip.
        static GameObject Fluid(string name, float full, float empty, params Type[] components)
        {
            // Appends an Animator, so every tank has one for Screen and SetActive to find.
            var fluid = Make(null, name, components.Append(typeof(Animator)).ToArray());
            // The indicator is the tank's first child and sits at local y 420 before any clip
            // moves it, so the first screen shows level=420.0.
            Make(fluid, "LevelIndicator").transform.localPosition = new Vector3(0, 420, 0);
            var animator = fluid.GetComponent<Animator>();
            // Each tuple pairs a curve name with start and end values. Emptying takes
            // LevelIndicatorPos from full to empty and FilmLevel from 1 to 0; filling reverses
            // both. Emptying is added first.
            animator.AddClip(new AnimationClip(name + "_Emptying", ClipLength, "EmptyingEnded", ("LevelIndicatorPos", full, empty), ("FilmLevel", 1, 0)));
            animator.AddClip(new AnimationClip(name + "_Filling", ClipLength, "FillingEnded", ("LevelIndicatorPos", empty, full), ("FilmLevel", 0, 1)));
            return fluid;
        }

        // A command: "wait S" runs the player loop for S seconds; any other is a click on the control named,
        // which the user can reach only while it is shown and interactable and no play action blocks the input.
        public string Run(string command)
        {
            // Empty entries are dropped, so " next " and "wait   2" match like "next" and "wait
            // 2".
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Invariant culture makes "0.5" parse whatever the host locale. A negative time fails
            // here, then fails the control lookup, so "wait -1" is reported as unknown.
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
            {
                // Rounded to whole frames: "wait 0.5" runs 32 frames, and "wait 0.001" rounds
                // 0.064 to 0 and runs none. The loop stops early once the app has asked to quit.
                for (int frame = (int)Math.Round(seconds / FrameStep); frame > 0 && !Player.QuitRequested; frame--) Player.Frame(FrameStep);
            }
            else if (controls.TryGetValue(string.Join(" ", words), out var target))
            {
                // && binds tighter than ||. A control counts as reachable when it is active up its
                // whole hierarchy and its Button, if it has one, is not non-interactable.
                bool reachable = target.control == null || target.control.activeInHierarchy && target.control.GetComponent<Button>()?.interactable != false;
                if (reachable && !blocker.activeSelf) target.click();
                // A frame runs even when the click was refused, so an ignored click still moves
                // time on by 1/64 s.
                Player.Frame(FrameStep);
            }
            else
            {
                // Unknown commands run no frame and leave the clock unchanged.
                return "unknown command: " + command;
            }
            return Screen();
        }

        // One line of what the screen shows.
        public string Screen()
        {
            // Fluid1 is reported while it is active, otherwise Fluid2.
            var fluid = main.Fluid1.activeSelf ? main.Fluid1 : main.Fluid2;
            var animator = fluid.GetComponent<Animator>();
            // Screen prints the first active hand image 1-based, with 0 meaning none is active.
            var handImages = new[] { hand.HandImg1, hand.HandImg2, hand.HandImg3, hand.HandImg4 };
            var window = ((RectTransform)tutorial.transform).sizeDelta;
            // Lists each active page as language/page, for example EN/Page1. Pages are checked by
            // their own flag, not by their hierarchy.
            var shownPages = tutorial.transform.Cast<Transform>().SelectMany(language => language.Cast<Transform>()
                .Where(page => page.gameObject.activeSelf).Select(page => language.gameObject.name + "/" + page.gameObject.name));
            // Only shown buttons appear, each as interactable:alpha, for example "on:" followed by
            // the Image alpha to two places.
            var buttons = buttonController.ButtonsToShowHide.Where(button => button.activeSelf)
                .Select(button => OnOff(button.GetComponent<Button>().interactable) + ":" + button.GetComponent<Image>().color.a.ToString("0.00", CultureInfo.InvariantCulture));
            // The invariant culture keeps decimal points in the output line whatever the host
            // locale.
            return string.Create(CultureInfo.InvariantCulture,
                $"t={Time.time:0.00} fluid={(fluid == main.Fluid1 ? 1 : 2)} level={fluid.transform.GetChild(0).localPosition.y:0.0} " +
                $"tank={(fluid == main.Fluid1 ? fluidLevel.TankStatus : fluidLevel2.TankStatus)}:{animator.CurrentClip}x{animator.speed} " +
                $"green={OnOff(leds.LEDGreen_On.activeSelf)} yellow={OnOff(leds.LEDYellow_On.activeSelf)} " +
                $"relay={(schematics.ImgRelay1Closed.activeSelf ? "closed" : "open")} bulb={OnOff(schematics.ImgBulb1.activeSelf)} " +
                $"teach={(schematics.ImgTeachButtonClosed.activeSelf ? "closed" : "open")} menu={main.SensorMenuState} " +
                $"fillbtn={(fillEmpty.activeSelf ? "\"" + Texts(fillEmpty.transform) + "\"" : "hidden")} " +
                $"slow={OnOff(main.ButtonSlowMotionMarker.activeSelf)} auto={OnOff(main.ButtonAutomaticMarker.activeSelf)} " +
                $"labels=\"{Texts(automatic.transform)}|{Texts(slowMotion.transform)}|{Texts(changeFluid.transform)}\" " +
                $"page=\"{pageText.text}\" shown={string.Join(",", shownPages)} window={window.x}x{window.y} " +
                $"play={OnOff(playButton.activeSelf)} playtext=\"{playText.text}\" " +
                $"hand={hand.thisObject.transform.position.x:0},{hand.thisObject.transform.position.y:0} " +
                $"handimg={Array.FindIndex(handImages, image => image.activeSelf) + 1} arrow={OnOff(hand.PointingArrow.activeSelf)} " +
                $"fade={fade.GetComponent<CanvasGroup>().alpha:0.00} blocked={OnOff(blocker.activeSelf)} info={OnOff(infoBox.activeSelf)} " +
                $"buttons={string.Join(",", buttons)} logo={OnOff(buttonController.ButtonLogo.interactable)} vertex={fluidMesh.vertices[2].y:0.000}");
        }

        static string OnOff(bool on) => on ? "on" : "off";

        // The texts shown under an object: enabled, not empty, on active objects.
        static string Texts(Transform transform)
        {
            // An inactive object hides its whole subtree, which is how the unselected language's
            // labels drop out.
            if (!transform.gameObject.activeSelf) return "";
            var text = transform.GetComponent<Text>();
            // Depth first: the object's own enabled text comes first, then each child's texts in
            // child order.
            var texts = new[] { text != null && text.enabled ? text.text : "" }.Concat(transform.Cast<Transform>().Select(Texts));
            // Empty strings are dropped, so the joins leave no doubled or stray | separators.
            return string.Join("|", texts.Where(t => t != ""));
        }
    }
}
