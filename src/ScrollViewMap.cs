/*
 * Every frame, it keeps the scroll content's x position between minX and maxX and leaves y and z
 * unchanged.
 */
using UnityEngine;

public class ScrollViewMap : MonoBehaviour
{
    public RectTransform rectContent;
    public float minX;
    public float maxX;

    void Awake()
    {

    }

    void Update()
    {
        rectContent.localPosition = new Vector3(Mathf.Clamp(rectContent.localPosition.x, minX, maxX),
            rectContent.localPosition.y, rectContent.localPosition.z);
    }

}
