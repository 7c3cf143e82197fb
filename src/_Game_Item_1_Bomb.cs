/*
 * Item subclass that adds no members to _Game_Item_0_Data.
 */
using UnityEngine;

public class _Game_Item_1_Bomb : _Game_Item_0_Data
{

}
