using System.Collections.Generic;
using UnityEngine;
using Evdenex.Ads;
using Evdenex.Core;
using Evdenex.Tween;

namespace Solmeren.Cook.IceCream {
  public class ACICGameCandyJar : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler {

    public TMPro.TMP_Text txtCount;

    public int lvlToShow;

    public List<SpriteRenderer> candies;

    private SolmerenCookIceCreamController _gc;

    private ISceneAudioController _sfx;

    private SolmerenPulser _pulser;

    private int _curCount;

    private int _uses;

    /// <summary>
    /// How many candies the level lets the player use.
    /// </summary>
    public SolmerenCookCandyConfig Model { get; set; }

    /// <summary>
    /// Taps on an empty jar do nothing, so the count never goes below zero.
    /// </summary>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData ed) {
      if (_curCount <= 0) return;
      if (Model != null && _uses >= Model.maxUses) return;
      // The controller spends and saves the candy.
      if (!_gc.UseCandy()) return;

      _sfx?.Play(ACICConstants.SfxTap);
      _uses++;
      SetCount(_curCount - 1);
    }

    /// <summary>
    /// The jar counts candies, not coins, so the earned coins change nothing here.
    /// </summary>
    public void AttachAssignments(Evdenex.Generic.WObservable<int> earnedCoins) {
    }

    public void Show() {
      gameObject.SetActive(true);
    }

    public void Hide() {
      gameObject.SetActive(false);
    }

    public void Init(SolmerenCookIceCreamController gc) {
      _gc = gc;
      _pulser = new SolmerenPulser();
      // The starting count comes from the saved candies, not from the sprites on this jar.
      SetCount(_gc.DataProvider.Candies);
      _sfx = ISceneAudioController.FindAudioController();
    }

    private void SetCount(int count) {
      _curCount = count;

      // Sprites are shown or hidden as a group: any count above zero shows all of them, and zero
      // hides all of them.
      if (candies != null) {
        if (count > 0) {
          candies.ForEach(c => c.enabled = true);
        } else {
          candies.ForEach(c => c.enabled = false);
        }
      }

      if (txtCount == null) return;
      txtCount.SetText(count.ToString());
    }

    private void Update() {
      if (_pulser == null) return;
      _pulser.Update(Time.deltaTime);
    }
  }
}
