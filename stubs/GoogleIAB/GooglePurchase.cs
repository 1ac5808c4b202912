// Stand-ins for the Google Play billing plugin's purchase and sku records (plain data).
public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId { get; set; }
	public GooglePurchaseState purchaseState { get; set; }
}

public class GoogleSkuInfo
{
	public string title { get; set; }
	public string productId { get; set; }
	public string price { get; set; }
}
