/*
 * Invokes OnPlayerEnter whenever a collider tagged Body enters this object's required
 * BoxCollider2D, which must be set as a trigger for the callback to run.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class ArrowLauncher_Trigger : MonoBehaviour
{
    /// <summary>
    /// 玩家进入攻击范围事件
    /// </summary>
    public System.Action OnPlayerEnter;

    /// <summary>
    /// 引用箭矢发射器
    /// </summary>
    public Device_ArrowLauncher launcher;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Body"))
        {
            OnPlayerEnter?.Invoke();
        }
    }
    
}
