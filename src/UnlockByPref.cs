/*
 * Locks or unlocks the UIButton on this object from an integer preference. A value below
 * minUnlockValue locks it, disables the button and swaps the two object groups. The state is
 * computed in Start and again whenever PlayerPrefsExt reports a change to the same key.
 */
using UnityEngine;

public class UnlockByPref : MonoBehaviour
{
    public PlayerPrefsExt.PrefKeys prefKey;
    public int minUnlockValue;
    public GameObject[] showWhenLocked;
    public GameObject[] showWhenUnlocked;

    public bool locked { get; private set; }

    void OnEnable()
    {
        PlayerPrefsExt.onPrefChanged += HandleonPrefChanged;
    }

    void OnDisable()
    {
        PlayerPrefsExt.onPrefChanged -= HandleonPrefChanged;
    }

    void HandleonPrefChanged (PlayerPrefsExt.PrefKeys key, string newValue)
    {
        if (key == prefKey)
        {
            UpdateState();
        }
    }

	void Start ()
    {
        UpdateState();
	}

    void UpdateState()
    {
        int value = PlayerPrefsExt.GetInt(prefKey, 0);

        UIButton myButton = GetComponent<UIButton>();

        // A missing preference reads as 0. With minUnlockValue 0 the item starts unlocked; with 1
        // it starts locked.
        locked = value < minUnlockValue;

        myButton.isEnabled = !locked;

        foreach (GameObject g in showWhenLocked)
        {
            g.SetActive( locked );
        }

        foreach (GameObject g in showWhenUnlocked)
        {
            g.SetActive( !locked );
        }
    }
}
