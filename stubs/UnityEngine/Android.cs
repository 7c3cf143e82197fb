// Stands in for the engine's Java bridge (UnityEngine.AndroidJavaObject and AndroidJavaClass) as far
// as the phone's share sheet goes: an Intent keeps its action, type and extras, Uri.parse keeps its
// text, Intent.createChooser wraps an intent, and startActivity on UnityPlayer.currentActivity
// prints `share: action=… type=… extras={key=value, …}` for the intent being shared.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		string action, type, text;
		AndroidJavaObject target;
		readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

		/// <summary>
		/// The arguments are ignored here, unlike Unity, which passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)InvokeStatic(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)GetStaticField(fieldName);
		}

		/// <summary>
		/// Gives the parsed text or the class name, where Unity calls the Java object's toString.
		/// </summary>
		public override string ToString()
		{
			return text ?? className;
		}

		object Invoke(string methodName, object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.content.Intent.setAction":
					action = (string)args[0];
					return this;
				case "android.content.Intent.setType":
					type = (string)args[0];
					return this;
				case "android.content.Intent.putExtra":
					extras.Add(new KeyValuePair<string, object>((string)args[0], args[1]));
					return this;
				case "android.app.Activity.startActivity":
					var intent = (AndroidJavaObject)args[0];
					if (intent.target != null) intent = intent.target;
					Player.Print("share: action=" + intent.action + " type=" + intent.type
						+ " extras={" + string.Join(", ", intent.extras.Select(e => e.Key + "=" + e.Value)) + "}");
					return null;
			}
			// Any other method throws NotSupportedException here, where Unity would call it on the
			// Java object.
			throw new NotSupportedException(className + "." + methodName);
		}

		object InvokeStatic(string methodName, object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.net.Uri.parse":
					return new AndroidJavaObject("android.net.Uri") { text = (string)args[0] };
				case "android.content.Intent.createChooser":
					return new AndroidJavaObject("android.content.Intent")
					{
						action = "android.intent.action.CHOOSER",
						target = (AndroidJavaObject)args[0]
					};
			}
			throw new NotSupportedException(className + "." + methodName);
		}

		object GetStaticField(string fieldName)
		{
			switch (className + "." + fieldName)
			{
				case "android.content.Intent.ACTION_SEND":
					return "android.intent.action.SEND";
				case "android.content.Intent.EXTRA_STREAM":
					return "android.intent.extra.STREAM";
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return new AndroidJavaObject("android.app.Activity");
			}
			throw new NotSupportedException(className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
