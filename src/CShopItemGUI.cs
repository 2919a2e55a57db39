/*
 * A shop row for one in-app product; pressing its button passes that product to the shop screen's
 * OnGetCoins.
 */
using UnityEngine;

public class CShopItemGUI : CInteractionBase
{
    public CInApps.Products _Product;
    public TextMesh _Label;
    public TextMesh _Price;
    public TextMesh _Info;
    public FUIButton _GetButton;
    
    public void OnGetPress()
    {
        print("Hello");
        _GameLogic._ShopScreen.OnGetCoins(_Product);
    }
}
