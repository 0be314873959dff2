using System.Collections.Generic;
using System.Linq;

namespace Solmeren.Cook {
    /// <summary>
    /// One ice cream order made of a cone, a list of creams and a single topping.
    /// </summary>
    public class ACIceCreamOrderModel : IOrderModel {
        public int CreamCount {
            get { return CreamIds?.Count ?? 0; }
        }
        
        public List<string> IngredIds {
            get { return new List<string> { ConeId, ToppingId }.Concat(CreamIds ?? new List<string>()).Where(x => x != null).ToList(); }
        }

        public string ConeId { get; set; }

        public List<string> CreamIds { get; set; }

        public string ToppingId { get; set; }

        public bool IsServed { get; set; }

        public WordMatchResult endToppingCheckResult { get; set; }

        /// <summary>
        /// Marks this order served when the given ice cream matches it.
        /// </summary>
        public bool TryServe(ACIceCreamOrderModel order) {
            if (IsServed || !Eq(order)) return false;
            IsServed = true;
            return true;
        }

        /// <summary>
        /// Same cone, same topping and the same creams in the same order.
        /// </summary>
        public bool Eq(ACIceCreamOrderModel other) {
            return other != null && other.ConeId == ConeId && other.ToppingId == ToppingId
                && (other.CreamIds ?? new List<string>()).SequenceEqual(CreamIds ?? new List<string>());
        }

        /// <summary>
        /// Wrong once the ice cream can no longer become this order: another cone or topping, more
        /// creams, or a cream that differs at its place.
        /// </summary>
        public bool IsWrongOrder(ACIceCreamOrderModel curIceCream) {
            if (IsServed || curIceCream == null) return false;
            var creams = curIceCream.CreamIds ?? new List<string>();
            return (curIceCream.ConeId != null && curIceCream.ConeId != ConeId)
                || (curIceCream.ToppingId != null && curIceCream.ToppingId != ToppingId)
                || creams.Count > CreamCount || !creams.SequenceEqual(CreamIds.Take(creams.Count));
        }

        public ACIceCreamItemModel GetItem() => new ACIceCreamModel { name = CreamIds?.FirstOrDefault() };

        public void AttachTo(SolmerenCookIceCreamCustomer customer) => customer.Order.IceCreams.Add(this);
    }
}
