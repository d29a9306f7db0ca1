/*
 * Tracks one achievement built from a JSON object. It parses the id, name, description, completion
 * flag and two lists of counting conditions, takes progress updates by tag, decides whether the
 * achievement is earned, and writes itself back in the same JSON shape. Updates go to every
 * condition, and each condition counts only its own tag. IsCompleted unlocks the achievement
 * through AchievementsHandler once all acceptance conditions hold and no disapprove condition
 * does. A disapprove hit clears all progress.
 */
using System;
using System.Collections.Generic; 
using UnityEngine;


public class AchievementObserver {

    private string mId;
    private string mName;
    private string mDescription;
    /// <summary>
    /// Once true, this flag stays true: IsCompleted re-evaluates only while it is false, and the
    /// flag is saved as "Completed".
    /// </summary>
    private bool mbCompleted = false;

    List<ObserverCondition> mAcceptanceConditions;
    List<ObserverCondition> mDisapprovedConditions;

    /// <summary>
    /// Missing fields are skipped and keep their defaults: null strings and not completed.
    /// Condition fields that are not arrays are ignored.
    /// </summary>
    public AchievementObserver(JSONObject pBuffer){

        mAcceptanceConditions = new List<ObserverCondition>();
        mDisapprovedConditions = new List<ObserverCondition>();

        if(pBuffer.HasField("Completed"))
        {
            mbCompleted = pBuffer.GetField("Completed").b;
        }
        
        if(pBuffer.HasField("AchievementId"))
        {
            mId = pBuffer.GetField("AchievementId").str;
        }
        
        if(pBuffer.HasField("AchievementName"))
        {
            mName = pBuffer.GetField("AchievementName").str;
        }
        
        if(pBuffer.HasField("Description"))
        {
            mDescription = pBuffer.GetField("Description").str;
        }           
        
        if(pBuffer.HasField("AcceptanceConditions")) 
        {
            if(pBuffer.GetField("AcceptanceConditions").IsArray)
            {
                JSONObject AcceptanceConditions = pBuffer.GetField("AcceptanceConditions");
                for(int i=0; i<AcceptanceConditions.Count; i++) {
                    string dataFull = AcceptanceConditions[i].str;
                    // Each entry has the form type_tag_comparison_current_required. Splitting on
                    // underscores and quotes, with empty parts dropped, turns
                    // "int_Coins_Greater_0_100" into int, Coins, Greater, 0 and 100. A tag
                    // containing an underscore shifts the later fields, and fewer than five parts
                    // throws.
                    string[] dataFromFile = dataFull.Split(new char[] {'_', '"'}, StringSplitOptions.RemoveEmptyEntries);

                    string ObserverDataType = dataFromFile[0];
                    string ObserverTag = dataFromFile[1];
                    string ComparisonType = dataFromFile[2];                        
                    string CurrentCount = dataFromFile[3];
                    string RequiredCount = dataFromFile[4];

                    // Types other than "int" and "float" add no condition, and an unknown
                    // comparison word becomes NONE. The numbers must parse, or the constructor
                    // throws.
                    if(ObserverDataType == "int"){
                        int iCurCount = int.Parse(CurrentCount);
                        int iReqCount = int.Parse(RequiredCount);

                        mAcceptanceConditions.Add(new ObserverCondition(ObserverTag, 
                            iCurCount,
                            iReqCount,
                            (ComparisonType == "Greater" ? ObserverComparisonType.GREATER_THEN : 
                                (ComparisonType == "Equal" ? ObserverComparisonType.EQUAL_TO : 
                                    (ComparisonType == "Less" ? ObserverComparisonType.LESS_THEN : ObserverComparisonType.NONE))
                            )
                            ));
                    }else if(ObserverDataType == "float"){
                        float fCurCount = float.Parse(CurrentCount);
                        float fReqCount = float.Parse(RequiredCount);
                        mAcceptanceConditions.Add(new ObserverCondition(ObserverTag, 
                            fCurCount,
                            fReqCount,
                            (ComparisonType == "Greater" ? ObserverComparisonType.GREATER_THEN : 
                                (ComparisonType == "Equal" ? ObserverComparisonType.EQUAL_TO : 
                                    (ComparisonType == "Less" ? ObserverComparisonType.LESS_THEN : ObserverComparisonType.NONE))
                            )));
                    }


                }//END FOR
            }//END IF IS ARRAY
        }//END IF HAS FIELD


        if(pBuffer.HasField("DisapproveConditions")) 
        {
            if(pBuffer.GetField("DisapproveConditions").IsArray)
            {
                JSONObject DisapproveConditions = pBuffer.GetField("DisapproveConditions");
                for(int i=0; i<DisapproveConditions.Count; i++) {
                    string dataFull = DisapproveConditions[i].str;
                    // Disapprove entries use the same format and parsing as acceptance entries.
                    string[] dataFromFile = dataFull.Split(new char[] {'_', '"'}, StringSplitOptions.RemoveEmptyEntries);

                    string ObserverDataType = dataFromFile[0];
                    string ObserverTag = dataFromFile[1];
                    string ComparisonType = dataFromFile[2];                        
                    string CurrentCount = dataFromFile[3];
                    string RequiredCount = dataFromFile[4];

                    if(ObserverDataType == "int"){
                        int iCurCount = int.Parse(CurrentCount);
                        int iReqCount = int.Parse(RequiredCount);
                    
                        mDisapprovedConditions.Add(new ObserverCondition(ObserverTag, 
                            iCurCount,
                            iReqCount,
                            (ComparisonType == "Greater" ? ObserverComparisonType.GREATER_THEN : 
                                (ComparisonType == "Equal" ? ObserverComparisonType.EQUAL_TO : 
                                    (ComparisonType == "Less" ? ObserverComparisonType.LESS_THEN : ObserverComparisonType.NONE))
                            )
                            ));
                    }else if(ObserverDataType == "float"){
                        float fCurCount = float.Parse(CurrentCount);
                        float fReqCount = float.Parse(RequiredCount);

                        mDisapprovedConditions.Add(new ObserverCondition(ObserverTag, 
                            fCurCount,
                            fReqCount,
                            (ComparisonType == "Greater" ? ObserverComparisonType.GREATER_THEN : 
                                (ComparisonType == "Equal" ? ObserverComparisonType.EQUAL_TO : 
                                    (ComparisonType == "Less" ? ObserverComparisonType.LESS_THEN : ObserverComparisonType.NONE))
                            )));
                    }

                }//END FOR
            }
        }//END IF HAS FIELD
    }


