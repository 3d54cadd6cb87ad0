/*
 * Pulses a ring: a curve value v scales it to 4v and sets alpha to 1 − v, so it fades as it grows.
 * A random start time keeps several rings out of step.
 */
using UnityEngine;

public class PoliceCircle : MonoBehaviour
{
    float timer;
    public AnimationCurve animCurve;
    public float animSpeed = 1f;
    float animationValue;
    Vector3 scale = new Vector3(0f, 0f, 0f);

    // Use this for initialization
    void Start()
    {
        timer = Random.Range(0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        animationValue = animCurve.Evaluate(timer * animSpeed);
        scale = new Vector3(animationValue * 4f, animationValue * 4f, animationValue * 4f);
        transform.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f - animationValue);
        transform.localScale = scale;
        timer += Time.deltaTime;
    }
}
