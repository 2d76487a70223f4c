using UnityEngine;
[System.Serializable]
public class PlayerData
{
    //언락 미션
    public int unlockBounus;
    //던전 언락
    public int UnlockDungeon;
    public int[] scenarioNumerEp1; //스토리 진행도
    public int[] scenarioNumerEp2; //스토리 진행도

    public int gold; //돈굴러가유~
    public int catStone; //강화석


    public int SkipTuto;
    //스테이지 언락
    public int unlockStageEp1; //열린 스테이지(1)
    public int unlockStageEp2; //열린 스테이지(2)
    //유물 언락
    public int[] unlockRelics;
    //캐릭터 레벨
    public int[] charLevel;
    //유저 이름
    public string userName;
    //캐릭터 언락
    public int[] unlockCat;
    public int[] unlockGirl;
    //세계레벨
    public int worldLevel;

    //유물 삘~
    public int treasurePoint;

    //오브젝트 펫 Page04 펫 연동 / 3마리
    public int whiteDevil;
    public int GreenPong;
    public int NyangMas;
    public int SirNyangMun;
    public int MechaDog;
    public int MacaronPrincess;
    public int ClockOldMan;
    public int GuardsMan;
    public int KingLouis;
    public int Gumiho;
    public int Milk;

    //에피소드 완성
    public int Ep1End;
    public int Ep2End;

    public int[] WeaponLV;
    public int[] ArmorLV;
    public int CouponUse;//월드리워드

    //보드게임
    public int CatPoint;
    public int[] pet;
    public int PetPoint;

    public int PoAtt;//병사1 공격력
    public int PoDf;
    public int PoHp;
    public int SoAtt;//병사2 공격력
    public int SoDf;
    public int SoHp;
    public int SoldierAtt;//군단 공격력
    public int SoldierDfc;//군단 체력
    public int SoldierHp;//군단 최대피해
    public int SoldierTotalexp; //군단 경험치
    public int SoldierTotalLevel; //군단 레벨


    public int SoldierLevelDf;
    public int SoldierLevelAt;
    public int SoldierLevelHp;

    public int[] CharLevelexp;

    public int LobbyAdsTrue;
    //맵 사기진작
    public float[] MapMorale01_TID;
    public float[] MapMorale02_TID;
    public float[] MapMorale03_TID;
    public float[] MapMorale01_TID_Ep2;
    public float[] MapMorale02_TID_Ep2;
    public float[] MapMorale03_TID_Ep2;

    public int SavedName;


    //위치 변경
    public int GirlSkillAtt;
    public int GirlHeal;
    public int GirlMaxMp;
    public int[] GirlTreasure;
    public int GirlSkillOn;
    public float GMcritical;

    public int AdventureLevelExp;
    public int AdventureLevel;

    public int OpenPlaceAd10;
    public int OpenPlaceAd20;
    public int OpenPlaceAd30;

    //280 추가 리더용 변수

    public int ArmyLeader01;
    public int ArmyLeader02;
    public int ArmyLeader03;
    public int GirlSelect;

    public int ArmyPet01;
    public int ArmyPet02;
    public int ArmyPet03;

}
