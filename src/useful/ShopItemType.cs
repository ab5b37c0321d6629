namespace useful
{
	/// <summary>
	/// Gold items show the gold icon; other items their own icon.
	/// </summary>
	public enum ShopItemType
	{
		Gold,
		Other
	}
}
