namespace Solmeren.Cook
{
    /// <summary>
    /// One item of a customer's order: an ice cream or a food or beverage.
    /// </summary>
    public interface IOrderModel
    {
        bool IsServed { get; set; }

        ACIceCreamItemModel GetItem();

        void AttachTo(SolmerenCookIceCreamCustomer customer);
    }
}
