using System;
using UnityEngine;

/// <summary>
/// Coin packs bought through the app store.
/// </summary>
public class CInApps : MonoBehaviour
{
    public enum Products { Coins100, Coins300, Coins1000 }

    public int GetCoins(Products product)
    {
        switch (product)
        {
            case Products.Coins100: return 100;
            case Products.Coins300: return 300;
            default: return 1000;
        }
    }

    /// <summary>
    /// Buys the product under its store id; the callback gets whether it was paid.
    /// </summary>
    public void Purchase(Products product, Action<bool> onResult)
    {
        Billing.Purchase("coins_" + GetCoins(product), onResult);
    }
}
