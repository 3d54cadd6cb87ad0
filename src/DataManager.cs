/*
 * Holds session state for level selection and wraps the saved progress in PersistentObjectData.
 * Levels are numbered across packs as pack × 8 + level, so pack 1 level 3 is level 11, and that
 * index is used for stars, unlocks and rewards. The chosen car is stored per group, one for
 * package levels and one for all others, with the group taken from the current level's type in
 * LevelContainer. The completion, reward, unlock and navigation methods all act on currentPack and
 * currentLevel.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataManager : BaseDataManager {

    public const int maxPacks = 3;
    public const int levelsPerPack = 8;
    public const int totalLevels = maxPacks * levelsPerPack;

    internal bool isMenuActive;
    internal bool isMoreGamesActive;

    internal int currentPack;
    internal int currentLevel;
    internal int defaultScreen;

    //values for 3 packs
    public readonly int[] rewardValues = new int[] {4000,6000,7500};

    /// <summary>
    /// One selection per car group, indexed by currentGroupCar.
    /// </summary>
    private int[] _currentCar = new int[2];
    internal float upgradeLevel;
    internal List<object> sceneParams = new List<object>();
    internal int crosspromotionGameIndex = -1;

    /// <summary>
    /// Returns the persistent singleton cast to this type, or null if the stored instance is some
    /// other BaseDataManager.
    /// </summary>
    public static DataManager Instance
    {
        get { return CustomUnitySingletonPersistent<BaseDataManager>._instance as DataManager; }
    }

    new public PersistentObjectData persistentObject
    {
        get { return base.persistentObject as PersistentObjectData; }
    }

    public int maxHealth
    {
        get
        {
            // A base of 3 plus the extra lives of the selected car, for example 3 + 1 = 4.
            return 3 + CustomUnitySingleton<Garage>.Instance.carBonuses[currentCar].extraLife;
        }
    }

    public int currentCar
    {
        get { return _currentCar[currentGroupCar]; }
        set { _currentCar[currentGroupCar] = value; }
    }


    public int currentGroupCar
    {
        get { return currentLevelType == LevelClass.LevelType.Package ? 1 : 0; }
    }

    public LevelClass.LevelType currentLevelType
    {
        get
        {            
            return CustomUnitySingleton<LevelContainer>.Instance.levelArray[currentLevelNormal].levelType;
        }
    }   

    public int currentLevelNormal
    {
        get
        {
            return currentLevel + levelsPerPack * currentPack;
        }
    }

    public decimal totalStars
    {
        get
        {
            int resStars = 0;
            // Stars of levels that are still locked are left out even if some are stored.
            for (int i = 0; i < totalLevels; i++)
            {
                if (persistentObject.unlockLevels[i])
                    resStars += persistentObject.starsLevels[i];
            }
            return resStars;
        }
    }

    public void resetProgress()
    {
        persistentObject.resetProgress();
    }

    public void levelCompleteReward()
    {
        // Pays each level's pack reward only once; a level in pack 2 adds 7500 diamonds the first
        // time.
        if (!persistentObject.isRewardChecked[currentLevelNormal])
        {
            persistentObject.isRewardChecked[currentLevelNormal] = true;
            persistentObject.diamonds += rewardValues[currentPack];
            print("Reward Given");
        }
    }

    /// <summary>
    /// Keeps the best star result, so a worse replay never lowers it.
    /// </summary>
    public void levelComplete(int place)
    {
        //set max stars
        persistentObject.starsLevels[currentLevelNormal] = Mathf.Max(place, persistentObject.starsLevels[currentLevelNormal]);

        // Unlocks the following global index, which for the last level of a pack is the first
        // level of the next pack.
        persistentObject.unlockLevels[currentLevelNormal + 1] = true;
    }

    public void setNextLevel()
    {
        // From the last level of pack 0 or 1 this moves to level 0 of the next pack; at the last
        // level of the last pack nothing changes.
        if (currentPack < maxPacks-1 && currentLevel == levelsPerPack - 1)
        {
            currentPack++;
            currentLevel = 0;
        }
        else if (currentLevel < levelsPerPack - 1)
            currentLevel++;
    }

    public bool isPackActive(int pack)
    {
        return (pack < maxPacks);
    }

    public bool isLevelActive(int pack, int level)
    {
        // The first level of the first pack is always open.
        return (pack == 0 && level == 0) || persistentObject.unlockLevels[pack*levelsPerPack + level];
    }


    public void setLastLevel()
    {
        // Active packs are searched from the highest down; the first unlocked level found becomes
        // the current one.
        for (int i = maxPacks - 1; i >= 0; i--)
        {
            if (isPackActive(i))
            {
                for (int j = levelsPerPack - 1; j >= 0; j--)
                {
                    if (isLevelActive(i,j))
                    {
                        currentPack = i;
                        currentLevel = j;
                        return;
                    }
                }
            }
        }
    }

    public int getLevelNormal(int i)
    {
        // Turns a level within the current pack into a global index, for example pack 2 with i = 5
        // gives 21.
        return currentPack * levelsPerPack + i;
    }

    public bool isLastLevel
    {
        get
        {
            return currentLevel == levelsPerPack - 1 && currentPack == maxPacks - 1;
        }
    }

    public void unlockLevel(int pack, int level)
    {
        // Clears the stars as well as unlocking the level.
        persistentObject.starsLevels[pack * levelsPerPack + level] = 0;
        persistentObject.unlockLevels[pack * levelsPerPack + level] = true;
    }

    public void unlockAllLevels()
    {
        for (int i = 0; i < totalLevels; i++)
        {
            persistentObject.unlockLevels[i] = true;
        }
    }
}

/// <summary>
/// Saved progress fields; resetProgress replaces the level and car arrays and leaves the others,
/// such as colors and upgrade levels, as they are.
/// </summary>
[System.Serializable]
public class PersistentObjectData : PersistentObjectBaseData {

    public int steerType;
    public int currentCar;
    public int currentUpgrade;
    public bool cameraType;
    public bool[] boughtCars = new bool[30];

    public bool[] unlockLevels = new bool[29];
    public int[] starsLevels = new int[25];
    public bool[] isRewardChecked = new bool[25];

    public int steerPosition = 1;
    // 10 types of colors;
    public int[] carColor = new int[10];

    public int[] globalUpgradeLevel = new int[20];

    //maximum level of upgrade, starting with 0, so equal "level-1"
    public int maxUpgrades = 1;
    public float steerSensitivity = 0.5f;

    public bool showCompleteTutorial = true;

    public PersistentObjectData()
    {
    }

    public void resetProgress()
    {
        unlockLevels = new bool[25];
        starsLevels = new int[25];
        isRewardChecked = new bool[25];
        boughtCars = new bool[30];
    }


}
