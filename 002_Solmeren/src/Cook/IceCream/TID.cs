namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Locale ids of the tutorial hints.
    /// </summary>
    public static class TID
    {
        public const string ID_ICTUT_CUSTOMER_REQUEST = "ID_ICTUT_CUSTOMER_REQUEST";
        public const string ID_ICTUT_ICECREAM_2ND_DONE = "ID_ICTUT_ICECREAM_2ND_DONE";
        public const string ID_ICTUT_ICECREAM_2ND_DONE_MORE = "ID_ICTUT_ICECREAM_2ND_DONE_MORE";
        public const string ID_ICTUT_CANDY_TOPCUSTOMER = "ID_ICTUT_CANDY_TOPCUSTOMER";
        public const string ID_ICTUT_CANDY_TAP_COMPLETE = "ID_ICTUT_CANDY_TAP_COMPLETE";
        public const string ID_ICTUT_CANDY_COMPLETE_NOW = "ID_ICTUT_CANDY_COMPLETE_NOW";
        public const string ID_ICTUT_CANDY_TAP_COMPLETE_MORE = "ID_ICTUT_CANDY_TAP_COMPLETE_MORE";
        public const string ID_ICTUT_CANDY_DONE = "ID_ICTUT_CANDY_DONE";
    }
}
