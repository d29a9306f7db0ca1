// Stand-in for the Unity engine: the object model (Object, GameObject, components, Transform, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		public static bool operator ==(Object pA, Object pB)
		{
			bool lANull = (object)pA == null || pA.mDestroyed;
			bool lBNull = (object)pB == null || pB.mDestroyed;
			if(lANull || lBNull)
				return lANull && lBNull;
			return ReferenceEquals(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB) { return !(pA == pB); }

		public static implicit operator bool(Object pObject) { return pObject != null; }

		public override string ToString() { return name; }

		public static T Instantiate<T>(T pOriginal) where T : Object
		{
			return (T)Engine.Clone(pOriginal, null, null);
		}

		public static T Instantiate<T>(T pOriginal, Vector3 pPosition, Quaternion pRotation) where T : Object
		{
			return (T)Engine.Clone(pOriginal, pPosition, pRotation);
		}

		public static void Destroy(Object pObject, float pDelay = 0f)
		{
			Engine.Destroy(pObject, pDelay);
		}

		public static void DontDestroyOnLoad(Object pObject)
		{
			GameObject lObject = pObject as GameObject ?? (pObject as Component)?.gameObject;
			if(lObject != null)
				lObject.transform.root.gameObject.mKeep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsAsset;
		internal bool mKeep;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a GameObject is given a tag
		/// that is not defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string pName, params Type[] pComponents)
		{
			name = pName;
			bool lRect = Array.IndexOf(pComponents, typeof(RectTransform)) >= 0;
			AddComponentInternal(lRect ? typeof(RectTransform) : typeof(Transform), false);
			Engine.Register(this);
			foreach(Type lType in pComponents)
				if(!typeof(Transform).IsAssignableFrom(lType))
					AddComponent(lType);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if(!mActiveSelf || mIsAsset || mDestroyed)
					return false;
				Transform lParent = transform.parent;
				return lParent == null || lParent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool pbActive)
		{
			if(mActiveSelf == pbActive)
				return;
			mActiveSelf = pbActive;
			if(pbActive && !Engine.sDeferAwake)
				Engine.AwakeHierarchy(this);
		}

		public static GameObject Find(string pName)
		{
			foreach(GameObject lObject in Engine.sObjects)
				if(lObject.name == pName && lObject.activeInHierarchy)
					return lObject;
			return null;
		}

		internal Component AddComponentInternal(Type pType, bool pbAwake)
		{
			Component lComponent = (Component)Activator.CreateInstance(pType, true);
			lComponent.mGameObject = this;
			mComponents.Add(lComponent);
			if(pbAwake && activeInHierarchy && !Engine.sDeferAwake)
				Engine.AwakeComponent(lComponent);
			return lComponent;
		}

		public Component AddComponent(Type pType) { return AddComponentInternal(pType, true); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach(Component lComponent in mComponents)
				if(lComponent is T lFound)
					return lFound;
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for(Transform lTransform = transform; lTransform != null; lTransform = lTransform.parent)
			{
				T lFound = lTransform.gameObject.GetComponent<T>();
				if(lFound != null)
					return lFound;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool pbIncludeInactive = false)
		{
			List<T> lFound = new List<T>();
			foreach(GameObject lObject in Engine.Hierarchy(this))
				if(pbIncludeInactive || lObject.activeInHierarchy)
					foreach(Component lComponent in lObject.mComponents)
						if(lComponent is T lItem)
							lFound.Add(lItem);
			return lFound.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] lFound = GetComponentsInChildren<T>();
			return lFound.Length > 0 ? lFound[0] : default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;
		internal bool mStarted;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool pbIncludeInactive = false) { return mGameObject.GetComponentsInChildren<T>(pbIncludeInactive); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool mEnabled = true;
		/// <summary>
		/// Setting enabled only stores the flag here, whereas in Unity it also calls OnEnable or
		/// OnDisable on the behaviour.
		/// </summary>
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string pMethodName, float pDelay)
		{
			Engine.sTimers.Add(new Engine.Timer { mOwner = this, mMethod = pMethodName, mDue = Time.time + pDelay });
		}

		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			Engine.Timer lTimer = new Engine.Timer { mOwner = this, mRoutine = pRoutine };
			Engine.StepRoutine(lTimer);
			return new Coroutine();
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float pSeconds) { mSeconds = pSeconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		[SerializeField] internal Vector3 mLocalPosition;
		[SerializeField] internal Quaternion mLocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 mLocalScale = Vector3.one;

		public Transform parent { get { return mParent; } set { SetParent(value); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int pIndex) { return mChildren[pIndex]; }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 position
		{
			// World position here is the parent's world position plus the local position, with no
			// parent rotation or scale applied, unlike Unity, where a child's local position is
			// rotated and scaled by its parents. For example, a child at local (1,0,0) under a
			// parent turned 90 degrees stays offset by (1,0,0) here. The setter undoes only the
			// subtraction in the same way.
			get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
			set { mLocalPosition = mParent == null ? value : value - mParent.position; }
		}

		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public void SetParent(Transform pParent) { SetParent(pParent, true); }

		public void SetParent(Transform pParent, bool pbWorldPositionStays)
		{
			Vector3 lPosition = position;
			Quaternion lRotation = rotation;
			if(mParent != null)
				mParent.mChildren.Remove(this);
			mParent = pParent;
			if(pParent != null)
				pParent.mChildren.Add(this);
			if(pbWorldPositionStays)
			{
				position = lPosition;
				rotation = lRotation;
			}
		}

		public void SetAsFirstSibling()
		{
			if(mParent == null)
				return;
			mParent.mChildren.Remove(this);
			mParent.mChildren.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			if(mParent == null)
				return;
			mParent.mChildren.Remove(this);
			mParent.mChildren.Add(this);
		}

		public Transform Find(string pName)
		{
			Transform lFound = this;
			foreach(string lPart in pName.Split('/'))
			{
				lFound = lFound.mChildren.Find(lChild => lChild.name == lPart);
				if(lFound == null)
					return null;
			}
			return lFound;
		}

		public void Translate(Vector3 pTranslation, Space pSpace = Space.Self)
		{
			position += pSpace == Space.World ? pTranslation : rotation * pTranslation;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }
	}

	public class RectTransform : Transform { }
}
