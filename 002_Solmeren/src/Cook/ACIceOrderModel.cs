/*
 * Groups a customer's ice cream and food-or-beverage orders and answers questions across them. It
 * reports how many orders there are and whether all are served, checks whether the ice cream being
 * built can still match any of them, and serves an item. Both lists must be set before any member
 * is used.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook {
    public class ACIceOrderModel {
        private List<ACIceCreamOrderModel> _iceCreams;
        private List<ACFoodBeverageOrderModel> _foodBeverages;

        public int TotalOrders {
            get { return IceCreams.Count + FoodBeverages.Count; }
        }

        public bool HasIceCream {
            get { return IceCreams.Count > 0; }
        }

        public bool HasFoodBeverage {
            get { return FoodBeverages.Count > 0; }
        }

        public bool IsAllServed {
            // Empty lists count as all served.
            get { return IceCreams.TrueForAll(x => x.IsServed) && FoodBeverages.TrueForAll(x => x.IsServed); }
        }

        public List<ACIceCreamOrderModel> IceCreams {
            get { return _iceCreams; }
            set { _iceCreams = value; }
        }

        public List<ACFoodBeverageOrderModel> FoodBeverages {
            get { return _foodBeverages; }
            set { _foodBeverages = value; }
        }

        public bool IsWrongIceCream(ACIceCreamOrderModel curIceCream) {
            foreach (var order in IceCreams) {
                // One order ruling out the ice cream is enough; served orders never rule it out.
                if (!order.IsWrongOrder(curIceCream)) continue;
                return true;
            }

            return false;
        }

        public bool TryServe(ACIceCreamOrderModel ic) {
            var ret = false;
            // The loop does not stop at a match, so every unserved order equal to ic is marked
            // served.
            IceCreams.ForEach(delegate (ACIceCreamOrderModel io) {
                if (io.TryServe(ic) == true)
                    ret = true;
            });

            return ret;
        }

        public bool TryServe(ACFoodBeverageOrderModel theFb) {
            var ret = false;
            FoodBeverages.ForEach(delegate (ACFoodBeverageOrderModel io) {
                if (io.TryServe(theFb) == true)
                    ret = true;
            });

            return ret;
        }
    }
}
