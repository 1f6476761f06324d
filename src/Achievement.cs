/*
 * Tracks one achievement's progress as a counter stored under a preference key through
 * PlayerPrefsExt. Load reads the stored value. Step, Reset and DoComplete change the counter and
 * write it back at once, so the key matches the in-memory count after those calls. Completion is
 * derived by comparing the counter with count.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
    public enum AchievementType
    {
        Achievement1,
        Achievement2,
        Achievement3,
        Achievement4,
        Achievement5,
        Achievement6,
        Achievement7,
        Achievement8,
        Achievement9,
        Achievement10,
        Achievement11,
        Achievement12,
        Achievement13,
        Achievement14,
        Achievement15
    }

    public string displayName;
    public AchievementType type;
    public ScoringObjectType[] scoringObjects;
    public int count;

    public string iOSIDFree = string.Empty;
    public string iOSIDPro = string.Empty;
    public string androidIDFree = string.Empty;
    public string androidIDPro = string.Empty;

    public PlayerPrefsExt.PrefKeys linkedPrefKey;

    public int progress { get; private set; }

    /// <summary>
    /// Adds one only while incomplete, so progress stops at count. For example, with count 3 and
    /// progress 2, Step gives 3 and later calls do nothing.
    /// </summary>
    public void Step()
    {
        if (!complete)
        {
            // прибавляем счетчик выполнения
            progress++;
            Save();
        }
    }

    public void Reset()
    {
        // сбрасываем счетчик
        progress = 0;
        Save();
    }

    public void DoComplete()
    {
        progress = count;
        Save();
    }

    public bool complete
    {
        get
        {
            // A count of zero or less makes the achievement complete from the start.
            return progress >= count;
        }
    }

    public string id
    {
        get
        {
            return androidIDFree;
        }
    }

    public void Load()
    {
        // загружаем текущий прогресс
        progress = PlayerPrefsExt.GetInt(linkedPrefKey, 0);
    }

    public void Save()
    {
        // сохраняем текущий прогресс
        PlayerPrefsExt.SetInt(linkedPrefKey, progress);
    }

    public void DebugMode()
    {
        // Puts progress one short of count without saving, so the next Step completes it and
        // persists the result.
        progress = count - 1;
    }

    public virtual void Init()
    {
    }
}
