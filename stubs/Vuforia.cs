// Stand-in for Vuforia's camera device and image target: there is no camera here; the host tells a target what it sees.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia;

public class CameraDevice
{
    public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }
    public enum CameraDirection { CAMERA_BACK, CAMERA_FRONT }

    public static CameraDevice Instance = new CameraDevice();
    public FocusMode focusMode;
    CameraDirection direction = CameraDirection.CAMERA_BACK;

    public bool SetFocusMode(FocusMode mode)
    {
        focusMode = mode;
        return true;
    }
    /// <summary>
    /// Every CameraDevice call returns true and touches no camera; Vuforia's returns false when the
    /// device fails.
    /// </summary>
    public bool Init(CameraDirection cameraDirection)
    {
        direction = cameraDirection;
        return true;
    }
    public bool Deinit()
    {
        return true;
    }
    public bool Start()
    {
        return true;
    }
    public bool Stop()
    {
        return true;
    }
    public CameraDirection GetCameraDirection()
    {
        return direction;
    }
}

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED }

    List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
    Status status;

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        handlers.Add(handler);
    }
    // the host: what the camera sees of this target now
    public void Track(Status newStatus)
    {
        Status previous = status;
        status = newStatus;
        if (previous != newStatus)
        {
            foreach (ITrackableEventHandler handler in handlers)
            {
                handler.OnTrackableStateChanged(previous, newStatus);
            }
        }
    }
}
