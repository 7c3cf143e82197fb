// Stand-in for the engine's runtime: the objects of the open scene, the lifecycle messages,
// coroutines, cloning, deferred destroys, scene loading and the frame loop. Single-threaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	// Finds message methods by name through a type and its base types, whatever their access.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// argc -1: any method of that name taking no or one argument.
		public static MethodInfo Find(Type type, string name, int argc)
		{
			if (cache.TryGetValue((type, name, argc), out MethodInfo found)) return found;
			for (Type x = type; found == null && x != null && x != typeof(MonoBehaviour) && x != typeof(Component); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && (argc < 0 ? n <= 1 : n == argc)) { found = m; break; }
				}
			cache[(type, name, argc)] = found;
			return found;
		}

		public static bool Send(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return false;
			Invoke(c, m, args.Length == 0 ? null : args);
			return true;
		}

		public static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); return null; }
		}
	}

	internal sealed class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator root;
		public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public object wait;
		public double until;
		public long frame;
		public bool stopped, late;
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static AsyncOperation loading;
		static string loadingScene;
		static long counter;
		internal static bool building;
		internal static long frame;
		internal static bool inFixed, endOfFrame;
		internal static double time, unscaledTime, fixedTime;

		public static long NextOrder() { return ++counter; }

		public static void Register(GameObject go)
		{
			objects.Add(go);
			roots.Add(go.transform);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); roots.Clear(); routines.Clear(); toDestroy.Clear(); scenes.Clear();
			loading = null; building = false; frame = 0; time = unscaledTime = fixedTime = 0;
			Time.timeScale = 1;
		}

		internal static void Report(Exception e)
		{
			string where = "";
			foreach (string line in (e.StackTrace ?? "").Split('\n')) { where = line.Trim(); break; }
			Player.Error(e.GetType().Name + ": " + e.Message + " " + where);
		}

		// Hierarchy -------------------------------------------------------------------------

		public static void Unlink(Transform t)
		{
			if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(t);
		}
		public static void Link(Transform t, int index)
		{
			List<Transform> list = t.parentT != null ? t.parentT.children : roots;
			if (index < 0 || index > list.Count) list.Add(t); else list.Insert(index, t);
		}

		static void Subtree(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform c in t.children) Subtree(c, into);
		}

		static bool Live(GameObject go) { return !building && !go.destroyed && !go.IsAsset; }

		// Called after activeSelf or the parent of an object changed.
		public static void HierarchyChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || !Live(go)) return;
			var list = new List<GameObject>();
			Subtree(go.transform, list);
			if (now) { foreach (GameObject x in list) if (x.activeInHierarchy) Wake(x); }
			else foreach (GameObject x in list) Sleep(x);
		}

		// Awake for never-awoken components, then OnEnable for enabled ones, component by component.
		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || c.destroyed) continue;
				if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake"); }
				if (b.isEnabled && !b.onEnableCalled && go.activeInHierarchy && !b.destroyed)
				{
					b.onEnableCalled = true;
					Messages.Send(b, "OnEnable");
				}
			}
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b)) continue;
				if (b is MonoBehaviour mb) StopRoutines(mb, r => true);
				if (b.onEnableCalled) { b.onEnableCalled = false; Messages.Send(b, "OnDisable"); }
			}
		}

		public static void Added(Component c)
		{
			GameObject go = c.gameObject;
			if (Live(go) && go.activeInHierarchy) Wake(go);
		}

		public static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !Live(b.gameObject) || !b.gameObject.activeInHierarchy) return;
			if (b.isEnabled && !b.onEnableCalled) { b.onEnableCalled = true; Messages.Send(b, "OnEnable"); }
			else if (!b.isEnabled && b.onEnableCalled) { b.onEnableCalled = false; Messages.Send(b, "OnDisable"); }
		}

		// Finding ----------------------------------------------------------------------------

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.IsAsset) yield return go;
		}

		public static GameObject FindObject(string path)
		{
			if (path.Contains("/"))
			{
				string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (Transform r in roots)
					if (r.name == parts[0] && !r.gameObject.IsAsset && r.gameObject.active)
					{
						Transform t = r.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in SceneObjects()) if (go.name == path && go.activeInHierarchy) return go;
			return null;
		}

		public static Array FindComponents(Type type, bool all)
		{
			var found = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || (!all && (go.IsAsset || !go.activeInHierarchy))) continue;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed && (all || !(c is Behaviour b) || b.isEnabled)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return result;
		}

		// Cloning ----------------------------------------------------------------------------

		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneTree(source.transform, map);
			building = wasBuilding;
			foreach (var pair in map)
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			if (!building && copy.activeInHierarchy)
			{
				var list = new List<GameObject>();
				Subtree(copy.transform, list);
				foreach (GameObject x in list) if (x.activeInHierarchy) Wake(x);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(Transform t, Dictionary<Object, Object> map)
		{
			GameObject src = t.gameObject;
			var go = new GameObject(src.name, t is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.active = src.active;
			go.tag = src.tag;
			map[src] = go;
			map[t] = go.transform;
			go.transform.localPosition = t.localPosition;
			go.transform.localRotation = t.localRotation;
			go.transform.localScale = t.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				map[c] = n;
			}
			foreach (Transform child in t.children)
			{
				GameObject cc = CloneTree(child, map);
				Unlink(cc.transform);
				cc.transform.parentT = go.transform;
				Link(cc.transform, -1);
			}
			return go;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform)
			{
				if (from is RectTransform rf) { var rt = (RectTransform)to; rt.sizeDelta = rf.sizeDelta; rt.pivot = rf.pivot; }
				return;
			}
			for (Type x = from.GetType(); x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineOwn = x.Assembly == engineAssembly;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !engineOwn && !Serialized(f)) continue;
					f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, engineOwn));
				}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !CanSerialize(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static bool CanSerialize(Type t)
		{
			if (t.IsArray) return CanSerialize(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && CanSerialize(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsValueType && t.Assembly == engineAssembly || !t.IsValueType && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Copy(object value, Type type, Dictionary<Object, Object> map, bool shallow)
		{
			// A null field of a serializable class type stays null in the clone, whereas Unity's
			// serializer gives the clone a new empty instance.
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || vt == typeof(string) || vt.IsValueType || shallow && !(value is Array)) return value;
			if (value is Array a)
			{
				Array r = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), vt.GetElementType(), map, shallow), i);
				return r;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)value) l.Add(Copy(e, vt.GetGenericArguments()[0], map, false));
				return l;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false))
			{
				object r = Activator.CreateInstance(vt, true);
				foreach (FieldInfo f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) f.SetValue(r, Copy(f.GetValue(value), f.FieldType, map, false));
				return r;
			}
			return null;
		}

		// Destroying -------------------------------------------------------------------------

		public static void DestroyLater(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				var list = new List<GameObject>();
				Subtree(go.transform, list);
				foreach (GameObject x in list) foreach (Component c in x.components.ToArray()) DestroyComponent(c);
				foreach (GameObject x in list) { x.destroyed = true; objects.Remove(x); }
				Unlink(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b is MonoBehaviour mb) StopRoutines(mb, r => true);
				if (b.onEnableCalled) { b.onEnableCalled = false; Messages.Send(b, "OnDisable"); }
				if (b.awoken) Messages.Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		// Coroutines -------------------------------------------------------------------------

		public static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!owner.gameObject.activeInHierarchy) { InactiveStart(owner, name ?? e.GetType().Name); return null; }
			var r = new Routine { owner = owner, name = name, root = e };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		public static void InactiveStart(MonoBehaviour owner, string what)
		{
			Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive! (" + what + ")");
		}

		public static void StopRoutines(MonoBehaviour owner, Predicate<Routine> which)
		{
			foreach (Routine r in routines.ToArray())
				if (r.owner == (object)owner && !r.stopped && which(r)) { r.stopped = true; routines.Remove(r); }
		}

		static void Step(Routine r)
		{
			while (true)
			{
				if (r.stopped) return;
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); r.stopped = true; routines.Remove(r); return; }
				if (r.stopped) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count > 0) continue;
					r.stopped = true; routines.Remove(r);
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				r.frame = frame;
				r.late = endOfFrame;
				if (y is WaitForSeconds ws) r.until = time + ws.seconds;
				else if (y is WaitForSecondsRealtime wr) r.until = unscaledTime + wr.seconds;
				return;
			}
		}

		static bool Ready(Routine r, bool atEnd)
		{
			object w = r.wait;
			if (w is WaitForEndOfFrame) return atEnd && !(r.frame == frame && r.late);
			if (atEnd) return false;
			if (r.frame >= frame) return false;
			if (w is WaitForSeconds) return time >= r.until - 1e-6;
			if (w is WaitForSecondsRealtime) return unscaledTime >= r.until - 1e-6;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			// Any other yield, null and WaitForFixedUpdate included, resumes on the next frame
			// after Update; Unity resumes WaitForFixedUpdate after the fixed step instead.
			return true;
		}

		static void ResumeRoutines(bool atEnd)
		{
			foreach (Routine r in routines.ToArray())
				if (!r.stopped && Ready(r, atEnd)) Step(r);
		}

		// Scenes -----------------------------------------------------------------------------

		public static void Build(string scene)
		{
			if (!scenes.TryGetValue(scene, out Action builder)) throw new ArgumentException("no scene named " + scene);
			int first = objects.Count;
			building = true;
			try { builder(); }
			finally { building = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
				if (!go.destroyed && !go.IsAsset && go.activeInHierarchy) Wake(go);
		}

		public static AsyncOperation LoadAsync(string scene)
		{
			loading = new AsyncOperation { allowSceneActivation = true };
			loadingScene = scene;
			return loading;
		}

		static void AdvanceLoad()
		{
			if (loading == null) return;
			AsyncOperation op = loading;
			// Progress climbs by 0.3 a frame whatever the scene: 0.3, 0.6, then 0.9 (clamped), and
			// if activation is allowed the scene is swapped on the fourth frame; Unity's progress
			// follows the real load.
			if (op.progress < 0.9f) { op.progress = Mathf.Min(0.9f, op.progress + 0.3f); return; }
			if (!op.allowSceneActivation) return;
			loading = null;
			foreach (Transform root in roots.ToArray())
				if (!root.gameObject.keep && !root.gameObject.IsAsset) DestroyNow(root.gameObject);
			Build(loadingScene);
			op.progress = 1f;
			op.isDone = true;
		}

		// The frame --------------------------------------------------------------------------

		static void SendAll(string message, Func<Behaviour, bool> when = null)
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && !b.destroyed && b.awoken && b.isActiveAndEnabled && (when == null || when(b)))
						Messages.Send(b, message);
		}

		public static void SendToAll(string message, params object[] args)
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && !b.destroyed && b.awoken && b.isActiveAndEnabled) Messages.Send(b, message, args);
		}

		public static void Frame(Action input)
		{
			frame++;
			// Frames are a fixed 1/60 s of unscaled time, so at timeScale 1 the 0.02 s loop below
			// runs FixedUpdate five times in every six frames (none on the first frame, one on
			// each of the next five); Unity times frames by the real clock.
			float dt = Time.unscaledDeltaTime;
			Time.deltaTimeNow = dt * Time.timeScale;
			time += Time.deltaTimeNow;
			unscaledTime += dt;
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				inFixed = true;
				SendAll("FixedUpdate", b => b.started);
				inFixed = false;
				Physics2D.Step();
			}
			AudioSource.Advance(dt);
			Player.RunTimers();
			AdvanceLoad();
			input?.Invoke();
			SendAll("Start", b => { if (b.started) return false; b.started = true; return true; });
			SendAll("Update", b => b.started);
			ResumeRoutines(false);
			SendAll("LateUpdate", b => b.started);
			endOfFrame = true;
			ResumeRoutines(true);
			endOfFrame = false;
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			Input.EndFrame();
		}
	}
}
