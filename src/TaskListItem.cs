/*
 * Fills one list row from either a Task or an Achievement. The achievement icon object is shown
 * only for achievements, and each optional widget is skipped when unassigned. captionLabel is the
 * only widget written in both cases.
 */
using UnityEngine;
using System;

public class TaskListItem : MonoBehaviour
{
    public UILabel captionLabel;

    public GameObject achievementIcon;
    public UILabel progressLabel;
    public UILabel totalLabel;

    public UISprite missionBasedIcon;
    public UISprite achievementItemIcon;

    public void FillData(Task task)
    {
        if (achievementIcon != null)
        {
            achievementIcon.SetActive(false);
        }
        
        if (missionBasedIcon != null)
        {
            missionBasedIcon.spriteName = task.GetIconName();
        }
        captionLabel.text = task.GetStringData();
        
        // если существует виджет прогресса
        if (progressLabel != null)
        {
            progressLabel.text = string.Format(" x {0}", task.amount);
        }
    }

    public void FillData(Achievement achievement)
    {
        if (achievementIcon != null)
        {
            achievementIcon.SetActive(true);
        }
        
        if (achievementItemIcon != null)
        {
            // The sprite name is the enum member name of the first scoring object type. An empty
            // scoringObjects array throws an index exception here.
            achievementItemIcon.spriteName = Enum.GetName(typeof(ScoringObjectType), achievement.scoringObjects[0]);
        }
        
        if (totalLabel != null)
        {
            // N0 adds the culture's group separators, so 1500 shows as x1,500 in an English
            // culture.
            totalLabel.text = string.Format("x{0}", achievement.count.ToString("N0"));
        }
        captionLabel.text = achievement.displayName;
        
        // если существует виджет прогресса
        if (progressLabel != null)
        {
            progressLabel.text = string.Format("{0}/{1}", achievement.progress, achievement.count);
        }
    }
}
