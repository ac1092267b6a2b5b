/*
 * Lets touch move and resize the object: one finger starting a touch begins a drag that follows
 * the pointer, and two fingers pinch to change the scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveAndScale : MonoBehaviour
{
    Touch oldTouch1;  //上次触摸点1(手指1)
    Touch oldTouch2;  //上次触摸点2(手指2)
    void Start()
    {

    }
    void Update()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }
        if (Input.touchCount == 1)
        {
            // Only a touch that has just begun starts a drag, so one coroutine starts for each new
            // touch.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                StartCoroutine(CustomOnMouseDown());
            }
        }
        if (Input.touchCount < 2)
        {
            return;
        }
        // 多点触摸, 放大缩小
        Touch newTouch1 = Input.GetTouch(0);
        Touch newTouch2 = Input.GetTouch(1);
        // 第2点刚开始接触屏幕, 只记录，不做处理
        if (newTouch2.phase == TouchPhase.Began)
        {
            oldTouch2 = newTouch2;
            oldTouch1 = newTouch1;
            return;
        }
        // 计算老的两点距离和新的两点间距离，变大要放大模型，变小要缩放模型
        float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
        float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);
        // 两个距离之差，为正表示放大手势， 为负表示缩小手势
        float offset = newDistance - oldDistance;
        // 放大因子， 一个像素按 0.001倍来算(1000可调整)
        float scaleFactor = offset / 1000f;
        Vector3 localScale = transform.localScale;
        // The same amount is added to each axis rather than multiplied; for example, if the gap
        // between the fingers grows from 200 to 300 pixels, 0.1 is added to x, y and z.
        Vector3 scale = new Vector3(localScale.x + scaleFactor,
                                    localScale.y + scaleFactor,
                                    localScale.z + scaleFactor);
        //在什么范围内可以缩放
        if (scale.x > 0.05f && scale.y > 0.05f && scale.z > 0.05f)
        {
            // A step that would bring any axis to 0.05 or below is skipped, but the touches are
            // still recorded below.
            transform.localScale = scale;
        }
        // 记住最新的触摸点，下次使用
        oldTouch1 = newTouch1;
        oldTouch2 = newTouch2;
    }
    /// <summary>  
    /// OnMouseDown是在有碰撞器后才可使用的，这里使用自定义的方法来实现同样的效果。  
    /// 实现拖动操作（按住鼠标拖动模型移动）  
    /// </summary>  
    IEnumerator CustomOnMouseDown()
    {
        // Keeps the object's screen depth and the offset to the grab point, so the object moves in
        // a plane facing the camera and does not jump to the pointer.
        Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 WorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenPoint.z));
        Vector3 distance = transform.position - WorldPosition;//获取模型中心点和鼠标的距离偏移量    
        while (Input.GetMouseButton(0))
        {
            //模型移动的屏幕数值坐标  
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenPoint.z);
            //将鼠标位置坐标转换成世界坐标，同时增加了距离偏移量  
            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + distance;
            //为模型的位置赋值  
            transform.position = CurPosition;
            // Moves the object once per fixed step for as long as the mouse button is held.
            yield return new WaitForFixedUpdate();
        }
    }
}
