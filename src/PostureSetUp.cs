/*
 * Empty component with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PostureSetUp : MonoBehaviour {
}
