/*
 * Holds all levels and map objects and switches which one is active. currentLevel follows
 * DataManager's currentLevelNormal index.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer> {
    public GameObject[] mapObjects;
    public LevelClass[] levelArray;

    public LevelClass currentLevel { get { return levelArray[DataManager.Instance.currentLevelNormal]; } }

    public void setActiveLevel(int levelIndex) {
        // Everything is switched off first, so only the chosen level remains on.
        Utils.SetActive(levelArray, false);
        levelArray[levelIndex].gameObject.SetActive(true);
    }

    public void setActiveMap(GameObject mapObject) {
        Utils.SetActive(mapObjects, false);

        mapObject.SetActive(true);
    }

    [ContextMenu("Shuffle Levels")]
    public void shuffleLevels() {
        // Fisher–Yates shuffle starting at index 1, so the first level stays put and the rest are
        // permuted uniformly; Random.Range excludes its upper bound.
        for (int i = 1; i < levelArray.Length; i++) {
            LevelClass index = levelArray[i];

            int z = Random.Range(i, levelArray.Length);
            levelArray[i] = levelArray[z];
            levelArray[z] = index;
        }
    }
}
