/*
 * Holds an arrow skin's idle sprite and its sprite renderer.
 */
using UnityEngine;

public class _Game_Arrow_2_MainSprite : MonoBehaviour
{
    public Sprite Sprite_Idle;
    public SpriteRenderer SpR;
    private void Awake()
    {

    }
}
