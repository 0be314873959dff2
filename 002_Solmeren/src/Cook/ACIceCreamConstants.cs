/*
 * Holds string identifiers for kitchen items as static readonly fields, each set to its own field
 * name.
 */
using UnityEngine;

namespace Solmeren.Cook
{
    public class ACIceCreamConstants
    {
        public static readonly string
            MilkshakeMakerId = "MilkshakeMakerId",
            OvenId = "OvenId",
            ConeId = "ConeId",
            MilkshakeId = "MilkshakeId",
            CupcakeId = "CupcakeId",
            IceBoxId = "IceBoxId",
            IceCreamId = "IceCreamId";
    }
}
