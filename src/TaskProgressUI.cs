/*
 * Pop-up strip that reports task and achievement progress, reusing a TaskListItem for the row and
 * a slider for the fraction. Each Show/Complete/Next call refills the data and, if the strip is
 * hidden, shows it and restarts its timer. Update hides it once hideTimeout seconds have passed
 * since it was shown. Completion calls also play a sound through the required AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TaskProgressUI : MonoBehaviour
{
    public TaskListItem taskItem;
    public UISlider taskProgress;
    public UILabel progressCaption;
    public AudioClip completeSound;

    /// <summary>
    /// Time of the last Show. Refilling while already shown does not refresh it, so updates
    /// arriving in a burst still hide hideTimeout seconds after the first one.
    /// </summary>
    private float timeShown;
    private bool isShown;

    public TweenPosition showTween;
    public float hideTimeout = 2f;

    void Show()
    {
        timeShown = Time.time;
        isShown = true;
        gameObject.SetActive(true);

        // если есть кривая - включаем
        if (showTween != null)
        {
            showTween.PlayForward();
        }
    }

    public void Hide()
    {
        isShown = false;

        // если есть кривая - выключаем, в противном случае - просто скрываем
        if (showTween != null)
        {
            // With a tween, the object stays active while the tween plays in reverse. isShown is
            // cleared so Update does not call Hide again.
            showTween.PlayReverse();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Update()
    {
        // надо скрыть интерфейс после таймера
        if (gameObject.activeSelf && isShown && (Time.time - timeShown) >= hideTimeout)
        {
            Hide();
        }
    }

    void FillData(Task task, float progress)
    {
        taskItem.FillData(task);
        taskProgress.value = progress;

        // если виджет скрыт - показываем
        if (!isShown)
        {
            Show();
        }
    }

    void FillData(Achievement achievement, float progress)
    {
        taskItem.FillData(achievement);
        taskProgress.value = progress;

        // если виджет скрыт - показываем
        if (!isShown)
        {
            Show();
        }
    }

    public void ShowProgress(Task task, float progress)
    {
        Debug.Log("Task Progress UI > show task progress: " + task.GetStringData() + ", progress: " + progress.ToString("F2"));
        
        FillData(task, progress);

        // если есть текстовое поле
        if (progressCaption != null)
        {
            // обновляем текст
            progressCaption.text = string.Format("{0}/{1}", Mathf.RoundToInt(task.amount * progress), task.amount);
        }
    }

    public void ShowComplete(Task task)
    {
        Debug.Log("Task Progress UI > show task complete: " + task.GetStringData());
        
        FillData(task, 1f);

        // если есть текстовое поле
        if (progressCaption != null)
        {
            progressCaption.text = "Task Complete!";
        }

        // воспроизводим звук завершения
        if (completeSound != null)
        {
            audio.PlayOneShot(completeSound);
        }
    }

    /// <summary>
    /// Shows the following task with its current progress and a fixed caption instead of a count.
    /// </summary>
    public void ShowNext(Task task, float progress)
    {
        Debug.Log("Task Progress UI > show next task: " + task.GetStringData());
        
        // обновляем данные
        FillData(task, progress);

        // если есть текстовое поле
        if (progressCaption != null)
        {
            progressCaption.text = "Next task";
        }
    }

    /// <summary>
    /// Unlike the task version, this leaves progressCaption with whatever text it last had.
    /// </summary>
    public void ShowProgress(Achievement achievement, float progress)
    {
        Debug.Log("Task Progress UI > show achievement progress: " + achievement.displayName + ", progress: " + progress.ToString("F2"));
        
        FillData(achievement, progress);
    }

    public void ShowComplete(Achievement achievement)
    {
        Debug.Log("Task Progress UI > show achievement complete: " + achievement.displayName);
        
        FillData(achievement, 1f);

        // если есть виджет прогресса
        if (progressCaption != null)
        {
            progressCaption.text = "Achievement Complete!";
        }

        // воспроизводим звук завершения
        if (completeSound != null)
        {
            audio.PlayOneShot(completeSound);
        }
    }
}
