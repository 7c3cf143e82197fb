/*
 * Empty MonoBehaviour component that declares no fields and no behavior.
 */
using UnityEngine;
using AlveZo;

public class _MainScene_4_Shop : MonoBehaviour
{
}
