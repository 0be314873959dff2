/*
 * Exercises the shared UI and helper components in the components scene, which the constructor
 * opens before each test. Most tests tap or drag named objects through Type, wait for tweens to
 * run, and check the lines logged (sounds as [audio], URLs as OpenURL, callbacks as short
 * messages) or the dump from Shown. A few build components directly, such as the cache, the
 * talking controller, Vec2Int and SwipeEventData. Settings persist in settings.json under
 * Application.persistentDataPath, which survives Host.Reset only when the test puts the path back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evdenex;
using Evdenex.UI;
using Solmeren;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ComponentTests : SceneTest
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each one starts from a freshly opened
        /// scene.
        /// </summary>
        public ComponentTests() => Open("components");

        Transform At(string name) => Play.Commands.Find(name).transform;

        string SettingsFile => File.ReadAllText(Path.Combine(Application.persistentDataPath, "settings.json"));

        [Fact]
        public void SettingsSwitchAndLanguageAreSavedAndComeBackOnReload()
        {
            Type("tap BtnSettings", "wait 1", "tap BtnSfx", "tap LangTR");
            // Spaces are stripped so the check holds however the JSON is indented.
            Assert.Contains("\"sfxOn\":false", SettingsFile.Replace(" ", ""));
            Assert.Contains("\"lang\":\"tr\"", SettingsFile.Replace(" ", ""));
            var saves = Application.persistentDataPath;
            // Host.Reset clears the host, save path included; putting the path back lets the
            // reopened scene load the same settings.json, as after a restart.
            Host.Reset();
            Application.persistentDataPath = saves;
            Open("components");
            Type("tap BtnSettings", "wait 1");
            var shown = Shown();
            Assert.Contains("BtnSfx: sprite BtnSfxOff", shown);
            Assert.Contains("LangTR/Check", shown);
            Assert.DoesNotContain("LangEN/Check", shown);
        }

        [Fact]
        public void SettingsTapSoundPlaysOnlyWithTheSoundOn()
        {
            Type("tap BtnSettings", "wait 1");
            // The sound goes off with the first tap, so neither toggle makes a sound; turning it
            // back on plays the tap at once.
            Assert.DoesNotContain("[audio]", Type("tap BtnSfx", "tap BtnBgm"));
            Assert.Contains("[audio] play sfxTap", Type("tap BtnSfx"));
        }

        [Fact]
        public void SettingsViewOpensThePolicyRestoresAndCloses()
        {
            Type("tap BtnSettings", "wait 1");
            // The restore reaches billing, and closing hides the whole panel within a second.
            var said = Type("tap BtnPrivacy", "tap BtnRestore", "tap BtnCloseSettings", "wait 1");
            Assert.Contains("OpenURL: https://studio.example/privacy", said);
            Assert.Contains("[billing] restore", said);
            Assert.DoesNotContain("SettingsPanel", Shown());
        }

        [Fact]
        public void AlertShowsTitleDescAndTheTypesIconThenHides()
        {
            Type("tap BtnAlertWarning", "wait 1");
            var shown = Shown();
            Assert.Contains("AlertPanel/Title: text \"Careful!\"", shown);
            Assert.Contains("AlertPanel/Desc: text \"Please check this first.\"", shown);
            Assert.Contains("AlertPanel/Icon: sprite IconWarning", shown);
            Type("tap BtnAlertOk", "wait 1");
            Assert.DoesNotContain("AlertPanel", Shown());
        }

        [Fact]
        public void ReviewRunsThePlayFlowAndIosReportsNotAvailable()
        {
            var said = Type("tap BtnReview", "wait 0.5");
            Assert.Contains("[review] review flow shown", said);
            Assert.Contains("review: ready", said);
            Assert.Contains("review: not available", Type("tap BtnReviewIos", "wait 0.5"));
        }

        [Fact]
        public void RateUsOpensTheStorePage() =>
            Assert.Contains("OpenURL: " + SolmerenConstants.RateUsUrl.Get(), Type("tap RateUs"));

        [Fact]
        public void ConfirmYesRunsItsActionAndHidesAndUnansweredHidesItselfInTime()
        {
            var said = Type("tap BtnConfirm", "wait 0.5", "tap BtnYes", "wait 0.5");
            Assert.Contains("confirm: yes", said);
            Assert.Contains("[audio] play sfxYes", said);
            Assert.DoesNotContain("PopConfirm", Shown());
            // Unanswered, the box is still up at 2 s, gone by 4 s, and hiding runs neither
            // answer's action.
            Type("tap BtnConfirm", "wait 2");
            Assert.Contains("PopConfirm", Shown());
            Assert.DoesNotContain("confirm:", Type("wait 2"));
            Assert.DoesNotContain("PopConfirm", Shown());
        }

        [Fact]
        public void ConfirmShownAgainWithoutInitHidesItselfInTimeAgain()
        {
            Type("tap BtnConfirm", "wait 0.5");
            var pop = Play.Commands.Find("PopConfirm").GetComponent<SolmerenUIPopConfirm>();
            Type("wait 3");
            Assert.DoesNotContain("PopConfirm", Shown());
            // Show(true) called straight on the component, without the usual set-up, must restart
            // the timeout: shown at 2 s, hidden by 4 s.
            pop.Show(true);
            Type("wait 2");
            Assert.Contains("PopConfirm", Shown());
            Type("wait 2");
            Assert.DoesNotContain("PopConfirm", Shown());
        }

        [Fact]
        public void NotifYesRunsItsActionOnceAndItsButtonsGoWithTheBox()
        {
            var said = Type("tap BtnNotif", "wait 0.5", "tap NotifYes", "wait 0.5");
            Assert.Contains("notif: yes", said);
            Assert.Contains("[audio] play sfxYes", said);
            // The buttons live in the box, so once it hides the command host finds no active
            // NotifYes and no second yes runs.
            Assert.Contains("no active object 'NotifYes'", Type("tap NotifYes", "wait 0.5"));
        }

        [Fact]
        public void CarouselTapsTheCentreCardAndALongDragMovesOneCardAndWrapsAround()
        {
            Type("wait 1");
            var first = Type("tap Carousel");
            Assert.Contains("tapped", first);
            // A 50-pixel drag is too short to move a card, so the centre card answers as before.
            Assert.Equal(first, Type("drag Carousel -50 0", "wait 0.5", "tap Carousel"));
            var moved = Type("drag Carousel -300 0", "wait 0.5", "tap Carousel");
            Assert.NotEqual(first, moved);
            // Each of the three cards the window shows, side ones too, taps itself.
            Assert.Equal(3, Enumerable.Range(1, 4).Count(i => Type($"tap Card{i}").Contains($"card{i} tapped")));
            // Four cards: the -300 drag above plus these three make four steps, bringing the first
            // card back to the centre.
            Type("drag Carousel -300 0", "wait 0.5", "drag Carousel -300 0", "wait 0.5", "drag Carousel -300 0", "wait 0.5");
            Assert.Equal(first, Type("tap Carousel"));
        }

        [Fact]
        public void CarouselItemEasesToANegativeTargetWhileASnapRuns()
        {
            Type("wait 1");
            // Find gives null for cards it does not find, so the first card found is used.
            var card = Enumerable.Range(1, 4).Select(i => Play.Commands.Find("Card" + i)).First(g => g != null).GetComponent<SolmerenHudCarouselItemBase>();
            Type("drag Carousel -50 0");
            // The short drag starts a snap back, so SnapTo below retargets a snap already running.
            Assert.True(card.IsSnapping);
            card.SnapTo(-100f, 0.3f);
            Type("wait 0.1");
            // After 0.1 s of a 0.3 s ease the card is still on its way, not jumped to -100.
            Assert.True(card.transform.position.x > -100f);
            Type("wait 0.5");
            // At 0.6 s the ease is over and x is -100 to one decimal place.
            Assert.Equal(-100f, card.transform.position.x, 1);
        }

        [Fact]
        public void ScrollGroupFocusesTheItemPressed() =>
            Assert.Contains("scroll group: scroll3 focused", Type("tap Scroll3"));

        [Fact]
        public void ScrollGroupDragSnapsItsRowAndTheNextDragScrollsItPastTheBottomAndWrapsItOnTop()
        {
            // A drag of (0, 200) gives a vertical swipe of 1; the row's items keep x 8, -8, -25,
            // -42 and move to y -1, and after the second drag they sit at y 0.
            Assert.Contains("swiped Vertical 1, items at (8, -1) (-8, -1) (-25, -1) (-42, -1)", Type("drag ScrollGroup 0 200", "wait 1"));
            Assert.Contains("items at (8, 0) (-8, 0) (-25, 0) (-42, 0)", Type("drag ScrollGroup 0 200", "wait 1"));
        }

        [Fact]
        public void ScrollGroupDragDownEasesItsRowToTheRowBelowThenWrapsItOnTop() =>
            Assert.Contains("swiped Vertical -1, items at (8, 1) (-8, 1) (-25, 1) (-42, 1)", Type("drag ScrollGroup 0 -200", "wait 1"));

        [Fact]
        public void ProgressFillsItsBadgeAndReportsItCompleteWhenFull()
        {
            Assert.DoesNotContain("complete", Type("tap BtnProgress", "wait 1"));
            // One tap fills the badge halfway, fill 0.5, so the second tap fills it and reports
            // star1 complete.
            Assert.Contains("Badge1/Filled: sprite Filled, fill 0.5", Shown());
            Assert.Contains("progress: star1 complete", Type("tap BtnProgress", "wait 1"));
        }

        [Fact]
        public void TutorFingerFadesInSwipesThenPulses()
        {
            Assert.DoesNotContain("finger: done", Type("tap BtnFinger", "wait 1"));
            // The finger's sequence ends between 1 s and 3 s after the tap.
            Assert.Contains("finger: done", Type("wait 2"));
        }

        [Fact]
        public void PressFiresOnlyWhenHeldForItsDuration()
        {
            // Interrupted by the Press tap after 0.3 s, the sound plays but nothing fires; held
            // 1.2 s, it fires.
            var early = Type("tap BtnHold", "wait 0.3", "tap Press", "wait 1.2");
            Assert.Contains("[audio] play sfxPress", early);
            Assert.DoesNotContain("press: fired", early);
            Assert.Contains("press: fired", Type("tap BtnHold", "wait 1.2"));
        }

        [Fact]
        public void BuyAllCallsBackWithItsSound()
        {
            var said = Type("tap BtnBuyAll");
            Assert.Contains("buy all: tapped", said);
            Assert.Contains("[audio] play UiConfirm", said);
        }

        [Fact]
        public void BuyAllPressedOnThePanelOutsideItsButtonDoesNotCallBack()
        {
            // Moving the button 300 units right leaves the panel's own position outside it, so
            // tapping the panel must not call back.
            At("BtnBuyAll").localPosition = new Vector3(300f, 0f, 0f);
            Assert.DoesNotContain("buy all: tapped", Type("tap BuyAll"));
        }

        [Fact]
        public void BulletsFillOneByOneAndReportFullOnce()
        {
            // Three bullets: two taps leave the first full and the third empty, with no full
            // report yet.
            Assert.DoesNotContain("bullets: full", Type("tap BtnBullet", "tap BtnBullet", "wait 0.5"));
            // The carriage return is removed so the newline right after Filled, meaning no fill
            // part, matches on any line ending.
            Assert.Contains("Bullet1/Filled: sprite Filled\n", Shown().Replace("\r", ""));
            Assert.Contains("Bullet3/Filled: sprite Filled, fill 0", Shown());
            Assert.Contains("bullets: full", Type("tap BtnBullet"));
            // A fourth tap past full reports nothing again and logs no error.
            Assert.DoesNotContain("bullets: full", Type("tap BtnBullet"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BezierFxArrivesAtItsEnd()
        {
            Assert.Contains("bezier: arrived", Type("tap BtnBezier", "wait 1"));
            // Assert.Equal goes through Vector3.Equals, which is exact, so the sparkle must end
            // exactly at (2, 3, 0).
            Assert.Equal(new Vector3(2f, 3f, 0f), At("BezierFx/Sparkle1").position);
        }

        [Fact]
        public void ScoreCountsUpAndAnAddWhileCountingExtendsTheTarget()
        {
            Type("tap BtnScore", "wait 0.3");
            var mid = int.Parse(Play.Commands.Find("Score").GetComponent<TMPro.TMP_Text>().text);
            // Part way through the count the text is a number between 1 and 19.
            Assert.InRange(mid, 1, 19);
            Type("tap BtnScore", "wait 3");
            // The second add, made while counting, raises the target, and the count ends at 40.
            Assert.Contains("Score: text \"40\"", Shown());
        }

        [Fact]
        public void LocaleTextFollowsTheLanguageChosen()
        {
            Assert.Contains("BuyAllLabel: text \"Buy all\"", Shown());
            // The Turkish choice applies to text already shown and to the confirm box opened
            // afterwards.
            Type("tap BtnSettings", "wait 1", "tap LangTR", "tap BtnCloseSettings", "wait 1", "tap BtnConfirm", "wait 0.5");
            var shown = Shown();
            Assert.Contains("BuyAllLabel: text \"Hepsini al\"", shown);
            Assert.Contains("ConfirmText: text \"Çıkmak istiyor musun?\"", shown);
        }

        [Fact]
        public void PulserGrowsAndComesBack()
        {
            Type("tap BtnPulse", "wait 0.1");
            // At 0.1 s the pulse is growing; by 1.1 s it has reported done and the scale is back
            // to 1 to three decimals.
            Assert.True(At("Pulsed").localScale.x > 1f);
            Assert.Contains("pulser: done", Type("wait 1"));
            Assert.Equal(1f, At("Pulsed").localScale.x, 3);
        }

        [Fact]
        public void LoggerShowsTheLogWhenSwitchedOn()
        {
            Type("tap BtnLogger", "tap BtnDoubleTap", "wait 0.1");
            Assert.Contains("DEBUGGER", Shown());
            // The C# literal is a backslash, an n and tap, not a newline.
            Assert.Contains("\\ntap", Shown());
            Type("tap BtnLogger");
            Assert.DoesNotContain("DEBUGGER", Shown());
        }

        [Fact]
        public void SchedulerFiresWithinItsWindowThenEveryPeriod()
        {
            // Nothing by 7 s, a reset by 25.5 s, then exactly one more in the next 30 s.
            Assert.DoesNotContain("scheduler: reset", Type("wait 7"));
            Assert.Contains("scheduler: reset", Type("wait 18.5"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Type("wait 30"), "scheduler: reset"));
        }

        [Fact]
        public void LayoutHelpersScaleToTheScreenAndTheParent()
        {
            // Vectors in the log print through Vector3.ToString with two decimals, as in (2.00,
            // 1.00, 1.00).
            Assert.Contains("layout: aspect scale 0.563, fit scale (2.00, 1.00, 1.00), anchored out of screen x 1 y 0", Type("tap BtnLayout"));
            Assert.Equal(1.2f, At("Anchored").localScale.x, 3);
            Assert.Equal(10.8f, At("Backdrop").localScale.x, 3);
        }

        [Fact]
        public void FitToCameraFitsASpriteAlreadyScaled()
        {
            var go = new GameObject("Backdrop2");
            go.transform.localScale = new Vector3(3f, 3f, 1f);
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Backdrop");
            // The wait lets the component run; the starting scale of 3 must not multiply in, so it
            // ends at the same 10.8 as Backdrop.
            go.AddComponent<SolmerenSRFitToCamera>().renderCamera = Camera.main;
            Type("wait 0.1");
            Assert.Equal(10.8f, go.transform.localScale.x, 3);
        }

        [Fact]
        public void MaterialTogglerSwitchesBetweenItsTwo()
        {
            var said = Type("tap BtnMaterial", "tap BtnMaterial");
            // Normal must be logged before Glow across the two taps.
            Assert.True(said.IndexOf("material: Normal") < said.IndexOf("material: Glow"));
        }

        [Fact]
        public void DoubleTapCountsOnlyWithinTheWindow()
        {
            Assert.Contains("double tap", Type("tap BtnDoubleTap", "tap BtnDoubleTap"));
            // More than a second has passed since the last tap, outside the window, so a lone tap
            // counts nothing.
            Assert.DoesNotContain("double tap", Type("wait 1", "tap BtnDoubleTap"));
        }

        [Fact]
        public void CacheReusesAReleasedCoin()
        {
            Type("tap BtnCacheRetain");
            Assert.Contains("Coins/Coin1", Shown());
            Type("tap BtnCacheRelease");
            Assert.DoesNotContain("Coins/Coin", Shown());
            Type("tap BtnCacheRetain");
            // Retaining again reuses the released coin: only one Coin(Clone) exists in the host.
            Assert.Single(Host.Objects, g => g.name == "Coin(Clone)");
            Assert.Contains("Coins/Coin1", Shown());
        }

        [Fact]
        public void CacheReserveAddsAnIdleItemAndLeavesTheOneInUse()
        {
            var cache = new SolmerenCacheGO<Transform>(new GameObject("Token").transform, At("Coins"));
            cache.Retain();
            var inUse = cache.ActiveItems[0];
            // Reserve adds an idle item, so the next Retain takes it and the first stays active:
            // two distinct items.
            cache.Reserve();
            cache.Retain();
            Assert.Equal(2, cache.ActiveItems.Distinct().Count());
            Assert.Contains(inUse, cache.ActiveItems);
        }

        [Fact]
        public void CharacterWaitsItsDelayThenWalksThereAndIdles()
        {
            var animator = Play.Commands.Find("Character").GetComponent<Animator>();
            Assert.NotNull(Play.Commands.Find("Character").GetComponent<SolmerenCharacter>().IsMoving);
            Type("tap BtnWalk", "wait 0.4");
            // At 0.4 s the delay still holds the character at x 0, though Walk is already on.
            Assert.Equal(0f, At("Character").localPosition.x);
            Assert.True(animator.parameters["Walk"]);
            // Within the next 1.5 s it reaches x 3, then Idle replaces Walk.
            Assert.Contains("character: arrived at 3", Type("wait 1.5"));
            Assert.True(animator.parameters["Idle"]);
            Assert.False(animator.parameters["Walk"]);
        }

        [Fact]
        public void TalkingSaysEachLineOfTheTagOnceAndIgnoresATapWhileTalking()
        {
            // The tap at 3 s falls inside the talk and is ignored, so each line is said once.
            var said = Type("tap BtnTalk", "wait 3", "tap BtnTalk", "wait 6");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, "talking: hello"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, "talking: wave"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, "talking: done"));
            Assert.Contains("TalkingFace: sprite Talk_", Shown());

            // A line of another tag still plays alone after a tag's sequence.
            var talking = new SolmerenTalkingController(new Dictionary<string, List<TalkingData>>
            {
                ["greet"] = new List<TalkingData> { new TalkingData { id = "hello" } },
                ["bye"] = new List<TalkingData> { new TalkingData { id = "wave" } },
            });
            talking.PlayRandomByTag("greet");
            Assert.True(talking.Play("wave"));
        }

        [Fact]
        public void DialogueShowsTheFirstChunkTypedInItsDurationThenTapsSkipGoOnAndComplete()
        {
            // Chunks count from 0 while the text keys count from 1: chunk 0 shows dialogue_1 and
            // chunk 2 shows dialogue_3.
            Assert.Contains("DialogueText: text \"dialogue_1\"", Shown());
            Assert.DoesNotContain("chunk 0 typed", Type("wait 0.4"));
            Assert.Contains("dialogue: chunk 0 typed", Type("wait 0.2"));
            Assert.Contains("dialogue: chunk 1", Type("tap BtnDialogue"));
            // A tap while chunk 1 types finishes it at once without going on to chunk 2.
            var skip = Type("tap BtnDialogue");
            Assert.Contains("dialogue: chunk 1 skipped", skip);
            Assert.DoesNotContain("chunk 2", skip);
            Assert.Contains("dialogue: chunk 2", Type("tap BtnDialogue", "wait 3"));
            Assert.Contains("DialogueText: text \"dialogue_3\"", Shown());
            Assert.Contains("dialogue: complete", Type("tap BtnDialogue"));
        }

        [Fact]
        public void Vec2IntsOfTheSameRoundedValuesAreEqualKeys()
        {
            var set = new HashSet<Vec2Int> { new Vec2Int(1, 3) };
            // (1.4, 2.6) rounds to (1, 3), the key already held; (3, 1) differs, so the order of x
            // and y counts.
            Assert.Contains(new Vec2Int(new Vector2(1.4f, 2.6f)), set);
            Assert.DoesNotContain(new Vec2Int(3, 1), set);
            // Create keeps x and y of the Vector3 and drops z.
            Assert.True(new Vec2Int(1, 3).Equals((object)Vec2Int.Create(new Vector3(1f, 3f, 5f))));
        }

        [Fact]
        public void SwipeTakesTheLongerAxisAndItsSign()
        {
            var h = new SwipeEventData(new Vector2(-5f, 2f), Vector2.zero);
            var v = new SwipeEventData(new Vector2(1f, 4f), Vector2.zero);
            // (-5, 2): |x| = 5 is larger, so Horizontal with the sign of x, -1; (1, 4) gives
            // Vertical, +1.
            Assert.Equal(((int)SwipeAxis.Horizontal, -1), (h.Axis, h.Direction));
            Assert.Equal(((int)SwipeAxis.Vertical, 1), (v.Axis, v.Direction));
        }

        [Fact]
        public void GaugeEasesFullOverASecondAheadOfALinearFill()
        {
            Type("tap BtnGauge", "wait 0.25");
            // At 0.25 s a linear one-second fill would be 0.25; the eased gauge is already past
            // 0.4.
            Assert.InRange(Play.Commands.Find("Gauge").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.4f, 0.9f);
            Type("wait 1");
            // No fill part after the sprite name means full after 1.25 s.
            Assert.Contains("Gauge: sprite Gauge\n", Shown().Replace("\r", ""));
        }
    }
}
