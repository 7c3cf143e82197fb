using UnityEngine;

/// <summary>
/// A sprite picked by the language, the player skin or the stage skin; the owners of those
/// choices find every _Image of a type and pass the chosen index.
/// </summary>
public class _Image : MonoBehaviour
{
	public enum Type_Skin { Language = 0, Player, Stage }

	public Type_Skin Type;
	public Sprite[] Prefabs_Sprite;

	public virtual void _SetImage(int index)
	{
		// Looked up on each call, since prefab assets that were never awoken are set too.
		GetComponent<SpriteRenderer>().sprite = Prefabs_Sprite[index];
	}
}
