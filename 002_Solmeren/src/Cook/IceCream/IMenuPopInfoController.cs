namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Receives taps on the rows of a menu info list.
    /// </summary>
    public interface IMenuPopInfoController
    {
        void OnTapItem(ATWMenuPopInfoItem item);
    }
}
