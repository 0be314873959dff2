using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook.IceCream {

  public class ACICGameHudEarnedCoins : MonoBehaviour {

    public TMPro.TMP_Text txtCoins;

    /// <summary>
    /// Coins for each item served or trashed, and paid by match quality.
    /// </summary>
    public int iceCreamCost, iceCreamToppingCost, ccCost, iceCreamTrashCost, victory90Cost, victory50Cost;

    public UnityEngine.UI.Image imgOrderMade;

    public UnityEngine.UI.Image imgServed;

    private int _cur;

    private int _next;

    private SolmerenPulser _pulser;

    public void Change(int next) {
      _next = next;
      _pulser.SetDuration(0.25f);
      _pulser.Start(onPeriod: (t) => {
        // Each tick closes a quarter of the remaining gap, truncated toward zero. For example,
        // going from 0 to 100 gives 25, then 43, then 57, and so on. Once the gap is under 4 the
        // step becomes 0, so onDone is what lands the exact value.
        int step = (int)((_next - _cur) / 4f);
        _cur += step;
        SetText(_cur);
      }, onDone: () => {
        // The last value is set directly, so the counter always ends on the target.
        _cur = _next;
        SetText(_cur);
      });
    }

    /// <summary>
    /// Shows the value at once, with no roll.
    /// </summary>
    public void SetValue(int coins) {
      _cur = coins;
      _next = coins;
      SetText(coins);
    }

    /// <summary>
    /// Shows the coins now and rolls to each new value.
    /// </summary>
    public void AttachAssignments(Evdenex.Generic.WObservable<int> earnedCoins) {
      Init(earnedCoins.Value);
      earnedCoins.AddListenerOnce(Change);
    }

    /// <summary>
    /// Marks that the waiting customer's order is made.
    /// </summary>
    public void Validate(bool flag) {
      if (imgOrderMade == null) return;
      imgOrderMade.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Marks that the order was served.
    /// </summary>
    public void ValidateServe(bool flag) {
      if (imgServed == null) return;
      imgServed.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Stops the roll and shows the last value at once.
    /// </summary>
    public void CancelTimer() {
      _pulser = new SolmerenPulser();
      _cur = _next;
      SetText(_cur);
    }

    public void Show() {
      gameObject.SetActive(true);
    }

    public void Hide() {
      gameObject.SetActive(false);
    }

    public void Init(int defaultCoins = 0) {
      _pulser = new SolmerenPulser();
      _cur = defaultCoins;
      _next = defaultCoins;
      SetText(defaultCoins);
    }

    private void SetText(int c) {
      if (txtCoins == null) return;
      // "N0" adds group separators and no decimals, and follows the current culture.
      txtCoins.SetText(c.ToString("N0"));
    }

    private void Update() {
      if (_pulser == null) return;
      _pulser.Update(Time.deltaTime);
    }
  }

  public class ACICGameHudServe : SolmerenCookHudProgressBar {

    public UnityEngine.UI.Image imgIcon;

    public List<ServeIcon> sprIcons;

    public UnityEngine.UI.Image imgCheck;

    public void SetChecked(bool flag) {
      if (imgCheck == null) return;
      imgCheck.gameObject.SetActive(flag);
    }

    public void SetType(ServeType t) {
      if (sprIcons == null) return;

      var icon = sprIcons.Find(x => x.t == t);
      if (icon == null) return;

      if (imgIcon != null) {
        imgIcon.sprite = icon.spr;
      }
    }

    public override void Init(int maxStep, int initStep=0) {
      base.Init(maxStep, initStep);
      // The check only shows when the start step is already past maxStep; an equal step leaves it
      // hidden.
      SetChecked(initStep > maxStep);
    }
  }
}
