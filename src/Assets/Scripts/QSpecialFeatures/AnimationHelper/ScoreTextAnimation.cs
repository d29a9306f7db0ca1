/*
 * Floats this object by _MoveByAmount over mMoveTime while its GUIItem colour holds at _TextColor
 * and then fades to transparent. BeginAnimation runs the move and the fade together, then the
 * given callback. Animationcomplete finally destroys the object, and OnDestroy stops the set if it
 * is still running.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ScoreTextAnimation : MonoBehaviour
{
    private CActionSet mSet;

    public Vector3 _MoveByAmount = new Vector3(0, 1, 0);
    public Color _TextColor = new Color(1, 1, 1, 1);

    private float mMoveTime = 2.0f;
    private float mSettledTime = 1.0f;
    private float mExitTime = 1.0f;

    /// <summary>
    /// Nothing resets these values, so they take effect at the next BeginAnimation whenever they
    /// are set.
    /// </summary>
    public void setTime(float pMoveTime, float pColorSettledTime, float pExitTime)
    {
        mMoveTime = pMoveTime;
        mSettledTime = pColorSettledTime;
        mExitTime = pExitTime;
    }

    public void BeginAnimation(System.Action callback)
    {
        Color startColor = _TextColor;
        Color middleColor = _TextColor;
        Color endColor = _TextColor;

        GetComponent<GUIItem>().SetColor(startColor);
        startColor.a = 0.0f;
        // startColor was applied before its alpha was cleared, so the text appears at full
        // opacity.
        endColor.a = 0.0f;

        CAction moveAction = CMoveBy.Move(transform,_MoveByAmount, mMoveTime);
        CAction settledAction = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), middleColor, mSettledTime);
        CAction exitAction = CChangeGUIItemColorTo.ChangeColor(GetComponent<GUIItem>(), endColor, mExitTime);

        var fade = CSequence.SequenceWithActions(settledAction, exitAction);
        // With the defaults the move lasts 2 s and the hold plus fade take 1 + 1 s, so the text
        // turns transparent just as it stops moving.
        CSpawnAction updateAction = CSpawnAction.SpawnWithActions(moveAction, fade);

        CCallFunc func = CCallFunc.CallBackWith(callback);

        var scoreIn = CSequence.SequenceWithActions(updateAction, func);

        mSet = CActionSet.CreateWithMainAction(scoreIn, Animationcomplete);

        CSharedActionsHandler.Instance.RunActionSet(mSet);
    }

    void Animationcomplete()
    {
        if (gameObject != null)
            Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (mSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mSet);
            mSet = null;
        }
    }
}
