/*
 * Plays the intro: three sprites fade in one after another along curved paths while audio plays.
 * After a one-second timer the audio stops and the scene at build index nextSceneIdx loads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Evdenex;
using Evdenex.Chrono;
using Evdenex.Tween;
using Vector2 = UnityEngine.Vector2;

namespace Solmeren
{
    public class SolmerenIntroController : MonoBehaviour
    {
        public AudioSource audioSource;
        public int nextSceneIdx = 1;

        public SpriteRenderer srLogo, srSolmeren, srGames;

        ObservableTimer _timer;

        void Show(SpriteRenderer sr, Vector2 controlPoint, Action onDone)
        {
            // Alpha is set to 0 and the sprite is placed at the curve's start before the tween, so
            // the first frame already matches t=0.
            sr.color = sr.color.SetAlpha(0);
            var bezier = new WBezierCurve(WBezierCurve.Direction.Up, controlPoint);
            sr.transform.localPosition = bezier.Eval(0);

            WTween.Run(t =>
            {
                sr.transform.localPosition = bezier.Eval(t);
                // Alpha t*2 reaches 1 at t=0.5, which is 0.75 s into the 1.5 s tween.
                sr.color = sr.color.SetAlpha(t * 2);
            })
                .Duration(1.5f)
                .OnEnd(() => onDone?.Invoke())
                .Start();
        }

        void Start()
        {
            // The logo's completion shows the Solmeren piece, whose completion shows the Games
            // piece, whose completion starts the delay before the next scene.
            Show(srLogo, Vector2.up * 2.56f, Show_Solmeren);

            audioSource.Play();

            _timer = new ObservableTimer();
            // Start_Delay runs only after three 1.5 s tweens, so _timer exists by the time it is
            // started.
            _timer.OnCompleted += LoadNextScene;
        }

        void LoadNextScene()
        {
            audioSource.Stop();
            SceneManager.LoadScene(nextSceneIdx);
        }

        void Update()
        {
            _timer?.Update(Time.deltaTime);
        }

        void Show_Solmeren() => Show(srSolmeren, Vector2.up * 3.56f, Show_Games);
        void Show_Games() => Show(srGames, Vector2.down * 3.56f, Start_Delay);
        void Start_Delay() => _timer.Start(1f);
    }
}
