/*
 * Places a random model when the image target is found. On detection the hidden Target is shown on
 * the image, filled by RandomModel.Creat, then reparented to the main camera so it stays in view.
 * The shared Gloab.modelPlaced flag blocks further placements until MenuCtroller.Back clears it.
 */
using UnityEngine;
using Vuforia;
public class CreatModel : MonoBehaviour,ITrackableEventHandler
{

    private TrackableBehaviour mTrackableBehaviour;
    public Transform Target;
    private Vector3 imgPos = new Vector3(0f, 0.372f, 0f);
    private Vector3 camPos = new Vector3(-70f, 0, 700f);
    public GameObject Scan;
    private CameraDevice.CameraDirection cameraDirection;
    void Start()
    {
        mTrackableBehaviour = this.GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this object no tracking events arrive, and no model is
        // ever placed.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        // Target stays invisible until the first detection shows it.
        Target.GetComponent<MeshRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Any of the three found states counts; lost states are ignored, so losing the image
        // leaves the model where it is.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            
            if (Gloab.modelPlaced == 0)
            {
                Target.GetComponent<MeshRenderer>().enabled = true;
                Target.parent = this.transform;
                Target.localPosition = imgPos;
                Target.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                Scan.SetActive(false);
                Target.GetComponent<RandomModel>().Creat();
                // Assigning parent keeps the world pose, and then camPos overwrites the local
                // position; on platforms other than Android and iOS, the rotation carried over
                // from the image target remains.
                Target.parent = Camera.main.transform;
                Target.localPosition = camPos;
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_BACK)
                    {
                        Target.localRotation = new Quaternion(0, 0, 0, 0);
                    }
                    if (CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_FRONT)
                    {
                        Target.localRotation = Quaternion.Euler(new Vector3(0, 180, 180));
                    }
                }
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_BACK)
                    {
                        Target.localRotation = new Quaternion(0, 0, 0, 0);
                    }
                    if (CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_FRONT)
                    {
                        Target.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    } 
                }
            }
            // The flag is set on every found event, including those when a model is already
            // placed.
            Gloab.modelPlaced = 1;

        }

    }
}
