/*
 * Builds a stacked sprite display of an order from a pool of SpriteRenderers, and flies this
 * object along a Bezier curve. Init must run first: it stores the controller and creates the
 * sprite cache and the curve mover that every other method uses. AnimateIceOrdered fills the
 * display with Set, marks IsPlaying, moves from the ice cream station toward the customer, and
 * yields each frame until the move's completion callback fires. AnimateToThank then notifies the
 * customer, empties the display and clears IsPlaying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evdenex.Tween;

namespace Solmeren.Cook
{
    public class SolmerenCookIceCreamContent : MonoBehaviour
    {
        public SpriteRenderer prefabSr;
        public SpriteRenderer srTopping;

        private SolmerenCookIceCreamController _gc;
        private SolmerenCacheGO<SpriteRenderer> _cache;
        private WBezierCurve _mover;

        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Rebuilds four path points as new child objects, two at the endpoints and two control
        /// points, then restarts the WBezierCurve on this same GameObject so each step writes the
        /// curve position to this object's transform. With equal endpoints nothing moves and onDone
        /// runs at once.
        /// </summary>
        public void Move(Vector2 from, Vector2 to, float duration, Action onDone = null)
        {
            if (from == to)
            {
                onDone?.Invoke();
                return;
            }

            // The path points are children of this object, so they move with it.
            // The last move's points go first, so a move leaves only its own four behind.
            foreach (var p in new[] { _mover.StartPointTransform, _mover.EndPointTransform, _mover.P1PointTransform, _mover.P2PointTransform })
                if (p != null && p.parent == transform) Destroy(p.gameObject);
            _mover.StartPointTransform = new GameObject("s").transform;
            _mover.StartPointTransform.SetParent(transform);
            _mover.StartPointTransform.transform.position = from;

            _mover.EndPointTransform = new GameObject("s").transform;
            _mover.EndPointTransform.SetParent(transform);
            _mover.EndPointTransform.transform.position = to;

            {
                // Both control points share one position: the offset to the midpoint, raised one
                // unit. From (0,0) to (4,2), targetPos is (4,2), half is (2,1), and adding up
                // gives (2,2), so P1 and P2 both sit at (2,2) and the path arcs above the straight
                // line.
                var targetPos = to - from;
                var p1Pos = targetPos / 2 + Vector2.up;
                var p2Pos = targetPos / 2 + Vector2.up;

                _mover.P1PointTransform = new GameObject("").transform;
                _mover.P1PointTransform.SetParent(transform);
                _mover.P1PointTransform.transform.position = from + p1Pos;

                _mover.P2PointTransform = new GameObject("").transform;
                _mover.P2PointTransform.SetParent(transform);
                _mover.P2PointTransform.transform.position = from + p2Pos;
            }

            _mover.Reset();
            _mover.onStep.action = (pos) => { _mover.transform.position = pos; };
            _mover.onCompleteAction = () => { onDone?.Invoke(); };
            _mover.endMode = WBehaviour.EndModes.DoNothing;

            _mover.Duration = duration;
            _mover.enabled = true;
        }

        /// <summary>
        /// Chooses the overload by runtime type, checking ice cream first. Any other model returns
        /// this without clearing the current display.
        /// </summary>
        public SolmerenCookIceCreamContent Set(IOrderModel model)
        {
            return model is ACIceCreamOrderModel ice
                ? Set(ice)

                : model is ACFoodBeverageOrderModel fb
                    ? Set(fb)

                    : this;
        }

        /// <summary>
        /// Kem và topping
        /// </summary>
        public SolmerenCookIceCreamContent Set(ACIceCreamOrderModel model)
        {
            Clear();
            // The cone at the bottom, each cream 0.15 above the one before it, the topping on top.
            var y = 0f;
            foreach (var id in new[] { model.ConeId }.Concat(model.CreamIds ?? new List<string>()).Concat(new[] { model.ToppingId }))
            {
                // A null or empty id, such as a missing cone, is skipped without raising y, so the
                // next layer takes its height. A cone, two creams and a topping get y of 0, 0.15,
                // 0.30 and 0.45.
                if (string.IsNullOrEmpty(id)) continue;
                _cache.Retain(sr =>
                {
                    sr.sprite = Resources.Load<Sprite>(id);
                    sr.color = Color.white;
                    sr.transform.localPosition = new Vector3(0f, y, 0f);
                });
                y += 0.15f;
            }
            return this;
        }


        /// <summary>
        /// Shows one sprite loaded by the model's Id. Unlike the ice cream overload, it sets no
        /// color or position.
        /// </summary>
        public SolmerenCookIceCreamContent Set(ACFoodBeverageOrderModel model)
        {
            Clear();
            _cache.Retain(sr => sr.sprite = Resources.Load<Sprite>(model.Id));
            return this;
        }

        /// <summary>
        /// Releases items while the cache reports any active, nulling each sprite on release so a
        /// pooled renderer shows nothing until it is reused.
        /// </summary>
        public void Clear()
        {
            while (_cache.ActiveItems.Count > 0) _cache.Release(sr => sr.sprite = null);
        }

        /// <summary>
        /// Shows the order at the ice cream station and flies it to the customer at the counter;
        /// onDone runs when it lands.
        /// </summary>
        public IEnumerator AnimateIceOrdered(ACIceCreamOrderModel order, Action onDone)
        {
            Set(order);
            IsPlaying = true;
            var landed = false;
            // The destination falls back to this object's own position when no customer is set. If
            // the station is there too, Move calls back at once and the loop below never waits.
            Move(_gc.iceCream.transform.position, _gc.customer != null ? (Vector2)_gc.customer.character.transform.position : (Vector2)transform.position, 0.5f, () => landed = true);
            while (!landed) yield return null;
            onDone?.Invoke();
        }

        /// <summary>
        /// The customer takes the ice cream: the content empties.
        /// </summary>
        public void AnimateToThank(SolmerenCookIceCreamCustomer customer)
        {
            customer?.OnServed();
            Clear();
            // Only here does IsPlaying go back to false, so it stays true from the order animation
            // until the customer is served.
            IsPlaying = false;
        }

        public void Init(SolmerenCookIceCreamController gc)
        {
            _gc = gc;
            _cache = new SolmerenCacheGO<SpriteRenderer>(prefabSr, transform);
            // Reuses a WBezierCurve already on this object or adds one. Move relies on it sharing
            // this transform.
            _mover = GetComponent<WBezierCurve>() ?? gameObject.AddComponent<WBezierCurve>();
        }

        private void RetainCache()
        {
            _cache.ActiveItems.ForEach(c => c.transform.localPosition = Vector3.zero);
        }
    }
}
