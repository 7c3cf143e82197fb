// Stand-in for the phone: runs the engine's frame loop and takes its screen, keys, gallery and
// network as typed commands (`help` lists them). The same calls are public for the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Player
	{
		public static TextWriter Out = Console.Out;
		public static readonly List<string> Errors = new List<string>();
		public static bool Online { get; set; } = true;
		public static Func<bool> BackKey;
		public static string Picked;
		public static bool Quitted { get; private set; }
		public static event Action Resetting;

		static readonly Queue<Action> input = new Queue<Action>();
		static List<Action> later = new List<Action>();
		static readonly List<(double at, Action action)> timers = new List<(double, Action)>();

		public static void Print(string line) { Out.WriteLine(line); }
		internal static void Error(string line) { Errors.Add(line); Print("error: " + line); }

		public static void Later(Action action) { later.Add(action); }
		public static void After(float unscaledSeconds, Action action) { timers.Add((Engine.unscaledTime + unscaledSeconds, action)); }

		internal static void RunTimers()
		{
			List<Action> now = later;
			later = new List<Action>();
			foreach ((double at, Action action) t in timers.ToArray())
				if (Engine.unscaledTime >= t.at - 1e-6) { timers.Remove(t); now.Add(t.action); }
			foreach (Action a in now) Guard(a);
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Engine.Report(e); }
		}

		// Scenes and assets ------------------------------------------------------------------

		public static void Register(string scene, Action build) { Engine.scenes[scene] = build; }
		public static void LoadScene(string scene) { Engine.Build(scene); }

		public static GameObject Prefab(string name, params Type[] components)
		{
			var go = new GameObject(name, components);
			go.asset = true;
			return go;
		}

		// A clean engine and a fresh data folder.
		public static void Reset(string dataPath)
		{
			Engine.Reset();
			Application.Reset();
			Screen.Reset();
			PlayerPrefs.Reset();
			AudioSource.Reset();
			Physics2D.Reset();
			Application.dataPath = dataPath;
			Input.down.Clear(); Input.fingers.Clear();
			input.Clear(); later.Clear(); timers.Clear(); pointers.Clear(); Errors.Clear();
			Online = true; BackKey = null; Picked = null; Quitted = false;
			Resetting?.Invoke();
		}

		internal static void Quit()
		{
			if (Quitted) return;
			// Unity closes the app after OnApplicationQuit; here only Quitted is set, which stops
			// Wait and Run from going on.
			Engine.SendToAll("OnApplicationQuit");
			Quitted = true;
			Print("quit");
		}

		// The device -------------------------------------------------------------------------

		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !Quitted; i++)
				Engine.Frame(input.Count > 0 ? input.Dequeue() : null);
		}

		public static GameObject Find(string path) { return Engine.FindObject(path); }

		static GameObject Need(string path)
		{
			GameObject go = Find(path);
			if (go == null) throw new ArgumentException("no active object: " + path);
			return go;
		}

		static Vector2 Centre(GameObject go)
		{
			if (go.transform is RectTransform rt) { Rect r = rt.ScreenRect; return new Vector2(r.x + r.width / 2, r.y + r.height / 2); }
			return go.transform.position;
		}

		public static void Tap(string path)
		{
			Vector2 at = Centre(Need(path));
			input.Enqueue(() => Press(0, at));
			input.Enqueue(() => Release(0, at));
		}

		public static void Drag(string path, float dx, float dy)
		{
			Vector2 at = Centre(Need(path));
			input.Enqueue(() => Press(0, at));
			for (int i = 1; i <= 10; i++)
			{
				Vector2 p = at + new Vector2(dx, dy) * (i / 10f);
				input.Enqueue(() => Move(0, p));
			}
			Vector2 end = at + new Vector2(dx, dy);
			input.Enqueue(() => Release(0, end));
		}

		public static void Pinch(string path, float d)
		{
			Vector2 at = Centre(Need(path));
			Vector2 a = at - new Vector2(50, 0), b = at + new Vector2(50, 0);
			input.Enqueue(() => { Press(0, a); Press(1, b); });
			for (int i = 1; i <= 10; i++)
			{
				Vector2 s = new Vector2(d / 2 * i / 10f, 0);
				input.Enqueue(() => { Move(0, a - s); Move(1, b + s); });
			}
			Vector2 e = new Vector2(d / 2, 0);
			input.Enqueue(() => { Release(0, a - e); Release(1, b + e); });
		}

		public static void Key(string name)
		{
			if (!Enum.TryParse(name, true, out KeyCode key)) throw new ArgumentException("no key named " + name);
			input.Enqueue(() =>
			{
				if (key == KeyCode.Escape && BackKey != null && BackKey()) return;
				Input.down.Add(key);
			});
		}

		/// <summary>
		/// Only OnApplicationPause is sent; on a device Unity also sends OnApplicationFocus.
		/// </summary>
		public static void App(bool pause) { input.Enqueue(() => Engine.SendToAll("OnApplicationPause", pause)); }

		// Pointers ---------------------------------------------------------------------------

		sealed class Pointer
		{
			public PointerEventData data;
			public GameObject hit, press, drag;
		}
		static readonly Dictionary<int, Pointer> pointers = new Dictionary<int, Pointer>();

		// The topmost active, enabled graphic that catches presses at the point.
		internal static GameObject Raycast(Vector2 at)
		{
			// The last hit in hierarchy order wins; canvas sorting orders and CanvasGroup
			// settings, which Unity's event system honours, are not consulted.
			GameObject found = null;
			foreach (Transform root in Engine.roots.ToArray()) Raycast(root, at, ref found);
			return found;
		}
		static void Raycast(Transform t, Vector2 at, ref GameObject found)
		{
			GameObject go = t.gameObject;
			if (!go.active || go.IsAsset || go.destroyed) return;
			foreach (Component c in go.components)
				if (c is Graphic g && g.isEnabled && g.raycastTarget && t is RectTransform rt && Contains(rt.ScreenRect, at)) { found = go; break; }
			foreach (Transform child in t.children.ToArray()) Raycast(child, at, ref found);
		}
		static bool Contains(Rect r, Vector2 p) { return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height; }

		static GameObject Handler<T>(GameObject from)
		{
			for (Transform t = from?.transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components)
					if (c is T && c is Behaviour b && b.isActiveAndEnabled) return t.gameObject;
			return null;
		}

		static void Each<T>(GameObject on, Action<T> call)
		{
			if (on == null || on.destroyed) return;
			foreach (Component c in on.components.ToArray())
				if (c is T x && c is Behaviour b && b.isActiveAndEnabled) Guard(() => call(x));
		}


		static void Press(int id, Vector2 at)
		{
			Input.fingers[id] = new Touch { position = at };
			var p = new Pointer { data = new PointerEventData { position = at } };
			pointers[id] = p;
			p.hit = Raycast(at);
			p.press = Handler<IPointerDownHandler>(p.hit) ?? Handler<IPointerClickHandler>(p.hit);
			// Unlike Unity's event system there is no drag threshold and no OnBeginDrag or
			// OnEndDrag: the drag handler gets only OnDrag calls.
			p.drag = Handler<IDragHandler>(p.hit);
			// No OnPointerEnter is sent on press, though exits are sent on release.
			Each<IPointerDownHandler>(Handler<IPointerDownHandler>(p.hit), h => h.OnPointerDown(p.data));
		}

		static void Move(int id, Vector2 at)
		{
			Input.fingers[id] = new Touch { position = at };
			// As on the device, a finger that has not moved sends no drag.
			if (!pointers.TryGetValue(id, out Pointer p) || at == p.data.position) return;
			p.data.position = at;
			Each<IDragHandler>(p.drag, h => h.OnDrag(p.data));
		}

		static void Release(int id, Vector2 at)
		{
			Move(id, at);
			Input.fingers.Remove(id);
			if (!pointers.TryGetValue(id, out Pointer p)) return;
			pointers.Remove(id);
			Each<IPointerUpHandler>(p.press, h => h.OnPointerUp(p.data));
			GameObject click = Handler<IPointerClickHandler>(Raycast(at));
			if (click != null && click == p.press) Each<IPointerClickHandler>(click, h => h.OnPointerClick(p.data));
			for (Transform t = p.hit?.transform; t != null; t = t.parent)
				Each<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(p.data));
		}

		// Commands ---------------------------------------------------------------------------

		const string Help = @"commands:
  wait S            run frames for S seconds (60 a second)
  tap PATH          a finger presses the object's centre and lifts a frame later
  drag PATH DX DY   press, move by DX, DY pixels over ten frames, lift
  pinch PATH D      two fingers on the object spread apart by D pixels
  key NAME          a key press for one frame (key Escape is the back button)
  app pause|resume  the game goes to the background and comes back
  net off|on        the network goes away or comes back
  pick FILE         the next gallery pick returns this image
  show [PATH]       the active objects under PATH, or all
  inspect PATH      each component of the object with its field values
  prefs             the saved PlayerPrefs
  help, quit
