/*
 * Drives the player character: each game update moves it toward a target set by SetTarget, with an
 * ease-in speed ramp, an optional slowdown near the end and a snap on arrival, or slides it back
 * to the last safe position. Trigger contacts are routed by the hit object's type to handlers on
 * Game.EnvironmentGame. Death visuals are chosen by obstacle type and game theme. Animations go
 * through PigAnimator via a State integer and triggers, and the five Effect fields are stopped on
 * enable and on reset. The special flag set by SetSpecialState decides which run animation
 * SetTarget plays and whether arrival switches to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterPlayer : Character
{
    public CharacterMeshMaterialPlayer MeshMaterialPlayer;
    public Animator PigAnimator;
    public GameObject OffsetObj;
    public Effect Eletricity;
    public Effect Fire;
    public Effect Magnet;
    public Effect Shield;
    public Effect Frozen;

    public static float smallScale = 0.65f;
    public static float bigScale = 0.9f;

    /// <summary>
    /// Written only by SetSpecialState; SetTarget and OnCharacterReachedMiddle read it to keep the
    /// powerup run animation playing instead of the plain run or idle.
    /// </summary>
    bool isSpecialActivated = false;

    /// <summary>
    /// Recorded by SetTarget; a closed-door hit reads movementStartRoom to work out the step to
    /// bounce back to.
    /// </summary>
    public Room movementStartRoom;
    public Room movementTargetRoom;
    public int movementTargetStep;
    /// <summary>
    /// Destination of the current move; written by SetTarget, compared against every update and
    /// snapped to on arrival.
    /// </summary>
    protected Vector3 _targetPosition;

    //Last pos
    public Vector3 lastSafePosition;

    protected Vector3 lastDestination;
    /// <summary>
    /// Ease-in factor for speed, from Game.Constants.minStartValue up to 1.0; a value of 1.0 means
    /// full speed from the first moving update.
    /// </summary>
    protected float lerpToSpeedAtStart;
    /// <summary>
    /// Ease-out factor: stays at 1.0 until the slowdown starts, then drops on each update, with
    /// Game.Constants.minEndValue as its floor.
    /// </summary>
    protected float lerpSpeedOffAtEnd;
    protected bool doSpeedOff = false;
    /// <summary>
    /// False while a move is in progress; set true on arrival or by UnsetTarget, which stops the
    /// movement branch in OnGameUpdate.
    /// </summary>
    public bool hasReachedTarget;
    /// <summary>
    /// Latches true once the character is within 1.5 units of the target and is cleared only by
    /// SetTarget, so it stays set for the rest of the move.
    /// </summary>
    protected bool isRightTimeToSlowDown = false;

    /// <summary>
    /// Set by SetPositionByLerp; while true, OnGameUpdate slides back to lastSafePosition instead
    /// of following the target.
    /// </summary>
    [HideInInspector]
    public bool lerpToStartPosition = false;

    protected override void Awake()
    {
        base.Awake();
        // Rebind resets the animator before Idle is played from a random normalized time between 0
        // and 2.4, so separate instances start the clip at different points.
        PigAnimator.Rebind();
        PigAnimator.Play("Idle", 0, Random.Range(0.0f, 2.4f));
    }

    private void OnEnable()
    {
        // Stops all five effects through StopInstant, the same calls ResetAnimator ends with.
        Eletricity.StopInstant();
        Fire.StopInstant();
        Magnet.StopInstant();
        Shield.StopInstant();
        Frozen.StopInstant();
    }

    protected override void OnGameUpdate()
    { 
        // Pause and the caught state freeze all movement here, including the slide back.
        if (Game.EnvironmentGame.GameIsPaused)
        {
            return;
        }

        if (isCought)
        {
            return;
        }

        // The slide back takes priority and returns before target movement runs. At 30 units per
        // second and 60 frames per second it covers 0.5 units a frame. Once within 0.01 it snaps
        // exactly and tells the environment that centering finished.
        if (lerpToStartPosition)
        {
            float currentDistance = Vector3.Distance(transform.position, lastSafePosition);
            if (currentDistance > 0.01f)
            {
                transform.position = Vector3.MoveTowards(transform.position, lastSafePosition, 30.0f * Time.deltaTime);
            }
            else
            {
                lerpToStartPosition = false;
                transform.position = lastSafePosition;
                Game.EnvironmentGame.OnSlowCenteringFinished();
            }
            return;
        }

        if (hasReachedTarget == false)
        {
            // Movement runs until within 0.01 units of _targetPosition. A positive movementDelay
            // is counted down first and holds the character in place.
            float currentDistance = Vector3.Distance(transform.position, _targetPosition);
            if (currentDistance > 0.01f)
            {
                if (movementDelay > 0.0f)
                {
                    movementDelay -= Time.deltaTime;
                }
                else
                {
                    // Ease-in: the factor grows by startAccerlation on each update and is clamped
                    // at 1.0. For example, starting at 0.5 with a step of 0.25, it reaches full
                    // speed after two updates.
                    if (lerpToSpeedAtStart < 1.0f)
                    {
                        lerpToSpeedAtStart += Game.Constants.startAccerlation;

                        if (lerpToSpeedAtStart > 1.0f)
                        {
                            lerpToSpeedAtStart = 1.0f;

                        }

                    }

                    if (currentDistance < 1.5f)
                    {
                        isRightTimeToSlowDown = true;
                    }

                    // The ease-out applies only when SetTarget asked for it and the latch is set.
                    // Otherwise the factor is held at 1.0, so a later slowdown starts from full
                    // speed.
                    if (doSpeedOff && isRightTimeToSlowDown)
                    {
                        if (lerpSpeedOffAtEnd > Game.Constants.minEndValue)
                        {
                            lerpSpeedOffAtEnd -= Game.Constants.endAccerlation;
                        }

                        // Decrementing and then clamping keeps the factor from going below
                        // minEndValue.
                        if(lerpSpeedOffAtEnd < Game.Constants.minEndValue)
                        {
                            lerpSpeedOffAtEnd = Game.Constants.minEndValue;
                        }
                    }
                    else
                    {
                        lerpSpeedOffAtEnd = 1.0f;
                    }
                    
                    lastDestination = _targetPosition;

                    float movementSpeed = 0f;

                    // Mathf.Lerp from 0 scales overall speed by the active factor, clamped to
                    // 0..1. For example, overall speed 8 with factor 0.25 moves at 2 units per
                    // second. While the ease-out applies, it replaces the ease-in factor entirely.
                    if (IsBikerAndSpecialActive == false)
                    {
                        if (doSpeedOff && isRightTimeToSlowDown)
                        {
                            movementSpeed = Mathf.Lerp(0.0f, CharacterOverallSpeed(), lerpSpeedOffAtEnd);
                        }
                        else
                        {
                            movementSpeed = Mathf.Lerp(0.0f, CharacterOverallSpeed(), lerpToSpeedAtStart);
                        }
                    }
                    else
                    {
                        // With IsBikerAndSpecialActive, both ramps are ignored and the character
                        // moves at twice its overall speed.
                        movementSpeed = CharacterOverallSpeed() * 2.0f;
                    }

                    // MoveTowards never passes lastDestination, so a step larger than the
                    // remaining distance ends exactly on it.
                    transform.position = Vector3.MoveTowards(transform.position, lastDestination, movementSpeed * Time.deltaTime);
                }
            }
            else
            {
                // Arrival snaps to the exact target and records it as the safe position that the
                // slide back returns to.
                hasReachedTarget = true;
                transform.position = _targetPosition;
                lastSafePosition = transform.position;
                OnCharacterReachedMiddle();
            }
        }
    }

    protected override void OnMenuUpdate()
    {
        base.OnMenuUpdate();

        // Only the yaw from LookRotation is kept, so the character turns about the vertical axis;
        // CharacterBadPig instances face the profile look point instead.
        if (autoLookAtCamera)
        {
            Transform target;
            if (this is CharacterBadPig)
            {
                target = Game.EnvironmentMenu.lookPointProfile;
            }else{
                target = Game.EnvironmentMenu.lookPoint;
            }

            Vector3 direction = transform.position - target.position;
            Quaternion rot = Quaternion.LookRotation(direction, Vector3.up);
            Vector3 euler = rot.eulerAngles;
            euler.x = 0.0f;
            euler.z = 0.0f;
            transform.eulerAngles = euler;
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (Game.EnvironmentGame.GameIsPaused)
        {
            return;
        }

        // Every trigger entry, whatever its type, is reported first. GetComponent may return null,
        // which fails every is test below and leads to nothing more.
        Game.EnvironmentGame.CollidedWithSomething();
        WorldObject hitObj = other.gameObject.GetComponent<WorldObject>();

        if (hitObj is ElementClosedDoor)
        {
            Game.EnvironmentGame.CameraGame.SkakeCameraFor(0.2f);
            // A closed door bounces the character back inside its start room to that room's step
            // minus one, with ease-in and ease-out both on. For example, roomStep 3 gives the
            // position for step 2. The step recorded by SetTarget stays roomStep.
            int newStep = movementStartRoom.roomStep - 1;
            Vector3 targetStepLocalPos = movementStartRoom.GetTargetStepPosition(newStep);
            SetTarget(movementStartRoom, movementStartRoom, movementStartRoom.roomStep, targetStepLocalPos, true, true);
        }
        else if (hitObj is CharacterEnemy)
        {
            Game.EnvironmentGame.OnPlayerCatchedByButcher(hitObj);
        }
        else if (hitObj is ObstacleCollider)
        {
            ObstacleCollider obsCol = (ObstacleCollider)hitObj;
            Obstacle obs = obsCol.ReferencedObject as Obstacle;
            // Obstacles with collision disabled are passed through without being reported.
            if (!obs.HasCollisionEnabled)
            {
                return;
            }
            Game.EnvironmentGame.OnPlayerCatchedByObstacle(obsCol.ReferencedObject);
        }
        else if (hitObj is ElementCoin)
        {

            Game.EnvironmentGame.OnCoinCollected(hitObj,false);
        }
        else if (hitObj is ElementMagnet)
        {
            Game.EnvironmentGame.OnMagnetCollected(hitObj);
        }
        else if (hitObj is ElementShield)
        {
            Game.EnvironmentGame.OnShieldCollected(hitObj);
        }
        else if (hitObj is ElementCage)
        {
            Game.EnvironmentGame.OnCageCollected(hitObj);
        }
        else if (hitObj is RoomCenterTrigger)
        {
            // Input is accepted only between entering and leaving a room center trigger;
            // OnTriggerExit turns it off again and clears the preselected direction.
            Game.EnvironmentGame.inputEnabled = true;
        }
        else if (hitObj is RoomFinishCollider)
        {
            // Floor finish: pauses the game and plays the purchased trigger on the current
            // character with justAnimation true, so no bike particles appear. It then slows time
            // to 0.75 and hands over to ReactivateGameAfterFloorFinish. An active special ability
            // is ended.
            Game.EnvironmentGame.RoomController.PrimaryRoom.ActivateRoomFinishParticles();
            Game.EnvironmentGame.GameIsPaused = true;
    
            Game.EnvironmentGame.CurrentCharacter.PlayAnimationPurchased(true);
            Time.timeScale = 0.75f;
            Game.EnvironmentGame.ReactivateGameAfterFloorFinish();

            if(Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active)
            {
                Game.HUD.GameHud.SpecialAbility.Deactivate();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exits are handled even while paused, unlike entries.
        WorldObject hitObj = other.gameObject.GetComponent<WorldObject>();
        if (hitObj is RoomCenterTrigger)
        {
            Game.EnvironmentGame.inputEnabled = false;
            Game.EnvironmentGame.preSelectedDirection = Direction.Unknown;
        }
    }

    public void UnsetTarget()
    {
        // Stops movement without snapping to the target or calling OnCharacterReachedMiddle.
        hasReachedTarget = true;
    }

    void ResetEaseIn()
    {
        lerpToSpeedAtStart = Game.Constants.minStartValue;
    }

    public void SetPositionByLerp()
    {
        lerpToStartPosition = true;
    }

    public override void SetTarget(Room start, Room end, int endStep, Vector3 targetPos, bool easeIn, bool easeOut)
    {
        // The base call runs first, then the move state is reset. hasReachedTarget false restarts
        // movement in OnGameUpdate, and easeIn starts the speed ramp at minStartValue instead of
        // 1.0. easeOut only switches doSpeedOff, because both branches reset the end factor to
        // 1.0.
        base.SetTarget(start, end, endStep, targetPos, easeIn, easeOut);
        Debug.Log("Setting target pos : " + targetPos);
        movementStartRoom = start;
        movementTargetRoom = end;
        movementTargetStep = endStep;
        _targetPosition = targetPos;
        hasReachedTarget = false;
        if (easeIn)
        {
            ResetEaseIn();
        }
        else
        {
            lerpToSpeedAtStart = 1.0f;
        }

        if (easeOut)
        {
            lerpSpeedOffAtEnd = 1.0f;
            doSpeedOff = true;
        }
        else
        {
            lerpSpeedOffAtEnd = 1.0f;
            doSpeedOff = false;
        }

        // Clears the slowdown latch left over from the previous move.
        isRightTimeToSlowDown = false;

        if (isSpecialActivated)
        {
            PlayAnimationPowerupRun();
        }
        else
        {
            PlayAnimationRun();
        }

        // SetRotation reads _targetPosition, so it has to run after that field is assigned above.
        SetRotation(targetPos);
    }

    public void SetRotation(Vector3 position)
    {
        // Offsets the target by the game environment's position before computing the direction;
        // only the yaw is kept.
        Vector3 direction = transform.position - (_targetPosition + Game.EnvironmentGame.transform.position);
        Quaternion rot = Quaternion.LookRotation(direction, Vector3.up);
        Vector3 euler = rot.eulerAngles;
        euler.x = 0.0f;
        euler.z = 0.0f;
        transform.eulerAngles = euler;
    }

    protected override void OnCharacterReachedMiddle()
    {
        base.OnCharacterReachedMiddle();

        // In special state, the powerup run keeps playing after arrival.
        if (!isSpecialActivated)
        {
            PlayAnimationIdleGame();
        }
    }

    //ANIMATIONS ----------------------------------------------------
    public void PlayAnimationRun()
    {
        // The animator controller reads the State integer; run, idle, game idle and powerup run
        // each write their own value.
        PigAnimator.SetInteger("State", 1);
        PigAnimator.speed = 1.0f;

    }

    public void PlayAnimationIdle()
    {
        PigAnimator.speed = 1.0f;

        PigAnimator.SetInteger("State", 2);
    }

    public void PlayAnimationIdleGame()
    {
        PigAnimator.speed = 1.0f;
        PigAnimator.SetInteger("State", 0);
    }

    public void PlayAnimationPurchased(bool justAnimation = false)
    {
        // Always fires Purchased; for CharacterBadPig, BikeAction2Particles is also switched on
        // unless justAnimation is true.
        PigAnimator.SetTrigger("Purchased");
        if(this is CharacterBadPig)
        {
            if (!justAnimation)
            {
               (this as CharacterBadPig).BikeAction2Particles.SetActive(true);
            }
        }
    }

    public void PlayAnimationPowerupRun()
    {
        // Leaves both speed and State untouched when layer 0 is already in RunningPowerup.
        if (!PigAnimator.GetCurrentAnimatorStateInfo(0).IsName("RunningPowerup"))
        {
            PigAnimator.speed = 1.0f;
            PigAnimator.SetInteger("State", 3);
        }
    }

    public void PlayAnimationIdleSpecial()
    {
        PigAnimator.speed = 1.0f;
        PigAnimator.SetTrigger("special");

        // For CharacterBadPig, plays the Biker special sound and switches on BikeAction1Particles
        // entries 0 and 1, so that array needs at least two entries.
        if(this is CharacterBadPig)
        {
            Game.Audio.PlayAudio("SpecialAnimations", "Biker");
            for (int i = 0; i < 2; i++)
            {
                (this as CharacterBadPig).BikeAction1Particles[i].SetActive(true);
            }
        }else
        {
            //Normal Pig
        }
    }

    //Call from pig animation clip end
    public void OnJumpFinished()
    {
        PlayAnimationIdle();
        PigAnimator.speed = 1.0f;
    }


    public void PlayFallFront()
    {
        PigAnimator.speed = 1.0f;
        PigAnimator.SetTrigger("FallFront");
    }


    public void PlayDeathPose()
    {
        PigAnimator.speed = 1.0f;
        PigAnimator.SetTrigger("DeathSwing");
    }


    public void PlayFallEletricity()
    {
        // Animator speed 0 freezes the pose while the electricity effect runs; DelayedEletricity
        // hides the visuals 0.5 seconds later.
        PigAnimator.speed = 0.0f;
        Eletricity.Run();
        StartCoroutine(DelayedEletricity());
    }

    public void PlayFallFire()
    {
        PigAnimator.speed = 0.0f;

        Fire.Run();
      
        // PlayFallFront sets the animator speed back to 1.0, so the fall does play while Fire
        // runs.
        PlayFallFront();
        StartCoroutine(DelayedFire());
    }


    IEnumerator DelayedEletricity()
    {
        // Both delayed hides wait 0.5 seconds, then hide only the biker hog visuals for
        // CharacterBadPig and the whole visual for anything else.
        yield return new WaitForSeconds(0.5f);

        if (this is CharacterBadPig)
        {
            DeactivateVisualOnlyBikerHog();
        }
        else
        {
            DeactivateVisual();
        }

    }

    IEnumerator DelayedFire()
    {
        yield return new WaitForSeconds(0.5f);

        if (this is CharacterBadPig)
        {
            DeactivateVisualOnlyBikerHog();
        }
        else
        {
            DeactivateVisual();
        }
    }


    public void PlayDeathAnimation(WorldObject collider)
    {
        // The shadow goes off first in every case. For saw, grinder, electricity, BBQ and the
        // default case, the Christmas theme swaps the visual for a snow explosion. The sound is
        // Snowdie for CharacterSnowman, otherwise Burn for BBQ and Chop for the rest. An enemy or
        // cold steam ignores the theme and plays no sound here.
        DeactivateShadow();

        if (collider is ObstacleSaw)
        {
            if(Game.Manager.Session.gameTheme == GameTheme.Christmas)
            {
                DoChristmasExplosion();
            }else
            {
                // Only the saw plays the fall animation before the pork pieces; the grinder and
                // default cases spawn them without it.
                PlayFallFront();
              
                StartCoroutine(DelayedMeatSpawn());
            }
            

            if(this is CharacterSnowman)
            {
                Game.Audio.PlayAudio("Death", "Snowdie");
            }
            else
            {
                Game.Audio.PlayAudio("Death", "Chop");
            }
        }
        else if (collider is ObstacleGrinder)
        {
            if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
            {
                DoChristmasExplosion();
            }
            else
            {
                StartCoroutine(DelayedMeatSpawn());
            }

            if (this is CharacterSnowman)
            {
                Game.Audio.PlayAudio("Death", "Snowdie");
            }
            else
            {
                Game.Audio.PlayAudio("Death", "Chop");
            }
        }
        else if (collider is ObstacleElectricity)
        {
            if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
            {
                DoChristmasExplosion();
            }
            else
            {
                PlayFallEletricity();
            }

            if (this is CharacterSnowman)
            {
                Game.Audio.PlayAudio("Death", "Snowdie");
            }
            else
            {
                Game.Audio.PlayAudio("Death", "Chop");
            }
        }
        else if (collider is ObstacleBBQ)
        {
            if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
            {
                DoChristmasExplosion();
            }
            else
            {
                PlayFallFire();
            }

            if (this is CharacterSnowman)
            {
                Game.Audio.PlayAudio("Death", "Snowdie");
            }
            else
            {
                Game.Audio.PlayAudio("Death", "Burn");
            }
        }
        else if(collider is CharacterEnemy)
        {
            // Enemy catch: falls, stops and rebinds the animator, hides the character at once and
            // lets the enemy run back with it.
            PlayFallFront();
            PigAnimator.speed = 0.0f;
            PigAnimator.Rebind();

            if(this is CharacterBadPig)
            {
                
                DeactivateVisualOnlyBikerHog();
            }
            else
            {
                DeactivateVisual();
            }
          

            ((CharacterEnemy)collider).RunBackWithPig();
        }
        else if(collider is ObstacleColdSteam)
        {
            // Cold steam freezes the current pose under the Frozen effect and leaves the visuals
            // shown.
            PigAnimator.speed = 0.0f;
            Frozen.Run();
        }
        else
        {
            if (Game.Manager.Session.gameTheme == GameTheme.Christmas)
            {
                DoChristmasExplosion();
            }
            else
            {
                StartCoroutine(DelayedMeatSpawn());
            }

            if (this is CharacterSnowman)
            {
                Game.Audio.PlayAudio("Death", "Snowdie");
            }
            else
            {
                Game.Audio.PlayAudio("Death", "Chop");
            }
        }
    }

    void DoChristmasExplosion()
    {
        StartCoroutine(DelayedSnow());
    }

    IEnumerator DelayedSnow()
    {
        PlayFallFront();
        // Falls at double animator speed while the snow burst plays, then hides the visuals after
        // 0.5 seconds.
        PigAnimator.speed = 2.0f;

        // CharacterSnowman derives from CharacterStylishPig, so both get the snowman explosion;
        // other types get the default one with an extra 2.0f argument.
        if(this is CharacterStylishPig)//Snowman
        {
            ParticleEffect pt = Game.Manager.ActivePrefabs.AllParticleEffects["ChristmasExplosionSnowman"];
            pt.StartAt(transform.position);
        }
        else //Normal Pig
        {
            ParticleEffect pt = Game.Manager.ActivePrefabs.AllParticleEffects["ChristmasExplosionDefault"];
            pt.StartAt(transform.position, 2.0f);
        }

        yield return new WaitForSeconds(0.5f);

        if(this is CharacterBadPig)
        {
            DeactivateVisualOnlyBikerHog();
        }
        else
        {
            DeactivateVisual();
        }
    }



    public void ResetAnimator()
    {
        // Rebinds, picks the menu idle or the in-game idle by the current environment, then stops
        // all five effects instantly, matching OnEnable.
        PigAnimator.Rebind();

        if (Game.Manager.Session.CurrentEnvironment == EnvironmentType.Menu)
        {
            PlayAnimationIdle();
        }
        else
        {
            PlayAnimationIdleGame();
        }

        Eletricity.StopInstant();
        Fire.StopInstant();
        Magnet.StopInstant();
        Shield.StopInstant();
        Frozen.StopInstant();
    }

    IEnumerator DelayedMeatSpawn()
    {
        List<GameObject> meatballs = Game.Manager.ActivePrefabs.GetCharacterPork();

        for (int i = 0; i < meatballs.Count; i++)
        {
            // Pieces are parented to the primary room, then placed 2 units above the character
            // with x and z offsets in -1..1. For example, offsets 0.5 and -0.3 put a piece at
            // position + (0.5, 2, -0.3).
            meatballs[i].transform.SetParent(Game.EnvironmentGame.RoomController.PrimaryRoom.transform);
            meatballs[i].transform.localPosition = Vector3.zero;

            Vector3 addUpPos = new Vector3(Random.Range(-1.0f, 1.0f), 2.0f, Random.Range(-1.0f, 1.0f));
            meatballs[i].transform.position = addUpPos + transform.position;
        }


        // After 0.1 seconds the character is hidden. Each piece is then made non-kinematic and
        // given an upward force and a random torque, one piece every 0.01 seconds.
        yield return new WaitForSeconds(0.1f);

        if (this is CharacterBadPig)
        {
            DeactivateVisualOnlyBikerHog();
        }
        else
        {
            DeactivateVisual();
        }


        for (int i = 0; i < meatballs.Count; i++)
        {
            meatballs[i].GetComponent<Rigidbody>().isKinematic = false;
            meatballs[i].GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(5.0f, 7.0f), 450.0f, Random.Range(5.0f, 7.0f)), ForceMode.Force);

            meatballs[i].GetComponent<Rigidbody>().AddTorque(new Vector3( Random.Range(-90.0f, 90.0f), Random.Range(-90.0f, 90.0f), Random.Range(-90.0f, 90.0f)), ForceMode.Force);
            yield return new WaitForSeconds(0.01f);
        }
    }


    IEnumerator InstantMeatSpawn()
    {
        // Same scatter as DelayedMeatSpawn, but with the pieces from GetRandomPort(3) and without
        // hiding the character.
        List<GameObject> meatballs = Game.Manager.ActivePrefabs.GetRandomPort(3);

        for (int i = 0; i < meatballs.Count; i++)
        {
            meatballs[i].transform.SetParent(Game.EnvironmentGame.RoomController.PrimaryRoom.transform);
            meatballs[i].transform.localPosition = Vector3.zero;

            Vector3 addUpPos = new Vector3(Random.Range(-1.0f, 1.0f), 2.0f, Random.Range(-1.0f, 1.0f));
            meatballs[i].transform.position = addUpPos + transform.position;
        }


        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < meatballs.Count; i++)
        {
            meatballs[i].GetComponent<Rigidbody>().isKinematic = false;
            meatballs[i].GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(5.0f, 7.0f), 450.0f, Random.Range(5.0f, 7.0f)), ForceMode.Force);

            meatballs[i].GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-90.0f, 90.0f), Random.Range(-90.0f, 90.0f), Random.Range(-90.0f, 90.0f)), ForceMode.Force);
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void RunTutorialDeathGlow()
    {
        // Both glow methods log an error and return when MeshMaterialPlayer is unset.
        if(MeshMaterialPlayer == null)
        {
            Debug.LogError("Mat mesh player is null");
            return;
        }
        MeshMaterialPlayer.RunTutorialFailGlow();
    }

    public void ResetTutorialDeathGlow()
    {
        if (MeshMaterialPlayer == null)
        {
            Debug.LogError("Mat mesh player is null");
            return;
        }
        MeshMaterialPlayer.ResetTexture();
    }


    public void ActivateShieldEffect()
    {
        Shield.Run();
    }

    public void DisableShieldEffect()
    {
        Shield.Stop();
    }

    public void ActivateMagnetEffect()
    {
        Magnet.Run();
    }

    public void DisableMagnetEffect()
    {
        Magnet.Stop();
    }

    public void SetSpecialState(bool enabled)
    {
        // Stores the flag and switches the run animation at once; SetTarget and
        // OnCharacterReachedMiddle read the flag later.
        isSpecialActivated = enabled;

        if (enabled)
        {
            PlayAnimationPowerupRun();
        }
        else
        {
            PlayAnimationRun();
        }
    }
}
