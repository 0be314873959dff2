/*
 * Outcome shared by win and lose results, with maximum and current serve values.
 */
namespace Solmeren.Cook
{
	public class SolmerenCookEndingStatus
	{
		public bool IsWin { get; set; }

		public int MaxServeValue { get; set; }

		public int CurServeValue { get; set; }
	}
}
