/*
 * Runs the customer line of a cook level on top of a game controller that supplies serve spots and
 * the level's remaining order count. The first spawn call places up to MaxSpawn customers at fixed
 * starting x values. Each spawned customer then goes through ServeCustomer, which sends it to a
 * serve spot, uses up one order and adds it to the current list. When a customer's wait ends, its
 * handler drops it from the list, pools it for reuse and moves everyone left to serve spots by
 * list position. Once no customer remains and no order is left, WrapUp stops the timer and fires
 * OnFinalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmeren.Cook;
using Solmeren.CharacterBuilding;
using UnityEngine;
using UnityEngine.Rendering;
using Evdenex;
using Evdenex.Chrono;

namespace Solmeren.Cook
{
    public class SolmerenCookCustomerSpawner<TCustomer> where TCustomer : SolmerenCookCustomer
    {
        private Action<TCustomer> _onSpawn;
        private Action<TCustomer> _onAngry;
        private Action<TCustomer> _onIgnored;
        private Action _onFinalized;
        private List<TCustomer> _curCustomers;
        private InitOptions _initOptions;
        /// <summary>
        /// Customers whose wait has ended; they are reused before any new prefab instance is
        /// created.
        /// </summary>
        private Queue<TCustomer> _pool;
        private ObservableTimer _timer;
        /// <summary>
        /// Maps a floored slot key, FloorToInt(5 - i * 2.5f), to the x values still free for that
        /// slot.
        /// </summary>
        private Dictionary<int, List<float>> _mapPositions;
        /// <summary>
        /// Starts at the controller's sorting order and is only ever decremented, so each later
        /// assignment sorts below the earlier ones.
        /// </summary>
        private int _initSortOrder;

        public SolmerenCookCustomerSpawner(InitOptions initOptions)
        {
            _initOptions = initOptions;
            _curCustomers = new List<TCustomer>();
            _pool = new Queue<TCustomer>();
            _timer = new ObservableTimer();
            _initSortOrder = initOptions.GameController.SortingOrder;
            // One free x per starting slot that InitCustomers places a customer at.
            _mapPositions = new Dictionary<int, List<float>>();
            // For i = 0, 1, 2 and 3 the keys are 5, 2, 0 and -3, and the stored x values are 12.5,
            // 5, 0 and -7.5.
            for (var i = 0; i < initOptions.MaxSpawn; i++)
                _mapPositions[Mathf.FloorToInt(5 - i * 2.5f)] = new List<float> { Mathf.FloorToInt(5 - i * 2.5f) * 2.5f };
        }

        public ISolmerenCookGameController GameController => _initOptions.GameController;

        public Action<TCustomer> OnSpawn
        {
            get { return _onSpawn; }
            set { _onSpawn = value; }
        }

        public Action<TCustomer> OnAngry
        {
            get { return _onAngry; }
            set { _onAngry = value; }
        }

        public Action<TCustomer> OnIgnored
        {
            get { return _onIgnored; }
            set { _onIgnored = value; }
        }

        public Action OnFinalized
        {
            get { return _onFinalized; }
            set { _onFinalized = value; }
        }

        public List<TCustomer> CurCustomers
        {
            get { return _curCustomers; }
            private set { _curCustomers = value; }
        }

        /// <summary>
        /// Gives the lowest order among current customers; with none, it returns one below the
        /// counter, which is the value the next decrement would hand out.
        /// </summary>
        public int MinSortOrder =>
            _curCustomers.Count == 0
                ? _initSortOrder - 1
                : _curCustomers.Aggregate(_curCustomers[0].SortingOrder, (p, c) => Mathf.Min(p, c.SortingOrder));

        /// <summary>
        /// Fills the queue up to the level's maximum (no spot given), or brings in one more
        /// customer while the level has orders left.
        /// </summary>
        public void SpawnCustomer(int spot = -1)
        {
            if (spot < 0)
            {
                InitCustomers();
                return;
            }
            // Any non-negative spot ends up here; it spawns only while the level still has orders,
            // and ServeCustomer uses one up.
            if (GameController.GetLevelModel().orderSpawn <= 0) return;
            var customer = _pool.Count > 0 ? _pool.Dequeue() : UnityEngine.Object.Instantiate(_initOptions.PrefabCustomer, _initOptions.ParentCustomer);
            customer.Init(GameController, _initOptions.CharacterConfig, _initOptions.GetCharacterModel(), _initOptions.PatienceSpeed);
            ServeCustomer(customer);
        }

        public void ServeCustomer(TCustomer customer, Action onDone = null)
        {
            // The spot index comes from the controller, not from the caller, so the customer goes
            // wherever the controller picks.
            int idx = GameController.GetServeSpotIndex(SpotCategory.Customer);
            var spot = GameController.GetServeSpot(SpotCategory.Customer, idx);

            customer.SpotCategory = SpotCategory.Customer;
            customer.OccupiedSpotIndex = idx;
            customer.GoTo(spot)
                .OnDone(() => customer.Foreground())
                .Invoke(customer.Happy);

            // Counted when the customer is served, not when it leaves, so orderSpawn tracks how
            // many customers are still to be brought in.
            GameController.GetLevelModel().orderSpawn--;

            Retain(customer);

            _onSpawn.Invoke(customer);

            // Runs right after the move starts and OnSpawn is raised, not when the customer
            // arrives.
            onDone?.Invoke();
        }

        private void WrapUp()
        {
            _timer.Stop();
            _onFinalized();
            _onFinalized = null;
        }

        private float GetPosX(TCustomer customer)
        {
            return customer.transform.position.x;
        }

        private void InitCustomers()
        {
            var levelModel = GameController.GetLevelModel();
            var characterConfig = _initOptions.CharacterConfig;
            // With MaxSpawn 3 and orderSpawn 5, three customers are placed and orderSpawn drops to
            // 2 as each one is served.
            var maxSpawn = Mathf.Min(_initOptions.MaxSpawn, levelModel.orderSpawn);

            if (maxSpawn <= 0)
            {
                WrapUp();
                return;
            }

            Action<int> spawn = i =>
            {
                // Reuses pooled customers while the pool holds any, and instantiates
                // new ones otherwise.
                var customer = _pool.Count > 0 ? _pool.Dequeue() : UnityEngine.Object.Instantiate(_initOptions.PrefabCustomer, _initOptions.ParentCustomer);

                // Takes the slot's last free x and removes it so it is not handed out again; for i
                // = 1 the key is 2 and the x is 5.
                var positions = _mapPositions[Mathf.FloorToInt(5 - i * 2.5f)];
                var position = customer.transform.position;
                customer.transform.position = new Vector3(positions[positions.Count - 1], position.y, position.z);
                positions.RemoveAt(positions.Count - 1);
                customer.OccupiedSpotIndex = Mathf.FloorToInt(5 - i * 2.5f);

                customer.Init(GameController, characterConfig, _initOptions.GetCharacterModel(), _initOptions.PatienceSpeed);
                ServeCustomer(customer);
            };

            var index = 0;
            while (index < maxSpawn)
            {
                spawn(index++);
            }
        }

        private void Retain(TCustomer customer)
        {
            _curCustomers.Add(customer);

            if (_curCustomers.Count == 1)
                _curCustomers[0].Foreground();
            
            // Renumbers every current customer in list order, so the front one draws on top: with
            // the counter at 10 and three customers, they get 9, 8 and 7.
            _curCustomers.ForEach(cust => cust.SortingOrder = --_initSortOrder);

            customer.OnWait = (cust, wasOk) =>
                              {
                                  // A false wasOk means the wait ran out; only then is OnIgnored
                                  // raised.
                                  if (!wasOk && _onIgnored != null)
                                      _onIgnored.Invoke(customer);

                                  // Remove returns false if the customer has already left the
                                  // list, so it is not pooled twice and the front is not changed.
                                  if (_curCustomers.Remove(customer))
                                  {
                                      if (_curCustomers.Count > 0)
                                          _curCustomers[0].Foreground();
                                      _pool.Enqueue(customer);
                                  }

                                  // Runs even when nothing was removed, so the remaining customers
                                  // are sent to their spots again each time a wait ends.
                                  RearrangeCustomers();
                              };
        }

        private void RearrangeCustomers()
        {
            for (int i = 0; i < _curCustomers.Count; i++)
            {
                MoveCustomer(_curCustomers[i], i, i == 0, i == _curCustomers.Count - 1);
            }

            // Ends the level only when the line is empty and no orders remain.
            if (_curCustomers.Count > 0 || GameController.GetLevelModel().orderSpawn > 0) return;

            WrapUp();
        }

        private void MoveCustomer(TCustomer cust, int i, bool isFirst, bool isLast)
        {
            var spot = GameController.GetServeSpot(SpotCategory.Customer, i);
            // The customer at list index 0 plays Happy and is brought forward on arrival, while
            // all others play Sad.
            cust.GoTo(spot)
                .OnDone(() =>
                {
                    cust.OccupiedSpotIndex = i;
                    cust.Rank = Mathf.FloorToInt(GetPosX(cust) / 2.5f);
                    cust.SortingOrder = --_initSortOrder;
                    if (cust.GetComponent<SortingGroup>() != null)
                    {
                        cust.Transverse();
                    }
                    if (isFirst) cust.Foreground();
                })
                .Invoke(isFirst ? cust.Happy : cust.Sad);

            // Rank is the floored x over 2.5, so x 7.5 gives 3 and x -1 gives -1; it is set before
            // the move and again on arrival.
            cust.Rank = Mathf.FloorToInt(GetPosX(cust) / 2.5f);
            cust.SortingOrder = --_initSortOrder;
        }

        private bool IsGreaterThan(float x)
        {
            // Tells whether the slot holding x still has a free starting position, so x 5 maps to
            // key 2; the dictionary indexer throws KeyNotFoundException for any key the
            // constructor did not create.
            return _mapPositions[Mathf.FloorToInt(x / 2.5f)].Count != 0;
        }

        public class InitOptions
        {
            public ISolmerenCookGameController GameController { get; set; }
            public AChBuilderConfig CharacterConfig { get; set; }
            public TCustomer PrefabCustomer { get; set; }
            public Transform ParentCustomer { get; set; }
            /// <summary>
            /// Caps how many customers the first spawn places and how many starting slots the
            /// constructor creates.
            /// </summary>
            public int MaxSpawn { get; set; }
            public RangeData PatienceSpeed { get; set; }
            public RangeData DelayBetweenSpawn { get; set; }
            public RangeData DurationMovement { get; set; }
            /// <summary>
            /// Called once per spawned customer, so each one can get its own character model.
            /// </summary>
            public Func<CharacterModel> GetCharacterModel { get; set; }
        }
    }
}
