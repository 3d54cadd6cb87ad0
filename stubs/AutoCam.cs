// Stand-in for the Standard Assets camera rig AutoCam: plain, lets the scripts run. As the rig does with its
// auto-target, it follows the active object tagged "Player" from behind and above.
using System.Linq;
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	public Vector3 offset = new Vector3(0, 5, -10);
	Transform target;

	void LateUpdate()
	{
		if (target == null || !target.gameObject.activeInHierarchy)
			target = FindObjectsOfType<Transform>().FirstOrDefault(t => t.CompareTag("Player"));
		if (target == null) return;
		transform.position = target.position + target.rotation * offset;
		transform.LookAt(target.position);
	}
}
