/*
 * Result of a lost round, adding the cause and the violation kind.
 */
namespace Solmeren.Cook
{
	public class SolmerenCookEndingLoseStatus : SolmerenCookEndingStatus
	{
		public string Reason { get; set; }

		public ViolationType Violation { get; set; }
	}
}
