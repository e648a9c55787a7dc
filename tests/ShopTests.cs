/*
 * Drives the shop in the menu scene: tabs and money counters, buying and selecting items with
 * coins, and rewarded videos that unlock ad items or add coins. It also checks how selections
 * change the skier's look and how the balance tables answer. Item slots are reached by name, and
 * their state is read back from PlayerPrefs keys such as the item name and the category followed
 * by "selected".
 */
using System.Collections.Generic;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void TabsShowOnePageAndCountersShowTheMoney()
    {
        PlayerPrefs.SetFloat("%MONEY%", 250f);
        Start("frames 1");
        Assert.Equal("250", Label("Money"));
        Assert.Equal("250", Label("MoneyShop"));
        Assert.True(Active("Tab_hair"));
        Assert.False(Active("Tab_skis"));

        // Tab index 2 is the skis tab. Only one page is active at a time, and the tab sprites
        // swap.
        Run("call Shop SelectTab 2");
        Assert.True(Active("Tab_skis"));
        Assert.False(Active("Tab_hair"));
        Assert.Equal("tabActive", Script<Image>("BtnTab_skis").sprite.name);
        Assert.Equal("tabInactive", Script<Image>("BtnTab_hair").sprite.name);
    }

    [Fact]
    public void BuyingTakesTheCostAndSelectsWhileTooLittleMoneyChangesNothing()
    {
        PlayerPrefs.SetFloat("%MONEY%", 150f);
        // hair2 costs more than 150, so it only opens the no-money popup and leaves money and
        // ownership as they were.
        Start("frames 1", "call hair2 SelectItem");
        Assert.True(Active("PopupNoMoney"));
        Assert.Equal(150f, PlayerPrefs.GetFloat("%MONEY%"));
        Assert.False(Script<LANRIDORItemSlot>("hair2").isBought);

        Run("call hair1 SelectItem");
        // hair1 costs 100, so 150 − 100 leaves 50. It is marked bought and selected, and its slot
        // shows Select instead of the cost.
        Assert.Equal(50f, PlayerPrefs.GetFloat("%MONEY%"));
        Assert.Equal("50", Label("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("hair1"));
        Assert.Equal(1, PlayerPrefs.GetInt("hairselected"));
        Assert.True(Part("hair1", "Select").activeSelf);
        Assert.False(Part("hair1", "Cost").activeSelf);

        // An owned item is selected for nothing; one opened by ads waits for its video.
        Run("call hair0 SelectItem", "call hair3 SelectItem");
        Assert.Equal(0, PlayerPrefs.GetInt("hairselected"));
        Assert.Equal(50f, PlayerPrefs.GetFloat("%MONEY%"));
        // Selecting the ads item does not unlock it, and the selection stays on hair0.
        Assert.Equal(0, PlayerPrefs.GetInt("hair3"));
    }

    [Fact]
    public void RewardedVideosUnlockTheAdsItemOrGiveCoins()
    {
        Start("frames 1", "call FreeCoins ShowRewardedVideo");
        Assert.True(Active("FreeCoinsLoading"));
        // The video finishes within 100 frames, adds 100 coins and restores the time scale and
        // volume.
        Run("frames 100");
        Assert.Equal(100f, PlayerPrefs.GetFloat("%MONEY%"));
        Assert.Equal("100", Label("Money"));
        Assert.False(Active("FreeCoinsLoading"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);

        Run("call hair3 ShowRewardedVideo", "frames 100");
        Assert.Equal(1, PlayerPrefs.GetInt("hair3"));
        Assert.Equal(0, PlayerPrefs.GetInt("hair2"));
        // A video for an item unlocks that item only and pays no coins.
        Assert.Equal(100f, PlayerPrefs.GetFloat("%MONEY%"));
        Run("call hair3 SelectItem");
        Assert.Equal(3, PlayerPrefs.GetInt("hairselected"));
    }

    [Fact]
    public void TheSkiersLooksFollowTheSelectionAndThePreviewSpins()
    {
        PlayerPrefs.SetInt("locationselected", 1);
        PlayerPrefs.SetInt("skisselected", 2);
        PlayerPrefs.SetInt("suitselected", 3);
        PlayerPrefs.SetFloat("%MONEY%", 100f);
        Start("frames 1");
        // Selections saved before Start are applied when the scene loads: location 1 sets the
        // skybox and fog, and the skis and suit choices set their materials.
        Assert.Equal("Skybox1", RenderSettings.skybox.name);
        Assert.Equal(0.8f, RenderSettings.fogColor.g);
        Assert.Equal("Skis2", Script<MeshRenderer>("SkiRight").material.name);
        Assert.Equal("Suit3", Script<SkinnedMeshRenderer>("Body").material.name);
        Assert.True(Active("Hair0"));

        Run("call hair1 SelectItem");
        Assert.True(Active("Hair1"));
        Assert.False(Active("Hair0"));

        float angle = Get("SkinModel").transform.rotation.eulerAngles.z;
        Run("frames 10");
        Assert.NotEqual(angle, Get("SkinModel").transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void BalanceTablesGiveSkillValueAndCostByLevel()
    {
        LANRIDORShopBalance balance = LANRIDORShopBalance.Instance;
        SheetTable<int> skills = new SheetTable<int>();
        skills.rowNames.Add("speed");
        skills.rows.Add(new List<int> { 5, 10, 20, 30 });
        balance.InitSkillsBalnce(skills);

        // GetSkillValue reads the row at the level, so level 1 gives 10; past the row, or for an
        // unknown name, it gives 0. GetSkillCost reads the next level's value: level 0 costs 10,
        // level 2 costs 30 and the last level, 3, costs 0.
        Assert.Equal(5, balance.GetSkillValue("speed", 0));
        Assert.Equal(10, balance.GetSkillValue("speed", 1));
        Assert.Equal(30, balance.GetSkillValue("speed", 3));
        Assert.Equal(0, balance.GetSkillValue("speed", 4));
        Assert.Equal(0, balance.GetSkillValue("jump", 1));
        Assert.Equal(10, balance.GetSkillCost("speed", 0));
        Assert.Equal(30, balance.GetSkillCost("speed", 2));
        Assert.Equal(0, balance.GetSkillCost("speed", 3));

        balance.InitCharactersBalnce(skills);
        // IsInited is true once the characters table has been given as well.
        Assert.True(balance.IsInited);
    }
}