PATH is a slash path from a root (Canvas/Panel_Main) or the first active object of that name.";

		public static void Run(TextReader reader)
		{
			string line;
			while (!Quitted && (line = reader.ReadLine()) != null) Command(line);
		}

		public static void Command(string line)
		{
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) return;
			try
			{
				switch (a[0])
				{
					case "wait": Wait(Num(a, 1)); break;
					case "tap": Tap(Arg(a, 1)); break;
					case "drag": Drag(Arg(a, 1), Num(a, 2), Num(a, 3)); break;
					case "pinch": Pinch(Arg(a, 1), Num(a, 2)); break;
					case "key": Key(Arg(a, 1)); break;
					case "app":
						if (Arg(a, 1) != "pause" && a[1] != "resume") throw new ArgumentException("app pause or app resume");
						App(a[1] == "pause"); break;
					case "net":
						if (Arg(a, 1) != "off" && a[1] != "on") throw new ArgumentException("net off or net on");
						Online = a[1] == "on"; break;
					case "pick":
						string file = Path.GetFullPath(line.Trim().Substring(4).Trim());
						if (!File.Exists(file)) throw new ArgumentException("no file: " + file);
						Picked = file; break;
					case "show": Print(Show(a.Length > 1 ? a[1] : null).TrimEnd('\n')); break;
					case "inspect": Print(Inspect(Arg(a, 1)).TrimEnd('\n')); break;
					case "prefs": foreach (var p in PlayerPrefs.All) Print(p.Key + " = " + Format(p.Value)); break;
					case "help": Print(Help); break;
					case "quit": Quitted = true; break;
					default: throw new ArgumentException("unknown command: " + a[0] + " (help lists them)");
				}
			}
			catch (ArgumentException e) { Print(e.Message); }
		}

		static string Arg(string[] a, int i) { if (a.Length <= i) throw new ArgumentException("missing argument to " + a[0]); return a[i]; }
		static float Num(string[] a, int i)
		{
			if (!float.TryParse(Arg(a, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) throw new ArgumentException("not a number: " + a[i]);
			return v;
		}

		// Printing ---------------------------------------------------------------------------

		public static string Show(string path)
		{
			var b = new StringBuilder();
			if (path == null) { foreach (Transform r in Engine.roots.ToArray()) if (!r.gameObject.IsAsset) Show(r, 0, b); }
			else Show(Need(path).transform, 0, b);
			return b.ToString();
		}

		static void Show(Transform t, int depth, StringBuilder b)
		{
			GameObject go = t.gameObject;
			if (!go.active || go.destroyed) return;
			b.Append(new string(' ', depth * 2)).Append(go.name);
			foreach (Component c in go.components)
			{
				if (c is Image im) Visible(b, "image", im.sprite != null ? im.sprite.name : "-", im.color, im.isEnabled);
				else if (c is Text tx) Visible(b, "text", "\"" + tx.text.Replace("\n", "\\n") + "\"", tx.color, tx.isEnabled);
				else if (c is SpriteRenderer sr) Visible(b, "sprite", sr.sprite != null ? sr.sprite.name : "-", sr.color, sr.enabled);
			}
			b.Append('\n');
			foreach (Transform child in t.children.ToArray()) Show(child, depth + 1, b);
		}

		static void Visible(StringBuilder b, string kind, string what, Color color, bool on)
		{
			b.Append("  ").Append(kind).Append(' ').Append(what);
			if (color != Color.white) b.Append(' ').Append(color.ToString());
			if (!on) b.Append(" off");
		}

		public static string Inspect(string path)
		{
			GameObject go = Need(path);
			var b = new StringBuilder();
			b.Append(go.name).Append(go.activeSelf ? "" : " (inactive)").Append(" tag ").Append(go.tag).Append('\n');
			foreach (Component c in go.components)
			{
				b.Append("  ").Append(c.GetType().Name).Append(c is Behaviour be && !be.isEnabled ? " (disabled)" : "").Append('\n');
				if (c is Transform tr)
				{
					b.Append("    position = ").Append(tr.position).Append("\n    localScale = ").Append(tr.localScale).Append("\n    eulerAngles = ").Append(tr.eulerAngles).Append('\n');
					if (tr is RectTransform rt) b.Append("    sizeDelta = ").Append(rt.sizeDelta).Append('\n');
					continue;
				}
				for (Type x = c.GetType(); x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
					foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false))
							b.Append("    ").Append(f.Name).Append(" = ").Append(Format(f.GetValue(c))).Append('\n');
			}
			return b.ToString();
		}

		static string Format(object v)
		{
			if (v == null || v is Object o && !o) return "null";
			if (v is Object obj) return obj is Component || obj is GameObject ? obj.name + " (" + obj.GetType().Name + ")" : obj.name;
			if (v is string s) return "\"" + s + "\"";
			if (v is float f) return f.ToString(CultureInfo.InvariantCulture);
			if (v is Array a)
			{
				var parts = new List<string>();
				foreach (object e in a) parts.Add(Format(e));
				return "[" + string.Join(", ", parts) + "]";
			}
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
