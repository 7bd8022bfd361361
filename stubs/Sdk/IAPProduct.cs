// Stand-in for the billing plugin's product details (IAPProduct): what the store tells of a
// product. The stand-in store knows no prices, so both stay null.
public class IAPProduct
{
	public string price;
	public string currencySymbol;
}
