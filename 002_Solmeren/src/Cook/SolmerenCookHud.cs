using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Evdenex.Chrono;

namespace Solmeren.Cook
{
    /// <summary>
    /// A part of the level's HUD, shown and hidden as a whole.
    /// </summary>
    public class SolmerenCookHudPanel : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The level's HUD: the row of level icons and the start button.
    /// </summary>
    public class SolmerenCookHud : SolmerenCookHudPanel
    {
        public SolmerenCookHudLevels HUDIceCreamLevels;
        public SolmerenCookHudStartGame HUDStartGame;
    }

    /// <summary>
    /// One icon per level; the level being played is marked.
    /// </summary>
    public class SolmerenCookHudLevels : SolmerenCookHudPanel
    {
        public List<SolmerenCookHudLevelIcon> icons = new List<SolmerenCookHudLevelIcon>();

        public void ResetIconStates()
        {
            icons.ForEach(x => x.imgMark?.gameObject.SetActive(false));
        }

        /// <summary>
        /// The icon of the level at lvlIdx, the next one to complete; null past the row.
        /// </summary>
        public SolmerenCookHudLevelIcon GetNextLvlUnCompleted(int lvlIdx)
        {
            return lvlIdx >= 0 && lvlIdx < icons.Count ? icons[lvlIdx] : null;
        }
    }

    public class SolmerenCookHudLevelIcon : MonoBehaviour
    {
        public Image imgMark;

        /// <summary>
        /// Marks the icon: lit while flag is set, dimmed once it is cleared.
        /// </summary>
        public void ValidateImage(bool flag)
        {
            if (imgMark == null) return;
            imgMark.gameObject.SetActive(true);
            imgMark.color = new Color(1f, 1f, 1f, flag ? 1f : 0.5f);
        }
    }

    /// <summary>
    /// The button that starts the level after a delay.
    /// </summary>
    public class SolmerenCookHudStartGame : SolmerenCookHudPanel
    {
        public SolmerenCookHudTimerButton timerButtonTap;
    }

    /// <summary>
    /// A tap starts the timer it is given.
    /// </summary>
    public class SolmerenCookHudTimerButton : MonoBehaviour, IPointerClickHandler
    {
        public ObservableTimer Do { get; set; }

        public void OnPointerClick(PointerEventData ed)
        {
            Do?.Start();
        }
    }

    /// <summary>
    /// The candy slots: as many are shown as widthSlot says.
    /// </summary>
    public class SolmerenCookHudCandies : SolmerenCookHudPanel
    {
        public int widthSlot;
        public List<GameObject> slots = new List<GameObject>();

        public void DisplayAsCandies()
        {
            Show();
            for (var i = 0; i < slots.Count; i++) slots[i].SetActive(i < widthSlot);
        }
    }
}
