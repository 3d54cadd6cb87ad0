/*
 * Sets up a pack tile with a localized two-digit title and locked or open parts, replacing any
 * earlier click listener with one that passes the tile's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PackButton : MonoBehaviour
{

	public Text title;
	
	public GameObject[] locked, free;

	public void setButton(int index, bool isFree, Action<int> clickAction){
		
		title.text = LocalDataManager.Instance.localizedText("Pack") + " " + (index + 1).ToString("00");
		
		Utils.SetActive(locked, !isFree);
		Utils.SetActive(free, isFree);

		GetComponent<Button>().onClick.RemoveAllListeners();
		
		GetComponent<Button>().onClick.AddListener(()=>{
			
			clickAction(index);
			
		});
		
		
	}

}
