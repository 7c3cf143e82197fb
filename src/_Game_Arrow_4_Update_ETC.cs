/*
 * Each physics step moves the arrow's Rigidbody2D along data.Forward at data.Speed units per
 * second.
 */
using UnityEngine;

public class _Game_Arrow_4_Update_ETC : MonoBehaviour
{
    public _Game_Arrow_1_Data data;
    private void Awake()
    {
    }
    private void Update()
    {
    }
    private void FixedUpdate()
    {
        data.rigid2D.MovePosition(data.rigid2D.position + data.Speed * (Vector2)data.Forward * Time.fixedDeltaTime);
    }
}
