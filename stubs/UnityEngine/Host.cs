// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs around the game's
// scripts (frames, messages, coroutines, scenes, time and input), driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: it registers the scenes, runs frames of 0.02 real seconds and
	/// presses keys.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		static readonly List<Component> toStart = new List<Component>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static int? sceneToLoad;
		internal static double scaledTime;
		static long frameCount;

		public static bool HasQuit { get; internal set; }

		/// <summary>
		/// The objects of the loaded scenes, shown or hidden, in creation order.
		/// </summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return objects.Where(o => !o.asset && !o.destroyed).ToList(); }
		}

		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = (name, build);
		}

		internal static int SceneIndex(string name)
		{
			return scenes.First(s => s.Value.name == name).Key;
		}

		/// <summary>
		/// Takes the object and its children out of the scene, as a prefab that only copies of it
		/// join.
		/// </summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			foreach (GameObject o in prefab.Tree())
			{
				o.asset = true;
				objects.Remove(o);
			}
			return prefab;
		}

		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>
		/// Ends every object, coroutine and pending load, and lets time run again, as a fresh start
		/// of the player does.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList())
			{
				DestroyNow(o);
			}
			coroutines.Clear();
			destroys.Clear();
			toStart.Clear();
			pressed.Clear();
			sceneToLoad = null;
			HasQuit = false;
			Time.timeScale = 1f;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !HasQuit; i--)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frameCount++;
			// Real time here is the frame count times 0.02, not a clock reading as in Unity, so it
			// advances by exactly one frame per Frame call.
			Time.realtimeSinceStartup = frameCount * FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			scaledTime += Time.deltaTime;
			Time.time = (float)scaledTime;
			keysDown = new HashSet<KeyCode>(pressed);
			pressed.Clear();

			RunStarts();
			// This stub runs one FixedUpdate and one physics step per frame, and none while
			// paused. Unity runs as many fixed steps as elapsed time calls for, which can be zero
			// or several in one frame.
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			RunStarts();
			Broadcast("Update");
			RunCoroutines();

			foreach (var destroy in destroys.Where(d => d.due <= scaledTime).ToList())
			{
				destroys.Remove(destroy);
				DestroyNow(destroy.target);
			}
			if (sceneToLoad.HasValue)
			{
				Load(sceneToLoad.Value);
			}
		}

		static void Load(int index)
		{
			sceneToLoad = null;
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
			{
				DestroyNow(root);
			}
			Application.loadedLevel = index;
			int kept = objects.Count;
			building = true;
			scenes[index].build();
			building = false;
			Wake(objects.Skip(kept).ToList());
		}

		/// <summary>
		/// Awake, then OnEnable, for the components of the given objects that have become active.
		/// </summary>
		internal static void Wake(IEnumerable<GameObject> list)
		{
			List<Component> woken = list.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			foreach (Component component in woken.Where(c => !c.awoken))
			{
				component.awoken = true;
				toStart.Add(component);
				Call(component, "Awake", null);
			}
			foreach (Component component in woken)
			{
				if (component is Behaviour behaviour && behaviour.enabled)
				{
					Call(component, "OnEnable", null);
				}
			}
		}

		/// <summary>
		/// OnDisable for the given objects that have gone inactive; their coroutines end.
		/// </summary>
		internal static void Sleep(IEnumerable<GameObject> list)
		{
			foreach (GameObject o in list.ToList())
			{
				coroutines.RemoveAll(c => c.owner.go == o);
				foreach (Component component in o.components.Where(c => c.awoken).ToList())
				{
					if (component is Behaviour behaviour && behaviour.enabled)
					{
						Call(component, "OnDisable", null);
					}
				}
			}
		}

		static void RunStarts()
		{
			foreach (Component component in toStart.ToList())
			{
				if (component.destroyed)
				{
					toStart.Remove(component);
				}
				else if (Live(component))
				{
					toStart.Remove(component);
					component.started = true;
					Call(component, "Start", null);
				}
			}
		}

		static bool Live(Component component)
		{
			return !component.destroyed && component.go.activeInHierarchy && (!(component is Behaviour b) || b.enabled);
		}

		static void Broadcast(string message)
		{
			foreach (GameObject o in objects.ToList())
			{
				foreach (Component component in o.components.ToList())
				{
					if (component.started && Live(component))
					{
						Call(component, message, null);
					}
				}
			}
		}

		internal static void SendTrigger(Collider2D self, Collider2D other)
		{
			foreach (Component component in self.go.components.ToList())
			{
				if (Live(component))
				{
					Call(component, "OnTriggerEnter2D", other);
				}
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		/// <summary>
		/// Calls a message by its exact name. An exception in the game's code is logged and the
		/// frame goes on, as in the engine.
		/// </summary>
		internal static bool Call(Component component, string name, object value)
		{
			MethodInfo method = Method(component.GetType(), name);
			if (method == null)
			{
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
			try
			{
				method.Invoke(component, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("Exception in " + component.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			Step(coroutine);
			if (!coroutine.done)
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		static void Step(Coroutine coroutine)
		{
			try
			{
				coroutine.done = !coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Exception in coroutine of " + coroutine.owner.GetType().Name + ": " + e);
				coroutine.done = true;
			}
			coroutine.frame = frameCount;
			object wait = coroutine.done ? null : coroutine.routine.Current;
			coroutine.waitFor = wait;
			if (wait is WaitForSeconds seconds)
			{
				coroutine.resumeAt = scaledTime + seconds.seconds;
			}
			if (wait is Coroutine inner)
			{
				inner.waiter = coroutine;
			}
			// A coroutine that waits on this one goes on in the same frame.
			if (coroutine.done && coroutine.waiter != null && !coroutine.waiter.done && coroutines.Contains(coroutine.waiter))
			{
				Step(coroutine.waiter);
			}
		}

		static bool Ready(Coroutine coroutine)
		{
			if (coroutine.frame >= frameCount)
			{
				return false;
			}
			switch (coroutine.waitFor)
			{
				case WaitForSeconds _:
					return scaledTime >= coroutine.resumeAt - 1e-6;
				case Coroutine inner:
					return inner.done;
				default:
					return true;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (coroutine.owner.destroyed || !coroutine.owner.go.activeInHierarchy)
				{
					coroutines.Remove(coroutine);
				}
				else if (coroutines.Contains(coroutine) && !coroutine.done && Ready(coroutine))
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object target, float seconds)
		{
			destroys.Add((target, scaledTime + seconds));
		}

		static void DestroyNow(Object target)
		{
			if (target == null)
			{
				return;
			}
			if (target is Component component)
			{
				// Destroying a component or object here sends neither OnDisable nor OnDestroy,
				// unlike Unity, which sends them to destroyed behaviours.
				component.destroyed = true;
				component.go.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)target;
			gameObject.transform.parent = null;
			foreach (GameObject o in gameObject.Tree().ToList())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
				coroutines.RemoveAll(c => c.owner.go == o);
			}
		}

		/// <summary>
		/// Copies a GameObject with its children and components. References that lead inside the
		/// copied tree point at the copies; the copy wakes at once.
		/// </summary>
		internal static GameObject Copy(GameObject original, Vector3? position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
			}
			if (!building)
			{
				Wake(copy.Tree());
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localPosition = original.transform.localPosition;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = original.transform.localPosition;
			}
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// The engine's components keep all their state; the game's scripts keep their public
		/// fields, the rest starting as new, as the Inspector's values do.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only the public fields of the game's scripts are copied. A private field
					// marked SerializeField keeps its fresh value here, while Unity's Instantiate
					// copies it.
					if (engine || field.IsPublic)
					{
						field.SetValue(to, Remap(field.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out Object copy) ? copy : o;
				case Array array:
					Array clone = (Array)array.Clone();
					for (int i = 0; i < clone.Length; i++)
					{
						clone.SetValue(Remap(clone.GetValue(i), map), i);
					}
					return clone;
				case Dictionary<string, object> dictionary:
					return new Dictionary<string, object>(dictionary);
				default:
					return value;
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal Coroutine waiter;
		internal double resumeAt;
		internal long frame;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Host.sceneToLoad = index;
		}

		public static void LoadLevel(string name)
		{
			Host.sceneToLoad = Host.SceneIndex(name);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.HasQuit = true;
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// This stub's KeyCode holds only Escape, unlike Unity's full list of keys.
		/// </summary>
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			// Keys come only from Host.Press and count for the one following frame, not from a
			// device as in Unity.
			return Host.keysDown.Contains(key);
		}
	}
}
