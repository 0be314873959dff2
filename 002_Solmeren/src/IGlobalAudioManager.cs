/*
 * An engine system that plays a named sound and returns a bool.
 */
namespace Solmeren
{
	public interface IGlobalAudioManager : Evdenex.Core.ISystem
	{
		bool Play(string name);
	}
}
