/*
 * Makes the camera follow a target while keeping the starting offset. Each physics step it snaps
 * height and depth to the target, eases sideways, and slowly counters the target's roll. It can
 * also play or pause an attached particle system.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour, GamePlayInterface {

    #region PUBLIC

    public Transform _TargetTransform;
    public float _ChaseSpeed = 1.0f;
    public GameObject _ParticleSystem;

    public void Initialize(GamePlayHandler handler) {
        mGamePlayHandler = handler;
    }
    #endregion

    #region PRIVATE    

    GamePlayHandler mGamePlayHandler;

    private Transform mTransform;
    private Vector3 mOffset;
    
    private float catchUpSpeed;
    private float sideWaySpeed;

    #endregion


    void Start() {
        mTransform = transform;
        // The offset is measured only once, so the target's starting placement relative to the
        // camera sets the follow distance.
        mOffset = _TargetTransform.position - mTransform.position; 
        catchUpSpeed = 0.0f;
    }

    void FixedUpdate() {
        if(_TargetTransform != null)
        {
            Vector3 CurrentPosition = _TargetTransform.position;
            CurrentPosition.x = CurrentPosition.x - mOffset.x;
            CurrentPosition.y = CurrentPosition.y - mOffset.y;
            CurrentPosition.z = CurrentPosition.z - mOffset.z;

            Vector3 TransformPosition = mTransform.position;
            float fDiffBtwPlayerXPosAndCamXPos = CurrentPosition.x - TransformPosition.x;

            float speedMultiplier = 0.1f;
            // The camera closes 10% of the sideways gap per physics step, so a gap of 10 units
            // moves it 1, then 0.9, and so on, never overshooting.
            catchUpSpeed = (fDiffBtwPlayerXPosAndCamXPos) * speedMultiplier; 
            TransformPosition.x = TransformPosition.x + catchUpSpeed;
            TransformPosition.z = CurrentPosition.z;
            TransformPosition.y = CurrentPosition.y;

            mTransform.position = TransformPosition;

            float zRotation = _TargetTransform.eulerAngles.z;
            {
                
                Quaternion quaternionAngle = Quaternion.Euler(0,0,-zRotation);
                // Slerp with t equal to the physics step (0.02 by default) turns the camera 2% of
                // the way toward the opposite of the target's z angle each step.
                mTransform.rotation = Quaternion.Slerp(mTransform.rotation,quaternionAngle,Time.fixedDeltaTime);
            }
        }

    }

    public void setEnableParticle(bool pbEnable) {
        if(pbEnable)
            _ParticleSystem.GetComponent<ParticleSystem>().Play();
        else
            _ParticleSystem.GetComponent<ParticleSystem>().Pause();
    }
}
