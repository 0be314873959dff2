/*
 * Shows one row of an order bubble, with a check mark for served items. The base type keeps
 * IsServed and the check mark in step through SetServed and Clear. Subclasses store their order
 * model in Set and redraw from it in Refresh. One subclass draws an ice cream, and the other loads
 * a food or beverage sprite by id.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Evdenex;

namespace Solmeren.Cook
{
    public abstract class SolmerenCookIceCreamBubbleContentBase : MonoBehaviour
    {
        public bool IsServed { get; private set; }


        public SpriteRenderer srCheck;
        protected SolmerenCookIceCreamBubble _bubble;


        public void SetServed(bool flag)
        {
            IsServed = flag;
            // The check mark is visible exactly when the row is marked served.
            srCheck.enabled = flag;
        }

        public virtual void Init(ISolmerenCookGameController gc, SolmerenCookIceCreamBubble bubble)
        {
            _bubble = bubble;
        }

        public virtual void Clear()
        {
            IsServed = false;
            srCheck.enabled = false;
        }


        public abstract void Refresh();
    }

    public class SolmerenCookIceCreamBubbleContentIceCream : SolmerenCookIceCreamBubbleContentBase
    {
        public SolmerenCookIceCreamContent iceCream;
        private ACIceCreamOrderModel _model;

        public override void Init(ISolmerenCookGameController gc, SolmerenCookIceCreamBubble bubble)
        {
            base.Init(gc, bubble);
            // The `as` cast passes null when gc is another controller type.
            iceCream.Init(gc as SolmerenCookIceCreamController);
        }

        public void Set(ACIceCreamOrderModel model, float y)
        {
            _model = model;
            transform.localPosition = new Vector3(0f, y, 0f);
        }

        public override void Refresh()
        {
            // Rows that have not been Set have no model and are skipped.
            if (_model == null) return;

            SetServed(_model.IsServed);
            iceCream.Set(_model);
        }

        public override void Clear()
        {
            base.Clear();

            iceCream.Clear();
        }
    }

    public class SolmerenCookIceCreamBubbleContentFB : SolmerenCookIceCreamBubbleContentBase
    {
        public SpriteRenderer srContent;

        private ACFoodBeverageOrderModel _model;
        private WResourcesCache<Sprite> _cacheSprite;

        public void Set(ACFoodBeverageOrderModel model, float y)
        {
            _model = model;
            // Dropping the cache makes the next Refresh build a loader for the new id.
            _cacheSprite = null;
            transform.localPosition = new Vector3(0f, y, 0f);
        }

        public override void Refresh()
        {
            // The served state is updated before the id check, so rows with an empty id still show
            // their check mark.
            SetServed(_model.IsServed);
            if (string.IsNullOrEmpty(_model.Id)) return;

            if (_cacheSprite == null)
                _cacheSprite = new WResourcesCache<Sprite>(path: Path.Combine("Sprites", _model.Id),
                    assetName: _model.Id);

            // The sprite is assigned only when it differs, to avoid redundant writes.
            if(srContent.sprite != _cacheSprite.Load) srContent.sprite = _cacheSprite.Load;
        }

        public override void Clear()
        {
            base.Clear();

            if (srContent.sprite != null) srContent.sprite = null;
        }
    }
}
