/*
 * Checks the shop and store through a Play session: each test runs scripted presses and toggles
 * addressed by object path, then asserts on the text snapshot from Show and on StaticUserData or
 * PlayerPrefs. A fresh session is expected to hold 5 hearts, 5 crystals and 10 rotations unless
 * saved values are seeded, and Restart shows what survives a reload.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The shop (hearts, crystals, rotations) and the store (themes, backgrounds, chip skins).</summary>
public class ShopTests
{
    /// <summary>
    /// Shelf paths carry the shelf index in brackets; each constant is reused for the buy press,
    /// the toggle and the later checks.
    /// </summary>
    const string Theme3 = "Store/Themes/Shelf(Clone)[3]";
    const string Background2 = "Store/Backgrounds/Shelf(Clone)[2]";

    [Fact]
    public void BuyingForCrystalsTakesThemAndRaisesTheStockOnlyWhenThereAreEnough()
    {
        using Play play = new Play();
        // Rotation product 1 takes crystals from 5 to 3 and rotations from 10 to 13.
        play.Run("press UICore OpenWindow_Shop 2", "press Shop BuyRotate 1");
        string show = play.Show();
        Assert.Contains("Shop/TopCrystals: 3", show);
        // The count shows both in the shop and on the main menu, so one purchase must refresh both
        // views.
        Assert.Contains("Shop/Rotations/Count: 13", show);
        Assert.Contains("MainMenu/Rotations: 13", show);

        // With 3 crystals left this heart cannot be paid for, so NotEnoughCristals opens over Shop
        // and all three counts stay unchanged.
        play.Run("press Shop BuyHeart 1");
        show = play.Show();
        Assert.Contains("windows: Shop, NotEnoughCristals", show);
        Assert.Equal((5, 3, 13), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
    }

    [Fact]
    public void MoneyGoesUnpaidAndNoAdGrantsAnythingWhilePurchasedProductCredits()
    {
        using Play play = new Play();
        // These presses need an outside payment or an ad, so none of them grants anything and the
        // counts remain 5, 5, 10.
        play.Run("press UICore OpenWindow_Shop 1", "press Shop BuyCrystal 2", "press Shop BuyHeart 2", "press Shop BuyCrystal 0", "press Shop BuyRotate 0");
        Assert.Equal((5, 5, 10), (StaticUserData.Heart, StaticUserData.Cristals, StaticUserData.Rotation));
        // The first-buy offer stays visible because no purchase has completed.
        Assert.Contains("Shop/Crystals/Product2/FirstBuy", play.Show());

        // Completing crystal product 2 through PurchasedProduct adds 200 crystals, from 5 to 205.
        ShopInformation.myAddres.PurchasedProduct('C', 2);
        Assert.Equal(205, StaticUserData.Cristals);
        // Heart product 0 makes hearts unlimited; the reopened shop shows it, and Heart reads -1
        // once play starts.
        ShopInformation.myAddres.PurchasedProduct('H', 0);
        play.Run("press UICore OpenWindow_Shop 0");
        Assert.Contains("Shop/Hearts/Unlimited: unlimited", play.Show());
        play.Run("press UICore Button_PlayMode 0");
        Assert.Equal(-1, StaticUserData.Heart);
    }

    [Fact]
    public void FirstBuyOffersHideOnceFirstBuyIsSaved()
    {
        using Play play = new Play(new Dictionary<string, object> { ["FirstBuy"] = 1 });
        play.Run("press UICore OpenWindow_Shop 1");
        Assert.DoesNotContain("FirstBuy", play.Show());
    }

    [Fact]
    public void ThemeAndBackgroundBoughtAndChosenStayAfterARestart()
    {
        using Play play = new Play();
        // Theme shelf 3 is bought for crystals and background shelf 2 for free; the Backgrounds
        // tab must be switched on before its shelf can be reached.
        play.Run("press NetSettings Button_OpenStore", "press " + Theme3 + "/Buy/ButtonCrystal(Clone) ClickButton",
            "toggle " + Theme3 + "/Toggle on", "toggle Store/Tabs/Backgrounds on",
            "press " + Background2 + "/Buy/ButtonFree(Clone) ClickButton", "toggle " + Background2 + "/Toggle on");
        Assert.Contains("background: Graphic/Background/3, theme: Graphic/Theme/4", play.Show());
        // Only the theme was paid for, leaving 2 of the 5 crystals.
        Assert.Equal(2, StaticUserData.Cristals);

        // After Restart the choice must come back from saved data, both in the scene and in the
        // store toggles.
        play.Restart();
        Assert.Contains("background: Graphic/Background/3, theme: Graphic/Theme/4", play.Show());
        play.Run("press UICore OpenWindow_Store");
        Assert.Contains(Theme3 + "/Toggle: on", play.Show());
        play.Run("toggle Store/Tabs/Backgrounds on");
        string show = play.Show();
        Assert.Contains(Background2 + "/Toggle: on", show);
        Assert.Contains("background: Graphic/Background/3", show);
    }

    [Fact]
    public void TooFewCrystalsForAStoreItemOpensNotEnoughCristals()
    {
        using Play play = new Play();
        // Shelf 9 costs more than the 5 crystals held, so the purchase is refused and buyThemes
        // keeps its default.
        play.Run("press UICore OpenWindow_Store", "press Store/Themes/Shelf(Clone)[9]/Buy/ButtonCrystal(Clone) ClickButton");
        Assert.Contains("windows: Store, NotEnoughCristals", play.Show());
        Assert.Equal("0", PlayerPrefs.GetString("buyThemes", "0"));
    }

    [Fact]
    public void ChipSkinsChosenAreSavedOnCloseOneStaysOnAndNewFiguresTakeThem()
    {
        using Play play = new Play();
        string chip1 = "Store/Chips/ShelfChips(Clone)[1]";
        play.Run("press UICore OpenWindow_Store", "toggle Store/Tabs/Chips on", "press " + chip1 + "/Buy/ButtonFree(Clone) ClickButton",
            "toggle " + chip1 + "/Toggle on", "toggle Store/Chips/ShelfChips(Clone)[0]/Toggle off");
        // Switching shelf 0 off leaves SKIN_1 as the only chosen skin.
        Assert.Equal(new[] { Enums.SkinNode.SKIN_1 }, StaticUserData.SkinChips);
        // Turning off the last chosen skin switches shelf 0 back on rather than leaving none
        // chosen.
        play.Run("toggle " + chip1 + "/Toggle off");
        Assert.Equal(new[] { Enums.SkinNode.SKIN_0 }, StaticUserData.SkinChips);
        Assert.Contains("Store/Chips/ShelfChips(Clone)[0]/Toggle: on", play.Show());

        // The choice reaches selectChips only when the window closes; after Restart every figure
        // group in a new game uses SKIN_1.
        play.Run("toggle " + chip1 + "/Toggle on", "toggle Store/Chips/ShelfChips(Clone)[0]/Toggle off", "press UICore WindowClose");
        Assert.Equal("1", PlayerPrefs.GetString("selectChips"));
        play.Restart();
        play.Run("press UICore Button_PlayMode 0");
        Assert.All(Generator.GetInstance().FigureGroups, g => Assert.Equal(Enums.SkinNode.SKIN_1, g.currentSkinNode));
    }
}
