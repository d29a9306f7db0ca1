/*
 * Holds one counted condition of an achievement: a tag, a running count, a required count and a
 * comparison, typed as int or float. Counts grow through UpdateCondition when the tag matches, and
 * ConditionSatisfied compares them. Reset zeroes them, and GetAsString writes the text form that
 * AchievementObserver parses.
 */
using UnityEngine;

public enum ObserverComparisonType {
    NONE,
    GREATER_THEN,
    EQUAL_TO,
    LESS_THEN
}

public enum ObserverDataType {
    INTEGER,
    FLOAT,
    BOOL
}

public class ObserverCondition {

    private string mTag;
    private int miCount;
    private float mfCount;
    private int miRequiredCount;
    private float mfRequiredCount;
    private ObserverComparisonType meObserverComparisonType;
    private ObserverDataType meObserverDataType;

	/// <summary>
	/// Integer form; the float counts are zeroed and ignored.
	/// </summary>
	public ObserverCondition (string pTag, int piCount, int piRequiredCount, ObserverComparisonType peObserverComparisonType) {
        meObserverDataType = ObserverDataType.INTEGER;
        mTag = pTag;
        miCount = piCount;
        miRequiredCount = piRequiredCount;
        meObserverComparisonType = peObserverComparisonType;

        mfCount = 0;
        mfRequiredCount = 0;
    }

    public ObserverCondition (string pTag, float pfCount, float pfRequiredCount, ObserverComparisonType peObserverComparisonType) {
        meObserverDataType = ObserverDataType.FLOAT;
        mTag = pTag;

        miCount = 0;
        miRequiredCount = 0;

        meObserverComparisonType = peObserverComparisonType;
        mfCount = pfCount;
        mfRequiredCount = pfRequiredCount;
    }


    /// <summary>
    /// Builds type_tag_comparison_current_required, for example "int_Coins_Greater_40_100". BOOL
    /// writes "bool" and unknown types write "void", each followed by a single "void" in place of
    /// the two numbers.
    /// </summary>
    public string GetAsString() {
        string dataToStore = "";

        switch(meObserverDataType){
            case ObserverDataType.INTEGER:
                dataToStore += "int";   
                break;
            case ObserverDataType.FLOAT:
                dataToStore += "float";   
                break;     
            case ObserverDataType.BOOL:
                dataToStore += "bool";   
                break;     
            default:
                dataToStore += "void";
                break;     
        }
        dataToStore += "_";
        dataToStore += mTag;
        dataToStore += "_";
        
        switch(meObserverComparisonType){
            case ObserverComparisonType.GREATER_THEN:
                dataToStore += "Greater";
                break;
            case ObserverComparisonType.EQUAL_TO:
                dataToStore += "Equal";
                break;
            case ObserverComparisonType.LESS_THEN:
                dataToStore += "Less";
                break;
            default:
                dataToStore += "None";
                break;
        }

        
        dataToStore += "_";
        switch(meObserverDataType){
            case ObserverDataType.INTEGER:
                dataToStore += string.Format("{0}_{1}", miCount, miRequiredCount);
                break;
            case ObserverDataType.FLOAT:
                dataToStore += string.Format("{0}_{1}", mfCount, mfRequiredCount);
                break;     
            case ObserverDataType.BOOL:
                dataToStore += "void";
                break;     
            default:
                dataToStore += "void";
                break;     
        }

        return dataToStore;
    }

    /// <summary>
    /// Only INTEGER and FLOAT conditions can pass, each comparing the count of its own type; BOOL
    /// is never satisfied.
    /// </summary>
    public bool ConditionSatisfied() {
        switch(meObserverDataType){
            case ObserverDataType.INTEGER:
                if(Compared(miCount.CompareTo(miRequiredCount)))
                    return true;
                break;
            case ObserverDataType.FLOAT:
                if(Compared(mfCount.CompareTo(mfRequiredCount)))
                    return true;
                break;
        }
        return false;
    }

    // Whether a count that compares so (below, equal or above zero) to the required count meets the comparison type.
    private bool Compared(int piComparison) {
        // GREATER_THEN and NONE share the default, which also passes on equality, so a count of
        // 100 against a requirement of 100 satisfies Greater.
        switch(meObserverComparisonType){
            case ObserverComparisonType.EQUAL_TO:
                return piComparison == 0;
            case ObserverComparisonType.LESS_THEN:
                return piComparison < 0;
            default:
                return piComparison >= 0;
        }
    }

    /// <summary>
    /// Adds only on an exact, case-sensitive tag match, and always to the integer count whatever
    /// the condition's type. Negative amounts lower the count.
    /// </summary>
    public void UpdateCondition(string pTag, int piCount) {
        if(mTag == pTag){
            miCount += piCount;
        }
    }

    /// <summary>
    /// Float counterpart, adding only to the float count.
    /// </summary>
    public void UpdateCondition(string pTag, float pfCount) {
        if(mTag == pTag){
            mfCount += pfCount;
        }
    }

    /// <summary>
    /// Zeroes both counts but keeps the required count and the comparison.
    /// </summary>
    public void Reset() {
        mfCount = 0;
        miCount = 0;
    }
}
