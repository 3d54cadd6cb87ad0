/*
 * Picks the Image sprite on the same object by index; the index must be within sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageArray : MonoBehaviour {
	public Sprite[] sprites;

	int _index;

	public int index {
		get { return _index; }
		set {
			_index = value;
			GetComponent<Image>().sprite = sprites[value];
		}
	}
}
