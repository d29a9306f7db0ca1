/*
 * Plays a burst of coins that fly from this UI element to _Shop. InitCoinAnimation spawns
 * _CoinCount copies of _Coins in a ring around this RectTransform. It gives each coin a
 * BezierCurve path to the shop and a staggered start delay, then pops them in with an iTween
 * scale. Each arrival calls AnimationCompleteCallback: arrivals before the last one pulse the
 * shop's CoinIcon, and the last one spawns a "+ _ScoreCount" text, clears the coin list and
 * invokes _AnimationCallback. mIndex counts arrivals, and only InitCoinAnimation resets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinAnimations : MonoBehaviour 
{
    public delegate void CallBackFromAnimation();


    public CallBackFromAnimation _AnimationCallback;

	public GameObject _ScoreText;
	public int _ScoreCount;

	public int _CoinCount;
	public float _Speed;

	public GameObject _Coins;
	public GameObject _Shop;

	private List<GameObject> mCoinsArray;
	private Vector3 mCenterPosition;
	private int mIndex;
	// Use this for initialization
	void Start () 
	{
		// The list exists only after Start, so InitCoinAnimation must not run before then.
		mCoinsArray = new List<GameObject>();
	}

	public void InitCoinAnimation()
	{
		mIndex    = 0;
		CreateCoin();		
	}

	private void CreateCoin()
	{
		Debug.Log("CREATE COINS");
		float angle  = 0.0f;
		float radius = 0.3f;

		for(int i = 0; i < _CoinCount; i++)
		{ 
			GameObject coin = Instantiate(_Coins);
			mCenterPosition = GetComponent<RectTransform>().position;
			coin.transform.position = getPositionForCoins(radius, angle);
			coin.transform.SetParent(transform);
			// Coins start at zero scale; doCoinAnimations scales them up to the prefab's own
			// scale.
			coin.transform.localScale = new Vector3(0, 0,0);
            coin.GetComponent<BezierCurve>().setDestination(_Shop.transform.position);
			// Coins at 180 degrees or more, the lower half of the ring, get negated control-point
			// offsets so their curves bow the other way.
			coin.GetComponent<BezierCurve>().setControlPoints(getControlPointSign(angle) * 0.2f, getControlPointSign(angle) * 0.5f);
			coin.GetComponent<BezierCurve>()._Callback = AnimationCompleteCallback;
			mCoinsArray.Add(coin.gameObject);
			// This is integer division. With 8 coins the step is 45 degrees, but with 7 coins it
			// is truncated to 51.
			angle += 360/_CoinCount;
		}

		doCoinAnimations();
	}

	private int getControlPointSign(float pAngle)
	{
		int ret = 1;
		
		if(pAngle >= 180.0f)
		{
			ret *= -1;
		}
		return ret;
	}

	private Vector3 getPositionForCoins(float pRadius, float pAngle)
	{
		return new Vector3 ()
		{
			x = mCenterPosition.x + (pRadius * Mathf.Cos (pAngle * Mathf.Deg2Rad)),
			y = mCenterPosition.y + (pRadius * Mathf.Sin (pAngle * Mathf.Deg2Rad)),
			z = mCenterPosition.z,
		};
	}
	
	private void doCoinAnimations()
	{
		float delayTime = 0.3f;;
		for(int i = 0; i < _CoinCount; i++)
		{
			// Indexes from 0, so the list must be empty when CreateCoin starts; the last arrival
			// of the previous run clears it.
			GameObject coin = mCoinsArray[i];
			Vector3 scale   =  _Coins.transform.localScale;
			iTween.ScaleTo(coin, iTween.Hash("x",scale.x, "y",scale.y,"z",scale.z, "time",0.5f, "easetype",iTween.EaseType.easeOutElastic));
			coin.GetComponent<BezierCurve>().setAnimationStart(delayTime);

            // The first three coins step the delay down and later coins step it up, so start
            // delays run 0.3, 0.2, 0.1, 0.0, 0.1, 0.2 and so on.
            if (i >= 3)
                delayTime += 0.1f;
            else
                delayTime -= 0.1f;
		}
	}

	public void AnimationCompleteCallback()
	{
		mIndex++;

		if(mIndex < _CoinCount)
		{
        	_Shop.transform.Find("CoinIcon").GetComponent<ScaleAnimation>().doScaleAnimation();
		}
		if(mIndex == _CoinCount)
		{
			GameObject texture = Instantiate(_ScoreText);
			texture.transform.SetParent(_Shop.transform);
			texture.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Places the score text one world unit below the shop. It then rises one unit while
			// fading, and BeginAnimation's completion destroys it.
			texture.transform.position = new Vector3(_Shop.transform.position.x, _Shop.transform.position.y - 1.0f, _Shop.transform.position.z);

			UnityEngine.UI.Text textContent = texture.GetComponent<UnityEngine.UI.Text>();
			if( textContent != null)
			{
				textContent.text = "+ " + _ScoreCount;
			}

			ScoreTextAnimation script = texture.GetComponent<ScoreTextAnimation>(); 
			script._MoveByAmount      = new Vector3(0.0f,1.0f,0.0f);
			
			if(script != null)
			{
				script.BeginAnimation(null);
			}

			mCoinsArray.Clear();

			if(_AnimationCallback != null)
			{
				_AnimationCallback();
			}
		} 
	}
}
