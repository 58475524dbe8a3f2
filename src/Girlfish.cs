/*
 * Drives a fish character that keeps moving right across the menu while it alternates on timers
 * between a looping swim clip and a looping circle clip. Start launches the base move coroutine
 * between the menu's character positions and enters SWIM. Each frame, Update lowers the current
 * state's timer and switches to the other state when the timer reaches zero. Each state sets its
 * own speed and keeps isMoving true, so the fish never pauses. When OnDestinationComplete fires,
 * the fish returns to SWIM.
 */
using UnityEngine;

public class Girlfish : PersonageBase
{
    private enum GIRLFISH_STATE
    {
        SWIM,
        WAVE
    }
    
    private GIRLFISH_STATE currentState     = GIRLFISH_STATE.SWIM;
    private GIRLFISH_STATE previousState    = GIRLFISH_STATE.SWIM;

    private float swimTimeout;
    private float waveTimeout;

    [SerializeField]
    private float speedSwim                 = 2f;
    [SerializeField]
    private float speedWave                 = 2f;
    [SerializeField]
    private float swimTimeScalingAnimation  = 1f;
    [SerializeField]
    private float waveTimeScalingAnimation  = 1f;
    [SerializeField]
    private float coefSwimDistance          = 3f;
    [SerializeField]
    private float coefWaveDistance          = 3f;
   

    // Use this for initialization
    void Start()
    {
        // The base Start stores the menu reference used by the public move helpers.
        base.Start();
		startAction();
		OnDestinationComplete.AddListener(OnDirectionChanged);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState) {
            case GIRLFISH_STATE.SWIM:
            {
                doUpdateSwim();
                break;
            }
            case GIRLFISH_STATE.WAVE:
            {
                doUpdateWave();
                break;
            }
        }
    }

    private void SetState (GIRLFISH_STATE newState) {    
        previousState   = currentState;
        currentState    = newState;

        switch (currentState) {
          case GIRLFISH_STATE.SWIM:
            {
					speedDefault = speedSwim;

                    isMoving    = true;
                    setSkeletonAnimation("swim", true, swimTimeScalingAnimation);
                    // The swim phase lasts the clip duration times coefSwimDistance; for example,
                    // a 2 s clip with coefficient 3 swims for 6 s before WAVE.
                    swimTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("swim").duration * coefSwimDistance;
                    break;
            }
          case GIRLFISH_STATE.WAVE:
            {
					speedDefault = speedWave;

                    isMoving    = true;
                    setSkeletonAnimation("circle", true, waveTimeScalingAnimation);
                    // The circle phase is timed the same way, using its own clip and
                    // coefWaveDistance.
                    waveTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("circle").duration * coefWaveDistance;
                    break;
            }
        }
    }

    void doUpdateSwim() {
        if (currentState == GIRLFISH_STATE.SWIM) {
            // SetState is the only place the timers are refilled, so a new state begins counting
            // on the following frame.
            swimTimeout -= Time.deltaTime;

            if (swimTimeout <= 0f) {
                SetState(GIRLFISH_STATE.WAVE);
            }
        }
    }

    void doUpdateWave() {
        if (currentState == GIRLFISH_STATE.WAVE) {
            waveTimeout -= Time.deltaTime;

            if (waveTimeout <= 0.0f) {
                SetState(GIRLFISH_STATE.SWIM);
            }
        }
    }

    private void startAction()
    {
        Menu menu = FindObjectOfType<Menu>();
        if (menu != null)
        {
            // The coroutine runs until its first yield, placing the fish at the left position
            // before SWIM sets speed and animation.
            moveToRight(gameObject, menu.LeftPersonagePosition.transform.position, menu.RightPersonagePosition.transform.position);
            SetState(GIRLFISH_STATE.SWIM);     
        }
        else
        {
            Debug.LogError("Menu is not found from Girl");
        }
    }

    private void OnDirectionChanged()
    {
        // Each OnDestinationComplete event starts a fresh swim phase.
        SetState(GIRLFISH_STATE.SWIM);
    }
}
