using UnityEngine;
using Solmeren.CharacterBuilding;
using Evdenex.ListExt;

namespace Solmeren.Cook {
    /// <summary>
    /// An ice-cream shop customer whose patience and order decide serving and likes.
    /// </summary>
    public class SolmerenCookIceCreamCustomer
    :   SolmerenCookCustomer {
        ACIceOrderModel _order;
        public SolmerenCookIceCreamBubble bubble;

        public ACIceOrderModel Order {
            get { return _order; }
            private set { _order = value; }
        }
        /// <summary>
        /// Throws if no order is set, since _order is null after ClearOrder.
        /// </summary>
        public override bool IsOrdering
        {
            get{
                return !_order.AllOrdersServed();
            }
        }

        public bool CanGetLike
        {
            get{
                return !IsImpatient;
            }
        }
        public float CurPatienceAmount
        {
            get { return _patience; }
            set { _patience = value; }
        }
        public bool IsImpatient
        {
            // Becomes impatient once patience falls to impatientRate of the maximum. With a max of
            // 100 and a rate of 0.3, that is 30 or less.
            get { return _patience <= _patienceMax * SolmerenCookCustomer.impatientRate; }
        }

        public void FillMax()
        {
            _patience = _patienceMax;
        }

        public override bool IsAllOrdersServed()
        {
            return _order.AllOrdersServed();
        }

        public bool IsWrongIceCreamOrder(ACIceCreamOrderModel curIceCream)
        {
            return !_order.iceCreams.Exists(x=>x.id == curIceCream.id);
        }

        /// <summary>
        /// The serve must match an unserved item of the same id, and the order's rule must also
        /// accept it.
        /// </summary>
        public bool TryServe(ACIceCreamOrderModel iceCream)
        {
            if(_order == null)
            {
                return false;
            }
            return _order.iceCreams.Exists(x=>x.id == iceCream.id && !x.isServed)
                && _order.rule.AcceptMove(_order, iceCream);
        }

        /// <summary>
        /// Food and beverage orders are never accepted by this customer type.
        /// </summary>
        public bool TryServe(ACFoodBeverageOrderModel fb)
        {
            return false;
        }

        public SolmerenCookIceCreamCustomer HideBubble()
        {
            bubble.transform.localScale = Vector3.Scale(bubble.transform.localScale, new Vector3(.5f, 0f, 0f));

            return this;
        }

        public override void ClearOrder()
        {
            _order = null;
        }

        public virtual void SetOrder(ACIceOrderModel model)
        {
            _order = model;
        }

        public override void Init(ISolmerenCookGameController gc, AChBuilderConfig chConfig,
        CharacterModel chModel, Evdenex.RangeData patienceSpeed)
        {
            base.Init(gc, chConfig, chModel, patienceSpeed);
            // The character model must be assigned before BuildCharacter runs.
            chConfig.model = chModel;
            Mob = chConfig.BuildCharacter();
        }
    }
}
