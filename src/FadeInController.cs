/*
 * Fades a car's renderers in from transparent. Each renderer not tagged CarShadow gets the fade
 * material, and one coroutine per renderer raises alpha over fadeTime before restoring the
 * original material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FadeInController : MonoBehaviour {
    public Material fadeMaterial;
    public Material originalMaterial;
    public Material carShadowMaterial;
    public float fadeTime = 2f;
    public Renderer[] renderers;

	// Also run when enabled again, as OnDisable stops the fades.
	void OnEnable () {
        renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if(renderers[i].transform.tag != "CarShadow")
                renderers[i].sharedMaterial = fadeMaterial;
            StartCoroutine(Fade(fadeTime, 1f, renderers[i]));
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void SetMaterial()
    {
    }

    IEnumerator Fade (float time, float targetAlpha, Renderer component) {
        float t = 0f;
        Color color = component.material.color;
        // Stops once t passes 0.9, so the alpha last written is about 0.9 of the target.
        while (t <= 0.9f)
        {
            color.a = Mathf.Lerp(0, targetAlpha, t);
            component.material.color = color;
            t += Time.deltaTime / time;
            yield return new WaitForEndOfFrame();
        }
        if (component.transform.tag != "CarShadow")
        {
            // Reading material made a per-renderer copy; it is destroyed before the shared
            // original goes back on.
            Destroy(component.material);
            component.sharedMaterial = originalMaterial;
        }
    }
}
