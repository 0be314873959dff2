/*
 * Checks the engine's load cover, the loading overlay and the two audio managers by opening the
 * menu scene, advancing it with typed wait and tap commands, and reading the screen dump and the
 * clip names recorded in AudioSource.Played. Each test starts from the fresh host and save folder
 * that SceneTest sets up, so sound is on and every manager starts from its defaults. The overlay
 * tests call SolmerenLoading directly, while the audio tests clear AudioSource.Played before the
 * part they check so that only later calls count.
 */
using System.Collections.Generic;
using Evdenex.Core;
using Solmeren;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class IntroAudioTests : SceneTest
    {
        /// <summary>
        /// Expression-bodied, so each use asks the engine again and gets the manager of whatever
        /// scene is open at that moment.
        /// </summary>
        SolmerenLoading Loading => WEngine.Ins.GetManager<SolmerenLoading>();

        /// <summary>
        /// A substring match, so it also covers the overlay object the frame test finds as
        /// LoadingOverlay1.
        /// </summary>
        bool Overlay => Shown().Contains("LoadingOverlay");

        [Fact]
        public void SceneLoadFromTheMenuShowsTheEnginesLoadCoverAndFadesItOut()
        {
            Open("menu");
            // MenuTests expects BtnPlay to be inactive right after opening, so the first wait must
            // come before the first tap.
            Type("wait 1.5", "tap BtnPlay", "wait 0.5", "tap Level1", "wait 0.5");
            Assert.DoesNotContain("LoadCover", Shown());
            Assert.Contains("[scene] SolmerenCook.IceCream.Game", Type("tap BtnPlayLevel", "wait 0.3"));
            var cover = Play.Commands.Find("Engine/LoadCover").GetComponent<CanvasGroup>();
            var alpha = cover.alpha;
            Type("wait 0.3");
            // Passes only if the cover has faded by at least 0.1 yet still has at least 0.1 alpha
            // left; from 1.0 that means anything from 0.1 to 0.9, so a cover that is still opaque
            // or already gone fails.
            Assert.InRange(cover.alpha, 0.1f, alpha - 0.1f);
            Type("wait 1");
            Assert.DoesNotContain("LoadCover", Shown());
        }

        [Fact]
        public void OverlayShowsItsFramesInTurnUntilShowFalse()
        {
            Open("menu");
            var frames = new HashSet<Sprite>();
            Loading.Show(true);
            // The loop's increment runs the wait after each sample, so ten sprites are read 0.1
            // seconds apart; the set keeps only the distinct ones.
            for (var i = 0; i < 10; i++, Type("wait 0.1"))
                frames.Add(Play.Commands.Find("LoadingOverlay1/Actor").GetComponent<UnityEngine.UI.Image>().sprite);
            Assert.Equal(2, frames.Count);
            Loading.Show(false);
            Assert.False(Overlay);
        }

        [Fact]
        public void OverlayHidesItselfAtTheTimeoutOnASecondShowToo()
        {
            Open("menu");
            // Repeating the same show and timeout checks that a second Show(true, 1f) also hides
            // itself, not only the first.
            for (var i = 0; i < 2; i++)
            {
                Loading.Show(true, 1f);
                Type("wait 0.5");
                Assert.True(Overlay);
                Type("wait 1");
                Assert.False(Overlay);
            }
        }

        [Fact]
        public void AudioManagerPlaysTheDefaultMusicAndOneShotsAndIsSilentWithTheSoundOff()
        {
            // The test expects Play to return true for this registered clip and false for the name
            // "nothing", which is never registered.
            Resources.Register("Audio/Sfx/sfxCoin", Resources.Load<AudioClip>("Audio/Sfx/sfxCoin"));
            Open("menu");
            Type("wait 2");
            var audio = WEngine.Ins.GetManager<IGlobalAudioManager>();
            Assert.Contains("bgmMenu", AudioSource.Played);
            AudioSource.Played.Clear();
            Assert.True(audio.Play("sfxCoin"));
            Assert.False(audio.Play("nothing"));
            Assert.Equal(new[] { "sfxCoin" }, AudioSource.Played);
            // BtnSfx turns sound off (ProgressTests sees IsSfxOn become false), after which the
            // one-shot must record nothing.
            Type("tap BtnSettings", "wait 0.5", "tap BtnSfx", "wait 1");
            AudioSource.Played.Clear();
            audio.Play("sfxCoin");
            Assert.Empty(AudioSource.Played);
        }

        [Fact]
        public void TheSceneAudioControllerFoundPlaysAtTheSettingsVolume()
        {
            Open("menu");
            Type("wait 2");
            var sfx = ISceneAudioController.FindAudioController();
            // FindAudioController must return the scene's own SolmerenSceneSfxManager instance.
            Assert.Same(Object.FindObjectOfType<SolmerenSceneSfxManager>(), sfx);
            Type("tap BtnSettings", "wait 0.5");
            AudioSource.Played.Clear();
            sfx.Play("TAP");
            Type("tap BtnSfx", "wait 1");
            sfx.Play("TAP");
            // The first TAP plays with sound on and the second after BtnSfx turns it off, so
            // exactly one is recorded.
            Assert.Equal(new[] { "TAP" }, AudioSource.Played);
        }

        [Fact]
        public void SceneSfxFadeOutIsNotUndoneByItsUpdate()
        {
            Open("menu");
            var sfx = Object.FindObjectOfType<SolmerenSceneSfxManager>();
            var done = false;
            sfx.FadeOut(0.3f, () => done = true);
            // Two seconds is far longer than the 0.3-second fade, so many frames run after it ends
            // and the volume must still be 0.
            Type("wait 2");
            Assert.True(done);
            Assert.Equal(0f, sfx.Volume);
        }
    }
}
