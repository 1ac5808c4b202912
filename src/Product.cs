/// <summary>
/// Immutable store item: display name, store identifier and the price as text supplied by the
/// store.
/// </summary>
public class Product
{
	public string Name { get; private set;}
	public string ProductIdentifier{ get; private set;}
	public string Price{ get; private set;}

	public Product (string name, string productId, string price)
	{
		Name = name;
		ProductIdentifier = productId;
		Price = price;
	}
}
