/*
 * Component for pooled objects, where a state property drives side effects and notifies listeners.
 * Free hands the object back to its handler, Consumed only parks it at the holding area, and
 * Active turns its collider on. Free and Consumed also disable collision, put the rigidbody to
 * sleep and restore the spawn rotation.
 */
using UnityEngine;

public enum ePoolObjectState
{
	Free,
	Active,
	Consumed,
	InActive
}

public class CPoolObject : MonoBehaviour
{
	public delegate void OnStateChanged(ePoolObjectState pState);
	public event OnStateChanged _StateChangeEvent;
	
	[HideInInspector]
	public int _PoolIndex ;
	
	ePoolObjectState meState;
	
	protected CPoolHandler mHandler;	
	protected float mfCount;
	
	Collider mCollider;
	Rigidbody mRigidBody;
	private Quaternion mDefaultRotation;

	void Awake()
	{
		if(mCollider == null)
		{
			mCollider  = GetComponent<Collider>();
		}
		if(mRigidBody == null)
		{
			mRigidBody  = GetComponent<Rigidbody>();
		}
		if(mCollider != null)
			mCollider.enabled = false;

		if(mRigidBody != null)
			mRigidBody.Sleep();

		// The rotation at spawn is kept so Free and Consumed can undo any spin picked up during
		// play.
		mDefaultRotation = this.transform.rotation;
	}
		
	public ePoolObjectState State 
	{
		get{ return meState; } 
		set{
        // Setting the same state twice does nothing, so repeating Free cannot release the object
        // twice. InActive has no case, so it only stores the value and raises the event.
        if (meState != value)
        {
			meState = value;
			switch(meState)
			{
				case ePoolObjectState.Free :
					MakeFree();
					break;
				case ePoolObjectState.Active:
					MakeActive();
					break;
				case ePoolObjectState.Consumed:
					MakeConsumed();
					break;
			}
			if(_StateChangeEvent!=null)
				_StateChangeEvent(meState);		
        }
		} 
	}
	
	public CPoolHandler Handler
	{
		set{ mHandler = value ; }
	}
		
	public virtual void MakeActive()
	{		
		mfCount = 0;
		if(mCollider != null)
			mCollider.enabled = true;
	}
	
	public virtual void MakeFree()
	{		
		if(mHandler != null)
		{
			mHandler.ReleasePoolObject(this);
		}
		if(mCollider != null)
			mCollider.enabled = false;
		
		if(mRigidBody != null)
			mRigidBody.Sleep();
		
		transform.rotation = mDefaultRotation;
	}
	
	public virtual void MakeConsumed()
	{
		if(mHandler != null)
		{
			if(!mHandler._LocalHoldingArea)
				transform.position = mHandler._OffScreenHoldingArea;
			else
				transform.localPosition = mHandler._OffScreenHoldingArea;
		}
		
		if(mCollider != null)
			mCollider.enabled = false;
		
		if(mRigidBody != null)
			mRigidBody.Sleep();
		
		transform.rotation = mDefaultRotation;
	}
}
