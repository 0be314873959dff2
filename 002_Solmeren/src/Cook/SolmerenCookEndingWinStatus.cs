/*
 * Result of a won round, adding the serve type and the coins earned.
 */
namespace Solmeren.Cook
{
	public class SolmerenCookEndingWinStatus : SolmerenCookEndingStatus
	{
		public ServeType ServeType { get; set; }

		public int EarnedCoins { get; set; }
	}
}
