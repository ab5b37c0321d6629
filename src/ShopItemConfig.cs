using System;
using useful;

/// <summary>
/// One item of the China shop, read from one line of a shop config: name, description, price text,
/// special text (may be empty), on sale (true or false), type, icon name, the SDK's alias and the
/// price the SDK charges, separated by tabs.
/// </summary>
public class ShopItemConfig
{
	public string Name;
	public string desc;
	public string priceDesc;
	public string specialDesc;
	public bool isOnSale;
	public ShopItemType type;
	public string iconName;
	public string alias;
	public int price;

	public ShopItemConfig( string line )
	{
		string[] fields = line.Split('\t');
		Name = fields[0];
		desc = fields[1];
		priceDesc = fields[2];
		specialDesc = fields[3];
		isOnSale = bool.Parse(fields[4]);
		type = (ShopItemType)Enum.Parse(typeof(ShopItemType), fields[5]);
		iconName = fields[6];
		alias = fields[7];
		price = int.Parse(fields[8]);
	}
}
