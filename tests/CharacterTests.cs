/*
 * Exercises the lobby's cat, girl and pet screens. Cats and PetScene build select controllers over
 * ten or five model children, and Card builds a UICharacterControl for one id with every text,
 * button and effect place set before activation. Unlocks are paid from db.catStone or db.maxGold
 * and recorded in UnlockCat, UnlockGirl or UnlockPet keys. Selection writes the army slot keys and
 * moves models under the SpawnPlayers and SpawnPets spawn places.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Ten Model children are created before the component is added and the object is activated.
    /// Nine level labels are given, one fewer than the other per-cat arrays.
    /// </summary>
    static SelectController Cats(string name, bool girls = false)
    {
        GameObject cats = Make(name, null, false);
        for (int i = 0; i < 10; i++) Make("Model" + i, cats);
        SelectController select = cats.AddComponent<SelectController>();
        select.girls = girls;
        select.selectPlace = Make("SelectPlace");
        select.selectParant = Places(10);
        select.NotSelect = Panels(10, true, "NotSelect");
        select.lockButton = Btns(10);
        select.CharLevel = Labels(9);
        select.selectedChar = Panels(10, false, "Selected");
        cats.SetActive(true);
        return select;
    }

    /// <summary>
    /// ID and girlID both take the id, so the same card setup serves a cat or, with girl true, a
    /// girl.
    /// </summary>
    static UICharacterControl Card(int id, bool girl = false)
    {
        GameObject go = Make("Card" + id, null, false);
        UICharacterControl card = go.AddComponent<UICharacterControl>();
        card.ID = id;
        card.girlID = id;
        card.girls = girl;
        card.charDance = Make("Dance", null, false);
        card.charIdel = Make("Idle");
        card.UnlockButton = Make("Unlock");
        card.UnlockEffect = Prefab("UnlockEffect");
        card.UnlockEffectPlace = Place("UnlockEffectPlace");
        card.lockcat = Make("LockCat");
        card.selectButton = Make("Select");
        card.deSelectButton = Make("Deselect", null, false);
        card.LiveT = Label("Live");
        card.atT = Label("At");
        card.dfT = Label("Df");
        card.lVT = Label("Lv");
        card.maxExp = Label("MaxExp");
        card.curExp = Label("CurExp");
        card.levelUp = Prefab("LevelUp");
        card.levelUpPlace = Place("LevelUpPlace");
        card.expBar = Img("ExpBar");
        go.SetActive(true);
        return card;
    }

    [Fact]
    public void LockedCatIsUnlockedWithStonesAndLeadsTheThirdSlotUntilDeselected()
    {
        // Cat 1 is unlocked at level 7. Cat 3 has no keys, so it is locked, not selectable and
        // shows level 1 stats: 2 attack, 2 defence and 10 life.
        PlayerPrefs.SetInt("UnlockCat1", 1);
        PlayerPrefs.SetInt("CharLevel_1", 7);
        Lobby();
        SpawnPlayers players = LobbyPlayers();
        SelectController cats = Cats("Cats");
        UICharacterControl card = Card(3);
        Assert.True(card.UnlockButton.activeSelf);
        Assert.True(cats.NotSelect[3].activeSelf && !cats.lockButton[3].interactable);
        Assert.True(!cats.NotSelect[1].activeSelf && cats.lockButton[1].interactable);
        Assert.Equal(("Lv7", "Lv1"), (cats.CharLevel[1].text, cats.CharLevel[3].text));
        Assert.Equal(("1", "2", "2", "10"), (card.lVT.text, card.atT.text, card.dfT.text, card.LiveT.text));
        UnityHost.Step();

        // Unlocking cat 3 costs 30 of the 50 stones, records UnlockCat3, swaps the unlock button
        // for select and spawns one unlock effect.
        db.catStone = 50;
        card.UnlockUseStone(30);
        Assert.Equal(20, db.catStone);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockCat3"));
        Assert.True(!card.UnlockButton.activeSelf && card.selectButton.activeSelf && !card.lockcat.activeSelf);
        Assert.Equal(1, card.UnlockEffectPlace.childCount);

        // Leader slot index 2 maps to the key ArmyLeader03 and to spawn place 2, where the cat is
        // moved to the x of playerSpPositon[2].
        players.SetLeaderNum(2);
        card.SelectCharacter(3);
        Assert.Equal(3, PlayerPrefs.GetInt("ArmyLeader03"));
        Assert.True(players.character[3].activeSelf);
        Assert.Equal(players.playerSpawnPlace[2], players.character[3].transform.parent);
        Assert.Equal(players.playerSpPositon[2].position.x, players.character[3].transform.position.x);
        Assert.True(players.battlMapChar[3].activeSelf && cats.selectedChar[3].activeSelf);
        Assert.True(!card.selectButton.activeSelf && card.deSelectButton.activeSelf && card.charDance.activeSelf);

        // Deselecting writes 0 to the slot key and hides the cat again.
        card.DeselectChar();
        Assert.Equal(0, PlayerPrefs.GetInt("ArmyLeader03"));
        Assert.False(cats.selectedChar[3].activeSelf || players.character[3].activeSelf);
        Assert.True(card.selectButton.activeSelf && !card.deSelectButton.activeSelf);

        // A second select controller and a CharIDSet check the lobby picker. Select(4) moves the
        // select marker under parent 4, and SelectCharacter hides the idle cat and saves 4 in
        // seletionIndex.
        SelectController lobbyCats = Cats("LobbyCats");
        CharIDSet idSet = Make("CharIDSet", null, false).AddComponent<CharIDSet>();
        idSet.charIdel = Make("IdleCat", null, false);
        idSet.gameObject.SetActive(true);
        UnityHost.Step();
        Assert.True(idSet.charIdel.activeSelf);
        lobbyCats.Select(4);
        Assert.Equal(lobbyCats.selectParant[4], lobbyCats.selectPlace.transform.parent);
        idSet.SelectCharacter(4);
        Assert.False(idSet.charIdel.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("seletionIndex"));
    }

    [Fact]
    public void CatStatsFollowLevelEquipmentAndTheExpTable()
    {
        // Level 12 with weapon level 3 and armor level 2 shows 33 attack, 23 defence and 120 life.
        // 354 of the 708 exp needed fills half the bar.
        PlayerPrefs.SetInt("CharLevel_5", 12);
        PlayerPrefs.SetInt("WeaponLV_5", 3);
        PlayerPrefs.SetInt("ArmorLV_5", 2);
        PlayerPrefs.SetInt("CharLevelexp_5", 354);
        PlayerPrefs.SetInt("CharLevel_6", 38);
        PlayerPrefs.SetInt("CharLevel_7", 9);
        PlayerPrefs.SetInt("WeaponLV_7", 3);
        PlayerPrefs.SetInt("PoAtt", 4);
        Lobby();
        LobbyPlayers();
        Cats("Cats");
        UICharacterControl card = Card(5);
        Assert.Equal(("12", "33", "23", "120"), (card.lVT.text, card.atT.text, card.dfT.text, card.LiveT.text));
        Assert.Equal(708, card.maxExp_St);
        Assert.Equal(0.5f, card.expBar.fillAmount);
        // At level 38 the needed exp is 4·38² + 25·38 = 5776 + 950 = 6726.
        Assert.Equal(4 * 38 * 38 + 25 * 38, Card(6).maxExp_St);

        // Card 7 is switched off and on so its texts are set again with po true. With PoAtt 4 the
        // attack reads 14.
        UICharacterControl po = Card(7);
        po.gameObject.SetActive(false);
        po.po = true;
        po.gameObject.SetActive(true);
        Assert.Equal("14", po.atT.text);
    }

    [Fact]
    public void CatUnlocksNeedTheirPriceAndGoldUnlocksCount()
    {
        Lobby();
        LobbyPlayers();
        Cats("Cats");
        UICharacterControl card = Card(4);
        // Ten stones are short of 30, so Notstone shows and nothing changes. Gold works the same
        // way, and a paid gold unlock also adds one CatPoint.
        db.catStone = 10;
        card.UnlockUseStone(30);
        Assert.True(lobby.Notstone.activeSelf && card.UnlockButton.activeSelf);
        Assert.Equal((10, 0), (db.catStone, PlayerPrefs.GetInt("UnlockCat4")));
        db.maxGold = 500;
        card.UnlockUseGold(1000);
        Assert.True(lobby.Notgold.activeSelf);
        db.maxGold = 1500;
        card.UnlockUseGold(1000);
        Assert.Equal((500, 1, 1), (db.maxGold, PlayerPrefs.GetInt("UnlockCat4"), PlayerPrefs.GetInt("CatPoint")));
        Assert.False(lobby.Notgold.activeSelf);
    }

    [Fact]
    public void GirlIsUnlockedWithStonesOrHerRelicPairAndChosenAsTheArmysGirl()
    {
        Lobby();
        SpawnPlayers players = LobbyPlayers();
        SelectController cats = Cats("Cats");
        UICharacterControl girl = Card(1, girl: true);
        Assert.True(girl.UnlockButton.activeSelf);
        // A girl card shows level.girlMaxMP as its life text.
        Assert.Equal(level.girlMaxMP.ToString(), girl.LiveT.text);
        db.catStone = 20;
        // Twenty stones are enough for a price of 20, leaving 0.
        girl.UnlockGirlStone(20);
        Assert.Equal((0, 1), (db.catStone, PlayerPrefs.GetInt("UnlockGirl1")));

        // Choosing girl 1 saves GirlSelect, marks card 1 as selected, and shows only girl 1, at
        // girlSpawnPlace.
        girl.SelectGirlNum(1);
        Assert.Equal(1, PlayerPrefs.GetInt("GirlSelect"));
        Assert.True(cats.selectedChar[1].activeSelf && !cats.selectedChar[0].activeSelf);
        Assert.True(girl.deSelectButton.activeSelf && !girl.selectButton.activeSelf);
        Assert.True(players.girls[1].activeSelf && !players.girls[0].activeSelf);
        Assert.Equal(players.girlSpawnPlace, players.girls[1].transform.parent);

        UICharacterControl sera = Card(2, girl: true);
        // Girl 2 needs both relics 152 and 153. Without them NotItem shows and she stays locked.
        sera.UnlockGirlItemSera();
        Assert.True(lobby.NotItem.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockGirl2"));
        PlayerPrefs.SetInt("UnlockRelics152", 1);
        PlayerPrefs.SetInt("UnlockRelics153", 1);
        sera.UnlockGirlItemSera();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockGirl2"));
        Assert.True(!sera.UnlockButton.activeSelf && sera.selectButton.activeSelf);
    }

    SelectController_Pet petSelect;
    SpawnPets spawnPets;

    /// <summary>
    /// Builds the pet setup: a SpawnPets with five lobby and five battle pet panels over three
    /// slots, a SelectController_Pet over five pet models, and a card for pet 2. Each object is
    /// activated only after its fields are set, and the SpawnPets and SelectController_Pet are kept
    /// in fields for the checks.
    /// </summary>
    UIPetContol PetScene()
    {
        Lobby();
        GameObject go = Make("spawnPets", null, false);
        spawnPets = go.AddComponent<SpawnPets>();
        spawnPets.pet = Panels(5, true, "Pet");
        spawnPets.battlePet = Panels(5, true, "BattlePet");
        spawnPets.spwanPetpPositon = Places(3);
        spawnPets.spwanPetPlace = Places(3);
        spawnPets.battleSpwanPetPlace = Places(3);
        go.SetActive(true);
        go = Make("Pets", null, false);
        for (int i = 0; i < 5; i++) Make("PetModel" + i, go);
        petSelect = go.AddComponent<SelectController_Pet>();
        petSelect.selectPlace = Make("PetSelectPlace");
        petSelect.selectParant = Places(5);
        petSelect.NotSelect = Panels(5, true, "PetNotSelect");
        petSelect.selectedPet = Panels(5, false, "PetSelected");
        go.SetActive(true);
        go = Make("PetCard", null, false);
        UIPetContol card = go.AddComponent<UIPetContol>();
        card.ID = 2;
        card.UnlockEffect = Prefab("PetUnlockEffect");
        card.UnlockEffectPlace = Place("PetUnlockEffectPlace");
        card.UnlockButton = Make("PetUnlock");
        card.Select = Btn("PetSelect");
        card.NotSelect = Make("PetNotSelect");
        card.petBonus = Make("PetBonus");
        go.SetActive(true);
        return card;
    }

    [Fact]
    public void PetIsUnlockedWithGoldAndJoinsTheChosenSlot()
    {
        UIPetContol card = PetScene();
        Assert.True(card.UnlockButton.activeSelf && !card.Select.interactable);
        UnityHost.Step();
        // With no saved pet, slot 0 starts with pet 0 shown, and pet 3 is hidden in both sets.
        Assert.True(spawnPets.pet[0].activeSelf && !spawnPets.pet[3].activeSelf && !spawnPets.battlePet[3].activeSelf);
        db.maxGold = 1000;
        // 800 of the 1000 gold unlocks pet 2, and its unlock effect is gone after about two
        // seconds.
        card.UnlockUseGold(800);
        Assert.Equal((200, 1), (db.maxGold, PlayerPrefs.GetInt("UnlockPet2")));
        Assert.True(!card.UnlockButton.activeSelf && card.Select.interactable && !card.NotSelect.activeSelf);
        Assert.Equal(1, card.UnlockEffectPlace.childCount);
        UnityHost.Run(2.1f);
        Assert.Equal(0, card.UnlockEffectPlace.childCount);

        // Slot index 1 maps to ArmyPet02. The lobby pet moves under spwanPetPlace[1] at half
        // scale, and the battle pet moves under battleSpwanPetPlace[1].
        spawnPets.SetLeaderNum(1);
        card.GSelectPet();
        Assert.Equal(2, PlayerPrefs.GetInt("ArmyPet02"));
        Assert.True(petSelect.selectedPet[2].activeSelf && !card.Select.interactable);
        Assert.True(spawnPets.pet[2].activeSelf && !spawnPets.pet[1].activeSelf && !spawnPets.pet[3].activeSelf);
        Assert.Equal(spawnPets.spwanPetPlace[1], spawnPets.pet[2].transform.parent);
        Assert.Equal(0.5f, spawnPets.pet[2].transform.localScale.x);
        Assert.Equal(spawnPets.battleSpwanPetPlace[1], spawnPets.battlePet[2].transform.parent);

        // Closing the bonus panel stores 1000 exp for pet 2, and AddPetPoint stores one PetPoint.
        card.ClosedPetBonus();
        Assert.Equal(1000, PlayerPrefs.GetInt("petExp2"));
        Assert.False(card.petBonus.activeSelf);
        petSelect.AddPetPoint();
        Assert.Equal(1, PlayerPrefs.GetInt("PetPoint"));

        // PetIDSet shows one model at a time: model 0 at start and model 2 after Select(2).
        // SaveSeletion stores that choice in seletionIndexPet.
        GameObject ids = Make("PetIDSet", null, false);
        for (int i = 0; i < 3; i++) Make("IdModel" + i, ids);
        PetIDSet idSet = ids.AddComponent<PetIDSet>();
        idSet.selectParant = Places(3);
        ids.SetActive(true);
        UnityHost.Step();
        Assert.True(ids.transform.GetChild(0).gameObject.activeSelf && !ids.transform.GetChild(1).gameObject.activeSelf);
        idSet.Select(2);
        Assert.True(ids.transform.GetChild(2).gameObject.activeSelf && !ids.transform.GetChild(0).gameObject.activeSelf);
        idSet.SaveSeletion();
        Assert.Equal(2, PlayerPrefs.GetInt("seletionIndexPet"));
    }

    [Fact]
    public void PetUnlockNeedsItsPriceAndAPetInASlotCannotBeChosenAgain()
    {
        // Pet 2, already unlocked and saved in slot 0, shows as selected, cannot be chosen again
        // and sits under spwanPetPlace[0].
        PlayerPrefs.SetInt("UnlockPet2", 1);
        PlayerPrefs.SetInt("ArmyPet01", 2);
        UIPetContol card = PetScene();
        Assert.True(!card.UnlockButton.activeSelf && !card.Select.interactable);
        Assert.True(petSelect.selectedPet[2].activeSelf && !petSelect.NotSelect[2].activeSelf && petSelect.NotSelect[3].activeSelf);
        UnityHost.Step();
        Assert.Equal(spawnPets.spwanPetPlace[0], spawnPets.pet[2].transform.parent);

        // The unlock key is cleared so the price check runs again. 500 gold is short of 800, and
        // nothing is paid.
        PlayerPrefs.SetInt("UnlockPet2", 0);
        db.maxGold = 500;
        card.UnlockUseGold(800);
        Assert.True(lobby.Notgold.activeSelf);
        Assert.Equal((500, 0), (db.maxGold, PlayerPrefs.GetInt("UnlockPet2")));
    }

    [Fact]
    public void ArmyIsPlacedAgainWhenTheLeaderPanelOpens()
    {
        // StartArmy does not show cat 2 on its first activation. Once an object named Leader (0)
        // exists, reactivating it puts leader cat 2 under slot 0 and pet 3 from ArmyPet03 under
        // pet slot 2.
        PetScene();
        SpawnPlayers players = LobbyPlayers();
        UnityHost.Step();
        PlayerPrefs.SetInt("ArmyLeader01", 2);
        PlayerPrefs.SetInt("ArmyPet03", 3);
        GameObject army = Make("StartArmy", null, false);
        army.AddComponent<StartArmy>();
        army.SetActive(true);
        Assert.False(players.character[2].activeSelf);
        army.SetActive(false);
        Make("Leader (0)");
        army.SetActive(true);
        Assert.True(players.character[2].activeSelf && players.battlMapChar[2].activeSelf);
        Assert.Equal(players.playerSpawnPlace[0], players.character[2].transform.parent);
        Assert.Equal(spawnPets.spwanPetPlace[2], spawnPets.pet[3].transform.parent);
    }
}
