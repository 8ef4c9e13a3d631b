using X.UI;

/// <summary>
/// The shop's panel, shown by EnterShop's button with Appear.
/// </summary>
public class UIShopPanel : UIBase
{
}
