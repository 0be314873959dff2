/*
 * Exposes scene services, sorting order, camera, serve-spot lookup by category and index, the
 * level data, observable pause and start flags, and moves to the next level, restart or back out.
 */
using UnityEngine;
using Evdenex.Core;
using Evdenex.Generic;

namespace Solmeren.Cook
{
    /// <summary>
    /// What customers and stations ask of the level's controller.
    /// </summary>
    public interface ISolmerenCookGameController
    {
        ISceneStarter SceneStarter { get; }

        int SortingOrder { get; }

        Camera RenderCamera { get; }

        int GetServeSpotIndex(SpotCategory category);

        float GetServeSpot(SpotCategory category, int idx);

        ACIceCreamLevelModel GetLevelModel();

        WObservable<bool> IsPaused { get; }

        WObservable<bool> IsGameStarted { get; }

        void SetNextLevel();

        void Restart();

        void BackOut();
    }
}
