/*
 * Store item that starts a timed trial when purchased. Update checks the remaining time and raises
 * onTrialComplete once it runs out, and Reset returns the item to its unstarted state.
 */
using UnityEngine;

public class StoreItemTrial : StoreItem {
    public float trialPeriod;

    private bool activatedTrial;
    private bool trialComplete;
    private float trialActivateTime;

    public event SimpleEventDelegate onTrialComplete;
    public delegate void SimpleEventDelegate();

    public StoreItemTrial() {
        if (isBought) {
            trialComplete = true;
        }
    }

    public void ActivateTrial() {
        Debug.Log("StoreItem > activated trial period");
        this.activatedTrial = true;
        this.trialActivateTime = Time.time;
    }

    public override void Purchase() {
        base.Purchase();
        // A later purchase restarts the timer, but once the trial has completed, trialTimeLeft
        // stays 0 until Reset.
        ActivateTrial();
    }

    public float trialTimeLeft {
        get {
            if (trialComplete)
                return 0f;

            if (activatedTrial) {
                // For example, trialPeriod 60 started at time 100 gives 30 at time 130 and 0 from
                // time 160 on.
                return Mathf.Max(0f, trialPeriod - (Time.time - trialActivateTime));
            } else {
                return trialPeriod;
            }
        }
    }

    public void Update () {
        // trialComplete blocks repeat calls, so onTrialComplete fires once per trial until Reset.
        if (activatedTrial && !trialComplete) {
            if (trialTimeLeft <= 0f) CompleteTrial();
        }
    }

    private void CompleteTrial () {
       
        trialComplete = true;

        if (onTrialComplete != null) onTrialComplete();
    }

    public override void Reset() {
        base.Reset();
        this.activatedTrial = false;
        this.trialComplete = false;
        this.trialActivateTime = 0f;
    }

}
