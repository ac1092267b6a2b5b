/*
 * Keeps the Vuforia camera on continuous autofocus and lets a UI action swap between the front and
 * back cameras, turning this object's second child on Android and iOS to match the front view.
 */
using UnityEngine;
using Vuforia;
public class CameraMode : MonoBehaviour {
    public static bool m_bIsFocus;
    private int switchCount;//纪录次数
    // Use this for initialization
    void Start()
    {
        m_bIsFocus = false;
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    // Update is called once per frame
    void Update()
    {

        // Releasing a click or touch applies continuous autofocus again, so a tap refocuses the
        // camera.
        if (Input.GetMouseButtonUp(0))
        {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
    }
    public void foneCamera()
    {
        // Calls alternate: the first switches to the front camera, and the second switches to the
        // back camera and resets the count to 0, so the cycle repeats.
        switchCount++;
        if (switchCount == 1)//前置摄像头
        {
            CameraDevice.CameraDirection dir = CameraDevice.CameraDirection.CAMERA_FRONT;
            // The device is stopped and deinitialized before it is initialized for the other
            // direction and started again.
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(dir);
            CameraDevice.Instance.Start();
            // The childCount check keeps GetChild(1) in range; Android turns the child 180 degrees
            // on both Y and Z, while iOS turns it only on Y.
            if(Application.platform == RuntimePlatform.Android&&this.transform.childCount>=2)
            {
                this.transform.GetChild(1).localRotation = Quaternion.Euler(new Vector3(0, 180, 180));
            }
            if(Application.platform == RuntimePlatform.IPhonePlayer && this.transform.childCount >= 2)
            {
                this.transform.GetChild(1).localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
        if (switchCount == 2)
        {
            CameraDevice.CameraDirection dir = CameraDevice.CameraDirection.CAMERA_BACK;
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(dir);
            CameraDevice.Instance.Start();
            if (Application.platform == RuntimePlatform.Android && this.transform.childCount >= 2)
            {
                this.transform.GetChild(1).localRotation = new Quaternion(0, 0, 0, 0);
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer && this.transform.childCount >= 2)
            {
                this.transform.GetChild(1).localRotation = new Quaternion(0, 0, 0, 0);
            }
            switchCount = 0;
        }
    }
}
