// The components scene: the kit's short example. Each component that no controller of the game holds, once, with the values it needs,
// started and ticked by the example's controller as a scene's controller would, and driven by the buttons named after it.
using System;
using System.Collections.Generic;
using System.Linq;
using Evdenex;
using Evdenex.Core;
using Evdenex.Tween;
using Evdenex.UI;
using Solmeren;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds every piece first and collects the start-up work in init and the per-frame work
        /// in tick. Both are handed to the example controller only at the end. Adding to a delegate
        /// makes a new delegate, so an earlier hand-over would miss anything added after it.
        /// </summary>
        static void Components()
        {
            // Has to run before the settings, alert and logger are built, because they are
            // parented under the Systems object it creates. When the engine already exists it
            // returns at once, and the Systems object found below is the one kept across loads.
            Engine();
            var cam = Add<Camera>(Go("Main Camera"));
            // The default camera looks along +z, so placing it at z -10 puts objects at z 0 in
            // front of it.
            cam.transform.position = new Vector3(0f, 0f, -10f);
            Add<SolmerenSceneController>(Go("SceneController"));
            var sfx = Go("SceneSfx");
            Add<SolmerenSceneSfxManager>(sfx, ("audioSource", Add<AudioSource>(sfx)), ("resourcePath", "Audio/Sfx"));
            var fx = Go("Sparkle");
            Add<ParticleSystem>(fx);
            // The sparkle is registered under "Fx/Sparkle", the path the progress badge, the
            // buy-all and the bullets name for their particle.
            Resources.Register("Fx/Sparkle", fx);

            var ui = Ui("Components");
            // Besides collecting init and tick, this controller is the MonoBehaviour that runs the
            // iOS review coroutine, since the review object is a plain class.
            var ex = Add<ComponentsExample>(Go("Example"));
            // Both start null; the first += on a null delegate simply yields the added delegate.
            Action<ISceneStarter> init = null;
            Action<float> tick = null;

            // Systems of the engine: settings (with its view), alerts, the debug overlay.
            var systems = GameObject.Find("Systems");
            // Settings is added before its view exists, so the view is passed to it later through
            // Set. The settings button is made without a click action, and only its Button
            // component is handed over.
            var settings = Add<SolmerenSettings>(Go("Settings", systems.transform), ("sfxTap", "sfxTap"),
                ("btnSettings", Btn("BtnSettings", ui, null).GetComponent<Button>()));
            var sv = Ui("SettingsView", ui);
            var panel = Ui("SettingsPanel", sv);
            var view = Add<SolmerenSettingsView>(sv, ("canvasGroup", Add<CanvasGroup>(sv)), ("panel", (RectTransform)panel.transform),
                ("btnSfx", SettingsToggle("BtnSfx", panel)), ("btnBgm", SettingsToggle("BtnBgm", panel)), ("urlPrivacyPolicy", "https://studio.example/privacy"));
            foreach (var lang in new[] { "en", "tr" })
            {
                // The id is upper-cased for the name, so "en" gives "LangEN", whose image loads
                // "Sprites/LangEN" through Img's default art path. ToUpperInvariant keeps that
                // name the same whatever the device culture.
                var b = Img("Lang" + lang.ToUpperInvariant(), panel).gameObject;
                Add<SolmerenSettingsBtnLanguage>(b, ("id", lang), ("imgCheck", Img("Check", b)));
            }
            Btn("BtnPrivacy", panel, view.PrivacyPolicy);
            Btn("BtnRestore", panel, view.RestorePurchase);
            Btn("BtnCloseSettings", panel, view.Hide);
            // Comes last because the view and its buttons could only be built after the settings
            // component that receives them.
            Set(settings, ("view", view));

            var av = Ui("AlertView", ui);
            var ap = Ui("AlertPanel", av);
            // The icon list starts empty and is filled just below.
            var alert = Add<SolmerenAlertSystem>(Go("Alert", systems.transform), ("viewGroup", Add<CanvasGroup>(av)),
                ("panelContent", (RectTransform)ap.transform), ("txtTitle", UiText("Title", ap)), ("txtDesc", UiText("Desc", ap)),
                ("imgIcon", Img("Icon", ap)), ("imgBtn", Img("BtnAlertOk", ap)), ("icons", new List<SolmerenAlertSystem.IconModel>()));
            // Every value of the Type enum gets an icon, its sprite loaded from "Sprites/Icon"
            // plus the value's name, so each type needs art under that name.
            foreach (SolmerenAlertSystem.Type t in Enum.GetValues(typeof(SolmerenAlertSystem.Type)))
                alert.icons.Add(new SolmerenAlertSystem.IconModel { type = t, sprite = Art("Icon" + t) });
            // The OK image is made without a button, so one is added here and wired to hide the
            // alert.
            alert.imgBtn.gameObject.AddComponent<Button>().onClick.AddListener(alert.Hide);
            Btn("BtnAlertSuccess", ui, () => alert.SetLocaleTitle("alert_success").SetLocaleDesc("alert_success_desc").Success());
            Btn("BtnAlertError", ui, () => alert.SetLocaleTitle("alert_error").SetLocaleDesc("alert_error_desc").Error());
            Btn("BtnAlertWarning", ui, () => alert.SetLocaleTitle("alert_warning").SetLocaleDesc("alert_warning_desc").Warning());

            var logGo = Go("Logger", systems.transform);
            Add<SolmerenLogger>(logGo, ("isEnabled", true), ("prefabTxt", Txt("LoggerText", logGo, "")));
            // The logger starts enabled but its object is hidden at start-up. BtnLogger flips
            // activeSelf, so each tap shows or hides it.
            init += _ => logGo.SetActive(false);
            Btn("BtnLogger", ui, () => logGo.SetActive(!logGo.activeSelf));

            // Store review (the Android flow is the platform's; the iOS one is called as the system would on iOS), rate us.
            Action<ReviewStatus> reviewed = s => Debug.Log("review: " + (s.Success ? "ready" : "not available"));
            // The manager is looked up from WEngine.Ins at tap time, and Engine has made sure that
            // instance exists.
            Btn("BtnReview", ui, () => WEngine.Ins.GetManager<SolmerenReviewSystem>().Show(reviewed));
            // StartCoroutine needs a MonoBehaviour, so the example controller runs the request; a
            // new review object is made on each tap.
            Btn("BtnReviewIos", ui, () => ex.StartCoroutine(new SolmerenReview_iOS().RequestReview(reviewed)));
            var rateUs = Add<SolmerenHudRateUs>(Img("RateUs", ui).gameObject, ("shakeRotation", 10f));
            // InitTappable takes the camera and runs with the other start-up work, not while the
            // scene is being built.
            init += _ => rateUs.InitTappable(cam);

            // Confirm pop-up: Init before each showing (it refills the time shown).
            var pc = Ui("PopConfirm", ui, false);
            var pop = Add<SolmerenUIPopConfirm>(pc, ("txtContent", UiText("ConfirmText", pc)), ("locTextId", "confirm_quit"),
                ("btnYes", Btn("BtnYes", pc, null).GetComponent<Button>()), ("btnNo", Btn("BtnNo", pc, null).GetComponent<Button>()),
                ("sfxYes", "sfxYes"), ("sfxNo", "sfxNo"));
            Btn("BtnConfirm", ui, () =>
            {
                // Init is given the scene controller through its static Inst.
                pop.Init(SolmerenSceneController.Inst);
                pop.Yes(() => Debug.Log("confirm: yes")).No(() => Debug.Log("confirm: no")).Show(true);
            });
            // The pop-up's shown time advances only through this tick, that is while the example
            // controller updates.
            tick += pop.UpdatePopUp;

            // Notice box: a yes/no question that slides in and fades; its buttons answer it.
            var nb = Ui("Notif", ui);
            var nbox = Ui("NotifBox", nb);
            var notif = Add<Solmeren.Cook.SolmerenCookNotif>(nb, ("cg", Add<CanvasGroup>(nb)), ("box", (RectTransform)nbox.transform),
                ("txt", Txt("NotifText", nbox, "")), ("sfxShow", "sfxShow"), ("sfxYes", "sfxYes"), ("sfxNo", "sfxNo"), ("sfxOk", "sfxOk"));
            // The buttons are built after the notice because their clicks are bound to the
            // notice's Yes, No and Ok methods, which need the instance. They start inactive.
            Set(notif, ("btnYes", Btn("NotifYes", nbox, notif.Yes, false).GetComponent<Button>()),
                ("btnNo", Btn("NotifNo", nbox, notif.No, false).GetComponent<Button>()), ("btnOk", Btn("NotifOk", nbox, notif.Ok, false).GetComponent<Button>()));
            // Starts fully transparent, so nothing shows until ShowYesNo runs.
            notif.cg.alpha = 0f;
            Btn("BtnNotif", ui, () => notif.ShowYesNo("Start again?", () => Debug.Log("notif: yes"), () => Debug.Log("notif: no")));

            // Carousel of cards, scroll group, progress badges.
            var car = Ui("Carousel", ui);
            car.transform.position = new Vector3(Screen.width * 0.5f, 0f, 0f); // the centre its cards are laid out around
            for (var i = 1; i <= 4; i++)
            {
                var card = Img("Card" + i, car).gameObject;
                // Each card gets an id from card1 to card4, which its tap log prints, and a
                // "Bound" sprite as its bounds renderer.
                Add<CarouselCard>(card, ("id", "card" + i), ("boundRenderer", Sprite(card, "Bound")));
            }
            var carousel = Add<SolmerenHudCarousel>(car, ("spacing", 300f), ("minDeltaToSnap", 100f), ("durationSnap", 0.3f));
            // The carousel needs the scene starter and the camera, so it starts with the init
            // work; after that it moves each frame through tick.
            init += s => carousel.InitCarousel(s, cam);
            tick += carousel.UpdateCarousel;

            var sg = Ui("ScrollGroup", ui);
            var items = new List<SolmerenHudScrollItemBase>();
            for (var i = 1; i <= 4; i++)
            {
                items.Add(Add<SolmerenHudScrollItemBase>(Img("Scroll" + i, sg).gameObject, ("id", "scroll" + i)));
                // i runs from 1, so items[i - 1] is the item just added; each item gets a 2D
                // collider.
                Add<BoxCollider2D>(items[i - 1].gameObject);
            }
            // With two columns, the four items make two rows.
            var group = Add<SolmerenHudScrollGroup>(sg, ("maxColumnCount", 2), ("spacing", 1f));
            var snap = Add<SolmerenHudScrollSnap>(sg);
            // Selection starts on the second item, scroll2.
            snap.CurSelectedEquipmentId = "scroll2";
            // The group takes the press, the drag and the release as world points, as a scene holding it would: the release reads
            // the swipe and snaps that way; once snapped, the group wraps its rows and the grid cells of its items are printed.
            const float durationSnap = 0.3f;
            // A second controller on the scroll group receives its pointer events. Its init and
            // tick stay null, so its start-up and Update do nothing.
            var sgEx = Add<ComponentsExample>(sg);
            // Screen positions from the event are turned into world points through the scene
            // camera before the group sees them.
            Func<PointerEventData, Vector2> world = e => cam.ScreenToWorldPoint(e.position);
            sgEx.down = e => group.OnPointerDown(world(e));
            sgEx.beginDrag = e => group.OnBeginDrag(world(e));
            sgEx.drag = e => group.OnDragging(world(e));
            sgEx.endDrag = e =>
            {
                // The swipe is the pointer's travel from press to release: pressing at (500, 300)
                // and letting go at (300, 310) gives (-200, 10).
                var swipe = new SwipeEventData(e.position - e.pressPosition, e.position);
                group.OnUnfocus(true);
                group.SnapTo(world(e), durationSnap, swipe.Direction);
                // An empty tween of the snap's length serves as a timer, so Refresh and the log
                // run only after durationSnap seconds. The snap call above uses the same constant.
                WTween.Run(_ => { }).Duration(durationSnap).OnEnd(() =>
                {
                    group.Refresh();
                    Debug.Log($"scroll group: swiped {(SwipeAxis)swipe.Axis} {swipe.Direction}, items at " +
                        string.Join(" ", items.Select(it => Vec2Int.Create(it.transform.localPosition))));
                }).Start();
            };
            group.OnItemFocused = it => Debug.Log($"scroll group: {it.id} focused");
            // The group starts with the snap component and index 0.
            init += _ => group.InitGroup(snap, 0);

            var pr = Ui("Progress", ui);
            var badge = Ui("Badge", pr, false);
            // The badge object is created inactive and serves as the template the container is
            // given.
            var progress = Add<SolmerenHudProgressContainer>(pr, ("prefabTemplate", Add<SolmerenHudProgress>(badge,
                ("imgFilled", Img("Filled", badge)), ("imgTick", Img("Tick", badge)), ("imgContent", Img("Content", badge)), ("particleDone", "Fx/Sparkle"))));
            // Two entries, star1 and star2; the button below fills only star1.
            init += _ => progress.InitContainer(new List<SpriteModel> { new SpriteModel { id = "star1" }, new SpriteModel { id = "star2" } });
            progress.OnItemComplete = m => Debug.Log($"progress: {m.id} complete");
            var filled = 0f;
            // Each tap adds 0.5, capped at 1, and stores the result back in filled, so taps give
            // 0.5, then 1, then 1 again.
            Btn("BtnProgress", ui, () => progress.Fill("star1", filled = Mathf.Min(1f, filled + 0.5f)));

            // Tutorial finger: fade in, swipe through a control point with a fade out, then two pulses.
            var fingerGo = Go("Finger", ui.transform);
            var finger = Add<SolmerenHudTutorFinger>(fingerGo, ("srFinger", Sprite(fingerGo, "FingerSprite")));
            // Reset comes first so that a repeated tap starts the sequence over. Each later step
            // starts from the previous step's callback.
            Btn("BtnFinger", ui, () => finger.Reset().FadeIn(new Evdenex.Tween.Timing(0.3f), () =>
                finger.Move(new Vector2(-1f, 0f), new Vector2(1f, 0f), new SolmerenHudTutorFinger.MoveData
                {
                    Duration = 1f, ControlT = 0.5f, ControlPoint = new Vector2(0f, 1f), IsFadeOut = true,
                    OnDone = () => finger.Pulse(2, 0.1f, 0.2f, () => Debug.Log("finger: done")),
                })));

            // Hold to fire: BtnHold presses the pointer on Press and keeps it held (a tap on Press releases it).
            var pt = Img("Press", ui).gameObject;
            var press = Add<SolmerenHudPressToTapUI>(pt, ("durationPress", 1f), ("scaleStart", 1f), ("scaleEnd", 1.2f), ("sfxPress", "sfxPress"), ("target", Img("PressFill", pt)));
            Btn("BtnHold", ui, () => Host.PointerDown(pt));
            // OnTap is set at start-up together with InitPress.
            init += s => { press.InitPress(s); press.OnTap = () => Debug.Log("press: fired"); };
            tick += press.UpdatePress;

            var ba = Ui("BuyAll", ui);
            var buyAll = Add<SolmerenHudBuyAll>(ba, ("btn", (RectTransform)Img("BtnBuyAll", ba).transform), ("particle", "Fx/Sparkle"));
            Add<SolmerenLocaleText>(Txt("BuyAllLabel", ba, "").gameObject, ("id", "buy_all"));
            init += s => buyAll.Init(s, cam, () => Debug.Log("buy all: tapped"));

            var bl = Ui("Bullets", ui);
            var bullet = Ui("Bullet", bl);
            var bullets = Add<SolmerenHudBulletContainer>(bl, ("durationFill", 0.2f), ("particleFill", "Fx/Sparkle"),
                ("prefabBullet", Add<SolmerenHudBullet>(bullet, ("imgFilled", Img("Filled", bullet)))));
            // Three bullets; OnFull is set on the object that InitContainer returns.
            init += s => bullets.InitContainer(s, 3).OnFull = () => Debug.Log("bullets: full");
            tick += bullets.UpdateContainer;
            Btn("BtnBullet", ui, () => bullets.FillLast(true));

            // The particle template is the sparkle's own system, built at the top.
            var bz = Add<SolmerenBezierFx>(Go("BezierFx", ui.transform), ("prefabFx", fx.GetComponent<ParticleSystem>()));
            init += _ => bz.Init(new SolmerenBezierFx.Options { Duration = 0.5f, Control = new Vector2(0f, 2f) });
            Btn("BtnBezier", ui, () => bz.Move(Vector2.zero, new Vector2(2f, 3f), () => Debug.Log("bezier: arrived")));

            var score = Add<SolmerenResponsiveText>(Txt("Score", ui, "").gameObject, ("duration", 0.05f));
            // The score counts from 0 and gains 20 per tap.
            init += _ => score.Init(0);
            Btn("BtnScore", ui, () => score.Add(20));

            // A gauge eased full over a second, or back to empty when full (a float interpolation, ticked by its owner).
            var gauge = Img("Gauge", ui);
            gauge.fillAmount = 0f;
            var ease = new InterpolationFloat().SetEasing(Easing.OutQuad).OnUpdate(v => gauge.fillAmount = v);
            tick += ease.Update;
            // The target comes from the current fill: below 1 eases up to 1, and at 1 eases down
            // to 0, over one second from wherever the fill stands. For example, a fill of 0.4
            // eases from 0.4 to 1.
            Btn("BtnGauge", ui, () => { ease.SetValue(gauge.fillAmount, gauge.fillAmount < 1f ? 1f : 0f, 1f); ease.Play(); });

            // Plain classes, as their callers hold them: pulser, scheduler, material toggler, double tap, cache.
            var pulser = new SolmerenPulser(Img("Pulsed", ui).transform, 1f, 1.3f, SolmerenPulser.EPulserMode.MULTIPLICATION);
            // The pulser's scale changes only while tick runs it.
            tick += pulser.Update;
            Btn("BtnPulse", ui, () => pulser.Pulse(() => Debug.Log("pulser: done")));

            var scheduler = new SolmerenScheduler { OnReset = () => Debug.Log("scheduler: reset") };
            // No button drives the scheduler; it is only ticked, and its OnReset logs.
            tick += scheduler.Tick;

            var materials = new SolmerenMaterialToggler(Resources.Load<Material>("Materials/Normal"), Resources.Load<Material>("Materials/Glow"));
            materials.CurMaterial.OnValueChange = m => Debug.Log($"material: {m.name}");
            // With no material yet, or with Glow current, it picks the first (Normal); otherwise
            // it picks the second. Taps therefore go Normal, Glow, Normal, and the check compares
            // the material's name with "Glow".
            Btn("BtnMaterial", ui, () => { if (materials.CurMaterial.Value == null || materials.CurMaterial.Value.name == "Glow") materials.SetFirst(); else materials.SetSecond(); });

            // Two taps within 0.6 seconds count as a double tap.
            var taps = new SolmerenDoubleTapChecker(0.6f);
            Btn("BtnDoubleTap", ui, () => Debug.Log(taps.Tap() ? "double tap" : "tap"));

            var coins = Ui("Coins", ui);
            // The pooled template is a Coin image under a prefab holder, and copies go under
            // Coins. Retain activates one, release deactivates one.
            var cache = new SolmerenCacheGO<Image>(Img("Coin", Host.Prefab(Ui("CoinPrefab"))), coins.transform);
            Btn("BtnCacheRetain", ui, () => cache.Retain(c => c.gameObject.SetActive(true)));
            Btn("BtnCacheRelease", ui, () => cache.Release(c => c.gameObject.SetActive(false)));

            // Layout helpers: run at Start; BtnLayout reads what they did and checks a sprite against the screen.
            var aspect = Add<SolmerenAspectScaler>(Ui("AspectScaled", ui), ("referenceWidth", 1080f));
            var fp = Ui("FitParent", ui);
            ((RectTransform)fp.transform).sizeDelta = new Vector2(200f, 100f);
            // The fitted child is 100 by 100 inside a 200 by 100 parent, so the two sizes differ
            // and the fit scale logged below shows what it did.
            var fit = Add<SolmerenFitToParent>(Ui("Fitted", fp));
            ((RectTransform)fit.transform).sizeDelta = new Vector2(100f, 100f);
            var anchored = Add<SolmerenSRAnchorToCamera>(Sprite(ui, "Anchored").gameObject, ("renderCamera", cam));
            // The sprite is placed 20 world units right of the camera, which sits at x 0.
            anchored.transform.position = new Vector3(20f, 0f, 0f);
            Add<SolmerenSRFitToCamera>(Sprite(ui, "Backdrop").gameObject, ("renderCamera", cam));
            Btn("BtnLayout", ui, () =>
            {
                // Checks the anchored sprite's bounds against the camera with a zero offset, then
                // logs the out-of-screen flags for each axis along with the scales the two helpers
                // set.
                var st = SolmerenBoundsChecker.CheckBounds(anchored.GetComponent<SpriteRenderer>().bounds, Vector2.zero, cam);
                Debug.Log($"layout: aspect scale {aspect.transform.localScale.x:0.###}, fit scale {fit.transform.localScale}, anchored out of screen x {st.OutOfScreenX} y {st.OutOfScreenY}");
            });

            // Character (move after a delay, walk and idle animations), talking, dialogue with its typewriter.
            var chGo = Go("Character", ui.transform);
            var holder = Go("Holder", chGo.transform);
            Add<SolmerenCharacterPart>(Sprite(holder, "Body").gameObject);
            Add<SolmerenCharacterPart>(Sprite(holder, "Head").gameObject);
            // The body and head parts sit under a holder beneath the character, which carries the
            // animator.
            var character = Add<SolmerenCharacter>(chGo, ("animator", Add<Animator>(chGo)));
            init += _ => character.InitCharacter();
            tick += character.UpdateCharacter;
            // Walk plays first; on arrival Idle plays and the local x is logged with two decimals.
            Btn("BtnWalk", ui, () => character.PlayAnim("Walk").Move(new Vector2(3f, 0f), 1f, 0.5f, () =>
                Debug.Log($"character: arrived at {character.PlayAnim("Idle").transform.localPosition.x:0.##}")));

            var face = Img("TalkingFace", ui);
            // One tag, greet, with two entries. Each entry loads "Sprites/Talk_" plus its id and
            // logs its id from its action.
            var talking = new SolmerenTalkingController(new Dictionary<string, List<TalkingData>> { ["greet"] = new List<TalkingData> { Talk("hello"), Talk("wave") } })
            {
                OnChangeSprite = s => face.sprite = s, OnDone = () => Debug.Log("talking: done"),
            };
            // Talking advances only through tick.
            tick += talking.Update;
            Btn("BtnTalk", ui, () => talking.PlayRandomByTag("greet"));

            var line = Txt("DialogueText", ui, "");
            var dialogue = new SolmerenDialogueController(new SolmerenDialogueController.Options { TypeDuration = 0.05f })
            {
                OnNext = i => Debug.Log($"dialogue: chunk {i}"), OnWriterDone = i => Debug.Log($"dialogue: chunk {i} typed"),
                OnSkip = i => Debug.Log($"dialogue: chunk {i} skipped"), OnComplete = i => Debug.Log("dialogue: complete"),
            };
            // Three chunks; the second holds two texts.
            dialogue.SetModel(new List<SolmerenDialogueChunkModel> { Chunk("dialogue_1"), Chunk("dialogue_2", "dialogue_2b"), Chunk("dialogue_3") });
            // The text hook is set before Start, so the first chunk's text reaches the label.
            init += _ => { dialogue.CurText.OnValueChange = t => line.text = t; dialogue.Start(); };
            tick += dialogue.Update;
            // Each tap either skips the typing or moves on to the next chunk.
            Btn("BtnDialogue", ui, () => dialogue.SkipOrNext());

            // Assigned last so that every init and tick addition above is included.
            ex.init = init;
            ex.tick = tick;
        }

        /// <summary>
        /// Each string becomes one text model, in the order given.
        /// </summary>
        static SolmerenDialogueChunkModel Chunk(params string[] texts) => new SolmerenDialogueChunkModel
        {
            texts = new List<string>(texts).ConvertAll(t => new SolmerenDialogueTextModel { text = t }),
        };

        static TalkingData Talk(string id) => new TalkingData { id = id, sprite = Art("Talk_" + id), action = () => Debug.Log("talking: " + id) };

        /// <summary>
        /// Every art name resolves under Sprites.
        /// </summary>
        static UnityEngine.Sprite Art(string name) => Resources.Load<UnityEngine.Sprite>("Sprites/" + name);

        /// <summary>
        /// Makes a legacy UI Text, unlike Txt, which makes a TextMeshPro text.
        /// </summary>
        static Text UiText(string name, GameObject parent) => Add<Text>(Ui(name, parent));

        /// <summary>
        /// The on and off sprites are named after the button, so "BtnSfx" loads "Sprites/BtnSfxOn"
        /// and "Sprites/BtnSfxOff".
        /// </summary>
        static SolmerenSettingsBtnToggle SettingsToggle(string name, GameObject parent) =>
            Add<SolmerenSettingsBtnToggle>(Img(name, parent).gameObject, ("sprOn", Art(name + "On")), ("sprOff", Art(name + "Off")));
    }

    /// The example's controller: started by the scene starter, it starts the components and ticks those a controller ticks;
    /// on the scroll group it hands the press, the drag and the release to the group.
    public class ComponentsExample : MonoBehaviour, ISceneController, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Action<ISceneStarter> init;
        public Action<float> tick;
        public Action<PointerEventData> down, beginDrag, drag, endDrag;

        public void InitSceneController(ISceneStarter sceneStarter) => init?.Invoke(sceneStarter);

        /// <summary>
        /// Passes the frame's delta time to every collected tick while the component updates.
        /// </summary>
        void Update() => tick?.Invoke(Time.deltaTime);

        /// <summary>
        /// The four pointer handlers only forward to the delegate that is set, and do nothing when
        /// it is null.
        /// </summary>
        public void OnPointerDown(PointerEventData ed) => down?.Invoke(ed);

        public void OnBeginDrag(PointerEventData ed) => beginDrag?.Invoke(ed);

        public void OnDrag(PointerEventData ed) => drag?.Invoke(ed);

        public void OnEndDrag(PointerEventData ed) => endDrag?.Invoke(ed);
    }

    /// The game has no card for the carousel (its item base is abstract): a card that says it was tapped.
    public class CarouselCard : SolmerenHudCarouselItemBase
    {
        /// <summary>
        /// Logs the card's id.
        /// </summary>
        public override void OnTap() => Debug.Log($"carousel: {id} tapped");
    }
}
