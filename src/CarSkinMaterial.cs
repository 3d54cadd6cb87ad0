/*
 * Applies a material choice by index across several objects. Each entry's renderer gets
 * materials[index], and the spot light is shown only for index 2.
 */
using UnityEngine;

public class CarSkinMaterial : MonoBehaviour {
	
	[System.Serializable]
	public class GameObjectMaterial {
		public GameObject gameObject;
		public Material[] materials;

		public void setMaterial(int index) {
			// index must be in range for every entry's materials array; Renderer.material gives
			// the object its own instance.
			gameObject.GetComponent<Renderer>().material = materials[index];
		}
	}

	public GameObjectMaterial[] objects;

	public GameObject spotLight;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setMaterial(int index) {
		foreach (GameObjectMaterial go in objects) {
			go.setMaterial(index);
		}

		spotLight.SetActive(index == 2);
	}
}
