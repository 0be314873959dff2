using System.Collections.Generic;

namespace Solmeren.Cook {
    /// <summary>
    /// One ice cream order made of a cone, a list of creams and a single topping.
    /// </summary>
    public class ACIceCreamOrderModel : IOrderModel {
        public int CreamCount {
            get { return 0; }
        }
        
        public List<string> IngredIds {
            get { return null; }
        }

        public string ConeId { get; set; }

        public List<string> CreamIds { get; set; }

        public string ToppingId { get; set; }

        public bool IsServed { get; set; }

        /// <summary>
        /// Marks this order served when the given ice cream matches it.
        /// </summary>
        public bool TryServe(ACIceCreamOrderModel order) {
            return false;
        }

        public bool Eq(ACIceCreamOrderModel other) {
            return false;
        }

        public bool IsWrongOrder(ACIceCreamOrderModel curIceCream) {
            return false;
        }
    }
}
