/*
 * Moves a pursuer through a queue of world points toward the player's character, and shows which
 * kind of pig it carries once it makes a catch. AddRoutePoint feeds the queue and SetupRun
 * restarts a run from the first active room. Each frame, OnGameUpdate moves toward the queue head,
 * dequeues it on arrival, and chases the current character directly when the queue is empty.
 * FreezePosition and UnfreezePosition toggle the inherited isCought flag, which halts movement;
 * points added while frozen hide the pursuer until SetupRun succeeds with no IceBlock powerup
 * active. Once coughtPig is set, the pursuer only turns to face away from the camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Butcher
/// </summary>
public class CharacterEnemy : Character
{
    public bool isRunning;
    /// <summary>
    /// Once true, OnGameUpdate skips all movement and only rotates; RunBackWithPig and
    /// StopAndBeAngry set it, SetupRun and Reset clear it.
    /// </summary>
    public bool coughtPig;
    /// <summary>
    /// Set when a point arrives while isCought is true; it makes the next AddRoutePoint or SetupRun
    /// try to restart the run.
    /// </summary>
    public bool waitForPowerupOff;

    /// <summary>
    /// The head is the current target; the last remaining point is approached differently from the
    /// points before it.
    /// </summary>
    public Queue<Vector3> routePoints;

    public Animator _Animator;

    public Transform FreeHand;

    public GameObject[] stylishPig;
    public GameObject[] farmPig;
    public GameObject[] badPig;
    public GameObject[] superPig;

    private Vector3 targetPos;
    private bool hasReachedTarget;

    [HideInInspector]
    private float butcherSpeedSlow = 2f;

    /// <summary>
    /// Units per second toward the last point while it is more than 8 units away.
    /// </summary>
    private float butcherSpeedFast = 25f;

    /// <summary>
    /// Decays back to 1.0 in OnGameUpdate, and values above 1.0 are pushed to the Animator there.
    /// </summary>
    private float currentAnimationSpeed = 1.0f;

    public bool HasAvailableRoute
    {
        get
        {
            if (routePoints.Count > 0)
                return true;

            return false;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        routePoints = new Queue<Vector3>();
    }

    void Start()
    {
        PlayAnimationRun();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnGameUpdate()
    {
        base.OnGameUpdate();

        // This check comes before the pause test, so the facing keeps updating while paused;
        // forward is set along the camera-to-butcher direction, yaw only.
        if (coughtPig)
        {
            var v = this.transform.position - Game.EnvironmentGame.CameraGame.CameraObj.transform.position;
            var q = Quaternion.LookRotation(v, Vector3.up);
            var e = q.eulerAngles;
            e.x = 0f;
            e.z = 0f;
            this.transform.eulerAngles = e;
            return;
        }

        if (Game.EnvironmentGame.GameIsPaused)
            return;

        // Eases a boosted animation back to normal at 1.25 per second, so 3.0 reaches 1.0 after
        // 1.6 s; FreezePosition's 0.0 never enters this branch because it is not above 1.0.
        if (!isCought && movementDelay <= 0 && currentAnimationSpeed > 1.0f)
        {
            currentAnimationSpeed -= Time.deltaTime * 1.25f;

            if (currentAnimationSpeed < 1.0f)
                currentAnimationSpeed = 1.0f;

            _Animator.speed = currentAnimationSpeed;
        }

        if (!isCought)
        {
            if (HasAvailableRoute)
            {
                if (!hasReachedTarget)
                {
                    float distance = Vector3.Distance(transform.position, targetPos);

                    // Arrival threshold: within 0.01 units the point counts as reached and is
                    // dequeued.
                    if (distance > 0.01f)
                    {
                        // While more points are queued, intermediate points are passed through
                        // quickly; only the final point uses the speed-based approach.
                        if (routePoints.Count > 1)
                        {
                            MoveToFast();
                        }
                        else
                        {
                            // Far from the last point it closes at a constant 25 units/s, then
                            // switches to an easing approach once within 8 units.
                            if (distance > 8.0f)
                            {
                                MoveToInFastSpeed();
                            }
                            else
                            {
                                MoveToInNormalSpeed();
                            }
                        }
                    }
                    else
                    {
                        OnReachedRoutePoint();
                    }
                }

                // Runs every frame after movement and re-reads the queue head, so points added or
                // dequeued this frame become the target and the rotation is refreshed.
                FindNewRoute();
            }
            else
            {
                // Empty queue: walk straight at the current character at butcherSpeedSlow.
                MoveToWhenNoRoute();
            }
        }
    }
    public bool specialSlowMode = false;

    void MoveToInFastSpeed()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetPos, butcherSpeedFast * Time.deltaTime);
    }

    void MoveToInNormalSpeed()
    {
        var currentSpeed = 0.0f;

        // Each frame covers a fraction of the remaining gap (speed times deltaTime), so motion
        // slows as the point nears; specialSlowMode replaces the environment multiplier with 0.3.
        currentSpeed = specialSlowMode ? 0.3f : Game.EnvironmentGame.butcherSpeedMultiplier;

        transform.position = Vector3.Lerp(transform.position, targetPos, currentSpeed * Time.deltaTime);
    }

    void MoveToWhenNoRoute()
    {
        transform.position = Vector3.MoveTowards(transform.position, Game.EnvironmentGame.CurrentCharacter.transform.position, butcherSpeedSlow * Time.deltaTime);
    }

    /// <summary>
    /// Moves 70% of the remaining gap per frame whatever the deltaTime: 10 units away leaves 3,
    /// then 0.9, and under 0.01 after six frames. It also forces the 3.0 animation boost each frame
    /// this branch runs.
    /// </summary>
    void MoveToFast()
    {
        transform.position = Vector3.Lerp(transform.position, targetPos, 0.7f);

        currentAnimationSpeed = 3.0f;
    }

    /// <summary>
    /// Hides the butcher and reparents it under the room parent at the parent's origin, since the
    /// local zero is applied last; catch, freeze and route state are cleared.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(false);
        transform.SetParent(Game.EnvironmentGame.RoomParent.transform);

        transform.position = Vector3.zero;
        transform.localPosition = Vector3.zero;

        isCought = false;
        _Animator.speed = 1.0f;

        isRunning = false;
        waitForPowerupOff = false;

        routePoints.Clear();
        coughtPig = false;
    }

    public void Deactivate()
    {
        isRunning = false;
        gameObject.SetActive(false);
    }

    public void AddRoutePoint(Vector3 point)
    {
        // Must run before the enqueue: a successful SetupRun clears the queue, so the new point
        // lands after the pig's position instead of being wiped.
        CheckConditions();

        routePoints.Enqueue(point);
    }

    void CheckConditions()
    {
        if (waitForPowerupOff)
        {
            SetupRun();
        }
        
        // Still frozen, either with no pending restart or with IceBlock still active: remember to
        // restart later and hide; the point below is still enqueued and is cleared if SetupRun
        // later restarts.
        if (isCought)
        {
            waitForPowerupOff = true;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the head as the target without dequeuing it; does nothing on an empty queue.
    /// </summary>
    public void FindNewRoute()
    {
        if (routePoints.Count > 0)
        {
            hasReachedTarget = false;
            targetPos = routePoints.Peek();

            SetRotation(targetPos);
        }
    }

    public void OnReachedRoutePoint()
    {
        hasReachedTarget = true;

        // Removes the reached point; if another remains it becomes the target at once, otherwise
        // the butcher re-faces the point just reached and the empty queue switches it to direct
        // chasing.
        routePoints.Dequeue();

        if (routePoints.Count > 0)
        {
            hasReachedTarget = false;
            targetPos = routePoints.Peek();
            SetRotation(targetPos);
        }
        else
        {
            SetRotation(targetPos);
        }
    }

    public void HandsCollidedWithDoor()
    {
        SetFastAnimation();
    }

    /// <summary>
    /// Restarts a run: it targets the current character's position, teleports to step 0 of the
    /// first active room and shows the butcher, unless a deferred restart is still blocked.
    /// </summary>
    public void SetupRun()
    {
        if (waitForPowerupOff)
        {
            // A deferred restart stays pending while IceBlock is the active powerup, and nothing
            // else changes.
            if (Game.HUD.GameHud.timerCtrl.activePowerup == PowerupType.IceBlock)
                return;

            waitForPowerupOff = false;
            // The points that came while frozen are stale; the run restarts from the pig.
            routePoints.Clear();
        }

        isCought = false;

        PlayAnimationRun();
        // Vector3 is a struct, so this stores the character's position at this moment; following
        // later movement needs more AddRoutePoint calls.
        routePoints.Enqueue(Game.EnvironmentGame.CurrentCharacter.transform.position);
        transform.position = Game.EnvironmentGame.RoomController.ActiveRooms[0].GetTargetStepPosition(0);

        hasReachedTarget = false;
        isRunning = true;
        isCought = false;

        targetPos = routePoints.Peek();

        gameObject.SetActive(true);

        coughtPig = false;

        specialSlowMode = false;

        SetRotation(targetPos);
    }

    /// <summary>
    /// Only stores the value; OnGameUpdate applies it to the Animator on the next update where the
    /// butcher is not frozen and movementDelay is not positive.
    /// </summary>
    public void SetFastAnimation()
    {
        currentAnimationSpeed = 3.0f;
    }

    /// <summary>
    /// isCought stops all route movement in OnGameUpdate, and the 0.0 speed holds because the decay
    /// branch only acts above 1.0.
    /// </summary>
    public void FreezePosition()
    {
        currentAnimationSpeed = 0.0f;
        _Animator.speed = 0.0f;

        isCought = true;
    }

    public void UnfreezePosition()
    {
        currentAnimationSpeed = 1.0f;
        _Animator.speed = 1.0f;

        isCought = false;
    }

    /// <summary>
    /// Turns on yaw only, so the forward axis points from the given position toward the butcher.
    /// </summary>
    public void SetRotation(Vector3 position)
    {
        var v = this.transform.position - position;
        var q = Quaternion.LookRotation(v, Vector3.up);
        var e = q.eulerAngles;
        e.x = 0f;
        e.z = 0f;
        this.transform.eulerAngles = e;
    }

    /// <summary>
    /// From now on OnGameUpdate only rotates; the carried pig model matches the current character's
    /// type.
    /// </summary>
    public void RunBackWithPig()
    {
        coughtPig = true;

        PlayAnimationRunWithPig();
    }

    public void StopAndBeAngry()
    {
        coughtPig = true;

        DisableCatchedPigs();

        PlayAnimationAngry();
    }

    /// <summary>
    /// Hides any carried pig and sets the Animator's State parameter back to 0.
    /// </summary>
    public void PlayAnimationRun()
    {
        DisableCatchedPigs();

        _Animator.SetInteger("State", 0);
    }

    public void PlayAnimationRunWithPig()
    {
        EnableCatchedPigByType(Game.EnvironmentGame.CurrentCharacter);

        _Animator.SetTrigger("Catched");
        _Animator.speed = 1f;
    }

    public void PlayAnimationAngry()
    {
        _Animator.SetTrigger("Angry");
        _Animator.speed = 1f;
    }

    /// <summary>
    /// Shows only the array that matches the runtime type and hides the other three; a character of
    /// any other type changes nothing.
    /// </summary>
    public void EnableCatchedPigByType(Character c)
    {
        if (c is CharacterBadPig)
        {
            for (int i = 0; i < stylishPig.Length; i++)
            {
                stylishPig[i].SetActive(false);
            }
            for (int i = 0; i < farmPig.Length; i++)
            {
                farmPig[i].SetActive(false);
            }
            for (int i = 0; i < badPig.Length; i++)
            {
                badPig[i].SetActive(true);
            }
            for (int i = 0; i < superPig.Length; i++)
            {
                superPig[i].SetActive(false);
            }
        }
        else if (c is CharacterFarmPig)
        {
            for (int i = 0; i < stylishPig.Length; i++)
            {
                stylishPig[i].SetActive(false);
            }
            for (int i = 0; i < farmPig.Length; i++)
            {
                farmPig[i].SetActive(true);
            }
            for (int i = 0; i < badPig.Length; i++)
            {
                badPig[i].SetActive(false);
            }
            for (int i = 0; i < superPig.Length; i++)
            {
                superPig[i].SetActive(false);
            }
        }
        else if (c is CharacterSuperPig)
        {
            for (int i = 0; i < stylishPig.Length; i++)
            {
                stylishPig[i].SetActive(false);
            }
            for (int i = 0; i < farmPig.Length; i++)
            {
                farmPig[i].SetActive(false);
            }
            for (int i = 0; i < badPig.Length; i++)
            {
                badPig[i].SetActive(false);
            }
            for (int i = 0; i < superPig.Length; i++)
            {
                superPig[i].SetActive(true);
            }
        }
        else if (c is CharacterStylishPig)
        {
            for (int i = 0; i < stylishPig.Length; i++)
            {
                stylishPig[i].SetActive(true);
            }
            for (int i = 0; i < farmPig.Length; i++)
            {
                farmPig[i].SetActive(false);
            }
            for (int i = 0; i < badPig.Length; i++)
            {
                badPig[i].SetActive(false);
            }
            for (int i = 0; i < superPig.Length; i++)
            {
                superPig[i].SetActive(false);
            }
        }
    }

    public void DisableCatchedPigs()
    {
        for (int i = 0; i < stylishPig.Length; i++)
        {
            stylishPig[i].SetActive(false);
        }
        for (int i = 0; i < farmPig.Length; i++)
        {
            farmPig[i].SetActive(false);
        }
        for (int i = 0; i < badPig.Length; i++)
        {
            badPig[i].SetActive(false);
        }
        for (int i = 0; i < superPig.Length; i++)
        {
            superPig[i].SetActive(false);
        }
    }

    public override DeathReason GetDeathReason()
    {
        return DeathReason.Butcher;
    }
}
