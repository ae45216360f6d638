/*
 * Checks the in-app purchase manager in the Menu scene: store start-up with its price labels,
 * purchase attempts the store declines, granted purchases with their rewards, and restore
 * attempts. Shop loads the menu on a new device. ForgetTheStore clears IapManager's static
 * m_StoreController through reflection so the next scene starts the store again. Output captures
 * console writes so that logged messages can be asserted.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static IapManager Shop()
    {
        TestGame.NewDevice();
        TestGame.Load("Menu");
        return TestGame.Find<IapManager>();
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter and put back in finally, so an action that throws
    /// does not leave later output captured.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(before);
        }
        return output.ToString();
    }

    /// <summary>
    /// The field is static and outlives scene loads. After it is set to null, restore reports the
    /// store as not initialized.
    /// </summary>
    static void ForgetTheStore() => typeof(IapManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    [Theory]
    [InlineData("BuyBronzePack", "bronzepack")]
    [InlineData("BuySilverPack", "silverpack")]
    [InlineData("BuyGoldPack", "goldpack")]
    [InlineData("BuyRemoveAds", "removeads")]
    public void TheStartOpensTheStoreWithItsPricesAndEachPackAnswersUnpaid(string button, string product)
    {
        ForgetTheStore();
        TestGame.NewDevice();
        // The scene is loaded by hand with one frame, so the price labels can be overwritten
        // before the next frame.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Engine.Frame();
        IapManager shop = TestGame.Find<IapManager>();
        foreach (UnityEngine.UI.Text price in new[] { shop.bronzeText, shop.silverText, shop.goldText, shop.noadsText })
            price.text = "$";
        Engine.Frame();
        // After the next frame, all four labels have been cleared over the "$" written above.
        Assert.Equal("", shop.bronzeText.text + shop.silverText.text + shop.goldText.text + shop.noadsText.text);

        // Each buy button logs an asynchronous purchase of its product and then a PaymentDeclined
        // failure, and stores neither coins nor the no-ads flag.
        string said = Output(() => Commands.Run("click IapManager." + button));
        Assert.Contains("Purchasing product asychronously: '" + product + "'", said);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + product + "', PurchaseFailureReason: PaymentDeclined", said);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("noadsKey")));
    }

    [Theory]
    [InlineData("bronzepack", 100000, 0, "You bought a Bronze Pack. Thank you for your purchase.")]
    [InlineData("silverpack", 500000, 0, "You bought a Silver Pack. Thank you for your purchase.")]
    [InlineData("goldpack", 1000000, 0, "You bought a Gold Pack. Thank you for your purchase.")]
    [InlineData("removeads", 150000, 1, "You bought a Remove Ads Pack. Thank you for your purchase.")]
    public void AGrantedPurchaseAddsItsCoinsAndShowsThePanelForFiveSeconds(string product, int coins, int noAds, string title)
    {
        IapManager shop = Shop();
        shop.MManager.shopOpenMenu();
        PlayerPrefs.SetInt("coinKey", 5);
        // ProcessPurchase is called directly with a product id and returns Complete. A gold pack
        // adds 1,000,000, so 5 coins become 1,000,005.
        Assert.Equal(PurchaseProcessingResult.Complete, shop.ProcessPurchase(new PurchaseEventArgs(new Product(product))));
        Assert.Equal((coins + 5, noAds), (PlayerPrefs.GetInt("coinKey"), PlayerPrefs.GetInt("noadsKey")));
        Assert.Equal((coins + 5).ToString(), shop.MManager.coinText.text);
        // Among these four products, only removeads sets noadsKey to 1, and that hides the no-ads
        // button.
        Assert.Equal(noAds == 0, shop.MManager.noadsPackbutton.activeSelf);
        Assert.Equal((title, true, false), (shop.buypackText.text, shop.buypackCanvas.activeSelf,
            TestGame.Find<LangMenu>().buyPackfailText.gameObject.activeInHierarchy));
        // The purchase panel is hidden after five seconds.
        Engine.Run(5.1f);
        Assert.False(shop.buypackCanvas.activeSelf);
    }

    [Fact]
    public void AGrantedPurchaseSpeaksTheChosenLanguageAndAnUnknownProductChangesNothing()
    {
        IapManager shop = Shop();
        PlayerPrefs.SetInt("langKey", 1);
        shop.ProcessPurchase(new PurchaseEventArgs(new Product("goldpack")));
        // With langKey 1, the earnings line is in German.
        Assert.Equal("Ihr 1,000,000 P-Coin-Konto wurde hinzugefügt.", shop.buypackEarn.text);
        Engine.Run(5.1f);

        // An unknown id still returns Complete, but it adds nothing and does not reopen the panel.
        Assert.Equal(PurchaseProcessingResult.Complete, shop.ProcessPurchase(new PurchaseEventArgs(new Product("platinumpack"))));
        Assert.Equal((1000000, false), (PlayerPrefs.GetInt("coinKey"), shop.buypackCanvas.activeSelf));
    }

    [Fact]
    public void RestoringSaysWhyItDoesNothing()
    {
        IapManager shop = Shop();
        // On this Linux player, restore fails as unsupported. After ForgetTheStore it fails as not
        // initialized, and no coins are given either way.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Output(shop.RestorePurchases));
        ForgetTheStore();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Output(shop.RestorePurchases));
        Assert.Equal(0, PlayerPrefs.GetInt("coinKey"));
    }
}
