/// <summary>
/// How the China build takes payment; the order indexes ChinaMarketManager.shopItemConfigTxt.
/// </summary>
public enum ChinaPayMethod
{
	trial,
	wi360,
	egame,
	mobile,
	Unipay
}
