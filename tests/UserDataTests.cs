/*
 * Checks saved user data and a typed key-value store. The first test checks starting values, saves
 * new money and girl cloth values, and expects them back after ForgetSavedData. The second stores
 * one value of each type and reads each back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UserDataTests : GameTest
{
    [Fact]
    public void StartsWithDefaultsAndReadsBackWhatWasSaved()
    {
        var data = XTS_UserData.GetInstance().data;
        // One tuple compares five starting values: sex, money and scroll are 0, both locks are 3.
        Assert.Equal((0, 0, 0, 3, 3), (data.Sex, data.items.money, data.items.scroll, data.clothDataBoy.lockHead, data.clothDataGirl.lockShoes));

        XTS_UserData.GetInstance().data.items.money = 12;
        XTS_UserData.GetInstance().data.clothDataGirl.cloth = 2;
        XTS_UserData.GetInstance().SaveData();
        Assert.True(File.Exists(Application.persistentDataPath + "/xts/xts_usr.d"));

        ForgetSavedData();
        // Expects the values set before saving, 12 and 2.
        Assert.Equal((12, 2), (XTS_UserData.GetInstance().data.items.money, XTS_UserData.GetInstance().data.clothDataGirl.cloth));
    }

    [Fact]
    public void UserDefaultReadsBackTypedValuesAndFallsBackToTheDefault()
    {
        var store = UserDefault.shared();
        store.setBoolForKey("music", true);
        store.setIntegerForKey("level", 7);
        store.setFloatForKey("volume", 0.5f);
        store.setDoubleForKey("ratio", 2.25);
        store.setStringForKey("name", "dog");
        Assert.True(store.getBoolForKey("music", false));
        Assert.Equal(7, store.getIntegerForKey("level", 0));
        Assert.Equal(0.5f, store.getFloatForKey("volume", 0));
        Assert.Equal(2.25, store.getDoubleForKey("ratio", 0));
        Assert.Equal("dog", store.getStringForKey("name", ""));

        // A missing key, or a key holding another type, gives the caller's default.
        Assert.Equal(-1, store.getIntegerForKey("missing", -1));
        Assert.Equal(-1, store.getIntegerForKey("name", -1));
        Assert.False(store.getBoolForKey("level", false));
    }
}
