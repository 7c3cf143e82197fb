/*
 * Empty MonoBehaviour that the background object scripts derive from.
 */
using UnityEngine;

public class _Main_BackgroundObject : MonoBehaviour
{
}
