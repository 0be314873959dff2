using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// The running level: a copy of the level's data, the orders of the customer being served and
    /// the serves counted towards the level's goal.
    /// </summary>
    public class SolmerenCookIceCreamGameModel
    {
        public enum SolmerenCookIceCreamCustomerPos { First, Second, Third }

        readonly SolmerenCookIceCreamController _gc;

        public SolmerenCookIceCreamGameModel(SolmerenCookIceCreamController gc)
        {
            _gc = gc;
        }

        public ACIceCreamLevelModel curIceCreamLevel { get; private set; }

        public int ServedCount { get; set; }

        public int GetIceCreamLvlIdx => _gc.DataProvider.CurLevelIdx;

        public List<ACIceCreamOrderModel> curIceCreamOrder => _gc.customer?.Order?.IceCreams ?? new List<ACIceCreamOrderModel>();

        public List<ACFoodBeverageOrderModel> curFbOrder => _gc.customer?.Order?.FoodBeverages ?? new List<ACFoodBeverageOrderModel>();

        public float GetIceCreamLvlTimeElapsed => 0f;

        public float GetIceCreamLvlTimeoutInSecs => curIceCreamLevel.HasTimeLimit ? curIceCreamLevel.timeLimit : float.MaxValue;

        /// <summary>
        /// Works on a copy, so the counters the level runs down never touch the config.
        /// </summary>
        public void GenerateLevel()
        {
            curIceCreamLevel = JsonUtility.FromJson<ACIceCreamLevelModel>(JsonUtility.ToJson(_gc.DataProvider.CurOriginLevel));
            ServedCount = 0;
        }

        public void RestartLevel()
        {
            ServedCount = 0;
        }

        public bool IsMissionCompleted() => ServedCount >= curIceCreamLevel.serveCount;

        public bool IsLevelFailed() => _gc.Violation != ViolationType.None;

        public bool IsGameOver(int coins) => coins < 0;

        public IOrderModel GetIceCreamOrderNotComplete() => curIceCreamOrder.Find(x => !x.IsServed);

        public IOrderModel GetFoodOrderNotComplete() => curFbOrder.Find(x => !x.IsServed);

        public IOrderModel GetCupcakeOrderNotComplete() => curFbOrder.Find(x => !x.IsServed && x.Id == ACIceCreamConstants.CupcakeId);

        public bool IsIceCreamOrderingComplete() => GetIceCreamOrderNotComplete() == null;

        public bool IsIceCreamMilkshakeOrderingComplete() => IsIceCreamOrderingComplete() && IsMilkshakeOrderingComplete();

        public bool IsMilkshakeOrderingComplete() => GetFoodOrderNotComplete() == null;

        public bool IsCupcakeOrderingComplete() => GetCupcakeOrderNotComplete() == null;

        public List<ACIceCreamItemLevelModel> GetFbLvlItems() => curIceCreamLevel.itemLevels.FindAll(x => x.item is ACFoodBeverageModel);

        /// <summary>
        /// A random serve spot that none of the given customers holds.
        /// </summary>
        public int GetWeightedSpawnPosExcept(int[] positions)
        {
            var free = Enumerable.Range(0, Mathf.Max(1, curIceCreamLevel.maxCustomer)).Except(positions).ToList();
            return free.Count == 0 ? 0 : free[Random.Range(0, free.Count)];
        }

        /// <summary>
        /// One order for the level's serve type: an ice cream with one to maxCream of the creams
        /// on the ice boxes and, in ice cream levels, the level's cone and maybe one of the
        /// toppings on the boxes; and/or one of the level's drinks or a cupcake.
        /// </summary>
        public ACIceOrderModel CreateOrder()
        {
            var order = new ACIceOrderModel { IceCreams = new List<ACIceCreamOrderModel>(), FoodBeverages = new List<ACFoodBeverageOrderModel>() };
            var type = curIceCreamLevel.serveType;
            if (type == ServeType.IceCream || type == ServeType.IceCreamMilkshake)
            {
                var creams = _gc.iceBoxes.Where(x => x.Model != null && !x.IsLocked).Select(x => x.Model).ToList();
                var toppings = type != ServeType.IceCream ? new List<ACIceToppingModel>()
                    : _gc.toppingBoxes.Where(x => x.Model != null && x.gameObject.activeSelf).Select(x => x.Model).ToList();
                var count = Random.Range(1, Mathf.Clamp(curIceCreamLevel.maxCream, 1, creams.Count) + 1);
                order.IceCreams.Add(new ACIceCreamOrderModel {
                    ConeId = type == ServeType.IceCream ? curIceCreamLevel.coneLevel.item?.name : null,
                    CreamIds = Enumerable.Range(0, count).Select(_ => creams[Random.Range(0, creams.Count)].name).ToList(),
                    ToppingId = (toppings.Count > 0 && Random.value < 0.5f) ? toppings[Random.Range(0, toppings.Count)].name : null
                });
            }
            if (type == ServeType.Milkshake || type == ServeType.IceCreamMilkshake)
            {
                var drinks = curIceCreamLevel.itemLevels.Select(x => x.item).OfType<SolmerenCookDrinkModel>().ToList();
                var drink = drinks[Random.Range(0, drinks.Count)];
                order.FoodBeverages.Add(new ACFoodBeverageOrderModel { Id = drink.name, Level = GetIceCreamLvlIdx, Item = drink });
            }
            if (type == ServeType.Cupcake)
                order.FoodBeverages.Add(ACFoodBeverageOrderModel.CreateCupcake(GetIceCreamLvlIdx));
            return order;
        }
    }
}
