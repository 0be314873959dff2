/*
 * Runs one ice cream level scene. InitSceneController wires up the system, the pause and end
 * screens and the intro. When the intro closes it goes through StartCutscene to StartLevel.
 * StartLevel shows the level's objective panel and, when that closes, starts the timer, or runs
 * the tutorial on the first level while the tutorial is not done. Every scene change goes through
 * ChangeScene, which queues transition out, async load and transition in on _sceneLoader so they
 * run in order; SetNextLevel, Restart and BackOut only choose between scenes[0] and scenes[1].
 */
using System;
using UnityEngine;
using Evdenex.Core;
using Evdenex.Tasks;
using Solmeren.CharacterBuilding;
using UnityEngine.SceneManagement;

namespace Solmeren.Cook.IceCream
{
    public class ACICGameController : SolmerenCookIceCreamController
    {
        public static readonly string concatSymbol = "_";

        public ACICScreenEnd screenEnd;
        public ACICScreenPause screenPause;
        public ATWIceCreamObjective screenObjective;
        public ACICGameTutorial gameTutorial;
        public TMPro.TMP_Text txtLevel;

        /// <summary>
        /// Holds the steps ChangeScene pushes; the load step calls Next once the new scene has
        /// finished loading, which lets the transition-in step run.
        /// </summary>
        WTaskQueue _sceneLoader;
        ACICSystem _sys;

        /// <summary>
        /// The first level plays as the tutorial until the tutorial is done.
        /// </summary>
        bool isTutorial => CurLevelIdx == 0 && !_sys.TutorModel.isDone;

        /// <summary>
        /// Picks a random character model from the config each call, or null when no config is
        /// assigned.
        /// </summary>
        public override Solmeren.CharacterBuilding.CharacterModel GetCharacterModel()
        {
            if (characterConfig != null)
            {
                return characterConfig.GetRandomCharModel();
            }

            return null;
        }

        /// <summary>
        /// Example with OriginLevels.Count 10: CurrentLevel 10 gives nextLevel 11, which wraps to 1
        /// and clears CompletedRandom. CurrentLevel itself is not changed here; ChangeScene moves
        /// it only when goNext is set.
        /// </summary>
        public override void SetNextLevel()
        {
            int nextLevel = base.DataSystem.CurrentLevel + 1;
            if (nextLevel > DataSystem.OriginLevels.Count)
            {
                nextLevel = 1;
                base.DataSystem.CompletedRandom = false;
            }

            int highestCurLevel = base.DataSystem.HighestLevel;
            // In random mode, once CompletedRandom is set, the method returns and no scene change
            // happens. The first time nextLevel passes HighestLevel, the scene goes to scenes[1]
            // and the flag is set.
            if (isRandomMode)
            {
                if (DataSystem.CompletedRandom)
                {
                    return;
                }

                if (nextLevel > highestCurLevel)
                {
                    ChangeScene(base.scenes[1], false);
                    DataSystem.CompletedRandom = true;
                    return;
                }
            }
            else if (nextLevel > highestCurLevel)
            {
                ChangeScene(base.scenes[1], false);
                return;
            }

            // The level scene is reloaded with tryShowAds false, so no interstitial shows between
            // levels.
            ChangeScene(base.scenes[0], false);
        }

        public override void Restart()
        {
            // Input is ignored while the _tw tween plays; goNext is cleared so ChangeScene keeps
            // the current level number.
            if (_tw != null && _tw.IsPlaying)
            {
                return;
            }

            goNext = false;
            ChangeScene(base.scenes[0]);
        }

        public override void BackOut()
        {
            if (_tw != null && _tw.IsPlaying)
            {
                return;
            }

            goNext = false;
            // Only when the product name equals that exact string does backing out reload
            // scenes[0]; any other build goes to scenes[1].
            var toLevelStart = Application.productName == "Solmeren.Cooking.IceCreamKidsCook";
            ChangeScene(toLevelStart ? base.scenes[0] : base.scenes[1]);
        }

        public override void InitSceneController(ISceneStarter sceneStarter)
        {
            _sys = sceneStarter.GetController<ACICSystem>();
            base.InitSceneController(sceneStarter);
            ButtonHome.onClick.AddListener(screenPause.ToHome);
            CurrentLevel = DataSystem.CurrentLevel;
            _sceneLoader = new WTaskQueue();
            _pendingQueue = new WTaskQueue();
            // The intro callback stops the canvas group blocking raycasts and hides the intro
            // before starting the level, then advances _pendingQueue.
            _pendingQueue.Push(delegate {
                screenIntro.Show(delegate
                {
                    cg.blocksRaycasts = false;
                    screenIntro.SetActive(false);
                    StartCutscene();
                    _pendingQueue.Next();
                });
            });
            dpItemQueue = new WTaskQueue();
            RefreshMoreGamesBtn();
            screenEnd.Init(this);
            screenPause.Init(this);
            sceneStarter.OnStart();
        }

