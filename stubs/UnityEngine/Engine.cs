// Stand-in for the Unity engine: the player loop that the host drives a frame at a time, with Time, Input,
// Application, Resources, scenes and plain box-overlap physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour mOwner;
			public string mMethod;
			public IEnumerator mRoutine;
			public Object mTarget;
			public float mDue;
			public int mFrame;
		}

		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<Timer> sTimers = new List<Timer>();
		internal static bool sDeferAwake;
		internal static bool sBuildingAsset;
		internal static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		internal static string sPendingScene;
		internal static AsyncOperation sPendingAsync;
		static List<Object> sDestroyQueue = new List<Object>();
		static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> sIgnored = new HashSet<(Collider, Collider)>();
		static float sFixedAccumulator;

		public static bool QuitRequested { get; internal set; }

		// A fresh player: no objects, scenes or prefabs, time at 0.
		public static void Reset()
		{
			foreach(GameObject lObject in sObjects)
			{
				lObject.mDestroyed = true;
				foreach(Component lComponent in lObject.mComponents)
					lComponent.mDestroyed = true;
			}
			sObjects.Clear();
			sTimers.Clear();
			sScenes.Clear();
			sPrefabs.Clear();
			sDestroyQueue.Clear();
			sTouching.Clear();
			sIgnored.Clear();
			sPendingScene = null;
			sPendingAsync = null;
			sFixedAccumulator = 0f;
			QuitRequested = false;
			Time.Reset();
			Input.EndFrame();
			Input.SetTouch(false, Vector3.zero);
			Social.Reset();
			Random.InitState(0);
		}

		internal static void Register(GameObject pObject)
		{
			if(sBuildingAsset)
				pObject.mIsAsset = true;
			else
				sObjects.Add(pObject);
		}

		// One frame: starts, fixed steps with physics, updates, due invokes and coroutines, destroys, scene load.
		public static void Step()
		{
			// Each frame advances by the fixed FrameTime whatever targetFrameRate says, while
			// Unity measures the real time between frames.
			Time.BeginFrame(FrameTime);
			RunStarts();
			sFixedAccumulator += Time.deltaTime;
			while(Time.timeScale > 0f && sFixedAccumulator >= Time.fixedDeltaTime - 0.0001f)
			{
				sFixedAccumulator -= Time.fixedDeltaTime;
				Time.sInFixedStep = true;
				Broadcast("FixedUpdate");
				StepPhysics();
				Time.sInFixedStep = false;
				RunStarts();
			}
			Broadcast("Update");
			RunTimers();
			ProcessDestroys();
			LoadPendingScene();
			Input.EndFrame();
		}

		public static void SendApplicationPause(bool pbPause)
		{
			Broadcast("OnApplicationPause", pbPause);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> lList = new List<MonoBehaviour>();
			foreach(GameObject lObject in sObjects.ToArray())
				if(lObject.activeInHierarchy)
					foreach(Component lComponent in lObject.mComponents)
						if(lComponent is MonoBehaviour lBehaviour && lBehaviour.enabled)
							lList.Add(lBehaviour);
			return lList;
		}

		static void RunStarts()
		{
			foreach(MonoBehaviour lBehaviour in LiveBehaviours())
				if(!lBehaviour.mStarted && lBehaviour.mAwoken && lBehaviour.gameObject.activeInHierarchy && !lBehaviour.mDestroyed)
				{
					lBehaviour.mStarted = true;
					Call(lBehaviour, "Start");
				}
		}

		static void Broadcast(string pMethod, params object[] pArgs)
		{
			foreach(MonoBehaviour lBehaviour in LiveBehaviours())
				if(lBehaviour.mStarted && lBehaviour.enabled && lBehaviour.gameObject.activeInHierarchy && !lBehaviour.mDestroyed)
					Call(lBehaviour, pMethod, pArgs);
		}

		internal static void SendMessage(GameObject pObject, string pMethod, object pArg)
		{
			foreach(Component lComponent in pObject.mComponents.ToArray())
				if(lComponent is MonoBehaviour lBehaviour && lBehaviour.enabled)
					Call(lBehaviour, pMethod, pArg);
		}

		internal static MethodInfo FindMethod(Type pType, string pName)
		{
			if(sMethods.TryGetValue((pType, pName), out MethodInfo lFound))
				return lFound;
			for(Type lType = pType; lFound == null && lType != null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
				foreach(MethodInfo lMethod in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(lMethod.Name == pName && lMethod.GetParameters().Length <= 1)
					{
						lFound = lMethod;
						break;
					}
			sMethods[(pType, pName)] = lFound;
			return lFound;
		}

		internal static void Call(Component pComponent, string pMethod, params object[] pArgs)
		{
			MethodInfo lMethod = FindMethod(pComponent.GetType(), pMethod);
			if(lMethod == null)
				return;
			object[] lArgs = lMethod.GetParameters().Length == 0 ? null : pArgs;
			try
			{
				object lResult = lMethod.Invoke(pComponent, lArgs);
				if(lResult is IEnumerator lRoutine && pComponent is MonoBehaviour lOwner)
					lOwner.StartCoroutine(lRoutine);
			}
			catch(TargetInvocationException lException)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(lException.InnerException).Throw();
			}
		}

		internal static void AwakeComponent(Component pComponent)
		{
			if(pComponent.mAwoken)
				return;
			pComponent.mAwoken = true;
			Call(pComponent, "Awake");
		}

		internal static void AwakeHierarchy(GameObject pRoot)
		{
			foreach(GameObject lObject in Hierarchy(pRoot))
				if(lObject.activeInHierarchy)
					foreach(Component lComponent in lObject.mComponents.ToArray())
						AwakeComponent(lComponent);
		}

		internal static List<GameObject> Hierarchy(GameObject pRoot)
		{
			List<GameObject> lList = new List<GameObject> { pRoot };
			for(int i = 0; i < lList.Count; i++)
				foreach(Transform lChild in lList[i].transform.mChildren)
					lList.Add(lChild.gameObject);
			return lList;
		}

		#region Instantiate

		internal static Object Clone(Object pOriginal, Vector3? pPosition, Quaternion? pRotation)
		{
			GameObject lSource = pOriginal as GameObject ?? ((Component)pOriginal).gameObject;
			Dictionary<Object, Object> lMap = new Dictionary<Object, Object>();
			List<GameObject> lSources = Hierarchy(lSource);
			bool lDefer = sDeferAwake;
			sDeferAwake = true;
			foreach(GameObject lFrom in lSources)
			{
				GameObject lTo = new GameObject(lFrom.name, lFrom.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
				lTo.tag = lFrom.tag;
				lTo.mActiveSelf = lFrom.mActiveSelf;
				lMap[lFrom] = lTo;
				lMap[lFrom.transform] = lTo.transform;
				for(int i = 1; i < lFrom.mComponents.Count; i++)
					lMap[lFrom.mComponents[i]] = lTo.AddComponentInternal(lFrom.mComponents[i].GetType(), false);
			}
			foreach(KeyValuePair<Object, Object> lPair in lMap)
				if(lPair.Key is Component lFrom)
				{
					CopyFields(lFrom, (Component)lPair.Value, lMap);
					if(lFrom is Transform lTransform && lTransform.mParent != null && lMap.TryGetValue(lTransform.mParent, out Object lParent))
						((Transform)lPair.Value).SetParent((Transform)lParent, false);
				}
			GameObject lClone = (GameObject)lMap[lSource];
			lClone.name = lSource.name + "(Clone)";
			if(pPosition.HasValue)
				lClone.transform.position = pPosition.Value;
			if(pRotation.HasValue)
				lClone.transform.rotation = pRotation.Value;
			sDeferAwake = lDefer;
			if(!lDefer && !sBuildingAsset)
				AwakeHierarchy(lClone);
			return lMap[pOriginal];
		}

		static void CopyFields(Component pFrom, Component pTo, Dictionary<Object, Object> pMap)
		{
			for(Type lType = pFrom.GetType(); lType != typeof(Component); lType = lType.BaseType)
				foreach(FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool lSerialized = (lField.IsPublic && !lField.IsDefined(typeof(NonSerializedAttribute), false)) || lField.IsDefined(typeof(SerializeField), false);
					if(!lSerialized || lField.IsInitOnly || typeof(Delegate).IsAssignableFrom(lField.FieldType))
						continue;
					lField.SetValue(pTo, Remap(lField.GetValue(pFrom), pMap));
				}
		}

		static object Remap(object pValue, Dictionary<Object, Object> pMap)
		{
			if(pValue is Object lObject)
				return lObject != null && pMap.TryGetValue(lObject, out Object lMapped) ? lMapped : pValue;
			if(pValue is Array lArray)
			{
				Array lCopy = Array.CreateInstance(lArray.GetType().GetElementType(), lArray.Length);
				for(int i = 0; i < lArray.Length; i++)
					lCopy.SetValue(Remap(lArray.GetValue(i), pMap), i);
				return lCopy;
			}
			if(pValue is IList lList && pValue.GetType().IsGenericType)
			{
				IList lCopy = (IList)Activator.CreateInstance(pValue.GetType());
				foreach(object lItem in lList)
					lCopy.Add(Remap(lItem, pMap));
				return lCopy;
			}
			return pValue;
		}

		#endregion

		#region Destroy, invokes, coroutines

		internal static void Destroy(Object pObject, float pDelay)
		{
			if(pObject == null)
				return;
			if(pDelay > 0f)
				sTimers.Add(new Timer { mTarget = pObject, mDue = Time.time + pDelay });
			else if(!sDestroyQueue.Contains(pObject))
				sDestroyQueue.Add(pObject);
		}

		static void ProcessDestroys()
		{
			while(sDestroyQueue.Count > 0)
			{
				Object lObject = sDestroyQueue[0];
				sDestroyQueue.RemoveAt(0);
				if(lObject == null)
					continue;
				if(lObject is Component lComponent)
				{
					DestroyComponent(lComponent);
					lComponent.gameObject.mComponents.Remove(lComponent);
					continue;
				}
				GameObject lRoot = (GameObject)lObject;
				List<GameObject> lObjects = Hierarchy(lRoot);
				foreach(GameObject lChild in lObjects)
					foreach(Component lChildComponent in lChild.mComponents.ToArray())
						DestroyComponent(lChildComponent);
				foreach(GameObject lChild in lObjects)
				{
					lChild.mDestroyed = true;
					sObjects.Remove(lChild);
				}
				lRoot.transform.SetParent(null, false);
			}
		}

		static void DestroyComponent(Component pComponent)
		{
			if(pComponent.mDestroyed)
				return;
			if(pComponent.mAwoken)
				Call(pComponent, "OnDestroy");
			pComponent.mDestroyed = true;
		}

		static void RunTimers()
		{
			foreach(Timer lTimer in sTimers.ToArray())
			{
				if(lTimer.mDue > Time.time + 0.0001f || lTimer.mFrame == Time.frameCount || !sTimers.Contains(lTimer))
					continue;
				sTimers.Remove(lTimer);
				if(lTimer.mTarget != null)
					Destroy(lTimer.mTarget, 0f);
				else if(lTimer.mOwner != null && lTimer.mRoutine == null)
				{
					MethodInfo lMethod = FindMethod(lTimer.mOwner.GetType(), lTimer.mMethod);
					if(lMethod != null)
						Call(lTimer.mOwner, lTimer.mMethod);
				}
				else if(lTimer.mOwner != null && lTimer.mOwner.gameObject.activeInHierarchy)
					StepRoutine(lTimer);
			}
		}

		internal static void StepRoutine(Timer pTimer)
		{
			if(!pTimer.mRoutine.MoveNext())
				return;
			WaitForSeconds lWait = pTimer.mRoutine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a routine here; any other yielded value, such as a nested
			// coroutine or WaitForEndOfFrame, resumes it next frame, while Unity waits on those.
			pTimer.mDue = Time.time + (lWait != null ? lWait.mSeconds : 0f);
			pTimer.mFrame = Time.frameCount;
			sTimers.Add(pTimer);
		}

		#endregion

		#region Scenes and physics

		static void LoadPendingScene()
		{
			if(sPendingAsync != null && sPendingScene == null)
			{
				// Here an async load takes three Steps, with progress rising by 0.3 each time
				// (0.3, 0.6, 0.9) and the scene built in the third, while Unity's progress follows
				// real loading work.
				sPendingAsync.progress = Mathf.Min(0.9f, sPendingAsync.progress + 0.3f);
				if(sPendingAsync.progress >= 0.9f)
				{
					sPendingScene = sPendingAsync.mScene;
					sPendingAsync.progress = 1f;
					sPendingAsync = null;
				}
			}
			if(sPendingScene == null)
				return;
			string lScene = sPendingScene;
			sPendingScene = null;
			foreach(GameObject lObject in sObjects.ToArray())
				if(lObject.transform.parent == null && !lObject.mKeep)
					Destroy(lObject, 0f);
			ProcessDestroys();
			sDeferAwake = true;
			sScenes[lScene]();
			sDeferAwake = false;
			foreach(GameObject lObject in sObjects.ToArray())
				if(lObject.transform.parent == null)
					AwakeHierarchy(lObject);
		}

		static void StepPhysics()
		{
			List<Collider> lColliders = new List<Collider>();
			foreach(GameObject lObject in sObjects)
				if(lObject.activeInHierarchy)
					foreach(Component lComponent in lObject.mComponents)
						if(lComponent is Collider lCollider && lCollider.enabled)
							lColliders.Add(lCollider);
			HashSet<(Collider, Collider)> lTouching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < lColliders.Count; i++)
				for(int j = i + 1; j < lColliders.Count; j++)
				{
					Collider lA = lColliders[i], lB = lColliders[j];
					if(lA.gameObject == lB.gameObject || !lA.Overlaps(lB) || sIgnored.Contains((lA, lB)) || sIgnored.Contains((lB, lA)))
						continue;
					lTouching.Add((lA, lB));
					bool lEntered = !sTouching.Contains((lA, lB));
					// Only trigger enter is sent, and neither message needs a Rigidbody, while
					// Unity also sends trigger stay and exit and collision exit and needs a
					// Rigidbody on one side.
					if(lA.isTrigger || lB.isTrigger)
					{
						if(lEntered)
						{
							SendMessage(lA.gameObject, "OnTriggerEnter", lB);
							SendMessage(lB.gameObject, "OnTriggerEnter", lA);
						}
						continue;
					}
					string lMessage = lEntered ? "OnCollisionEnter" : "OnCollisionStay";
					SendMessage(lA.gameObject, lMessage, new Collision(lB));
					SendMessage(lB.gameObject, lMessage, new Collision(lA));
				}
			sTouching = lTouching;
		}

		#endregion
	}

	public static class Time
	{
		internal static bool sInFixedStep;
		static float sDeltaTime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float pFrameTime)
		{
			frameCount++;
			unscaledDeltaTime = pFrameTime;
			sDeltaTime = pFrameTime * timeScale;
			time += sDeltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = 0f;
			frameCount = 0;
			sDeltaTime = 0f;
			sInFixedStep = false;
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static bool sTouching;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode pKey) { return sKeysDown.Contains(pKey); }
		/// <summary>
		/// GetKey is true only in the frame after PressKey, the same as GetKeyDown, while Unity's
		/// GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode pKey) { return sKeysDown.Contains(pKey); }
		/// <summary>
		/// Only button 0, driven by SetTouch, can read as pressed, and other buttons are always up
		/// here.
		/// </summary>
		public static bool GetMouseButton(int pButton) { return pButton == 0 && sTouching; }

		// Host: a key pressed for the next frame; a touch held (or lifted) at a screen position.
		public static void PressKey(KeyCode pKey) { sKeysDown.Add(pKey); }

		public static void SetTouch(bool pbDown, Vector3 pPosition)
		{
			sTouching = pbDown;
			mousePosition = pPosition;
		}

		internal static void EndFrame() { sKeysDown.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate = 30;

		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string pUrl) { Console.WriteLine("OpenURL: " + pUrl); }

		/// <summary>
		/// Only raises QuitRequested for the host, while Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string pText) { text = pText; }
	}

	public static class Resources
	{
		// Host: registers a prefab template built by pBuild (not in the scene, no life cycle).
		public static void AddPrefab(string pPath, Func<GameObject> pBuild)
		{
			bool lWasBuilding = Engine.sBuildingAsset;
			Engine.sBuildingAsset = true;
			try { Engine.sPrefabs[pPath] = pBuild(); }
			finally { Engine.sBuildingAsset = lWasBuilding; }
		}

		public static T Load<T>(string pPath) where T : Object
		{
			// Any path gives a fresh clip here, even one with no asset behind it, while Unity
			// returns null for a missing resource.
			if(typeof(T) == typeof(AudioClip))
				return (T)(Object)new AudioClip(pPath);
			if(typeof(T) == typeof(TextAsset))
			{
				foreach(string lExtension in new[] { ".json", ".txt" })
				{
					string lFile = Path.Combine(AppContext.BaseDirectory, "Resources", pPath + lExtension);
					if(File.Exists(lFile))
						return (T)(Object)new TextAsset(File.ReadAllText(lFile)) { name = pPath };
				}
				return null;
			}
			Engine.sPrefabs.TryGetValue(pPath, out GameObject lPrefab);
			return lPrefab as T;
		}
	}

	public class AsyncOperation
	{
		internal string mScene;
		public float progress { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider pOther)
		{
			// Boxes here are axis-aligned, centred on the transform and sized by size alone,
			// ignoring rotation, scale and collider shape, while Unity tests the real shapes.
			Vector3 lDelta = transform.position - pOther.transform.position;
			Vector3 lReach = (size + pOther.size) * 0.5f;
			return Mathf.Abs(lDelta.x) < lReach.x && Mathf.Abs(lDelta.y) < lReach.y && Mathf.Abs(lDelta.z) < lReach.z;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Does nothing, as no bodies are simulated here, while Unity puts the body to sleep.
		/// </summary>
		public void Sleep() { }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Collision(Collider pCollider) { collider = pCollider; }
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider pA, Collider pB, bool pbIgnore = true)
		{
			if(pbIgnore)
				Engine.sIgnored.Add((pA, pB));
			else
				Engine.sIgnored.Remove((pA, pB));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Host: registers the builder of a scene (it creates the scene's objects).
		public static void AddScene(string pName, System.Action pBuild) { Engine.sScenes[pName] = pBuild; }

		public static void LoadScene(string pName) { Engine.sPendingScene = pName; }

		public static AsyncOperation LoadSceneAsync(string pName)
		{
			Engine.sPendingAsync = new AsyncOperation { mScene = pName };
			return Engine.sPendingAsync;
		}
	}
}
