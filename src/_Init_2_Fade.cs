/*
 * Defines an empty MonoBehaviour with no members or callbacks.
 */
using UnityEngine;

public class _Init_2_Fade : MonoBehaviour
{
}
