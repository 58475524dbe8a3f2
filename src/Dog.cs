/*
 * Drives a dog character that crosses the menu to the right, alternating between moving states
 * (RUN, WALK) and standing states (SNIFF, SEAT) on timers. Start launches the base move coroutine
 * and enters RUN. Update then calls the countdown for the current state, and each countdown hands
 * over to a random state of the other group when its time runs out. Standing states end defaultMix
 * seconds before their clip ends. Moving states switch isMoving on and off inside their timer
 * window, so the dog only travels while the run or walk animation is fully showing. When
 * OnDestinationComplete fires, the dog goes back to RUN.
 */
using UnityEngine;

public class Dog : PersonageBase
{
    private enum DOG_STATE
    {
        SNIFF,
        SEAT,
        RUN,
        WALK
    }

    /// <summary>
    /// The dog starts in RUN, matching the state that startAction sets.
    /// </summary>
    private DOG_STATE currentState  = DOG_STATE.RUN;
    private DOG_STATE previousState = DOG_STATE.RUN;

    private float sniffTimeout;
    private float seatTimeout;
    private float runTimeout;
    private float walkTimeout;
    private float walkTime;
    private float runTime;

    [SerializeField]
    private float speedWalk                = 1.5f;
    [SerializeField]
    private float speedRun                 = 2f;  
    [SerializeField]
    private float sniffTimeScalingAnimation = 1f;
    [SerializeField]
    private float seatTimeScalingAnimation  = 1f;
    [SerializeField]
    private float runTimeScalingAnimation   = 1.2f;
    [SerializeField]
    private float walkTimeScalingAnimation  = 1f;
    [SerializeField]
    private float coefRunDistance           = 3f;
   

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
            case DOG_STATE.RUN:
            {
                doUpdateRun();
                break;
            }
            case DOG_STATE.SEAT:
            {
                doUpdateSeat();
                break;
            }
            case DOG_STATE.SNIFF:
            {
                doUpdateSniff();
                break;
            }
            case DOG_STATE.WALK:
            {
                doUpdateWalk();
                break;
            }
        }
    }
    private void SetState (DOG_STATE newState) {
        previousState   = currentState;
        currentState    = newState;

        switch (currentState) {
            case DOG_STATE.SNIFF:
            {
                isMoving    = false;
                setSkeletonAnimation("bow", true, sniffTimeScalingAnimation);
                // The timer holds the full clip length; doUpdateSniff subtracts defaultMix, so the
                // blend into the next animation overlaps the end of this clip.
                sniffTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("bow").duration;
                break;
            }
            case DOG_STATE.SEAT:
            {
                isMoving    = false;
                // The tail clip plays once instead of looping, and the dog stays in place while it
                // does.
                setSkeletonAnimation("tail", false, seatTimeScalingAnimation);
                seatTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("tail").duration;
                break;
            }
            case DOG_STATE.RUN:
            {
					// RUN does not change isMoving here; doUpdateRun turns movement on later,
					// using runTime as the starting value of the countdown.
					speedDefault = speedRun;
                    setSkeletonAnimation("run", true, runTimeScalingAnimation);
                    // Running lasts the run clip times coefRunDistance.
                    runTimeout  = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("run").duration * coefRunDistance;
                    runTime     = runTimeout;
                    break;
            }
            case DOG_STATE.WALK:
            {
					speedDefault = speedWalk;
                    setSkeletonAnimation("walk", true, walkTimeScalingAnimation);
                    // Walking lasts a single clip length, because no distance coefficient is
                    // applied.
                    walkTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("walk").duration;
                    walkTime    = walkTimeout;
                    break;
            }
        }
    }

    void doUpdateSniff()
    {
        if (currentState == DOG_STATE.SNIFF)
        {
            sniffTimeout -= Time.deltaTime;
            // For example, a 2 s bow clip with defaultMix 0.2 hands over after 1.8 s. If
            // defaultMix is longer than the clip, the switch happens on the first frame.
            if (sniffTimeout - animation.skeletonDataAsset.defaultMix <= 0.0f)
            {
                randomWalkRun();
            }
        }
    }

    void doUpdateSeat()
    {
        if (currentState == DOG_STATE.SEAT)
        {
            seatTimeout -= Time.deltaTime;
            // Same early exit as sniffing, timed from the tail clip.
            if (seatTimeout - animation.skeletonDataAsset.defaultMix <= 0.0f)
            {
                randomWalkRun();
            }
        }
    }

    void doUpdateRun()
    {
        if (currentState == DOG_STATE.RUN)
        {
            runTimeout -= Time.deltaTime;
            // With a 1 s run clip, coefficient 3 and defaultMix 0.2, runTimeout starts at 3. The
            // dog moves while the timer lies between 2.9 and 0.1, stands for the last 0.1 s, and
            // at 0 picks sniff or seat.
            if (runTimeout <= 0)
            {
                randomPlaceAction();
            }
            else if (runTimeout < runTime - animation.skeletonDataAsset.defaultMix / 2 && runTimeout > animation.skeletonDataAsset.defaultMix /2)
            {
                isMoving = true; //анимация запускается чуть раньше и если она запускается до того как кончилась анимация =
                //собачка проигрывает бег стоя на месте, когда она закончилась то начинает бежать => для исправления этого бага     
                //собачка начинает бежать когда по таймеру закончилась анимация 
            }
            else if (runTimeout <= animation.skeletonDataAsset.defaultMix / 2)
            {
                // Holds the dog still for the last half of the mix time before the timer ends.
                isMoving = false;
            }
        }
    }

    void doUpdateWalk()
    {
        if (currentState == DOG_STATE.WALK)
        {
            walkTimeout -= Time.deltaTime;
            // Walking follows the same window as running, but over one walk clip length.
            if (walkTimeout <= 0)
            {
                randomPlaceAction();
            }
            else if (walkTimeout < walkTime - animation.skeletonDataAsset.defaultMix / 2 && walkTimeout > animation.skeletonDataAsset.defaultMix / 2)
            {
                isMoving = true; //анимация запускается чуть раньше и если она запускается до того как кончилась анимация =
                //собачка проигрывает бег стоя на месте, когда она закончилась то начинает бежать => для исправления этого бага     
                //собачка начинает бежать когда по таймеру закончилась анимация 
            }
            else if (walkTimeout <= animation.skeletonDataAsset.defaultMix / 2)
            {
                isMoving = false;
            }   
        }
    }

    private void randomWalkRun()
    {
        // Values below 0.5 give WALK and the rest give RUN, including 0.5 itself, so the two are
        // about equally likely.
        float prob = Random.Range(0f, 1f);
        if ( prob < 0.5f)
        {
            SetState(DOG_STATE.WALK);
        }
        else
        {
            SetState(DOG_STATE.RUN);
        }
    }

    private void randomPlaceAction()
    {
        // Values below 0.5 give SNIFF and the rest give SEAT.
        float prob = Random.Range(0f, 1f);
        if ( prob < 0.5f)
        {
            SetState(DOG_STATE.SNIFF);
        }
        else
        {
            SetState(DOG_STATE.SEAT);
        }
    }

    private void startAction()
    {
        Menu menu = FindObjectOfType<Menu>();
        if (menu != null)
        {
            // The coroutine's first step sets isMoving true, so the first run moves at once. Runs
            // entered later from SNIFF or SEAT stay still until the timer window opens.
            moveToRight(gameObject, menu.LeftPersonagePosition.transform.position, menu.RightPersonagePosition.transform.position);
            SetState(DOG_STATE.RUN);
        }
        else
        {
            Debug.LogError("Menu is not found from Dog");
        }
    }

    private void OnDirectionChanged()
    {
        // Restarts the run timer when OnDestinationComplete fires but leaves isMoving as it is.
        SetState(DOG_STATE.RUN);
    }
}
