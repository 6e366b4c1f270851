/*
 * Checks two library pieces against known numbers: purchases and coins saved in PlayerPrefs, and a
 * Bezier curve sampled by distance.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void Common_StoresPurchasesInOrderAndChangesTheCoinTotal()
    {
        // Clears saved data first, so leftover orders or coins cannot change the expected list or
        // total.
        PlayerPrefs.DeleteAll();
        Common.savePurchasedInfo("order1", "info1");
        Common.savePurchasedInfo("order2", "info2");
        // The list begins with a separator and appends each order id in call order.
        Assert.Equal(";order1;order2", Common.getListOrderId());
        Assert.Equal("info2", PlayerPrefs.GetString("order2", ""));

        Common.addCoins(50);
        // A negative amount subtracts: 50 - 20 = 30.
        Common.addCoins(-20);
        Assert.Equal(30, Common.getCoins());
        Assert.Equal(30, PlayerPrefs.GetInt("Coins", 0));
    }

    [Fact]
    public void LTBezier_WalksByEvenDistance()
    {
        // All control points at the start: the parameter runs slow at first (x = 10 t^3), the
        // distance does not.
        var start = new Vector3(0, 0, 0);
        var bezier = new LTBezier(start, start, start, new Vector3(10, 0, 0), 0.01f);
        Assert.Equal(10, bezier.length, 2);
        Assert.Equal(0, bezier.point(0).x, 2);
        // Half the length gives x = 5, whereas the raw parameter t = 0.5 would give 10 * 0.125 =
        // 1.25.
        Assert.Equal(5, bezier.point(0.5f).x, 1);
        Assert.Equal(10, bezier.point(1).x, 2);
    }
}
