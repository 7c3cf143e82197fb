/*
 * Empty MonoBehaviour component that declares no fields and no behavior.
 */
using UnityEngine;

public class _2_Button_Slide : MonoBehaviour
{
}
