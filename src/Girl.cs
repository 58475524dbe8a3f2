/*
 * Drives a girl character that runs right across the menu and stops now and then for a catch or
 * stand animation. Start launches the base move coroutine from the menu's left character position
 * to its right one, then enters RUN. Each frame, Update counts down the current state's timer.
 * When a run ends, CATCH or STAND is picked at random; when either of those ends, she runs again.
 * When OnDestinationComplete fires, she is put back into RUN with a fresh timer.
 */
using UnityEngine;

public class Girl : PersonageBase
{
    private enum GIRL_STATE
    {
        CATCH,
        RUN,
        STAND
    }

    private GIRL_STATE currentState = GIRL_STATE.RUN;
    private GIRL_STATE previousState = GIRL_STATE.RUN;

    private float catchTimeout;
    private float runTimeout;
    private float standTimeout;
    private float runTime;


    [SerializeField]
    private float speedRun = 2f;
    [SerializeField]
    private float catchTimeScalingAnimation  = 1f;
    [SerializeField]
    private float runTimeScalingAnimation    = 1f;
    [SerializeField]
    private float standTimeScalingAnimation  = 1f;
    [SerializeField]
    private float coefRunDistance = 3f;
  
    
    // Use this for initialization
    void Start()
    {
        base.Start();
		startAction();
		OnDestinationComplete.AddListener(OnDirectionChanged);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState) {
            case GIRL_STATE.RUN:
            {
                doUpdateRun();
                break;
            }
            case GIRL_STATE.CATCH:
            {
                doUpdateCatch();
                break;
            }
            case GIRL_STATE.STAND:
            {
                doUpdateStand();
                break;
            }
        }
    }

    void SetState (GIRL_STATE newState) {
        previousState   = currentState;
        currentState    = newState;

        switch (currentState) {
            case GIRL_STATE.CATCH: 
            {  
                // Catch and stand both hold the girl in place while their clip plays.
                isMoving    = false;

                setSkeletonAnimation("catch_anim", true, catchTimeScalingAnimation);
                // The timer holds the full clip length; doUpdateCatch ends the state defaultMix
                // seconds early so the next animation blends over the end of this one.
                catchTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("catch_anim").duration;
                break;
            }

            case GIRL_STATE.STAND: {
                    isMoving    = false;
                    // The stand clip plays once instead of looping.
                    setSkeletonAnimation("stand_anim", false, standTimeScalingAnimation);
                    standTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("stand_anim").duration;
                    break;
            }

            case GIRL_STATE.RUN: {
                    speedDefault    = speedRun;
                    // RUN turns movement on at once, together with the run speed.
                    isMoving        = true;

                    setSkeletonAnimation("run_anim", true, runTimeScalingAnimation);
                    // Running lasts the run clip times coefRunDistance; for example, 0.8 s × 3
                    // gives 2.4 s before a standing action.
                    runTimeout      = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("run_anim").duration * coefRunDistance;
                    runTime         = runTimeout;
                    break;
            }
        }
    }

    void doUpdateCatch() {
        if(currentState == GIRL_STATE.CATCH) {
            catchTimeout -= Time.deltaTime;
            // For example, a 1.2 s catch clip with defaultMix 0.2 returns to RUN after 1.0 s. If
            // defaultMix is longer than the clip, RUN starts on the first frame.
            if(catchTimeout - animation.skeletonDataAsset.defaultMix <= 0.0f) {
                SetState(GIRL_STATE.RUN);
            }
        }
    }

    void doUpdateStand() {
        if(currentState == GIRL_STATE.STAND) {
            standTimeout -= Time.deltaTime;
            // Same early exit as catch, timed from the stand clip.
            if(standTimeout - animation.skeletonDataAsset.defaultMix <= 0.0f) {
                SetState(GIRL_STATE.RUN);
            }
        }
    }

    void doUpdateRun() {
        if (currentState == GIRL_STATE.RUN) {
            runTimeout -= Time.deltaTime;
            if(runTimeout <= 0) {
                // RUN is entered again only from catch, stand, startAction or
                // OnDestinationComplete.
                randomPlaceAction();
            }
        }
    }

    private void randomPlaceAction() {
        float prob = Random.Range(0f, 1f);
        // Values below 0.5 give CATCH and the rest give STAND, so the two are about equally
        // likely.
        if ( prob < 0.5f) {
            SetState(GIRL_STATE.CATCH);
        }
        else {
            SetState(GIRL_STATE.STAND);
        }
    }
    

    private void startAction() {
        Menu menu = FindObjectOfType<Menu>();
        if (menu != null) {
            // The base coroutine puts her at the left position and sets isMoving before RUN picks
            // her speed and animation.
            moveToRight(gameObject, menu.LeftPersonagePosition.transform.position, menu.RightPersonagePosition.transform.position);
            SetState(GIRL_STATE.RUN);     
        }
        else {
            Debug.LogError("Menu is not found from Girl");
        }
    }

    private void OnDirectionChanged() {
        // Restarts the run with a full timer when OnDestinationComplete fires.
        SetState(GIRL_STATE.RUN);
    }
}
