/*
 * Moves a camera rig after a character each frame. It aims at the target's position raised by
 * targetZoom on y. x and z ease at fallowSpeed, or at rate 1 for a CharacterEnemy target, and snap
 * exactly while the special ability is active; y always eases at rate 1. The camera child's x
 * rotation eases toward targetXRotation. The zoom presets set the height offset and tilt together.
 * A separate shake jitters shakeTransform for a given time, and runs whether or not the rig is
 * following.
 */
using UnityEngine;


public class GameCameraCtrl : MonoBehaviour
{
    public Character TargetObj
    {
        get
        {
            // With no explicit target, it follows whichever character is current at that moment.
            if (this.fallowTarget == null)
            {
                return Game.EnvironmentGame.CurrentCharacter;
            }
            return this.fallowTarget;
        }
    }

    private void Update()
    {
        if (this.fallowCharacter)
        {
            this.tempVector = this.TargetObj.transform.position;
            this.tempVector.y += this.targetZoom;
            // A 0.05 dead zone stops the rig from being rewritten once it has arrived.
            if (Vector3.Distance(this.tempVector, base.transform.position) > 0.05f)
            {
                if (Game.HUD.GameHud.SpecialAbility.abilityState != SpecialAbilityState.Active)
                {
                    // Each frame covers fallowSpeed × deltaTime of the gap. Example: 10 × 0.016 =
                    // 0.16 of the remaining distance. Mathf.Lerp clamps factors above 1, which
                    // snaps the position.
                    this.tempVector2.x = Mathf.Lerp(base.transform.position.x, this.tempVector.x, ((this.TargetObj is CharacterEnemy) ? 1f : this.fallowSpeed) * Time.deltaTime);
                    this.tempVector2.z = Mathf.Lerp(base.transform.position.z, this.tempVector.z, ((this.TargetObj is CharacterEnemy) ? 1f : this.fallowSpeed) * Time.deltaTime);
                }
                else
                {
                    this.tempVector2.x = this.tempVector.x;
                    this.tempVector2.z = this.tempVector.z;
                }
                this.tempVector2.y = Mathf.Lerp(base.transform.position.y, this.tempVector.y, 1f * Time.deltaTime);
                base.transform.position = this.tempVector2;
            }
            this.temoRotationVector = this.CameraObj.transform.localEulerAngles;
            this.temoRotationVector.x = this.targetXRotation;
            if (Vector3.Distance(this.CameraObj.transform.localEulerAngles, this.temoRotationVector) > 0.05f)
            {
                // Interpolates Euler angles directly at rate 2 per second, toward the preset tilt.
                this.CameraObj.transform.localEulerAngles = Vector3.Lerp(this.CameraObj.transform.localEulerAngles, this.temoRotationVector, 2f * Time.deltaTime);
            }
        }
        this.DoCameraShaker();
    }

    public void SetFollowButcher()
    {
        this.fallowTarget = Game.EnvironmentGame.Butcher;
    }

    public void SetFollowCharacter()
    {
        // Stores the current character at this moment. Unlike a null target, it will not switch if
        // the current character changes later.
        this.fallowTarget = Game.EnvironmentGame.CurrentCharacter;
    }
    public void SetDefaultTargetZoom()
    {
        this.targetZoom = 0f;
        this.targetXRotation = 63f;
    }

    public void SetBoostTargetZoom()
    {
        Debug.Log("SetBoostTargetZoom");
        this.targetZoom = 3f;
        this.targetXRotation = 63f;
    }

    public void SetFailZoom()
    {
        Debug.Log("SetFailZoom");
        this.targetZoom = -5f;
        this.targetXRotation = 63f;
    }

    public void SetExitZoom()
    {
        Debug.Log("SetExitZoom");
        this.targetXRotation = 30f;
        // The exit preset lowers the rig by 14 and flattens the tilt from 63 to 30 degrees.
        this.targetZoom = -14f;
    }

    public void SkakeCameraFor(float duration)
    {
        // Overwrites any shake in progress with the new duration instead of adding to it.
        this.shakeDuration = duration;
        this.doShake = true;
    }

    public UnityEngine.GameObject CameraObj;

    public float fallowSpeed = 10f;

    public float targetXRotation = 63f;

    private float targetZoom;

    private Vector3 tempVector;

    private Vector3 tempVector2;

    private Vector3 temoRotationVector;

    private bool fallowCharacter = true;

    private Character fallowTarget;

    [Header("Camera shaker")]
    public Transform shakeTransform;

    public float shakeAmount = 0.1f;

    public float decreaseFactor = 1f;

    private float shakeDuration;

    private bool doShake;

    private void DoCameraShaker()
    {
        if (!this.doShake)
        {
            return;
        }
        if (this.shakeDuration > 0f)
        {
            // Each frame picks a fresh random offset within a sphere of radius shakeAmount.
            this.shakeTransform.localPosition = Vector3.zero + UnityEngine.Random.insideUnitSphere * this.shakeAmount;
            // decreaseFactor scales the countdown. Example: duration 0.5 with factor 2 ends after
            // 0.25 s.
            this.shakeDuration -= Time.deltaTime * this.decreaseFactor;
            return;
        }
        this.doShake = false;
        this.shakeDuration = 0f;
        // Re-centres shakeTransform, so no offset remains after the shake.
        this.shakeTransform.localPosition = Vector3.zero;
    }
}
