/*
 * Keeps this object's child colliders enabled only while the player's car is near and disables
 * them when it moves away. A repeating check every 0.3 s compares the distance with activateRange.
 * When the result changes, it starts a coroutine that switches the colliders over several frames,
 * and two context menu commands switch them all at once from the editor.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class ColliderActivator : MonoBehaviour
{
    const int colsPerFrame = 10;
    const float distanceFactor = 1.1f;
    Collider[] colliders;
    bool activated = true; //initialize as activated
    public float activateRange = 200f;
    float distance;

	// Use this for initialization
	void Start ()
    {
        // From here the first in-range check enables the colliders, while out-of-range checks
        // change nothing until that has happened.
        activated = false;
        // Scaled once in play mode, for example 200 becomes 220, so edit mode leaves the saved value
        // alone. The gizmo shows the scaled value only after Start.
        if (Application.isPlaying)
            activateRange = activateRange * distanceFactor;
        colliders = GetComponentsInChildren<Collider>();
    }

    [ContextMenu("DisableAllColiders")]
    public void disableAllColiders()
    {
        // Gathered again so editor use works even before Start has filled the array.
        colliders = GetComponentsInChildren<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = false;
        }
    }

    [ContextMenu("EnableAllColiders")]
    public void enableAllColiders()
    {
        colliders = GetComponentsInChildren<Collider>();
        foreach (var col in colliders)
        {
            col.enabled = true;
        }
    }

    void OnEnable()
    {
        // A random start offset spreads many activators across frames.
        InvokeRepeating("MeasureDist", Random.Range(0.1f, 0.3f), 0.3f);
    }

    void OnDisable()
    {
        CancelInvoke("MeasureDist");
        StopAllCoroutines();
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, activateRange);
    }

    void MeasureDist()
    {
        distance = Vector3.Distance(CustomUnitySingleton<GameHud>.Instance.playerCar.currentSkin.transform.position, transform.position);
        if (distance <= activateRange && !activated)
        {
            StartCoroutine(SwitchColliders(true));
            activated = true;
        }
        if (distance > activateRange && activated)
        {
            StartCoroutine(SwitchColliders(false));
            activated = false;
        }
    }


    IEnumerator SwitchColliders(bool act)
    {
        int colls = 0;
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = act;
            // Pauses after 11 colliders the first time and after every 10 after that, so a large
            // group is switched over several frames.
            if (colls >= colsPerFrame)
            {
                yield return new WaitForEndOfFrame();
                colls = 0;
            }
            colls++;
        }
        yield return null;
    }
}
