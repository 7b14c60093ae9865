// Stand-in for Unibill (in-app billing plug-in): a product of the game's inventory, its kind, and the biller's state.
public enum PurchaseType { Consumable, NonConsumable }

public enum UnibillState { SUCCESS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id;
	public string name;
	public PurchaseType PurchaseType;
	public string localizedTitle;
	public string localizedDescription;
	public decimal localizedPrice;
	public string localizedPriceString;
	// Virtual currency a purchase credits (from the inventory line), e.g. "gold" 1000.
	internal string currencyId;
	internal decimal currencyAmount;
}
