/*
 * Switches the view between a free and a locked camera, blending through a third animation camera
 * so the change is not a cut. Setting type does the work. The first change away from undefined
 * snaps straight to the chosen camera. Later changes place the animation camera at the outgoing
 * camera's pose, hide the outgoing camera and start a one-second blend. FixedUpdate drives that
 * blend and, when it finishes, calls the matching end method to show the target camera, while
 * Awake starts with the locked camera as the only one shown.
 */
using UnityEngine;

public class CameraManager : CustomUnitySingleton<CameraManager> {

    public enum GameCameraType
    {
        undefined,
        free,
        locked
    }

    public TouchLookCam touchLookCam;
    public AutoCam autoCam;
    public Transform freeCamera;
    public Transform lockCamera;
    Transform currentCamera;

    public Transform animCamera;
    internal bool isAnimating;
    /// <summary>
    /// Backing field; it starts as undefined, which is what makes the first assignment a snap
    /// rather than a blend.
    /// </summary>
    GameCameraType _type;

    public float originalDist = 21f;

    Vector3 startPosition = Vector3.zero;
    Quaternion startRotation = Quaternion.identity;

    /// <summary>
    /// Maps elapsed seconds (0 to 1) to blend progress; the default straight line puts the
    /// animation camera halfway at 0.5 s.
    /// </summary>
    public AnimationCurve cameraAnim = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    float startTime;

    public GameCameraType type
    {
        get
        {
            return _type;
        }

        set
        {
            // Assigning the current value does nothing; switching from free or locked to undefined
            // only updates the field, since the inner switch has no case for it.
            if (_type != value)
            {
                switch (_type)
                {
                    case GameCameraType.undefined:
                        switch (value)
                        {
                            case GameCameraType.free: cameraAnimationEnd1(); break;
                            case GameCameraType.locked: cameraAnimationEnd2(); break;
                        }
                        break;

                    default:
                        switch (value)
                        {
                            case GameCameraType.free:

                                isAnimating = true;
                                // currentCamera is the blend's target; it stays inactive until
                                // cameraAnimationEnd1 runs at the end of the blend.
                                currentCamera = freeCamera;

                                //activate anim camera
                                animCamera.gameObject.SetActive(true);
                                startPosition = animCamera.position = lockCamera.position;
                                startRotation = animCamera.rotation = lockCamera.rotation;

                                //deactivate from scene
                                lockCamera.gameObject.SetActive(false);
                                // The blend clock starts here; FixedUpdate measures elapsed time
                                // from it.
                                startTime = Time.time;

                                break;
                            case GameCameraType.locked:

                                isAnimating = true;
                                currentCamera = lockCamera;

                                //activate anim camera
                                animCamera.gameObject.SetActive(true);
                                startPosition = animCamera.transform.position = freeCamera.position;
                                startRotation = animCamera.transform.rotation = freeCamera.rotation;

                                //deactivate from scene
                                freeCamera.gameObject.SetActive(false);
                                startTime = Time.time;

                                break;
                        }
                        break;
                }
                _type = value;
            }
        }
    }

    void Awake()
    {
        animCamera.gameObject.SetActive(false);
        freeCamera.gameObject.SetActive(false);

        lockCamera.gameObject.SetActive(true);
    }

    void FixedUpdate()
    {
        if (isAnimating)
        {
            // Elapsed time is fed straight into the curve, so the blend always lasts one second of
            // game time whatever the curve's shape; the target pose is read on every step.
            float t = Time.time - startTime;
            animCamera.position = Vector3.Lerp(startPosition, currentCamera.position, cameraAnim.Evaluate(t));
            animCamera.rotation = Quaternion.Lerp(startRotation, currentCamera.rotation, cameraAnim.Evaluate(t));
            if (t >= 1f)
            {
                isAnimating = false;
                // currentCamera decides which end method runs, so it must still hold the target
                // set by the type setter.
                if (currentCamera == freeCamera)
                {
                    cameraAnimationEnd1();
                }
                else
                {
                    cameraAnimationEnd2();
                }
            }

        }
    }

    /// <summary>
    /// Final state for the free view, with only freeCamera active; also used for the direct snap
    /// from undefined.
    /// </summary>
    public void cameraAnimationEnd1()
    {
        isAnimating = false;
        animCamera.gameObject.SetActive(false);

        currentCamera = freeCamera;
        freeCamera.gameObject.SetActive(true);
        lockCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Final state for the locked view, with only lockCamera active; also used for the direct snap
    /// from undefined.
    /// </summary>
    public void cameraAnimationEnd2()
    {
        isAnimating = false;
        animCamera.gameObject.SetActive(false);

        currentCamera = lockCamera;
        freeCamera.gameObject.SetActive(false);
        lockCamera.gameObject.SetActive(true);
    }

    public void zoomIn()
    {
    }

    public void zoomOut()
    {
    }
}
