/*
 * A food-or-beverage order. The factories build milkshake and cupcake orders from an id and a
 * level, AttachTo adds an order to a customer's list, and TryServe marks it served when an offered
 * order matches.
 */
using TMPro;
using UnityEngine;

namespace Solmeren.Cook {
    public class ACFoodBeverageOrderModel : IOrderModel {
        public bool IsServed { get; set; }

        public string Id { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// The level's item ordered; without one the order stands for its Id.
        /// </summary>
        public ACFoodBeverageModel Item { get; set; }

        public WordMatchResult endToppingCheckResult { get; set; }

        public static ACFoodBeverageOrderModel CreateMilkshake(int lvl) {
            return new ACFoodBeverageOrderModel { Id = ACIceCreamConstants.MilkshakeId, Level = lvl };
        }

        public static ACFoodBeverageOrderModel CreateCupcake(int lvl) {
            return new ACFoodBeverageOrderModel { Id = ACIceCreamConstants.CupcakeId, Level = lvl };
        }

        /// <summary>
        /// With no Item set, a fresh model named after Id is returned instead, so factory-made
        /// orders still give an item.
        /// </summary>
        public ACIceCreamItemModel GetItem() => Item ?? new ACFoodBeverageModel { name = Id };

        public void AttachTo(SolmerenCookIceCreamCustomer customer) => customer.Order.FoodBeverages.Add(this);

        public bool TryServe(ACFoodBeverageOrderModel other) {
            // Orders match on Id and Level only, and an order can be served only once.
            if (IsServed == true || other == null || other.Id != Id || other.Level != Level) return false;
            IsServed = true;

            return true;
        }
    }
}
