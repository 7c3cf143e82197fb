/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class _Game_Arrow_3_Hit : MonoBehaviour
{
}
