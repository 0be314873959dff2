namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Locale ids of the tutorial hints.
    /// </summary>
    public static class TID
    {
        public const string ID_ICTUT_CUSTOMER_REQUEST = "ID_ICTUT_CUSTOMER_REQUEST";
        public const string ID_ICTUT_ICECREAM_2ND_DONE = "ID_ICTUT_ICECREAM_2ND_DONE";
        public const string ID_ICTUT_CANDY_TOPCUSTOMER = "ID_ICTUT_CANDY_TOPCUSTOMER";
    }
}
