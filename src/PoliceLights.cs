/*
 * Alternates two flares: red follows the curve and blue its complement, so one brightens as the
 * other dims, starting at a random phase.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour
{
    float timer;
    public AnimationCurve LightCurve;
    public float flashSpeed = 1f;
    public LensFlare redFlare;
    public LensFlare blueFlare;

    // Use this for initialization
    void Start()
    {
        timer = Random.Range(0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        redFlare.brightness = LightCurve.Evaluate(timer * flashSpeed);
        blueFlare.brightness = 1f - LightCurve.Evaluate(timer * flashSpeed);
        timer += Time.deltaTime;
    }
}
