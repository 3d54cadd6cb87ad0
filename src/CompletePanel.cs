/*
 * Fills the level-complete panel when it is enabled. For a normal level it shows the target and
 * achieved times and turns on one star tween per earned star. For the last level it shows a
 * closing message instead and hides the continue button. The reward object appears only if this
 * level's reward is still unchecked, the pack's reward value is printed, and levelCompleteReward
 * runs last.
 */
using UnityEngine;
using CustomAssets;
using UnityEngine.UI;

public class CompletePanel : BaseUIButtonScript {
	public GameObject continueButton;
	public Text timeMissionLabel, timeTargetLabel, rewardLabel;
	public GameObject rewardObject;
	public GameObject[] tweenStars;

	void OnEnable () {
        // Without a current level there are no times to show, so the panel keeps its previous
        // contents.
        if (CustomUnitySingleton<GameHud>.Instance.currentLevel == null) return;
        if (!DataManager.Instance.isLastLevel) {
            timeTargetLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("TargetTime", false) + " " + Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
            timeMissionLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("MissionTime", false) + " " + Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.levelTime);

            for (int i = 0; i < tweenStars.Length; i++) {
                // Stars start transparent, and only those with an index below finalStars get their
                // tween on. With 2 earned stars, indices 0 and 1 animate and the rest stay off.
                tweenStars[i].SetAlpha(0);
                tweenStars[i].setActiveTween(i < CustomUnitySingleton<GameHud>.Instance.finalStars, true);
            }
        }

        continueButton.SetActive(!DataManager.Instance.isLastLevel);

        if (DataManager.Instance.isLastLevel) {
			timeTargetLabel.text = "Congratulation, you finished the game!";
			timeMissionLabel.text = "Check out out other games!";
		}

		// Read before levelCompleteReward is called below, so the panel reflects the state from
		// before this completion.
		rewardObject.SetActive(!DataManager.Instance.persistentObject.isRewardChecked[DataManager.Instance.currentLevelNormal]);

		rewardLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("Reward", false) + " "  + DataManager.Instance.rewardValues[DataManager.Instance.currentPack];

		DataManager.Instance.levelCompleteReward();
	}
}
