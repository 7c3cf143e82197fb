// Stands in for the Unimgpicker gallery picker (Kakera.Unimgpicker, a component): Show raises, on a
// later frame, Completed with the file that `pick` set (then clears it), or Failed when none was set.
using StandIn;
using UnityEngine;

namespace Kakera
{
	public class Unimgpicker : MonoBehaviour
	{
		public delegate void ImageDelegate(string path);
		public delegate void ErrorDelegate(string message);

		public event ImageDelegate Completed;
		public event ErrorDelegate Failed;

		public void Show(string title, string outputFileName, int maxSize)
		{
			Player.Later(() =>
			{
				string path = Player.Picked;
				if (path == null)
				{
					Failed?.Invoke("no image picked");
					return;
				}
				Player.Picked = null;
				Completed?.Invoke(path);
			});
		}
	}
}
