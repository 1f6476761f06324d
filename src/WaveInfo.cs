/*
 * Refreshes the wave HUD from a WaveSpawner at most once per updateInterval. It updates the
 * caption, the remaining time as mm:ss and a progress slider.
 */
using UnityEngine;

public class WaveInfo : MonoBehaviour
{
    public UILabel waveCaption;
    public UILabel timerLabel;
    public UISlider waveProgress;
    public WaveSpawner waveSpawner;

    private float lastUpdateTime;
    public float updateInterval = .1f;
	
	void Update ()
    {
        // прошло время обновления
        if (Time.time - lastUpdateTime >= updateInterval)
        {
            if (waveSpawner.isDelayMode)
            {
                waveCaption.text = "Prepare for wave";
            }
            else
            {
                // обновляем счетчик волн
                waveCaption.text = "Wave #" + waveSpawner.waveIndex;
            }

            // обновляем показатель оставшегося времени
            float timeLeft = waveSpawner.timeLeft;
            // Splits seconds into zero-padded minutes and seconds, dropping fractions. For
            // example, 125.7 s gives 2 and 5, shown as Time left 02:05.
            int minutes = Mathf.FloorToInt(timeLeft / 60);
            int seconds = Mathf.FloorToInt(timeLeft - minutes * 60);
            string leftStr = minutes.ToString("D2") + ":" + seconds.ToString("D2");
            timerLabel.text = string.Format("Time left {0}", leftStr);

            // обновляем бар прогресса
            waveProgress.value = waveSpawner.waveProgress;

            // запоминаем время обновления
            lastUpdateTime = Time.time;
        }
	}
}
