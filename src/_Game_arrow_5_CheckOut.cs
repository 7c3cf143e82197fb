/*
 * Any Arrow-tagged collider entering this trigger is retired through _IsOut and parked 12 units
 * above the origin.
 */
using UnityEngine;

public class _Game_arrow_5_CheckOut : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D Arrow)
    {
        if (!Arrow.CompareTag("Arrow"))
        {
            return;
        }
        Arrow.GetComponent<_Game_Arrow_1_Data>()._IsOut();
        Arrow.transform.position = Vector3.up * 12f;
    }
}
