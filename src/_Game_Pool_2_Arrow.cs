/*
 * Component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class _Game_Pool_2_Arrow : MonoBehaviour
{
    private void Start()
    {
      
    }

    private void Update()
    {
 
    }
}
