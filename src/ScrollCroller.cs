/*
 * Snaps a scrollbar to 0, 0.5 or 1 after a drag ends and eases it there; it also records that the
 * first-run intro has been seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollCroller : MonoBehaviour
{
    private const float MOVE_SPEED = 1f;
    private const float SMOOTH_TIME = 0.2f;

    public Scrollbar m_Scrollbar;
    public ScrollRect m_ScrollRect;
    private float mTargetValue;
    private bool mNeedMove = false;
    private float mMoveSpeed;
    public void OnPointerDown()
    {
        mNeedMove = false;
    }

    /// <summary>
    /// For example, a release at 0.35 targets 0.5 and a release at 0.05 targets 0; the speed is
    /// reset because SmoothDamp carries velocity through the ref argument.
    /// </summary>
    public void OnPointerUp()
    {
        if (m_Scrollbar.value <= 0.1f)
        {
            mTargetValue = 0f;
        }
        else if (m_Scrollbar.value <= 0.6f)
        {
            mTargetValue = 0.5f;
        }
        else
        {
            mTargetValue = 1f;
        }

        mNeedMove = true;
        mMoveSpeed = 0f;
    }

    private void Update()
    {
        if (mNeedMove)
        {
            // Snaps to the exact target once within 0.01, because SmoothDamp only approaches the
            // target.
            if (Mathf.Abs(m_Scrollbar.value - mTargetValue) < 0.01f)
            {
                m_Scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
            m_Scrollbar.value = Mathf.SmoothDamp(m_Scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
        }
    }
     public void FirstStart()
    {
        // FirstGame spawns the intro prefab only while this key is absent.
        PlayerPrefs.SetInt("firstgame",1);
        DestroyImmediate(this.gameObject, true);
    }
}
