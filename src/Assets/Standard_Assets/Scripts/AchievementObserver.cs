using System;
using System.Collections.Generic; 
using UnityEngine;


public class AchievementObserver {

    private string mId;
    private string mName;
    private string mDescription;
    private bool mbCompleted = false;

    List<ObserverCondition> mAcceptanceConditions;
    List<ObserverCondition> mDisapprovedConditions;

    public AchievementObserver(JSONObject pBuffer){

        mAcceptanceConditions = new List<ObserverCondition>();
        mDisapprovedConditions = new List<ObserverCondition>();

        JSONObject BufferData = pBuffer;
        if(BufferData.HasField("Completed"))
        {
            mbCompleted = BufferData.GetField("Completed").b;
        }
        
        if(BufferData.HasField("AchievementId"))
        {
            mId = BufferData.GetField("AchievementId").str;
        }
        
        if(BufferData.HasField("AchievementName"))
        {
            mName = BufferData.GetField("AchievementName").str;
        }
        
        if(BufferData.HasField("Description"))
        {
            mDescription = BufferData.GetField("Description").str;
        }           
        
        if(BufferData.HasField("AcceptanceConditions")) 
        {
            if(BufferData.GetField("AcceptanceConditions").IsArray)
            {
                JSONObject AcceptanceConditions = BufferData.GetField("AcceptanceConditions");
                for(int i=0; i<AcceptanceConditions.Count; i++) {
                    JSONObject ObserverAcceptanceConditionsFromFile = AcceptanceConditions[i];

                    string dataFull = ObserverAcceptanceConditionsFromFile.str;
                    string[] dataFromFile = dataFull.Split(new char[] {'_', '"'}, StringSplitOptions.RemoveEmptyEntries);

                    string ObserverDataType = dataFromFile[0];
                    string ObserverTag = dataFromFile[1];
                    string ComparisonType = dataFromFile[2];                        
                    string CurrentCount = dataFromFile[3];
                    string RequiredCount = dataFromFile[4];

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


        if(BufferData.HasField("DisapproveConditions")) 
        {
            if(BufferData.GetField("DisapproveConditions").IsArray)
            {
                JSONObject DisapproveConditions = BufferData.GetField("DisapproveConditions");
                for(int i=0; i<DisapproveConditions.Count; i++) {
                    JSONObject ObserverDisapproveConditionsFromFile = DisapproveConditions[i];

                    string dataFull = ObserverDisapproveConditionsFromFile.str;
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

    public void UpdateAchievement(string pTag, int piCount) {
        for(int i=0; i<mAcceptanceConditions.Count; i++) {
            ObserverCondition ObserverConditionAchievement = mAcceptanceConditions[i];
            ObserverConditionAchievement.UpdateCondition(pTag, piCount);
        }
        for(int i=0; i<mDisapprovedConditions.Count; i++) {
            ObserverCondition ObserverConditionAchievement = mDisapprovedConditions[i];
            ObserverConditionAchievement.UpdateCondition(pTag, piCount);
        }
    }

    public void UpdateAchievement(string pTag, float pfCount) {
        for(int i=0; i<mAcceptanceConditions.Count; i++) {
            ObserverCondition ObserverConditionAchievement = mAcceptanceConditions[i];
            ObserverConditionAchievement.UpdateCondition(pTag, pfCount);
        }
        for(int i=0; i<mDisapprovedConditions.Count; i++) {
            ObserverCondition ObserverConditionAchievement = mDisapprovedConditions[i];
            ObserverConditionAchievement.UpdateCondition(pTag, pfCount);
        }
    }

    public bool IsCompleted() {
        if(!mbCompleted){
            bool bConditionSatisfied = true;
            //Satisfying the below conditions complete the achievement

            for(int i=0; i<mAcceptanceConditions.Count; i++) {
                ObserverCondition ObserverConditionAchievement = mAcceptanceConditions[i];
                if(!ObserverConditionAchievement.ConditionSatisfied()){
                    bConditionSatisfied = false;
                    break;
                }
            }
            
            bool bDisapprovedConditionSatisfied = false;
            //Satisfying the below conditions reset the achievement
            for(int i=0; i<mDisapprovedConditions.Count; i++) {
                ObserverCondition ObserverConditionAchievement = mDisapprovedConditions[i];
                if(ObserverConditionAchievement.ConditionSatisfied()){
                    bDisapprovedConditionSatisfied = true;
                    break;
                }
            }

            if(bConditionSatisfied && !bDisapprovedConditionSatisfied){
                mbCompleted = true;
                AchievementsHandler.Instance.CheckAndUnlockAchievement(mName);
            }
            else if(bDisapprovedConditionSatisfied){
                mbCompleted = false;
                for(int i=0; i<mAcceptanceConditions.Count; i++) {
                    ObserverCondition ObserverConditionAchievement = mAcceptanceConditions[i];
                    ObserverConditionAchievement.Reset();
                }
                for(int i=0; i<mDisapprovedConditions.Count; i++) {
                    ObserverCondition ObserverConditionAchievement = mDisapprovedConditions[i];
                    ObserverConditionAchievement.Reset();
                }
            }
        }
        return mbCompleted;
    }

    public string getAchievementName(){
        return mName;
    }

    public JSONObject getAchievementData() {
        JSONObject mAchievementDataToBeSaved = new JSONObject(JSONObject.Type.OBJECT);

        mAchievementDataToBeSaved.AddField("AchievementId", mId);
        mAchievementDataToBeSaved.AddField("AchievementName", mName);
        mAchievementDataToBeSaved.AddField("Description", mDescription);


        JSONObject AcceptanceConditions = new JSONObject(JSONObject.Type.ARRAY);
        for(int i=0; i<mAcceptanceConditions.Count;i++){
            ObserverCondition ObserverConditionAchievement = mAcceptanceConditions[i];
            string AddObserverConditionData_ToString = ObserverConditionAchievement.GetAsString();
            AcceptanceConditions.Add(AddObserverConditionData_ToString);
        }
        mAchievementDataToBeSaved.AddField("AcceptanceConditions", AcceptanceConditions);
        
        JSONObject DisapproveConditions = new JSONObject(JSONObject.Type.ARRAY);
        for(int i=0; i<mDisapprovedConditions.Count;i++){
            ObserverCondition ObserverConditionAchievement = mDisapprovedConditions[i];
            string AddObserverConditionData_ToString = ObserverConditionAchievement.GetAsString();
            DisapproveConditions.Add(AddObserverConditionData_ToString);
        }
        mAchievementDataToBeSaved.AddField("DisapproveConditions", DisapproveConditions);


        mAchievementDataToBeSaved.AddField("Completed", mbCompleted);

        return mAchievementDataToBeSaved;
    }
    
    
}
