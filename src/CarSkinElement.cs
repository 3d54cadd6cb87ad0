/*
 * Represents one selectable car body. Setting index swaps the material on every listed renderer.
 * On enable, the vehicle's driving, audio and collision components, and its physics pause, follow
 * whether the parent PlayerCar is active.
 */
using UnityEngine;

public class CarSkinElement : MonoBehaviour {

	public Material[] colorMaterial;
	public Renderer[] carMesh;

	/// <summary>
	/// -1 matches no valid index, so the first real assignment always applies a material.
	/// </summary>
	int _index = -1;

	/// <summary>
	/// At least 1 even when colorMaterial is empty.
	/// </summary>
	internal int maxIndex { get { return Mathf.Max(colorMaterial.Length, 1); } }
	internal int index { 
		get {
			return _index;
		}
		set {
			if (_index != value) {
				_index = value;
				foreach (Renderer r in carMesh) {
					r.sharedMaterial = colorMaterial[_index];
				}
			}

		} 
	}

	[ContextMenu ("Sort Textures")]
	public void SortTextures () {
		// Orders materials by name, so index values follow alphabetical order.
		System.Array.Sort(colorMaterial, delegate (Material x, Material y) {
			return string.Compare (x.name, y.name);
		});
	}

	// Use this for initialization
	void OnEnable() {
		PlayerCar ps = GetComponentInParent<PlayerCar>();
		GetComponent<EVP.VehicleController>().enabled = ps.isActive;
		GetComponent<EVP.VehicleAudio>().enabled = ps.isActive;
		GetComponent<CarCollider>().enabled = ps.isActive;
		GetComponent<EVP.RigidbodyPause>().pause = !ps.isActive;
	}
}
