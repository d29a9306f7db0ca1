/*
 * Blinks a UI Image white, swinging its alpha between 0.2 and 1.0 while active. Switching the
 * state in either direction restarts from fully transparent, and an inactive image stays
 * invisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkAnimation : MonoBehaviour
{
    private Color mCurColor = new Color(1,1,1,0);
    private Image mImage;

    private bool mbActive;

    void Awake () {
        mImage =   this.gameObject.GetComponent<Image>();
        mCurColor = new Color(1,1,1,0);
        mImage.color = mCurColor;
    }

    void Update () {
        if(mbActive){
            mCurColor.a = 0.2f + Mathf.PingPong(Time.time, 0.8f);
            mImage.color = mCurColor;
        }
    }

    public void MakeActive(bool active) {
        if(mbActive != active){
            mbActive = active;
            mCurColor = new Color(1,1,1,0);
            mImage.color = mCurColor;   
        }
    }
}