    public void OnGameOver() {
        
    }

    /// <summary>
    /// Forwards the amount to every condition in both lists, and only conditions whose tag equals
    /// pTag add it. The int and float overloads must match each condition's data type, because a
    /// condition checks only the count of its own type.
    /// </summary>
    public void UpdateAchievement(string pTag, int piCount) {
        for(int i=0; i<mAcceptanceConditions.Count; i++) {
            mAcceptanceConditions[i].UpdateCondition(pTag, piCount);
        }
        for(int i=0; i<mDisapprovedConditions.Count; i++) {
            mDisapprovedConditions[i].UpdateCondition(pTag, piCount);
        }
    }

    public void UpdateAchievement(string pTag, float pfCount) {
        for(int i=0; i<mAcceptanceConditions.Count; i++) {
            mAcceptanceConditions[i].UpdateCondition(pTag, pfCount);
        }
        for(int i=0; i<mDisapprovedConditions.Count; i++) {
            mDisapprovedConditions[i].UpdateCondition(pTag, pfCount);
        }
    }

    /// <summary>
    /// Once completed, the stored flag is returned without checking the conditions again.
    /// </summary>
    public bool IsCompleted() {
        if(!mbCompleted){
            bool bConditionSatisfied = true;
            //Satisfying the below conditions complete the achievement

            for(int i=0; i<mAcceptanceConditions.Count; i++) {
                if(!mAcceptanceConditions[i].ConditionSatisfied()){
                    bConditionSatisfied = false;
                    break;
                }
            }
            
            bool bDisapprovedConditionSatisfied = false;
            //Satisfying the below conditions reset the achievement
            for(int i=0; i<mDisapprovedConditions.Count; i++) {
                if(mDisapprovedConditions[i].ConditionSatisfied()){
                    bDisapprovedConditionSatisfied = true;
                    break;
                }
            }

            if(bConditionSatisfied && !bDisapprovedConditionSatisfied){
                mbCompleted = true;
                // Unlock is requested by the achievement name, not its id, and only on the call
                // where completion first becomes true.
                AchievementsHandler.Instance.CheckAndUnlockAchievement(mName);
            }
            else if(bDisapprovedConditionSatisfied){
                mbCompleted = false;
                for(int i=0; i<mAcceptanceConditions.Count; i++) {
                    mAcceptanceConditions[i].Reset();
                }
                for(int i=0; i<mDisapprovedConditions.Count; i++) {
                    mDisapprovedConditions[i].Reset();
                }
            }
        }
        return mbCompleted;
    }

    public string getAchievementName(){
        return mName;
    }

    /// <summary>
    /// Writes the same field names the constructor reads and stores each condition with its current
    /// counts. Passing the result back to the constructor therefore restores progress.
    /// </summary>
    public JSONObject getAchievementData() {
        JSONObject lAchievementDataToBeSaved = new JSONObject(JSONObject.Type.OBJECT);

        lAchievementDataToBeSaved.AddField("AchievementId", mId);
        lAchievementDataToBeSaved.AddField("AchievementName", mName);
        lAchievementDataToBeSaved.AddField("Description", mDescription);


        JSONObject AcceptanceConditions = new JSONObject(JSONObject.Type.ARRAY);
        for(int i=0; i<mAcceptanceConditions.Count;i++){
            AcceptanceConditions.Add(mAcceptanceConditions[i].GetAsString());
        }
        lAchievementDataToBeSaved.AddField("AcceptanceConditions", AcceptanceConditions);
        
        JSONObject DisapproveConditions = new JSONObject(JSONObject.Type.ARRAY);
        for(int i=0; i<mDisapprovedConditions.Count;i++){
            DisapproveConditions.Add(mDisapprovedConditions[i].GetAsString());
        }
        lAchievementDataToBeSaved.AddField("DisapproveConditions", DisapproveConditions);


        lAchievementDataToBeSaved.AddField("Completed", mbCompleted);

        return lAchievementDataToBeSaved;
    }
    
    
}
