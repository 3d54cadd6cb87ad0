/*
 * Each frame, once local data has loaded, copies the persisted diamond count into the coins label.
 */
using UnityEngine;
using CustomAssets;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour {
	public Text coinsLabel;

	void Update () {
        if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded) {
            coinsLabel.text = DataManager.Instance.persistentObject.diamonds.ToString();
		}
	}
}
