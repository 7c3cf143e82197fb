using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number of seconds as minutes and seconds, m:ss, on its Text.
/// </summary>
public class _Timer : MonoBehaviour
{
	private Text text;

	public void _SetTimer(float seconds)
	{
		// Fetched lazily, so a timer can be set right after it is made.
		if (text == null) text = GetComponent<Text>();

		// Parts of a second are dropped: 83.4 shows 1:23.
		int total = (int)seconds;
		text.text = (total / 60).ToString() + ":" + (total % 60).ToString("00");
	}
}
