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

    /// <summary>
    /// Taps on an empty jar do nothing, so the count never goes below zero.
    /// </summary>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData ed) {
      if (_curCount <= 0) return;

      _sfx?.Play(ACICConstants.SfxTap);
      SetCount(_curCount - 1);
    }

    public void Init(SolmerenCookIceCreamController gc) {
      _gc = gc;
      _pulser = new SolmerenPulser();
      // The starting count comes from the controller's candies list, not from the sprites on this
      // jar.
      _curCount = _gc.candies.Count;
      var manAudio = FindAnyObjectByType<Evdenex.Core.AudioManager>();
      _sfx = manAudio as ISceneAudioController;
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
