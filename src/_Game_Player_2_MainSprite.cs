using UnityEngine;

/// <summary>
/// Player main sprite marker; holds no logic.
/// </summary>
public class _Game_Player_2_MainSprite : MonoBehaviour
{

}
