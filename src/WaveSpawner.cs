/*
 * Spawns enemies in waves that grow by waveIncreaseAmount, using ZombieSpawner's timed Update to
 * call Process. A wave still alive after waveTimeout is removed. Once no enemies remain, a delay
 * of waveDelayTimeout runs before a sound plays and the next wave spawns. waveProgress and
 * timeLeft report the current phase.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class WaveSpawner : ZombieSpawner {
	public int waveStartSize = 5;
	public int waveIncreaseAmount = 3;
	public float waveTimeout = 0;
	public float waveDelayTimeout = 0;
	public int waveIndex { get; private set; }

	private float lastWaveTime;
	private bool waveSpawned;
	private int waveSize;

	public AudioClip newWaveSound;

	void OnEnable () {
		waveSize = waveStartSize;
	}

	protected override void Process () {
		if (GameRoot.instance != null && GameRoot.Game.controlsLocked)
			return;
		
		if (!waveSpawned) {
			Debug.Log("WaveSpawner > spawn wave");
			SpawnWave();
			waveSpawned = true;
			lastWaveTime = Time.time;
		}

		if (waveSpawned) {
			if (spawnTotal > 0) {
				if (Time.time - lastWaveTime >= waveTimeout) {
					Debug.Log("WaveSpawner > despawn " + spawnTotal + " enemies by timeout");
					KillWave();
				}
			} else {
				// delay
				if (Time.time - lastWaveTime < waveTimeout) {
					// A wave cleared early moves the clock so the delay starts now: with
					// waveTimeout 30 and the wave cleared after 12 s, elapsed reads 30 and the
					// next wave comes waveDelayTimeout later.
					lastWaveTime = Time.time - waveTimeout;
				} else if (Time.time - lastWaveTime >= waveDelayTimeout + waveTimeout) {
					waveSpawned = false;
					audio.PlayOneShot(newWaveSound);
				}
			}
		}
	}

	public void SpawnWave () {
		// For example, start 5, increase 3 and waveIndex 2 give 11, capped to 10 by the default
		// maxZombieAmount. Failed raycasts can leave fewer enemies spawned than waveSize.
		int amount = Mathf.Min(waveStartSize + waveIncreaseAmount * waveIndex, maxZombieAmount);
		waveSize = amount;

		for (int i = 0; i < amount; i++) {
			Spawn ();
		}

		waveIndex++;
	}

	public void KillWave () {
		while (zombies.Count > 0) {
			DespawnSingle(zombies[0]);
		}
	}

	public float waveProgress {
		get {
			if (isDelayMode) {
				return 1f - (waveDelayTimeout + waveTimeout - (Time.time - lastWaveTime)) / waveDelayTimeout;
			} else {
				return 1f - (float) spawnTotal / waveSize;
			}

		}
	}

	public float timeLeft {
		get {
			if (isDelayMode) {
				return Mathf.Max(0, waveDelayTimeout + waveTimeout - (Time.time - lastWaveTime));
			} else {
				return Mathf.Max(0, waveTimeout - (Time.time - lastWaveTime));
			}

		}
	}

	public bool isDelayMode {
		get {
			return waveSpawned && spawnTotal == 0;
		}
	}

}
