/*
 * Declares the ice cream customer, adding nothing to SolmerenCookIceCreamCustomer.
 */
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    public class ATWIceCreamCustomer : SolmerenCookIceCreamCustomer
    {
        
    }
}
