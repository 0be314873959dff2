using System;
using System.Linq;
using Solmeren.Core.UnityExtension;
using Solmeren.Extension.Accompany;
using UnityEngine;
using Evdenex.Tween;

namespace Solmeren.Cook
{
    /// <summary>
    /// Shows one customer order as pooled sprite renderers: stacked scoops with toppings, or food
    /// and drink servings.
    /// </summary>
    public class SolmerenCookIceCreamContent : MonoBehaviour
    {
        public SpriteRenderer prefabSr;
        public SpriteRenderer srTopping;

        private SolmerenCookIceCreamController _gc;
        private SolmerenCacheGO<SpriteRenderer> _cache;
        private WBezierCurve _mover;

        public void Move(Vector2 from, Vector2 to, float duration, Action onDone = null)
        {
            // When start and end match, no tween runs and onDone fires at once.
            if (from == to)
            {
                onDone?.Invoke();
                return;
            }

            // The path points are children of this object, so they move with it.
            _mover.StartPointTransform = new GameObject("s").transform;
            _mover.StartPointTransform.SetParent(transform);
            _mover.StartPointTransform.transform.position = from;

            _mover.EndPointTransform = new GameObject("s").transform;
            _mover.EndPointTransform.SetParent(transform);
            _mover.EndPointTransform.transform.position = @to;

            {
                var targetPos = to - from;
                // Both control points sit at the same spot, halfway along and one unit up, so the
                // path bows upward. From (0,0) to (4,0) both controls land at (2,1).
                var p1Pos = targetPos / 2 + Vector2.up;
                var p2Pos = targetPos / 2 + Vector2.up;

                _mover.P1PointTransform = new GameObject("").transform;
                _mover.P1PointTransform.SetParent(transform);
                _mover.P1PointTransform.transform.position = @from + p1Pos;

                _mover.P2PointTransform = new GameObject("").transform;
                _mover.P2PointTransform.SetParent(transform);
                _mover.P2PointTransform.transform.position = @from + p2Pos;
            }

            _mover.Reset();
            _mover.onStep.action = (pos) => { _mover.transform.position = pos; };
            _mover.onCompleteAction = () => { onDone?.Invoke(); };
            // DoNothing leaves the mover at the end point when the tween finishes.
            _mover.endMode = WBehaviour.EndModes.DoNothing;

            _mover.Duration = duration;
            // Enabling the mover starts the tween, so every field must be set before this line.
            _mover.enabled = true;
        }

        /// <summary>
        /// Order types other than ice cream and food or drink leave the content unchanged.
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
            var season = model.Season;

            prefabSr.Do(sr =>
            {
                _cache.AddRange(model.Servings.Select((x, idx) =>
                {
                    var c = _cache.Get();

                    // Each serving is raised 0.15 more than the one before it: index 0 is +0.15
                    // and index 2 is +0.45.
                    var y = 0.15f * (idx + 1f);
                    var spacing = 0.9f / season.Call(s => s.ConfigsFlavors.Count, () => 1);

                    foreach (var sprite in season.Call(s => s.ConfigsFlavors, () => { }))
                    {
                        c.SetSprite(sprite.GetSprite(x)).Call(sr1 =>
                        {
                            {
                                var position = sr1.transform.position;
                                position = new Vector3(position.x, position.y + y, position.z);
                                sr1.transform.position = position;
                            }

                            {
                                var localScale = sr1.transform.localScale;
                                localScale = new Vector3(localScale.x + x, localScale.y + x, localScale.z);
                                sr1.transform.localScale = localScale;
                            }

                            {
                                var parent = transform.parent;

                                // Each serving pushes the parent further back in z. With a parent
                                // z of 0, index 0 gives -0.11 and index 1 gives -0.21. The value
                                // comes from the world z but is written to the local position.
                                var z = parent.position.z - ((0.1f * (idx + 1)) + 0.01f);
                                var localPosition = parent.localPosition;
                                localPosition = new Vector3(localPosition.x, localPosition.y, z);
                                parent.localPosition = localPosition;
                            }
                        });
                    }

                    // The color always resolves to white, whatever the renderer had before.
                    c.Call(sr1 => sr1.color.Call(color => Color.white), () => Color.white)
                        .Call(color => c.color = color);

                    return c;
                }));
            });

            var season1 = model.Season;
            srTopping.Do(sr =>
            {
                if (season1 && season1.PrefabToppings != null)
                {
                    // Toppings whose cooked ID matches no season prefab are dropped by SkipNull,
                    // so the topping count can be lower than model.Toppings.
                    var prefabs = model.Toppings.Select(x =>
                            season1.PrefabToppings.FirstOrDefault(t => t.ConfigTopping.CookedId.Equals(x.ID)))
                        .SkipNull()
                        .Select(x => x.GetSprite(model));

                    _cache.AddRange(
                        prefabs.Select(x =>
                        {
                            var c = _cache.Get()
                                .SetSprite(x)
                                .Call(sr1 =>
                                {
                                    // Each topping renderer grows by 0.1 on x and y on top of its
                                    // current scale.
                                    var localScale = sr1.transform.localScale;
                                    localScale = new Vector3(localScale.x + 0.1f, localScale.y + 0.1f,
                                        localScale.z);
                                    sr1.transform.localScale = localScale;
                                }
                            );
                            // Toppings take the season color, or white when there is no season.
                            c.color = season1.Call(s => s.Color.GetColor(Color.white), () => Color.white);
                            return c;
                        })
                    );
                }
            });
            return this;
        }


        public SolmerenCookIceCreamContent Set(ACFoodBeverageOrderModel model)
        {
            prefabSr.Do(sr =>
            {
                _cache.AddRange(model.Servings.Select(x =>
                {
                    var season = model.Season;
                    // Every serving uses the last ice-cream prefab of the season, so each one gets
                    // the same sprite on its own renderer.
                    var original = season.Call(s => s.PrefabIceCream, () => { }).Last();
                    var spr = original.Call(s => s.GetSprite(model.BoostServ), () => { });
                    return _cache.Get().SetSprite(spr);
                }));
            });
            return this;
        }

        public void Init(SolmerenCookIceCreamController gc)
        {
            _gc = gc;
        }

        private void Update()
        {
            // Every frame the sprite on each cached renderer is cleared, so the content only shows
            // if it is set again that frame.
            _cache.Cache((x) => x.sprite = null);
        }

        private void RetainCache()
        {
            // Retained renderers snap back to this object's local origin.
            _cache.Retain((c, g) => c.transform.localPosition = Vector3.zero);
        }
    }
}
