/*
 * Empty MonoBehaviour base that SpringScript derives from.
 */
using UnityEngine;

public class DeviceBase : MonoBehaviour {
}
