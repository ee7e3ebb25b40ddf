using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The star conditions of a grade, checked against a match result. One-star and subtract-star
/// conditions take the player's (or team's) 1-based rank, two-star conditions the match's peak
/// points. A condition value of 0 means the grade has no such condition.
/// </summary>
public class GradeConditionManager : Singleton<GradeConditionManager>
{
    /// <summary>Colour of a met star condition.</summary>
    public static readonly Color AddColor = new Color(1f, 0.85f, 0f, 1f);
    /// <summary>Colour of a met subtract-star condition.</summary>
    public static readonly Color SubtractColor = new Color(1f, 0.2f, 0.2f, 1f);

    /// <summary>
    /// Colours the label by the condition: met gains in AddColor, a met subtract condition in
    /// SubtractColor, otherwise white, so a rank that drops back clears the mark again.
    /// </summary>
    public void CompleteCondition(eGradeCondition type, int param, Text label, GRADE grade)
    {
        if (label == null || grade == null)
        {
            return;
        }
        if (!IsComplete(type, param, grade))
        {
            label.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (type == eGradeCondition.melee_subtract_star_condition || type == eGradeCondition.team_subtract_star_condition)
        {
            label.color = SubtractColor;
        }
        else
        {
            label.color = AddColor;
        }
    }

    /// <summary>
    /// One star: a rank within the value (rank &lt;= value). Two stars: points reaching the value.
    /// Subtract: a rank at or below the value (rank &gt;= value).
    /// </summary>
    public bool IsComplete(eGradeCondition type, int param, GRADE grade)
    {
        switch (type)
        {
            case eGradeCondition.melee_one_star_condition:
                return grade.melee_one_star_condition > 0 && param <= grade.melee_one_star_condition;
            case eGradeCondition.melee_two_star_condition:
                return grade.melee_two_star_condition > 0 && param >= grade.melee_two_star_condition;
            case eGradeCondition.melee_subtract_star_condition:
                return grade.melee_subtract_star_conditon > 0 && param >= grade.melee_subtract_star_conditon;
            case eGradeCondition.team_one_star_condition:
                return grade.team_one_star_condition > 0 && param <= grade.team_one_star_condition;
            case eGradeCondition.team_two_star_condition:
                return grade.team_two_star_condition > 0 && param >= grade.team_two_star_condition;
            case eGradeCondition.team_subtract_star_condition:
                return grade.team_subtract_star_conditon > 0 && param >= grade.team_subtract_star_conditon;
        }
        return false;
    }
}
