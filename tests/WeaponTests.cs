/*
 * Exercises the weapon and armor upgrade screen of character 2: prices and level gates that depend
 * on CharLevel_2, gold spending, relics marked used per slot, and relics bought with special
 * points. Weapons builds the component inactive, fills its UI fields, activates it and runs a
 * frame so it reads saved levels. Destroying it and building it again shows what was saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
    Char_Weapon_Manager Weapons()
    {
        GameObject go = Make("Weapons", null, false);
        Char_Weapon_Manager weapons = go.AddComponent<Char_Weapon_Manager>();
        weapons.id = 2;
        weapons.weaponNeedGold = Label();
        weapons.armorNeedGold = Label();
        weapons.weaponLevelT = Label();
        weapons.armorLevelT = Label();
        weapons.relicDone = Btns(3);
        weapons.weponUpButton = Btn("WeaponUp");
        weapons.armmorUpButton = Btn("ArmorUp");
        weapons.weaponImage = Panels(5);
        weapons.armorImage = Panels(5);
        weapons.weaponNeedLevel = Panels(5);
        weapons.armorNeedLevel = Panels(5);
        weapons.weponUpEff = Prefab("WeaponUpEffect");
        weapons.armorUpEff = Prefab("ArmorUpEffect");
        weapons.upEffPlace = Make("UpEffectPlace");
        go.SetActive(true);
        UnityHost.Step();
        return weapons;
    }

    [Fact]
    public void WeaponUpgradeIsPaidAndAUsedRelicStaysUsedOnTheNextVisit()
    {
        Lobby();
        // At character level 25, weapon level 1 costs 1100. Upgrading spends it (5000 → 3900),
        // saves WeaponLV_2 as 2, shows +20 and a next price of 4100, moves the image to index 2
        // and spawns one effect.
        PlayerPrefs.SetInt("CharLevel_2", 25);
        db.maxGold = 5000;
        Char_Weapon_Manager weapons = Weapons();
        Assert.Equal("1100", weapons.weaponNeedGold.text);
        Assert.True(weapons.weaponImage[1].activeSelf);

        weapons.WeaponUp();
        Assert.Equal(3900, db.maxGold);
        Assert.Equal(2, PlayerPrefs.GetInt("WeaponLV_2"));
        Assert.Equal(("+20", "4100"), (weapons.weaponLevelT.text, weapons.weaponNeedGold.text));
        Assert.True(weapons.weaponImage[2].activeSelf && !weapons.weaponImage[1].activeSelf);
        Assert.True(weapons.weponUpButton.interactable);
        Assert.Equal(1, weapons.upEffPlace.transform.childCount);

        // Only relic 1 is marked used, so after the rebuild button 1 stays disabled while 0 and 2
        // stay enabled.
        weapons.RelicDone(1);
        Assert.False(weapons.relicDone[1].interactable);
        Object.Destroy(weapons.gameObject);
        UnityHost.Step();

        Char_Weapon_Manager again = Weapons();
        Assert.Equal(2, again.weaponLevel);
        Assert.False(again.relicDone[1].interactable);
        Assert.True(again.relicDone[0].interactable && again.relicDone[2].interactable);
    }

    [Fact]
    public void UpgradesWaitForTheCharacterLevelAndTheirPriceAndRelicsCostSpecialPoints()
    {
        Lobby();
        // Character level 15 is below the gate for weapon level 4 and armor level 2, so both
        // buttons are disabled and their need-level markers show; armor at level 2 costs 4100.
        PlayerPrefs.SetInt("CharLevel_2", 15);
        PlayerPrefs.SetInt("WeaponLV_2", 4);
        PlayerPrefs.SetInt("ArmorLV_2", 2);
        Char_Weapon_Manager weapons = Weapons();
        Assert.True(!weapons.weponUpButton.interactable && weapons.weaponNeedLevel[4].activeSelf && weapons.weaponImage[4].activeSelf);
        Assert.True(!weapons.armmorUpButton.interactable && weapons.armorNeedLevel[2].activeSelf);
        Assert.Equal(("+40", "4100"), (weapons.weaponLevelT.text, weapons.armorNeedGold.text));

        db.maxGold = 4000;
        // 4000 gold is short of 4100, so Notgold shows and nothing changes.
        weapons.ArmorUp();
        Assert.True(lobby.Notgold.activeSelf);
        Assert.Equal((4000, 2), (db.maxGold, weapons.armorLevel));

        db.specialpoint = 1;
        // Relic 2 costs 2 special points: with 1 point NotItem shows, and with 3 points 1 is left.
        weapons.BuyRelics(2);
        Assert.True(lobby.NotItem.activeSelf);
        db.specialpoint = 3;
        weapons.BuyRelics(2);
        Assert.Equal(1, db.specialpoint);
        // RelicDone(3) is expected to leave RelicDone_3 unset.
        weapons.RelicDone(3);
        Assert.Equal(0, PlayerPrefs.GetInt("RelicDone_3"));
    }
}
