using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A plain button; it records press and tap state that its screen polls each frame.
/// </summary>
public class _Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[HideInInspector] public bool isPress;

	// The image that a screen tints to show the button locked or free.
	public Image Icon;

	private RectTransform Rect;
	private bool isTouch;

	private void Awake()
	{
		Rect = GetComponent<RectTransform>();
		isPress = false;
	}

	public void OnPointerDown(PointerEventData touch)
	{
		isPress = true;
	}
	public void OnPointerUp(PointerEventData touch)
	{
		// A release counts as a tap only if it lands inside the button.
		if (CheckIn(touch.position)) isTouch = true;

		isPress = false;
	}
	private void OnDisable()
	{
		isPress = false;
	}

	private bool CheckIn(Vector2 touch)
	{
		// Compares in screen space: the offset from the button's position, undone by its lossy
		// scale, against its rect around the pivot.
		Vector2 tempVector = touch - (Vector2)Rect.position;
		float x = tempVector.x / Rect.lossyScale.x;
		float y = tempVector.y / Rect.lossyScale.y;

		var area = Rect.rect;
		if (x < area.x || x > area.x + area.width) return false;
		if (y < area.y || y > area.y + area.height) return false;
		return true;
	}

	public bool _CheckTouch()
	{
		// Reading the tap clears it, so each tap is reported only once.
		if (isTouch == false) return false;
		isTouch = false;
		return true;
	}
}
