/*
 * Shows a customer's order in a speech bubble as one row per item. Ice cream orders come first,
 * then food and beverages. Rows are pooled per kind, and a localScale of zero marks a row as free.
 * SetOrderModel lays the rows out vertically and then refreshes them. Clear hides every pooled
 * row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Evdenex;
using System.Linq;

namespace Solmeren.Cook
{
    public class SolmerenCookIceCreamBubble : SolmerenCookCustomerBubble
    {
        public ACIceOrderModel OrderModel { get; private set; }


        public SolmerenCookIceCreamBubbleContentIceCream prefabIceCream;
        public SolmerenCookIceCreamBubbleContentFB prefabFB;
        private List<SolmerenCookIceCreamBubbleContentIceCream> _iceCreams = new List<SolmerenCookIceCreamBubbleContentIceCream>();
        private List<SolmerenCookIceCreamBubbleContentFB> _fbs = new List<SolmerenCookIceCreamBubbleContentFB>();
        private List<SolmerenCookIceCreamBubbleContentBase> _curShowing = new List<SolmerenCookIceCreamBubbleContentBase>();


        /// <summary>
        /// Refresh only updates rows in _curShowing, which Clear does not empty.
        /// </summary>
        public void Refresh()
        {
            for (var i = 0; i < _curShowing.Count; i++)
                _curShowing[i].Refresh();
        }

        public void Clear()
        {
            OrderModel = null;
            for (var i = 0; i < _iceCreams.Count; i++)
            {
                _iceCreams[i].Clear();
                _iceCreams[i].transform.localScale = Vector3.zero;
            }
            for (var i = 0; i < _fbs.Count; i++)
            {
                _fbs[i].Clear();
                _fbs[i].transform.localScale = Vector3.zero;
            }
        }

        public void SetOrderModel(ACIceOrderModel model)
        {
            // This refresh runs before the new model is stored, so it still updates the rows of
            // the previous order.
            Refresh();


            OrderModel = model;
            var list = OrderModel.IceCreams.Cast<IOrderModel>().Concat(OrderModel.FoodBeverages).ToList();

            // Older rows stay visible unless Clear ran first; this list only tracks what the new
            // order uses.
            _curShowing = new List<SolmerenCookIceCreamBubbleContentBase>();

            const float yRange = 70;
            const float margin = 50;
            // Rows start at 35 + 50 = 85 and each one is 120 lower, giving 85, -35, -155 and so
            // on.
            var y = (yRange * .5f) + margin;
            var itemH = -(yRange + margin);

            var isHasIceCream = list.Exists(x => x is ACIceCreamOrderModel);
            var isHasFb = list.Exists(x => x is ACFoodBeverageOrderModel);

            if (isHasIceCream && isHasFb)
            {
                // When both kinds are present, the step is halved to -60 and the start rises to 85
                // + 30 = 115, giving 115, 55, -5 and so on.
                itemH *= .5f;
                y -= itemH * .5f;
            }

            for (var i = 0; i < list.Count; i++)
            {
                var _y = y + (itemH * i);

                if (list[i] is ACIceCreamOrderModel)
                {
                    var ic = GetContentIceCream();
                    ic.Set(list[i] as ACIceCreamOrderModel, _y);
                    _curShowing.Add(ic);
                }
                else if (list[i] is ACFoodBeverageOrderModel)
                {
                    var fb = GetContentFB();
                    fb.Set(list[i] as ACFoodBeverageOrderModel, _y);
                    _curShowing.Add(fb);
                }
            }

            Refresh();
        }

        private SolmerenCookIceCreamBubbleContentIceCream GetContentIceCream()
        {
            if (_iceCreams == null)
                _iceCreams = new List<SolmerenCookIceCreamBubbleContentIceCream>();

            // Reuses the first hidden row. A new row is created under the prefab's parent only
            // when none is free.
            var item = _iceCreams.Find(x => x.transform.localScale == Vector3.zero);
            if (item == null)
            {
                // gc is not declared in this class, so it comes from the base bubble type.
                item = Instantiate(prefabIceCream, prefabIceCream.transform.parent);
                item.Init(gc, this);
                _iceCreams.Add(item);
            }

            item.transform.localScale = Vector3.one;
            return item;
        }

        private SolmerenCookIceCreamBubbleContentFB GetContentFB()
        {
            if (_fbs == null)
                _fbs = new List<SolmerenCookIceCreamBubbleContentFB>();

            var item = _fbs.Find(x => x.transform.localScale == Vector3.zero);
            if (item == null)
            {
                item = Instantiate(prefabFB, prefabFB.transform.parent);
                item.Init(gc, this);
                _fbs.Add(item);
            }

            item.transform.localScale = Vector3.one;
            return item;
        }
    }
}
