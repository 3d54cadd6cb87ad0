/*
 * Fills a store button: a null or empty currency or price leaves that label unchanged, and
 * hasVideo shows the video caption instead of the bottom one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButtonStore : BaseUIButtonScript
{
	public Text currencyLabel;
	public Text localPriceLabel;
	public ImageArray icon;
	public GameObject bottomText;
	public GameObject videoText;


	public void setButton(string currency, string localPrice, int iconIndex, bool hasVideo){
	
		if(!string.IsNullOrEmpty(currency))
			currencyLabel.text = currency;
		if(!string.IsNullOrEmpty(localPrice))
			localPriceLabel.text = localPrice;
		
		icon.index = iconIndex;
		bottomText.SetActive(!hasVideo);
		videoText.SetActive(hasVideo);
	}


}
