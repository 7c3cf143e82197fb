/*
 * Holds how many stars a pickup is worth; this value is added when the player collects it.
 */
using UnityEngine;

public class _Game_Star_0_Data : MonoBehaviour
{
    public int Number_of_Star = 0;

    private float LifeTime = 4.5f;

    private void Update()
    {
    }
}
