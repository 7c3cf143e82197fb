/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class _Game_Player_Update_2_Shield : MonoBehaviour
{

}
