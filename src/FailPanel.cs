/*
 * When enabled, shows the level's target time and a failure title chosen by GameHud's
 * failReasonIndex. Each frame, the continue button appears only while a "video" ad is available.
 */
using UnityEngine;
using CustomAssets;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour {
	public Text timeTargetLabel, titleLabel;
	public GameObject continueButton;

	/// <summary>
	/// Indexed by failReasonIndex; PoliceCar reports 2 and FrailPackage reports 3.
	/// </summary>
	readonly string[] titleStrings = new string[] {"You crashed!", "Time over!", "Busted!", "Cargo Dropped!"};

	void OnEnable () {
		timeTargetLabel.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText("TargetTime", false) + " "  + Utils.FormatSeconds(CustomUnitySingleton<GameHud>.Instance.currentLevel.timeLevel[0]);
        titleLabel.text = titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];
    }

	protected void Update() {
		continueButton.SetActive(GlobalAdManager.Instance.hasVideo("video"));
	}
}
