using UnityEngine;

public class CShopScreen : CBaseScreen
{
    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._MenuScreen);
    }

    /// <summary>
    /// A paid purchase adds the product's coins; an unpaid one only tells the player.
    /// </summary>
    public void OnGetCoins(CInApps.Products product)
    {
        CAudioManager.PlayMenuClick();
        _GameLogic._InApps.Purchase(product, (bool paid) =>
        {
            if (paid)
            {
                _GameLogic._Player._Coins += _GameLogic._InApps.GetCoins(product);
                _GameLogic.SavePlayer();
                _GameLogic._GameScreen.UpdateCoins();
            }
            else
            {
                _GameLogic._Etcetera.ShowPopUp("Shop", "The purchase did not go through.", "Ok", false);
            }
        });
    }
}
