/*
 * Shows and builds one ice cream: a cone sprite, a pooled stack of cream scoops, an optional
 * topping and a ready effect. Init must run first, because every other method and Update use the
 * controller, pool, pulser and double-tap checker it creates. The Add and Set methods grow the
 * stack and resize the BoxCollider2D so the click area covers it. A click forwards to OnUpdated,
 * and a double tap clears everything first. Each frame, Update pulses the object while it matches
 * an unserved ice cream in the current customer's order.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Evdenex;
using System.Linq;

namespace Solmeren.Cook
{
    public class SolmerenCookIceCream : MonoBehaviour, IPointerClickHandler
    {
        public Action OnUpdated { get; set; }

        public bool HasCone => ConeModel != null;
        public bool HasTopping => ToppingModel != null;
        public bool HasCream => _cacheCream.ActiveItems.Count > 0;
        /// <summary>
        /// Full means the scoop count has reached the level's maxCream limit read in Init.
        /// </summary>
        public bool HasCreamFull => _cacheCream.ActiveItems.Count >= _maxCreamStack;
        public bool IsEnableSelection => _gc.IsInteractable;
        public ACIceConeModel ConeModel { get; private set; }
        public ACIceToppingModel ToppingModel { get; private set; }
        /// <summary>
        /// The cream on top, or null with no cream.
        /// </summary>
        public ACIceCreamModel Cream => HasCream ? _cacheCream.ActiveItems[_cacheCream.ActiveItems.Count - 1].Model : null;
        public float ConeWidth => srCone.sprite.bounds.extents.x;

        /// <summary>
        /// A new order model is built on each read from the cone name, topping name and scoop names
        /// in stack order, so comparisons see the current state.
        /// </summary>
        public ACIceCreamOrderModel OrderModel => new ACIceCreamOrderModel { ConeId = ConeModel?.name, ToppingId = ToppingModel?.name, CreamIds = _cacheCream.ActiveItems.Select(x => x.Model.name).ToList() };


        public SpriteRenderer srCone;


        public SolmerenCookIce prefabIce;
        public Transform parentIce;


        public SolmerenCookIceTopping prefabTopping;


        public ParticleSystem prefabFxReady;


        private SolmerenCookIceCreamController _gc;
        private SolmerenCookPulser _pulser;
        private SolmerenCacheGO<SolmerenCookIce> _cacheCream;
        private SolmerenDoubleTapChecker _doubleTapCheck;

        private int _maxCreamStack;

        private SolmerenCookIceTopping _topping;
        private ParticleSystem _fxReady;


        public void ClearCurrent()
        {
            srCone.sprite = null;

            // Scoops are destroyed and taken out of
            // the pool's item list.
            if (prefabIce != null)
            {
                // Scoops are cleared only when a scoop prefab is set, since the pool was built
                // from it.
                _cacheCream.ActiveItems.ForEach(x => x.Destroy());
                _cacheCream.ActiveItems.Clear();
            }

            if (prefabFxReady != null && _fxReady != null) _fxReady.Destroy();
            if (prefabTopping != null && _topping != null) _topping.Destroy();

            ConeModel = null;
            ToppingModel = null;

            var d = default(Evdenex.UI.Dif);
            d.useSlowDown = true;
            // The shake may leave the object rotated, so the rotation is reset to zero when it
            // ends.
            Evdenex.UI.Dif.Shake(gameObject, 1f, 5f, d).ActionComplete(() => transform.localEulerAngles = Vector3.zero);
        }

        public void AddCream(ACIceCreamModel model)
        {
            SolmerenCookIce ic = null;
            // Retain hands back a scoop through the callback, so ic is set only inside that
            // lambda. Nothing here checks the limit; HasCreamFull reports it.
            _cacheCream.Retain(x => ic = x);
            ic.SetModel(model, -1, 0f);
            ic.sr.sprite = model.Image;
            // The count is read after Retain, so it already includes this scoop. With a half-height
            // of 0.5 and three scoops, the new one sits at 0.5 * 2 * 3 = 3.
            ic.transform.localPosition = new Vector3(0f, prefabIce.sr.sprite.bounds.extents.y * 2f * _cacheCream.ActiveItems.Count, 0f);
            Evdenex.UI.Dif.Comeout(ic.gameObject, 0f, new Vector3(0f, ic.sr.sprite.bounds.extents.y * 5f, 0f));

            // The effect fires only on the add that makes the count exactly equal to the limit.
            if (prefabFxReady != null && _cacheCream.ActiveItems.Count == _maxCreamStack)
            {
                _fxReady = prefabFxReady.Clone();
                _fxReady.Replay(true);
            }

            // The collider's centre sits at half the stack height. With a half-height of 0.5 and
            // three scoops, the offset is 1.5 and the height is 3, spanning 0 to 3.
            GetComponent<BoxCollider2D>().offset = new Vector2(0f, prefabIce.sr.sprite.bounds.extents.y * _cacheCream.ActiveItems.Count);
            GetComponent<BoxCollider2D>().size = new Vector2(prefabIce.sr.bounds.size.x, prefabIce.sr.bounds.size.y * _cacheCream.ActiveItems.Count);
        }

        public void AddTopping(ACIceToppingModel model)
        {
            ToppingModel = model;

            if (prefabTopping != null)
            {
                _topping = prefabTopping.Clone();
                _topping.SetModel(model, transform.position);
                // The topping sits on top of the stack plus its own half-height. With scoop
                // half-height 0.5, two scoops and topping half-height 0.25, it lands at 2 + 0.25 =
                // 2.25.
                _topping.transform.localPosition = new Vector3(0f, (prefabIce.sr.sprite.bounds.extents.y * 2f * _cacheCream.ActiveItems.Count) + prefabTopping.srTarget.sprite.bounds.extents.y, 0f);
            }
        }

        public void SetConeModel(ACIceConeModel model)
        {
            ConeModel = model;

            srCone.sprite = model.Image;
            GetComponent<BoxCollider2D>().offset = new Vector2(0f, prefabIce.sr.sprite.bounds.extents.y * _cacheCream.ActiveItems.Count);
            // Setting a cone makes the collider height one scoop, whatever the current stack size.
            GetComponent<BoxCollider2D>().size = new Vector2(prefabIce.sr.bounds.size.x, prefabIce.sr.bounds.size.y);

            var d = default(Evdenex.UI.Dif);
            d.useSlowDown = true;
            Evdenex.UI.Dif.Shake(gameObject, 1f, 5f, d).ActionComplete(() => transform.localEulerAngles = Vector3.zero);
        }


        public void OnPointerClick(PointerEventData ed)
        {
            // A double tap empties the ice cream, and OnUpdated is then invoked after every click,
            // cleared or not.
            if (_doubleTapCheck.Tap())
                ClearCurrent();

            OnUpdated();
        }


        public void Init(SolmerenCookIceCreamController gc, float x)
        {
            _gc = gc;
            _pulser = new SolmerenCookPulser(gameObject, 1f);

            _cacheCream = new SolmerenCacheGO<SolmerenCookIce>(prefabIce, parentIce);
            _cacheCream.Reserve();


            // The stack limit is the level's number of stacked creams.
            _maxCreamStack = gc.CurLevel.maxCream;
            
            // The object is lowered by half the cone height minus half of GetSpriteHeight.
            transform.localPosition = new Vector3(x, -((srCone.sprite.bounds.size.y * .5f) - (transform.GetSpriteHeight() * .5f)), 0f);

            _doubleTapCheck = new SolmerenDoubleTapChecker(0.6f);
        }


        void Update()
        {
            if (!_gc.IsGameStarted.Value) return;

            // Pulses while the ice cream is what the customer at the counter ordered.
            if (HasCone && _gc.customer?.Order?.IceCreams.Exists(x => !x.IsServed && x.Eq(OrderModel)) == true)
                _pulser.StartPulse();
            else _pulser.StopPulse();
        }
    }
}