        void ChangeScene(string id, bool tryShowAds = true)
        {
            // A change requested during a running transition is dropped, not queued.
            if (transitionOut.IsTransitioning || transitionIn.IsTransitioning)
            {
                return;
            }
            // Interstitials are paced by the play time ACICSystem counts.
            if (tryShowAds && _sys.ShouldShowAds && SceneStarter.GetController<ACICAdSystem>().ShowInterstitial())
            {
                _sys.PlayCounter = 0;
            }
            // Scene loading waits for the out transition's callback.
            _sceneLoader.Push(delegate
            {
                transitionOut.Transit(delegate
                {
                    SceneManager.LoadSceneAsync(id).completed += _ => _sceneLoader.Next();
                });
            });
            _sceneLoader.Push(transitionIn.Transit);
            // The last step plays the in or out transition according to lastTransitDir, read when
            // the step runs.
            _sceneLoader.Push(delegate
            {
                if (lastTransitDir < 1)
                {
                    transitionIn.Transit();
                }
                else
                {
                    transitionOut.Transit();
                }
            });
            // The level moves by the last direction before it is reset to 1, so a later change
            // with no direction set advances by one. Restart and back out stay on the level.
            if (goNext) DataSystem.CurrentLevel += lastTransitDir;
            lastTransitDir = 1;
        }

        protected override void ShowEnding(SolmerenCookEndingStatus stat)
        {
            screenEnd.Show(stat);
        }

        /// <summary>
        /// The intro is over: the level opens with its objective panel (or the tutorial).
        /// </summary>
        void StartCutscene()
        {
            StartLevel(isTutorial);
        }

        private void StartPlaying()
        {
            PlayMusicGame();
            hudTimer.StartTick();
        }

        private void StartLevel(bool flag)
        {
            // The countdown waits for the objective panel.
            hudTimer.Init();
            // The label shows _sys.CurrentLevel as stored, while the objective panel shows
            // CurLevelIdx + 1.
            txtLevel.text = _sys.CurrentLevel.ToString();
            RuntimeFacebook.OnLevelStart();
            RuntimeTenjin.OnLevelStart(_sys.CurrentLevel);
            // The tutorial's parent object is active only while isTutorial holds.
            gameTutorial.transform.parent.gameObject.SetActive(isTutorial);
            Action onIntroDone = delegate
            {
                hudTimer.StartTick();
            };
            // In the tutorial, closing the objective does not start the timer. Instead the timer
            // is reset to 90 and the tutorial starts; its OnDone finishes the tutorial and moves
            // to the next level.
            if (isTutorial)
            {
                onIntroDone = delegate
                {
                    hudTimer.Init();
                    hudTimer.SetTTL(90);
                    gameTutorial.Init(this);
                    gameTutorial.OnDone = delegate
                    {
                        FinishTutorial(true);
                        SetNextLevel();
                    };
                };
            }
            // When the objective panel closes, onIntroDone runs first and then the panel is
            // hidden.
            Action onScreenObjectiveDone = delegate
            {
                onIntroDone();
                screenObjective.gameObject.SetActive(false);
            };
            int level = _sys.CurrentLevel;
            // Levels are 1-based, so level 1 reads OriginLevels[0]; a level of 0 or above Count
            // goes out of range.
            ACIceCreamLevelModel levelModel = _sys.OriginLevels[level - 1];
            // The panel is activated before Init, since its delay timer only advances in its
            // Update.
            screenObjective.gameObject.SetActive(true);
            screenObjective.Init(this, levelModel);
            screenObjective.OnDone = onScreenObjectiveDone;
        }

        /// <summary>
        /// The saved done flag makes isTutorial false from now on, so the first level opens with a
        /// normal objective. The timer starts again from its reset value, and the level start is
        /// reported a second time.
        /// </summary>
        private void FinishTutorial(bool flag)
        {
            gameTutorial.Kill();
            hudTimer.Init();
            hudTimer.StartTick();
            _sys.TutorModel.isDone = true;
            _sys.SaveTutor();
            RuntimeFacebook.OnLevelStart();
            RuntimeTenjin.OnLevelStart(_sys.CurrentLevel);
        }
    }
}
