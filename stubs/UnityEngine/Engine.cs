// Stand-in for the Unity player loop: runs frames (Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, destroys, scene loads) and the object registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
			public bool cancelled;
		}

		class DestroyEntry
		{
			public Object target;
			public double due;
		}

		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
		static List<Component> deferred = new List<Component>();
		static HashSet<Component> deferredSet = new HashSet<Component>();
		static int deferDepth;
		static int templateDepth;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Action BeforeGUI;

		internal static bool BuildingTemplate
		{
			get { return templateDepth > 0; }
		}

		public static IList<GameObject> Objects
		{
			get { return objects.AsReadOnly(); }
		}

		internal static List<GameObject> LiveObjects()
		{
			return objects;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			deferred.Clear();
			deferredSet.Clear();
			deferDepth = 0;
			templateDepth = 0;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			Resources.Reset();
			Physics.Reset();
			AudioSource.Reset();
			GUI.Reset();
			PlayerPrefs.Save();
			PlayerPrefs.Reload();
		}

		public static void Step()
		{
			Time.Advance();
			RunStarts();
			RunFixedSteps();
			RunMessage("Update");
			ResumeCoroutines(0);
			RunInvokes();
			RunMessage("LateUpdate");
			if (BeforeGUI != null)
			{
				BeforeGUI();
			}
			RunMessage("OnGUI");
			// Queued destroys run after OnGUI, so an object destroyed during Update still gets
			// LateUpdate and OnGUI this frame; Unity finishes destruction before rendering, which
			// comes ahead of OnGUI.
			RunDestroys();
			ResumeCoroutines(2);
			// LoadLevelAsync loads the same way as LoadLevel, in full at the end of the requesting
			// frame, and its operation is done from then on; in Unity an async load runs in the
			// background and finishes in a later frame.
			if (Application.pendingLevel != null)
			{
				string level = Application.pendingLevel;
				AsyncOperation op = Application.pendingOperation;
				Application.pendingLevel = null;
				Application.pendingOperation = null;
				LoadScene(level);
				op.finished = true;
			}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			// Calls PlayerPrefs.Save after every frame; Unity saves preferences on its own only
			// when the application quits.
			PlayerPrefs.Save();
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
				{
					DestroyGameObject(go);
				}
			}
			Application.levelName = name;
			deferDepth++;
			try
			{
				if (Application.SceneLoader != null)
				{
					Application.SceneLoader(name);
				}
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				EndDefer();
			}
			SendToAll("OnLevelWasLoaded", Application.loadedLevel);
		}

		public static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy)
				{
					MethodInfo m = FindMessage(mb.GetType(), message, value);
					if (m != null)
					{
						Call(mb, m, value);
					}
				}
			}
		}

		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || !mb.enableSent || mb.destroyed)
				{
					continue;
				}
				mb.started = true;
				MethodInfo m = FindMessage(mb.GetType(), "Start", null);
				if (m != null)
				{
					IEnumerator routine = Call(mb, m, null) as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(mb, routine, null);
					}
				}
			}
		}

		static void RunFixedSteps()
		{
			if (Time.fixedDeltaTime <= 0f)
			{
				return;
			}
			if (Time.now - Time.fixedNow > 0.3333)
			{
				Time.fixedNow = Time.now - 0.3333;
			}
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-7)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					RunMessage("FixedUpdate");
					Physics.Simulate();
					ResumeCoroutines(1);
				}
				finally
				{
					Time.inFixedStep = false;
				}
			}
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && mb.enableSent && !mb.destroyed)
				{
					MethodInfo m = FindMessage(mb.GetType(), message, null);
					if (m != null)
					{
						Call(mb, m, null);
					}
				}
			}
		}

		internal static void RegisterObject(GameObject go)
		{
			if (!go.isTemplate)
			{
				objects.Add(go);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.owner.isTemplate)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			behaviours.Add(mb);
			if (deferDepth > 0)
			{
				deferred.Add(c);
				deferredSet.Add(c);
				return;
			}
			if (c.owner.activeInHierarchy)
			{
				Activate(mb);
			}
		}

		static void EndDefer()
		{
			deferDepth--;
			if (deferDepth > 0)
			{
				return;
			}
			Component[] list = deferred.ToArray();
			deferred.Clear();
			deferredSet.Clear();
			foreach (Component c in list)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					Activate(mb);
				}
			}
		}

		static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || deferredSet.Contains(mb))
			{
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.destroyed || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mb.enabled && !mb.enableSent)
			{
				mb.enableSent = true;
				Send(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.enableSent)
			{
				mb.enableSent = false;
				Send(mb, "OnDisable");
			}
		}

		static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMessage(mb.GetType(), message, null);
			if (m != null)
			{
				Call(mb, m, null);
			}
		}

		internal static void ActiveChanged(GameObject go, bool now)
		{
			if (go.isTemplate)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
				{
					continue;
				}
				if (now)
				{
					Activate(mb);
				}
				else
				{
					Deactivate(mb);
					StopCoroutines(mb, null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.selfActive)
				{
					ActiveChanged(child.gameObject, now);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.owner == null || mb.owner.isTemplate || mb.destroyed || !mb.owner.activeInHierarchy)
			{
				return;
			}
			if (mb.enabled)
			{
				Activate(mb);
			}
			else
			{
				Deactivate(mb);
			}
		}

		internal static void QueueDestroy(Object target, float delay)
		{
			DestroyEntry e = new DestroyEntry();
			e.target = target;
			e.due = Time.now + delay;
			destroyQueue.Add(e);
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry e in destroyQueue.ToArray())
			{
				if (e.due <= Time.now + 1e-7)
				{
					destroyQueue.Remove(e);
					if (!Object.IsNull(e.target))
					{
						DestroyNow(e.target);
					}
				}
			}
		}

		internal static void DestroyNow(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (go != null)
			{
				DestroyGameObject(go);
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.owner.activeInHierarchy)
				{
					Deactivate(mb);
				}
				KillComponent(c);
				c.owner.components.Remove(c);
			}
			else
			{
				target.destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			if (go.activeInHierarchy)
			{
				ActiveChanged(go, false);
			}
			DestroyTree(go);
			Transform parent = go.transform.parent;
			if (parent != null)
			{
				parent.children.Remove(go.transform);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				KillComponent(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void KillComponent(Component c)
		{
			if (c.destroyed)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.awoken && !c.owner.isTemplate)
				{
					Send(mb, "OnDestroy");
				}
				StopCoroutines(mb, null);
				CancelInvokes(mb, null);
				behaviours.Remove(mb);
				deferredSet.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static GameObject BuildTemplate(Func<GameObject> build)
		{
			templateDepth++;
			try
			{
				return build();
			}
			finally
			{
				templateDepth--;
			}
		}

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null)
			{
				source = sourceComponent.gameObject;
			}
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root;
			deferDepth++;
			try
			{
				root = CopyTree(source, null, map);
				root.name = source.name + "(Clone)";
				if (!place && source.transform.parent != null)
				{
					root.transform.position = source.transform.position;
					root.transform.rotation = source.transform.rotation;
				}
				foreach (KeyValuePair<object, object> pair in map)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
					}
				}
				if (place)
				{
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
			}
			finally
			{
				EndDefer();
			}
			return sourceComponent != null ? (Object)map[sourceComponent] : root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.selfActive = source.selfActive;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.SetParentRaw(parent);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)componentCopy).isEnabled = b.isEnabled;
				}
				copy.Attach(componentCopy);
				map[c] = componentCopy;
				ComponentAdded(componentCopy);
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceMembers))
				{
					// Unity's Instantiate copies only serialized fields, so private fields without
					// SerializeField and readonly fields keep their initial values there; here
					// every private and readonly field is copied too, skipping only NonSerialized
					// ones and types Copyable rejects, which keep what the new instance's
					// constructor set.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !Copyable(f.FieldType))
					{
						continue;
					}
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		static bool Copyable(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t))
			{
				return false;
			}
			if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return true;
			}
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly;
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			object mapped;
			if (value is Object)
			{
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (depth > 8 || value is Delegate)
			{
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsPrimitive)
				{
					for (int i = 0; i < array.Length; i++)
					{
						copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
					}
				}
				return copy;
			}
			Type t = value.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map, depth + 1));
				}
				return list;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Engine).Assembly)
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				{
					foreach (FieldInfo f in b.GetFields(InstanceMembers))
					{
						f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
					}
				}
				return copy;
			}
			return value;
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Type t in typeof(Engine).Assembly.GetTypes())
			{
				if (t.Name == name && (found == null || t.Namespace == null || (t.Namespace == "UnityEngine" && found.Namespace != null)))
				{
					found = t;
				}
			}
			if (found == null)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a == typeof(Engine).Assembly || a.IsDynamic)
					{
						continue;
					}
					try
					{
						foreach (Type t in a.GetTypes())
						{
							if (t.Name == name && typeof(Object).IsAssignableFrom(t))
							{
								found = t;
							}
						}
					}
					catch (ReflectionTypeLoadException)
					{
					}
				}
			}
			types[name] = found;
			return found;
		}

		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			string key = type.FullName + "|" + name + "|" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo withoutArgument = null;
			MethodInfo withArgument = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(InstanceMembers))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && withoutArgument == null)
					{
						withoutArgument = m;
					}
					else if (ps.Length == 1 && withArgument == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value) || (value is IConvertible && ps[0].ParameterType.IsPrimitive)))
					{
						withArgument = m;
					}
				}
			}
			found = value != null ? (withArgument ?? withoutArgument) : (withoutArgument ?? withArgument);
			methods[key] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					if (value == null)
					{
						value = pt.IsValueType ? Activator.CreateInstance(pt) : null;
					}
					else if (!pt.IsInstanceOfType(value))
					{
						value = Convert.ChangeType(value, pt);
					}
					args = new object[] { value };
				}
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
				return null;
			}
			catch (InvalidCastException e)
			{
				LogException(e);
				return null;
			}
		}

		static void LogException(Exception e)
		{
			string where = "";
			if (e.StackTrace != null)
			{
				where = " " + e.StackTrace.Split('\n')[0].Trim();
			}
			// Prints the exception type, its message and only the first stack-trace line as one
			// plain log line; Unity logs the whole stack trace as an error, and both go on with
			// the next call.
			Debug.Log(e.GetType().Name + ": " + e.Message + where);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			if (routine == null)
			{
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (c.done)
			{
				return;
			}
			if (!more)
			{
				c.done = true;
				foreach (Coroutine waiting in coroutines.ToArray())
				{
					if (waiting.waitingOn == c && !waiting.done)
					{
						waiting.waitingOn = null;
						Advance(waiting);
					}
				}
				return;
			}
			object yielded = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			WaitForSeconds wait = yielded as WaitForSeconds;
			if (wait != null)
			{
				c.resumeTime = (float)Time.now + wait.seconds;
			}
			IEnumerator nested = yielded as IEnumerator;
			if (nested != null)
			{
				yielded = StartCoroutine(c.owner, nested, null);
			}
			Coroutine inner = yielded as Coroutine;
			if (inner != null && inner.done)
			{
				yielded = null;
			}
			c.waitingOn = yielded;
		}

		static void ResumeCoroutines(int phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (c.owner.destroyed)
				{
					c.done = true;
					continue;
				}
				object yielded = c.waitingOn;
				bool ready;
				if (phase == 1)
				{
					ready = yielded is WaitForFixedUpdate;
				}
				else if (phase == 2)
				{
					ready = yielded is WaitForEndOfFrame;
				}
				else if (yielded is WaitForFixedUpdate || yielded is WaitForEndOfFrame || yielded is Coroutine)
				{
					ready = false;
				}
				else if (yielded is WaitForSeconds)
				{
					ready = Time.now + 1e-6 >= c.resumeTime && c.yieldFrame < Time.frameCount;
				}
				else
				{
					ready = c.yieldFrame < Time.frameCount && IsDone(yielded);
				}
				if (ready)
				{
					Advance(c);
				}
			}
		}

		static bool IsDone(object yielded)
		{
			if (yielded == null)
			{
				return true;
			}
			PropertyInfo p = yielded.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			if (p == null || p.PropertyType != typeof(bool))
			{
				return true;
			}
			return (bool)p.GetValue(yielded);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
				{
					c.done = true;
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.due = Time.now + time;
			e.repeat = repeat;
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (e.owner == (object)owner && (method == null || e.method == method))
				{
					e.cancelled = true;
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (!e.cancelled && e.owner == (object)owner && (method == null || e.method == method))
				{
					return true;
				}
			}
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.owner.destroyed || Time.now + 1e-6 < e.due)
				{
					continue;
				}
				if (e.repeat > 0f)
				{
					e.due += e.repeat;
				}
				else
				{
					e.cancelled = true;
				}
				MethodInfo m = FindMessage(e.owner.GetType(), e.method, null);
				if (m == null || m.GetParameters().Length != 0)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					e.cancelled = true;
				}
				else
				{
					Call(e.owner, m, null);
				}
			}
			invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
		}
	}
}
