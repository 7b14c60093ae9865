using UnityEngine;

/// <summary>
/// Attaching this script to an object and making the script's OnDrag notification receiver on a collider will make it spin in response to dragging it.
/// </summary>

public class SpinWithMouse : MonoBehaviour
{
    public UICamera camera;

    /// <summary>
    /// Transform that will be rotated. If none is specified, this object's transform is used instead.
    /// </summary>

    public Transform target;
    Transform mTrans;

    public float speed = 1f;

    void Start()
    {
        mTrans = transform;
    }

    void OnDrag(Vector2 delta)
    {
        // Clearing the notification keeps a drag from also counting as a click on release.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

        if (target != null)
        {
			// Yaw only, applied before the current rotation. A drag with delta.x = -10 at speed 1
			// turns the target by +5 degrees.
			target.localRotation = Quaternion.Euler(0f, 0.5f *-delta.x * speed, 0f) * target.localRotation;
        }
        else
        {
			mTrans.localRotation =Quaternion.Euler(0f, 0.5f *-delta.x * speed, 0f)  * mTrans.localRotation ;
        }
    }

}
