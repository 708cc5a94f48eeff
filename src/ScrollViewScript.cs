/*
 * Every frame, it clamps the content's y position to the range from min to max; for example, y of
 * 120 with max 100 snaps back to 100.
 */
using UnityEngine;

public class ScrollViewScript : MonoBehaviour
{
    public RectTransform rectContent;
    public float min;
    public float max;

    void Update()
    {
        rectContent.localPosition = new Vector3(rectContent.localPosition.x, Mathf.Clamp(rectContent.localPosition.y, min, max),
            rectContent.localPosition.z);
    }

}
