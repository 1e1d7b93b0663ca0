/*
 * Checks that the typed records write through to the shared GDE store. User fields set on the live
 * record must read back from a record rebuilt from the raw userData dictionary. Level and car
 * edits must still read back after Init reloads the json file.
 */
using System;
using GameDataEditor;
using Xunit;

public class DataTests : GameTest
{
    /// <summary>
    /// Each call builds a new record from the stored dictionary, so asserts see stored values, not
    /// the game's own object.
    /// </summary>
    static GDEUserDataData User()
    {
        GDEDataManager.Get("userData", out var d);
        var u = new GDEUserDataData();
        u.LoadFromDict("userData", d);
        return u;
    }

    [Fact]
    public void J16_PlayerProfile()
    {
        var u = Main.Sington().GetUserData();
        u.money = 7; u.nowScene = "scene2"; u.gameOil = 5;
        var v = User();
        Assert.Equal(7, v.money);
        Assert.Equal("scene2", v.nowScene);
        Assert.Equal(1, v.nowlevel);
        u.Reset_gameOil();
        Assert.Equal(100, u.gameOil);
        Assert.Equal(100, User().gameOil);
        Assert.Equal(7, User().money);
        // ResetAll is expected to restore money to 1000 and the scene to scene1.
        u.ResetAll();
        Assert.Equal(1000, u.money);
        Assert.Equal("scene1", User().nowScene);
    }

    [Fact]
    public void LevelAndCarRecords()
    {
        var m = Main.Sington();
        var l = m.GetNowLevelData(2);
        l.nowStars = 3; l.isunlcok = true;
        GDEDataManager.DataDictionary.TryGetCustom("Car2", out GDECarData c);
        c.nowpaint = c.paint_list[2];
        GDEDataManager.Init(AppContext.BaseDirectory + "gde_data.json");
        l = m.GetNowLevelData(2);
        Assert.Equal(3, l.nowStars);
        Assert.True(l.isunlcok);
        Assert.False(m.GetNowLevelData(3).isunlcok);
        GDEDataManager.DataDictionary.TryGetCustom("Car2", out c);
        // After the reload nowpaint must resolve to the very object held in paint_list.
        Assert.Same(c.paint_list[2], c.nowpaint);
        Assert.NotNull(m.GetNowLevelData(6));
        // Levels exist up to 6; level 7 gives null.
        Assert.Null(m.GetNowLevelData(7));
        Assert.Equal("Loader1 Loader2 Loader3 Loader4 Loader5 Loader6 Loader7 Car1 Car2 Car3 Car4 Car5 Car6 Car7", string.Join(" ", m.GetKeysBySchema("Car")));
    }
}
