using UnityEngine;
using Solmeren.CharacterBuilding;
using Evdenex.ListExt;
using System;

namespace Solmeren.Cook {
    /// <summary>
    /// An ice-cream shop customer whose patience and order decide serving and likes.
    /// </summary>
    public class SolmerenCookIceCreamCustomer
    :   SolmerenCookCustomer {
        ACIceOrderModel _order;
        float _patience;
        float _patienceMax = 100f;
        float _patienceSpeed;
        bool _hasLeft;
        ISolmerenCookGameController _gc;
        public SolmerenCookIceCreamBubble bubble;
        public SolmerenCookIceCreamContent orderAnim;

        public Action OnComplete { get; set; }

        public Action OnOrderMade { get; set; }

        public Action<SolmerenCookIceCreamCustomer, IOrderModel, Vector2> OnServe { get; set; }

        public Action OnLeave { get; set; }

        public ACIceOrderModel Order {
            get { return _order; }
            private set { _order = value; }
        }

        public ACIceOrderModel activeOrderModel {
            get { return _order; }
            set { SetOrder(value); }
        }
        /// <summary>
        /// Throws if no order is set, since _order is null after ClearOrder.
        /// </summary>
        public override bool IsOrdering
        {
            get{
                return !_order.IsAllServed;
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
            return _order.IsAllServed;
        }

        public bool IsWrongIceCreamOrder(ACIceCreamOrderModel curIceCream)
        {
            return _order.IsWrongIceCream(curIceCream);
        }

        /// <summary>
        /// The serve must match an unserved ice cream of the order, which is then marked served.
        /// </summary>
        public bool TryServe(ACIceCreamOrderModel iceCream)
        {
            if(_order == null)
            {
                return false;
            }
            return _order.TryServe(iceCream);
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
            _gc = gc;
            bubble.Init(gc);
            bubble.Clear();
            _hasLeft = false;
            _patienceSpeed = UnityEngine.Random.Range(patienceSpeed.min, patienceSpeed.max);
            FillMax();
        }

        /// <summary>
        /// Shows the order in the bubble; the customer waits for it.
        /// </summary>
        public void ProcessOrder()
        {
            bubble.Clear();
            bubble.SetOrderModel(_order);
            OnOrderMade?.Invoke();
        }

        /// <summary>
        /// The whole order is served: the customer thanks and is done with the counter.
        /// </summary>
        public void ProcessLeaving()
        {
            OnServed();
            OnLeave?.Invoke();
        }

        /// <summary>
        /// Walks out; on the way out the queue moves up and OnComplete runs.
        /// </summary>
        public void Leave()
        {
            // A customer leaves once; a second call while or after walking out does nothing.
            if (_hasLeft) return;
            _hasLeft = true;
            bubble.Clear();
            MoveOutRandom(1f, () => {
                OnWait?.Invoke(this, _order != null && _order.IsAllServed);
                OnComplete?.Invoke();
            });
        }

        /// <summary>
        /// Patience drains at the customer's speed while it is served and the level runs unpaused;
        /// at zero it gets angry.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (!IsBeingServed || _patience <= 0f || _gc.IsPaused.Value || !_gc.IsGameStarted.Value) return;
            _patience -= _patienceSpeed * Time.deltaTime;
            if (_patience > 0f) return;
            SetAngry();
            OnAngry?.Invoke();
        }
    }
}
