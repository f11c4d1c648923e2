/*
 * Moves a CharacterController up and down with a timed jump and a custom fall curve. Pressing J
 * while grounded starts a rise whose upward speed is jumpSpeed times 1 - t^Power; when that
 * reaches zero the jump ends and the fall speed becomes jumpSpeed times t^Power, with t counted
 * from the end of the rise or the last grounded frame.
 */
using UnityEngine;

public class JumpingScript : MonoBehaviour
{
    public float jumpSpeed;
    CharacterController chrCntrl;
    // Use this for initialization
    void Start()
    {
        chrCntrl = GetComponent<CharacterController>();
        TimeGravitytoBeActivated = Time.time;
    }
    bool jumped;
    float jH;
    float TimeStarted;
    float TimeGravitytoBeActivated;
    public float Power = 1;
    float CustomCurveFunction(float x)
    {
        return Mathf.Pow(x, Power);
    }
    float CustomCurveFunction2(float x)
    {
        return 1 - Mathf.Pow(x, Power);
    }
    public AnimationCurve MovementCurve;
    float totalGone;
    float Velocity;
    // Update is called once per frame
    void Update()
    {
        Vector3 Direction = Vector3.zero;

        print(jumped);

        if (jumped)
        {
            // With Power 1 and jumpSpeed 5 the speed is 5 at t = 0, 2.5 at t = 0.5 and 0 at t = 1,
            // so with any positive Power the rise lasts one second.
            float ForceFactor = CustomCurveFunction2(Time.time - TimeStarted) * jumpSpeed;
            Direction.y = ForceFactor;
            print(Time.time - TimeStarted + " , " + ForceFactor);
            if (ForceFactor <= 0)
            {
                jumped = false;
                TimeGravitytoBeActivated = Time.time;
            }
        }

        // Landing restarts the fall timer, so the next fall begins slowly; a jump still rising is
        // not ended by the ground it leaves.
        if (chrCntrl.isGrounded && !jumped)
        {
            jumped = false;
            totalGone = 0;
            Velocity = 0;
            TimeGravitytoBeActivated = Time.time;
        }
        else
        {
            if (!jumped)
            {
                // The fall speed has no cap: with Power 2 it is four times jumpSpeed after two
                // seconds.
                float ForceFactor = -CustomCurveFunction(Time.time - TimeGravitytoBeActivated) * jumpSpeed;
                Direction.y = ForceFactor;
            }

        }
        if (AIS.InputX.GetKeyDown(KeyCode.J))
        {
            // A jump starts only from the ground; its upward speed is first applied next frame,
            // because Direction was already set above.
            if (chrCntrl.isGrounded)
            {
                jumped = true;
                TimeStarted = Time.time;
            }
        }
        // Direction holds speeds, so scaling by deltaTime turns them into this frame's
        // displacement.
        chrCntrl.Move(Direction * Time.deltaTime);
    }
}
