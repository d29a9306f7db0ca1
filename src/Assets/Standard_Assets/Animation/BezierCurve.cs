/*
 * Animates its own GameObject along a cubic Bezier curve to a destination and then destroys it.
 * Callers set the control points and destination, then call setAnimationStart, which begins the
 * motion after a delay. Update advances the curve parameter by _Speed per second and fires
 * _Callback when it reaches 1.
 */
using System;
using UnityEngine;
public class BezierCurve : MonoBehaviour
{
    #region PUBLIC

    public delegate void CallBackFromTimer();

    public CallBackFromTimer _Callback;
    public float _Speed;

    #endregion

    #region PRIVATE

    private GameObject _Coins;
    /// <summary>
    /// Control points are offsets from the start position. Both default to (50, 50), and
    /// setControlPoints sets both to the same point.
    /// </summary>
    private float ControlPointX1 = 50f, ControlPointY1 = 50f;
    private float ControlPointX2 = 50f, ControlPointY2 = 50f;

    private bool IsStart = false;
    private float StartPointX, StartPointY; 
    private float EndPointX, EndPointY; 
    private float CurveX, CurveY;
    private float BezierTime;

    private Vector3 mDestination;

    private Vector3 mStartPosition;
    private Vector3 mPreviousPosition;

    #endregion

    void Start () {
        _Coins = this.gameObject;
        mStartPosition = _Coins.transform.position;
        mPreviousPosition = _Coins.transform.position;
    }

    public void setControlPoints(float pRangeX, float pRangeY) {
        Debug.Log ("CONTROL POINTS UPDATED");
        ControlPointX1 = pRangeX;
        ControlPointY1 = pRangeY;
        ControlPointX2 = (pRangeX);
        ControlPointY2 = (pRangeY);
    }

    public void setDestination(Vector3 pFinalPosition) {
        mDestination = pFinalPosition;
    }

    public void setAnimationStart(float pfDelay) {
        Invoke("doStart", pfDelay);
    }

    /// <summary>
    /// The curve's start point stays at (0, 0), so the end point is the destination measured from
    /// where the object is when the delay ends.
    /// </summary>
    void doStart() {
        EndPointX = mDestination.x - _Coins.transform.position.x;
        EndPointY = mDestination.y - _Coins.transform.position.y;
        IsStart = true;
    }

    void Update () {
        if (IsStart)
        {
            BezierTime = BezierTime + Time.deltaTime * _Speed;
            if (BezierTime >= 1f)
            {
                BezierTime = 0f;
                Destroy(_Coins);
                if(_Callback != null)
                    _Callback();
                Debug.Log ("COIN ANIMATION COMPLETED");
            }

            CurveX = bezierat(StartPointX, ControlPointX1, ControlPointX2, EndPointX, BezierTime);
            CurveY = bezierat(StartPointY, ControlPointY1, ControlPointY2, EndPointY, BezierTime);

            // Any change in the object's world position since this script last placed it is added
            // to the base position, so the curve rides along with that movement.
            Vector3 CurrentPosition =  _Coins.transform.position;
            Vector3 diffVector = CurrentPosition - mPreviousPosition;
            mStartPosition += diffVector;

            Vector3 RelativePosition = new Vector3(CurveX, CurveY, 0);

            Vector3 TotalPosition = mStartPosition + RelativePosition;

            _Coins.transform.position = TotalPosition;

            mPreviousPosition = TotalPosition;
        }
    }

    /// <summary>
    /// Standard cubic Bezier in one dimension. With a=0, b=c=50, d=100 and t=0.5, the terms 0,
    /// 18.75, 18.75 and 12.5 add up to 50.
    /// </summary>
    private static float bezierat( float a, float b, float c, float d, float t )
    {
    return (float)Math.Pow(1-t,3) * a + 3*t*(float)Math.Pow(1-t,2)*b + 3*(float)Math.Pow(t,2)*(1-t)*c + (float)Math.Pow(t,3)*d;
    }
}
