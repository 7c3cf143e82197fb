/*
 * Empty MonoBehaviour base from which the item classes derive.
 */
using UnityEngine;

public class _Game_Item_0_Data : MonoBehaviour
{

}
