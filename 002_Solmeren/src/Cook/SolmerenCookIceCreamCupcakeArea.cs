using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.ListExt;

namespace Solmeren.Cook {

    /// <summary>
    /// Lays out one tappable tray slot per product instance. Tapping provides this area's product
    /// to the selected target.
    /// </summary>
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
        /// Reloads each product from the controller's current model and restores the sibling order
        /// set in Init, autoSortOrder + index.
        /// </summary>
        public void SetReady()
        {
            _products.FindAll(x=>true).Do((p,a)=>{
                p.LoadModel(_gc.Model.products.Find(x=>x.id == p.Model.id));
                p.transform.SetSiblingIndex(Model.autoSortOrder + a);
            });
        }

        public void OnPointerClick(PointerEventData ed)
        {
            // The callback counts melted ice cream whenever the provider invokes it.
            _gc.provided.ProvideForSelected(Model, model => _gc.Model.meltedIcecream++);

            // Checks first so that repeated taps do not add duplicate tutorial entries.
            if(!_gc.Model.finishedTutorials.Exists(x=>x.id == "")) _gc.Model.finishedTutorials.Add(new TutorialModel(""));
            _gc.SolmerenCookAnalyzer.ProvideIngredLog(Model.id);
            _gc.SolmerenCookAnalyzer.IceCreamXYZLog("Cupcake");

            _gc._StartCoroutine(_gc.CloseProvider());
        }

        /// <summary>
        /// Call this before SetReady or any click, because it creates _products and sets _gc.
        /// </summary>
        public void Init(SolmerenCookIceCreamController gc, SolmerenCookOvenProductModel model, int count)
        {
            _products = new List<SolmerenCookOvenProduct>();
            _gc = gc;
            Model = model;

            var wrate = 6;
            var menuTrans = gc.provided.transform;
            var menuTransSize = menuTrans.GetComponent<RectTransform>().rect.size;
            // Half the menu width minus a 60-unit margin. For a 480-wide menu: 180, so itemW = 60.
            float menuHOffset = menuTransSize.x /2-60;
            var itemW = (menuHOffset * 2 / 6);

            for(int i = 0; i < count; i ++)
            {
                // The first column starts one item width in from the left edge. With the numbers
                // above, x runs from -120 to 180.
                var x = -menuHOffset + itemW; 

                x += (i % wrate) * itemW;
                var px = x;
                var py = menuTransSize.y /2 + itemW/2;
                int initSortOrder = model.autoSortOrder + i;

                // Six items per row, with each further row placed one itemW higher. Item 7 goes to
                // row 1.
                if(i >= wrate) py += i / wrate * itemW;

                var p = Instantiate(prefabProduct, parentProduct);

                p.transform.localPosition = new Vector3(px, py, 0);
                p.transform.SetSiblingIndex(initSortOrder);
                p.LoadModel(model);

                _products.Add(p);
            }
        }
    }
}
