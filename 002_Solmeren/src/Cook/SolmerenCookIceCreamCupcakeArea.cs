/*
 * Cupcake tray that spawns a set of oven products in rows of six inside parentProduct, each drawn
 * in sibling order autoSortOrder plus its index. Init must run first, because it sets the
 * controller, model and product list that SetReady and clicks use. A click hands the first baked
 * product in the controller's queue to OnSelectCupcake and sends an analytics event; Fly moves a
 * product's sprite to the tray.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.ListExt;

namespace Solmeren.Cook {

    public class SolmerenCookIceCreamCupcakeArea
    :   MonoBehaviour
    ,   IPointerClickHandler {
        SolmerenCookOvenProductModel _model;
        public SolmerenCookOvenProduct prefabProduct;
        public Transform parentProduct;

        SolmerenCookIceCreamController _gc;
        List<SolmerenCookOvenProduct> _products;

        public SolmerenCookOvenProductModel Model
        {
            get { return _model; }
            private set { _model = value; }
        }


        /// <summary>
        /// Reloads each product with this area's model and restores the sibling order
        /// set in Init, autoSortOrder + index.
        /// </summary>
        public void SetReady()
        {
            // FindAll(x => true) returns a new list, so the loop walks a copy of _products.
            _products.FindAll(x=>true).Do((p,a)=>{
                p.Init(Model, Model.autoSortOrder + a);
                p.transform.SetSiblingIndex(Model.autoSortOrder + a);
            });
        }

        public void OnPointerClick(PointerEventData ed)
        {
            // A baked product on the tray goes to the customer being served.
            var baked = _gc.queueOvenProducts.Find(p => p.srTarget.sprite != null);
            // When nothing is baked, only the analytics event is sent.
            if (baked != null) _gc.OnSelectCupcake(baked);
            SolmerenCookAnalytics.Instance.SendPopUp("Cupcake:" + Model.id);
        }

        /// <summary>
        /// A copy of the product flies to the tray; onDone gets the product's own parent as
        /// where it landed.
        /// </summary>
        public void Fly(SolmerenCookOvenProduct product, Action<Transform> onDone)
        {
            SolmerenCookFly.Fly(product.srTarget, parentProduct.position, 0.3f, () => onDone?.Invoke(product.transform.parent));
        }

        public void Init(SolmerenCookIceCreamController gc, SolmerenCookOvenProductModel model, int count)
        {
            // Each Init starts a new list and sets the controller and model used later by SetReady
            // and OnPointerClick.
            _products = new List<SolmerenCookOvenProduct>();
            _gc = gc;
            Model = model;

            var perRow = 6;
            var menuTrans = parentProduct;
            var menuTransSize = menuTrans.GetComponent<RectTransform>().rect.size;
            // Example: a 600-wide parent gives menuHOffset 240 and itemW 80, so the row width is
            // split into six equal slots.
            float menuHOffset = menuTransSize.x /2-60;
            var itemW = (menuHOffset * 2 / 6);

            for(int i = 0; i < count; i ++)
            {
                // With those numbers x starts at -160, and columns land at -160, -80, 0, 80, 160
                // and 240.
                var x = -menuHOffset + itemW; 

                x += (i % perRow) * itemW;
                var px = x;
                // Example: a 400-high parent puts the first row at 200 + 40 = 240.
                var py = menuTransSize.y /2 + itemW/2;
                int initSortOrder = model.autoSortOrder + i;

                // Each later row moves up one itemW: i = 7 sits in row 1, so py grows by 80.
                if(i >= perRow) py += i / perRow * itemW;

                var p = Instantiate(prefabProduct, parentProduct);

                p.transform.localPosition = new Vector3(px, py, 0);
                // Sibling order sets the draw order; SetReady sets the same index again.
                p.transform.SetSiblingIndex(initSortOrder);
                p.Init(model, initSortOrder);
                p.gameController = gc;

                _products.Add(p);
            }
        }
    }
}
