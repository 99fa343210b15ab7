/// <summary>
/// What a shop tab's action button does for the selected item.
/// </summary>
public enum ShopPanelButtonState
{
	STATE_BUY,
	STATE_EQUIP
}
