// The level scene (ACICConstants.SceneGame): ACICGameController with its stations, customers, HUD, objective, tutorial, pause and end screens.
using System.Collections.Generic;
using Evdenex.Generic;
using Solmeren;
using Solmeren.CharacterBuilding;
using Solmeren.Cook;
using Solmeren.Cook.IceCream;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the stations, customers and screens first, then hands them all to the game
        /// controller in one Set at the end, once every object exists.
        /// </summary>
        static void Game()
        {
            // Engine runs first; it returns at once if the engine already exists.
            Engine();
            Add<SolmerenSceneController>(Go("SceneController"));
            var sfx = Go("SceneSfx");
            Add<SolmerenSceneSfxManager>(sfx, ("audioSource", Add<AudioSource>(sfx)), ("resourcePath", "Audio/Sfx"));
            var cam = Add<Camera>(Go("Main Camera"));
            cam.transform.position = new Vector3(0f, 0f, -10f);

            // The controller is added now and filled later: by Hud, which passes it the HUD
            // pieces, and by the final Set.
            var gc = Add<ACICGameController>(Go("GameController"));
            var kitchen = Go("Kitchen");
            var ui = Ui("Canvas");

            // The stations: three ice boxes, the cone stand, the ice cream being built, six topping boxes, the trash, the candy jar.
            var boxes = new List<SolmerenCookIceBox>();
            for (var i = 1; i <= 3; i++)
            {
                // The boxes sit at x = -6 + 1.5 i, so at -4.5, -3 and -1.5, on y -3. All three get
                // the same ice box id.
                var box = At(Go("IceBox" + i, kitchen.transform), -6f + 1.5f * i, -3f);
                boxes.Add(Add<SolmerenCookIceBox>(box, ("id", ACIceCreamConstants.IceBoxId), ("sr", Add<SpriteRenderer>(box)), ("label", Label(box))));
            }
            var cone = At(Go("Cone", kitchen.transform), -4.5f, -1.5f);
            Add<SolmerenCookIceCone>(cone, ("sr", Add<SpriteRenderer>(cone)));
            var iceCream = IceCream(kitchen);
            var toppings = new List<SolmerenCookIceToppingBox>();
            for (var i = 1; i <= 6; i++)
            {
                var box = At(Go("Topping" + i, kitchen.transform), 1f + 0.8f * i, -3f);
                // The toppings sit at x = 1 + 0.8 i, from 1.8 to 5.8. Their ids run from il0001 to
                // il0006, and that four-digit form holds only while i stays below 10.
                toppings.Add(Add<SolmerenCookIceToppingBox>(box, ("id", "il000" + i), ("srLid", Sprite(box, "Lid")),
                    ("srFill", Sprite(box, "Fill")), ("label", Label(box))));
            }
            var trash = At(Go("Trash", kitchen.transform), 6f, -3f);
            // The trash shows its art directly and has a separate "Bounds" sprite for its area.
            Add<SpriteRenderer>(trash).sprite = Resources.Load<UnityEngine.Sprite>("Sprites/Trash");
            Add<SolmerenCookIceCreamTrash>(trash, ("sfxTrashed", "TRASH"), ("srBounds", Sprite(trash, "Bounds")));
            var jar = At(Go("CandyJar", kitchen.transform), 6f, 0f);
            // The count text sits in a UI object under the jar, and the jar is given three candy
            // sprites.
            Add<ACICGameCandyJar>(jar, ("txtCount", Txt("Count", Ui("JarLabel", jar.transform), "")),
                ("candies", new List<SpriteRenderer> { Sprite(jar, "Candy1"), Sprite(jar, "Candy2"), Sprite(jar, "Candy3") }));

            // Milkshakes: the maker fills its drinks (its children are rebuilt each start, so its art sits beside it) and the area holds the drinks to serve.
            var shake = Go("Milkshake", kitchen.transform);
            // The maker is a UI object, so it has a RectTransform; it is placed at world (2, 1).
            var maker = At(Ui("MilkshakeMaker", shake.transform), 2f, 1f);
            Add<SolmerenCookIceCreamMilkshakeMaker>(maker, ("srBack", Sprite(shake, "MakerBack")), ("srFront", Sprite(shake, "MakerFront")));
            var area = At(Go("MilkshakeArea", shake.transform), 3f, 2.5f);
            // At sets world positions, so the slots lie at (2, 2.5) and (3.5, 2.5) wherever the
            // area is.
            var slots = new List<Transform> { At(Go("Slot1", area.transform), 2f, 2.5f).transform, At(Go("Slot2", area.transform), 3.5f, 2.5f).transform };
            // The milkshake template gets the four extra layers; the maker's queued drinks below
            // are built without them.
            Add<SolmerenCookIceCreamMilkshakeArea>(area, ("prefabMilkshake", Drink<SolmerenCookIceCreamMilkshake>("Drink", true)), ("positions", slots));

            // Cupcakes: the oven bakes the tray's products.
            var oven = At(Go("Oven", kitchen.transform), -2f, 2f);
            var timer = Go("OvenTimer", oven.transform);
            // The oven gets its radial timer, its body, open, close and baking sprites, and the
            // bake start and done sounds by id.
            Add<SolmerenCookOven>(oven, ("timer", Add<SolmerenCookHudRadialProgress>(timer, ("srFill", Sprite(timer, "Fill")))),
                ("srBody", Sprite(oven, "Body")), ("srOpen", Sprite(oven, "Open")), ("srClose", Sprite(oven, "Close")),
                ("srBaking", Sprite(oven, "Baking")), ("sfxBakeStart", "BAKE"), ("sfxBakeDone", "DING"));
            var tray = At(Ui("Tray", kitchen.transform), -0.5f, 2f);
            var products = new List<SolmerenCookOvenProduct>();
            // The cupcakes sit at x -0.5, 0.5 and 1.5 on y 2 as children of the tray, and the list
            // is queued for the oven.
            for (var i = 1; i <= 3; i++) products.Add(Product(At(Go("Cupcake" + i, tray.transform), -1.5f + i, 2f)));
            var cupcakeArea = At(Go("CupcakeArea", kitchen.transform), 0f, 3.5f);
            // The template product is built the same way as the tray's cupcakes, and new products
            // go under the tray.
            Add<SolmerenCookIceCreamCupcakeArea>(cupcakeArea, ("prefabProduct", Product(Host.Prefab(Go("Product")))), ("parentProduct", tray.transform));

            // Customers walk within the camera's rect (0..1, as SolmerenCookCustomer reads it), so the serve spots lie in it.
            var customers = At(Go("Customers"), 0f, 0f);
            var orderAnims = Go("OrderAnims");
            var audience = At(Go("Audience"), 0f, 4f);

            var hud = Hud(ui, gc);
            // The pause screen hands back its home button through the out value, which the
            // controller receives as ButtonHome, since that button is made here with no click
            // action.
            var pause = Pause(ui, out var btnHome);
            Btn("BtnPause", hud, () => pause.Show(true));
            var blocker = Ui("Blocker", ui);

            // Arguments are evaluated left to right, so the customer prefab, end screen, objective
            // and tutorial are built during this call. The in transition targets alpha 0 and the
            // out transition targets alpha 1.
            Set(gc, ("renderCamera", cam), ("characterConfig", Resources.Load<AChBuilderConfig>("CharBuildingConfig")),
                ("iceCream", iceCream), ("iceCone", cone.GetComponent<SolmerenCookIceCone>()), ("iceBoxes", boxes), ("toppingBoxes", toppings),
                ("milkshakeMaker", maker.GetComponent<SolmerenCookIceCreamMilkshakeMaker>()),
                ("milkshakeArea", area.GetComponent<SolmerenCookIceCreamMilkshakeArea>()),
                ("oven", oven.GetComponent<SolmerenCookOven>()), ("cupcakeArea", cupcakeArea.GetComponent<SolmerenCookIceCreamCupcakeArea>()),
                ("prefabCustomer", Customer()), ("parentCustomer", customers.transform),
                ("prefabOrderAnim", Content(Host.Prefab(Go("OrderAnim")))), ("parentOrderAnim", orderAnims.transform),
                ("trash", trash.GetComponent<SolmerenCookIceCreamTrash>()), ("candyJar", jar.GetComponent<ACICGameCandyJar>()),
                ("fxServed", "FxServed"), ("sfxServed", "SERVED"), ("sfxViolated", "VIOLATED"), ("delayStartGame", 1f),
                ("queueOvenProducts", products), ("queueMilkshakeDrinks", new List<SolmerenCookDrink> { Drink<SolmerenCookDrink>("MakerDrink", false), Drink<SolmerenCookDrink>("MakerDrink", false) }),
                ("audienceParent", audience.transform), ("serveSpots", new List<float> { 0.5f, 0.7f, 0.9f }), ("sortingOrder", 100),
                ("ovenModel", new SolmerenCookOvenModel { cookTime = 3f }),
                ("screenIntro", Add<SolmerenCookScreenIntro>(Ui("Intro", ui, false), ("duration", 1f))), ("cg", Add<CanvasGroup>(blocker)),
                ("transitionIn", Transition(ui, "TransitionIn", 0f)), ("transitionOut", Transition(ui, "TransitionOut", 1f)),
                ("ButtonHome", btnHome),
                ("screenEnd", ScreenEnd(ui)), ("screenPause", pause), ("screenObjective", Objective(ui)), ("gameTutorial", Tutorial(ui)));
        }

        /// <summary>
        /// Sets the world position at z 0 and returns the same object, so calls can be nested.
        /// </summary>
        static GameObject At(GameObject go, float x, float y)
        {
            go.transform.position = new Vector3(x, y, 0f);
            return go;
        }

        /// <summary>
        /// Disables the renderer and returns it, so a check mark can be made hidden inside an
        /// argument list.
        /// </summary>
        static SpriteRenderer Hidden(SpriteRenderer sr)
        {
            sr.enabled = false;
            return sr;
        }

        /// A station's caption (the item it holds).
        static Text Label(GameObject parent) => Add<Text>(Ui("Label", parent));

        /// The ice cream being built: its cup, the scoops stacked on it; its topping and ready effect are templates it clones beside them (the topping unseen, alpha 0).
        static SolmerenCookIceCream IceCream(GameObject kitchen)
        {
            var go = At(Go("IceCream", kitchen.transform), -2f, -1f);
            Add<BoxCollider2D>(go);
            var scoop = Host.Prefab(Go("Scoop"));
            var topping = Go("ToppingOnTop", go.transform);
            Add<BoxCollider2D>(topping);
            // The topping template's sprite is fully transparent.
            var srTopping = Sprite(topping, "Sprite", "Sprites/Topping");
            srTopping.color = new Color(1f, 1f, 1f, 0f);
            return Add<SolmerenCookIceCream>(go, ("srCone", Sprite(go, "Cup")),
                ("prefabIce", Add<SolmerenCookIce>(scoop, ("sr", Sprite(scoop, "Sprite", "Sprites/Scoop")))), ("parentIce", Go("Scoops", go.transform).transform),
                ("prefabTopping", Add<SolmerenCookIceTopping>(topping, ("srTarget", srTopping))),
                ("prefabFxReady", Add<ParticleSystem>(Go("FxReady", go.transform))));
        }

        /// A drink prefab with its sprite layers (a milkshake of the area has its four extra layers).
        static T Drink<T>(string name, bool milkshake) where T : SolmerenCookDrink
        {
            var go = Host.Prefab(Go(name));
            // Every drink gets a sorting group and fill, back and front layers.
            var d = Add<T>(go, ("sortGroup", Add<SortingGroup>(go)), ("srFill", Sprite(go, "Fill")), ("srBack", Sprite(go, "Back")), ("srFront", Sprite(go, "Front")));
            // Four more sprite layers are set only when milkshake is true.
            if (milkshake) Set(d, ("Ingred", Sprite(go, "Ingred")), ("detergent", Sprite(go, "Topping")), ("sauceMask", Sprite(go, "Sauce")), ("pen", Sprite(go, "Spray")));
            return d;
        }

        static SolmerenCookOvenProduct Product(GameObject go) =>
            Add<SolmerenCookOvenProduct>(go, ("srBounds", Sprite(go, "Bounds")), ("srTarget", Add<SpriteRenderer>(Go("Sprite", go.transform))), ("resourcePrefix", "oven"));

        /// An order's look (cone, creams, topping, or the drink/cupcake) made of pooled sprites.
        static SolmerenCookIceCreamContent Content(GameObject go) =>
            Add<SolmerenCookIceCreamContent>(go, ("prefabSr", Add<SpriteRenderer>(Host.Prefab(Go("Item")))), ("srTopping", Add<SpriteRenderer>(Go("Topping", go.transform))));

        /// The customer prefab: the character (as the select scene has it), face parts and the order bubble with its row templates.
        static SolmerenCookIceCreamCustomer Customer()
        {
            var go = Host.Prefab(Go("Customer"));
            var ch = Object.Instantiate(Character(), go.transform);
            ch.name = "Character";
            var eyes = Go("Eyes", ch.transform);
            var mouth = Go("Mouth", ch.transform);
            var bubble = At(Go("Bubble", go.transform), 0f, 2.5f);
            var row = Go("IceCreamRow", bubble.transform);
            // Both order rows start at scale zero.
            row.transform.localScale = Vector3.zero;
            var fb = Go("DrinkRow", bubble.transform);
            fb.transform.localScale = Vector3.zero;
            Add<SolmerenCookIceCreamBubble>(bubble,
                ("prefabIceCream", Add<SolmerenCookIceCreamBubbleContentIceCream>(row, ("srCheck", Hidden(Sprite(row, "Check"))), ("iceCream", Content(Go("Order", row.transform))))),
                ("prefabFB", Add<SolmerenCookIceCreamBubbleContentFB>(fb, ("srCheck", Hidden(Sprite(fb, "Check"))), ("srContent", Add<SpriteRenderer>(Go("Content", fb.transform))))));
            // Because arguments are evaluated left to right, the eyes and mouth renderers exist
            // before GetComponentsInChildren runs. As children of the character, they end up in
            // srBounds.
            return Add<SolmerenCookIceCreamCustomer>(go, ("sortingGroup", Add<SortingGroup>(go)), ("character", ch),
                ("eyes", Add<SolmerenCookCustomerEyes>(eyes, ("sr", Add<SpriteRenderer>(eyes)))),
                ("mouth", Add<SolmerenCookCustomerMouth>(mouth, ("sr", Add<SpriteRenderer>(mouth)))),
                ("srBounds", new List<SpriteRenderer>(ch.GetComponentsInChildren<SpriteRenderer>())), ("bubble", bubble.GetComponent<SolmerenCookIceCreamBubble>()));
        }

        /// The level's HUD: timer, level, serves, earned coins (with the payouts), the rules' icons, level icons, cups, candy slots.
        static GameObject Hud(GameObject ui, ACICGameController gc)
        {
            var go = Ui("Hud", ui);
            var t = Ui("Timer", go);
            var s = Ui("Serve", go);
            var c = Ui("EarnedCoins", go);
            var levels = Ui("LevelIcons", go);
            var icons = new List<SolmerenCookHudLevelIcon>();
            for (var i = 1; i <= 7; i++)
            {
                var icon = Ui("LevelIcon" + i, levels);
                // There are seven level icons, each with a Mark that starts hidden.
                icons.Add(Add<SolmerenCookHudLevelIcon>(icon, ("imgMark", Img("Mark", icon, null, false))));
            }
            var start = Ui("StartGame", go, false);
            var cups = Ui("Cups", go);
            var candies = Ui("CandySlots", go);
            Set(gc, ("hudTimer", Add<SolmerenCookHudTimer>(t, ("txtTimer", Txt("Text", t, "")))), ("txtLevel", Txt("Level", go, "")),
                ("hudServe", Add<ACICGameHudServe>(s, ("imgFill", Img("Fill", s)), ("imgIcon", Img("Icon", s)), ("imgCheck", Img("Check", s, null, false)), ("sprIcons", Icons()))),
                ("hudEarnedCoins", Add<ACICGameHudEarnedCoins>(c, ("txtCoins", Txt("Text", c, "")), ("iceCreamCost", 10), ("iceCreamToppingCost", 5), ("ccCost", 15),
                    ("iceCreamTrashCost", -5), ("victory90Cost", 30), ("victory50Cost", 15),
                    ("imgOrderMade", Img("OrderMade", c, null, false)), ("imgServed", Img("Served", c, null, false)))),
                ("hudCantTrash", Rule(go, "CantTrash")), ("hudCantAngry", Rule(go, "CantAngry")),
                ("HUD", Add<SolmerenCookHud>(go, ("HUDIceCreamLevels", Add<SolmerenCookHudLevels>(levels, ("icons", icons))),
                    ("HUDStartGame", Add<SolmerenCookHudStartGame>(start, ("timerButtonTap", Add<SolmerenCookHudTimerButton>(Img("BtnStart", start).gameObject)))))),
                ("HUDIceCreams", Add<SolmerenCookHudPanel>(cups)),
                ("iceCups", new[] { Img("Cup1", cups).gameObject, Img("Cup2", cups).gameObject, Img("Cup3", cups).gameObject }),
                ("candiesSlot", Add<SolmerenCookHudCandies>(candies, ("widthSlot", 3),
                    ("slots", new List<GameObject> { Img("Slot1", candies).gameObject, Img("Slot2", candies).gameObject, Img("Slot3", candies).gameObject }))));
            return go;
        }

        static SolmerenCookHudIconObjective Rule(GameObject parent, string name)
        {
            var img = Img(name, parent);
            // A rule icon whose Cross child starts hidden.
            return Add<SolmerenCookHudIconObjective>(img.gameObject, ("imgCross", Img("Cross", img.gameObject, null, false)));
        }

        /// One icon per serve type.
        static List<ServeIcon> Icons(GameObject parent = null)
        {
            var list = new List<ServeIcon>();
            foreach (ServeType t in System.Enum.GetValues(typeof(ServeType)))
                list.Add(new ServeIcon { t = t, spr = Resources.Load<UnityEngine.Sprite>("Sprites/Serve" + t), img = parent == null ? null : Img("Icon" + t, parent, null, false) });
            return list;
        }

        static SolmerenCookTransition Transition(GameObject ui, string name, float alpha)
        {
            var go = Ui(name, ui);
            var cg = Add<CanvasGroup>(go);
            // Starts transparent; each transition moves toward its target alpha over 0.3 seconds.
            cg.alpha = 0f;
            return Add<SolmerenCookTransition>(go, ("cg", cg), ("targetAlpha", alpha), ("duration", 0.3f));
        }

        /// The level's goal panel: level number, goal, rules; a tap on the background skips the wait.
        static ATWIceCreamObjective Objective(GameObject ui)
        {
            var go = Ui("Objective", ui, false);
            var bg = Img("ObjectiveBg", go);
            Add<ButtonTapListener>(bg.gameObject);
            var panel = Ui("ObjectivePanel", go);
            ((RectTransform)panel.transform).sizeDelta = new Vector2(800f, 500f);
            var icons = Ui("ServeIcons", panel);
            // Icons gets a parent here, so each serve type gets its own hidden image under
            // ServeIcons.
            return Add<ATWIceCreamObjective>(go, ("bg", bg), ("durationShow", 1.5f), ("panel", (RectTransform)panel.transform),
                ("txtLevel", Txt("Level", panel, "")), ("txtObjectiveTitle", Txt("Title", panel, "")), ("txtObjectiveSubtitle", Txt("SubTitle", panel, "")),
                ("imgServe", Img("Serve", panel)), ("serveIcons", Icons(icons)), ("imgTrash", Img("CantTrash", panel)), ("imgAngry", Img("CantAngry", panel)));
        }

        /// The first level's hints: the text panel and the tapping finger.
        static ACICGameTutorial Tutorial(GameObject ui)
        {
            var root = Go("TutorialRoot", ui.transform);
            var go = Go("Tutorial", root.transform);
            var panel = Ui("TutorPanel", go);
            var finger = Go("Finger", go.transform);
            // One looping animation, tap, from frame 0 to 1 at 0.1 seconds, beside the two finger
            // sprites the tutorial finger is given.
            Add<CAnimations>(finger, ("duration", 0.1f), ("animations", new List<AnimData> { new AnimData { id = "tap", from = 0, to = 1, loop = true } }));
            return Add<ACICGameTutorial>(go, ("tappableDelay", 0.5f),
                ("panel", Add<ACICGameTutorPanel>(panel, ("txt", Txt("Hint", panel, "")))),
                ("finger", Add<ACICGameTutorFinger>(finger, ("srFinger", Add<SpriteRenderer>(finger)),
                    ("sprTap", new List<UnityEngine.Sprite> { Resources.Load<UnityEngine.Sprite>("Sprites/Finger0"), Resources.Load<UnityEngine.Sprite>("Sprites/Finger1") }))));
        }

        /// The pause pop-up: resume, home (the controller's ButtonHome), sound and music switches.
        static ACICScreenPause Pause(GameObject ui, out Button btnHome)
        {
            var go = Ui("Pause", ui, false);
            Add<CanvasGroup>(go);
            var panel = Ui("PausePanel", go);
            // The screen starts inactive; its sound and music switches use the settings toggle
            // type built by SettingsToggle's sibling Toggle.
            var pause = Add<ACICScreenPause>(go, ("panel", (RectTransform)panel.transform), ("btnSfx", Toggle("BtnSfx", panel)), ("btnBgm", Toggle("BtnBgm", panel)));
            Btn("BtnResume", panel, () => pause.Show(false));
            btnHome = Btn("BtnHome", panel, null).GetComponent<Button>();
            return pause;
        }

        /// The end screen with its clear and fail endings and their buttons.
        static ACICScreenEnd ScreenEnd(GameObject ui)
        {
            var go = Ui("ScreenEnd", ui);
            var cg = Add<CanvasGroup>(go);

            var clear = Ui("Clear", go, false);
            // The clear ending is added before its Set because the nav buttons bind delegates to
            // its methods, which needs the instance to exist.
            var ec = Add<ACICEndingClear>(clear);
            var reward = Ui("Reward", clear);
            var serve = Ui("ClearServe", clear);
            var coins = Ui("ClearCoins", clear);
            Set(ec, ("imgClear", Img("ImgClear", clear, null, false)), ("prefabFx", Add<ParticleSystem>(Host.Prefab(Go("FxClear")))),
                ("hudCurCoins", Add<ACICGameHudEarnedCoins>(coins, ("txtCoins", Txt("Text", coins, "")))),
                ("hudRewardCoins", Add<ACICRewardCoins>(reward, ("txt", Txt("Text", reward, "")))),
                ("hudServe", Add<ACICEndingHudServe>(serve, ("imgIcon", Img("Icon", serve)), ("txt", Txt("Text", serve, "")), ("sprIcons", Icons()))),
                ("btnDoubleCoins", Nav(clear, "BtnDoubleCoins", ec.WatchAdToDoubleCoins)),
                ("navBtns", new List<ACICEndingNavBtn> { Nav(clear, "BtnNext", ec.NextLevel), Nav(clear, "BtnRestart", ec.Restart), Nav(clear, "BtnHome", ec.BackOut) }),
                ("moreGames", MoreGames(clear)));

            var fail = Ui("Fail", go, false);
            var ef = Add<ACICEndingFail>(fail);
            var reason = Ui("Reason", fail);
            var panda = Ui("RedPanda", fail);
            Set(ef, ("imgIcReason", Img("ReasonIcon", reason)), ("txtReason", Txt("Text", reason, "")),
                ("violationIcons", new List<ACICEndingFail.ViolationIcon> { new ACICEndingFail.ViolationIcon { violation = ViolationType.ByTime, icon = Resources.Load<UnityEngine.Sprite>("Sprites/Melted") } }),
                ("navBtns", new List<ACICEndingNavBtn> { Nav(fail, "BtnRestart", ef.Restart), Nav(fail, "BtnHome", ef.BackOut) }),
                ("hudReason", Add<ACICEndingFailHudReason>(reason, ("cg", Add<CanvasGroup>(reason)))),
                ("redPanda", Add<ACICEndingFailRedPanda>(panda, ("imgTarget", Img("Panda", panda)))));

            // The end screen loads its resources from the "Ending" path and owns both endings.
            return Add<ACICScreenEnd>(go, ("pathResource", "Ending"), ("cg", cg), ("endingClear", ec), ("endingFail", ef));
        }

        static ACICEndingNavBtn Nav(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            var b = Btn(name, parent, onClick);
            Add<CanvasGroup>(b);
            // Each nav button also gets a CanvasGroup beside its Button.
            return Add<ACICEndingNavBtn>(b);
        }

        static SolmerenIconMoreGames MoreGames(GameObject parent)
        {
            var go = Ui("MoreGames", parent);
            Add<CanvasGroup>(go);
            // Shows the next app every 5 seconds with a 0.5 second fade.
            return Add<SolmerenIconMoreGames>(go, ("imgIcon", Img("Icon", go)), ("txtDesc", Txt("Desc", go, "")), ("txtAd", Txt("Ad", go, "")),
                ("delayShowNext", 5f), ("durationFade", 0.5f), ("models", new List<SolmerenIconMoreGames.AppModel> { App(1), App(2) }));
        }
    }
}
