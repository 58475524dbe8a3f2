/*
 * Drives a mermaid character that crosses the menu to the right. She swims for a set time, then
 * stops for a one-shot wheel animation before swimming again. Start launches the base move
 * coroutine, shifts the object a tiny step left of the start point, and enters SWIM. Update counts
 * down the current state's timer. randomPlaceAction only ever picks WHEEL. WHEEL and CATCH both
 * return to SWIM after their full clip length, with no allowance for the mix.
 * OnDestinationComplete resets her to SWIM.
 */
using UnityEngine;

public class Mermaid : PersonageBase
{
    private enum MERMAID_STATE
    {
        CATCH,
        SWIM,
        WHEEL
    }

    private MERMAID_STATE currentState  = MERMAID_STATE.SWIM;
    private MERMAID_STATE previousState = MERMAID_STATE.SWIM;

    private float catchTimeout;
    private float swimTimeout;
    private float wheelTimeout;
    private float swimTime;

    [SerializeField]
    private float speedSwim = 2f;
    [SerializeField]
    private float catchTimeScalingAnimation = 1f;
    [SerializeField]
    private float swimTimeScalingAnimation = 1f;
    [SerializeField]
    private float wheelTimeScalingAnimation = 1f;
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
            case MERMAID_STATE.SWIM:
            {
                doUpdateSweem();
                break;
            }
            case MERMAID_STATE.CATCH:
            {
                doUpdateCatch();
                break;
            }
            case MERMAID_STATE.WHEEL:
            {
                doUpdateWheel();
                break;
            }
        }
    }


    private void SetState (MERMAID_STATE newState) {
        previousState   = currentState;
        currentState    = newState;

        switch (currentState) {
            case MERMAID_STATE.CATCH: 
            {
                // CATCH stops movement and loops its clip for one clip length.
                isMoving    = false;
                setSkeletonAnimation("catch_anim", true, catchTimeScalingAnimation);
                catchTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("catch_anim").duration;
                break;
            }

            case MERMAID_STATE.WHEEL: {
                isMoving    = false;
                // WHEEL plays once while the base coroutine waits in place; the SWIM state sets
                // isMoving again afterwards.
                setSkeletonAnimation("wheel_anim", false, wheelTimeScalingAnimation);
                wheelTimeout = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("wheel_anim").duration;
                break;
            }

            case MERMAID_STATE.SWIM: 
            {
                speedDefault = speedSwim;
                isMoving    = true;
                setSkeletonAnimation("swim_anim", true, swimTimeScalingAnimation);
                // Swim time is the clip duration times coefRunDistance; a 2 s clip with
                // coefficient 3 swims for 6 s.
                swimTimeout  = animation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("swim_anim").duration * coefRunDistance;
                swimTime     = swimTimeout;
                break;
            }
        }
    }

    void doUpdateCatch() {
        if (currentState == MERMAID_STATE.CATCH) {
            catchTimeout -= Time.deltaTime;
            // The state switches only after the whole clip length has run down.
            if (catchTimeout <= 0)
            {
                SetState(MERMAID_STATE.SWIM);
            }
        }
    }

    void doUpdateWheel() {
        if (currentState == MERMAID_STATE.WHEEL) {
            wheelTimeout -= Time.deltaTime;
            // Waits for the entire wheel clip before she swims again.
            if(wheelTimeout <= 0) {
                SetState(MERMAID_STATE.SWIM);
            }
        }
    }

    void doUpdateSweem() {
        if (currentState == MERMAID_STATE.SWIM) {
            swimTimeout -= Time.deltaTime;
            if (swimTimeout <= 0)
            {
                // Once the swim time runs out, she stops for a standing animation.
                randomPlaceAction();
            }
        }
    }

    private void randomPlaceAction()
    {
        // This only ever chooses WHEEL.
        SetState(MERMAID_STATE.WHEEL);
    }
    
    private void cheat(){        
        // Moves the object 0.000001 units left of where it stands, keeping y and z.
        Vector3 newPos = new Vector3(gameObject.transform.position.x - 0.000001f, gameObject.transform.position.y, gameObject.transform.position.z);
        gameObject.transform.position = newPos;
    }


    private void startAction()
    {
        Menu menu = FindObjectOfType<Menu>();
        if (menu != null)
        {
            moveToRight(gameObject, menu.LeftPersonagePosition.transform.position, menu.RightPersonagePosition.transform.position);
            // This runs after moveToRight has placed the object at the start point, so the shift
            // is measured from that point.
            cheat();
            SetState(MERMAID_STATE.SWIM);     
        }
        else
        {
            Debug.LogError("Menu is not found from Mermaid");
        }
    }

    private void OnDirectionChanged()
    {
			// Restarts swimming with a full timer when OnDestinationComplete fires.
			SetState(MERMAID_STATE.SWIM);
    }
}
