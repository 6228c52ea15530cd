/*
 * Rotates four character platforms through four fixed slots, where slot 0 is the active front
 * slot. Awake stores each platform's starting local position as a slot position and numbers the
 * platforms by slot. A rotation shifts every slot index by one, tweens each platform to its new
 * slot in 0.5 s and scales the front character up and the others down. Further rotation stays
 * locked until 0.51 s later, when OnRotationChanged unlocks it and raises OnCharacterChanged with
 * the front character. Setting neededChar makes Update keep rotating right until that character is
 * at the front.
 */
using UnityEngine;

// Control system
public class PlatformRotatorCtrl : MonoBehaviour
{
    public PlatformCtrl[] Platforms = null;
    public Vector3 PlatformOffset = Vector3.zero;

    private Vector3[] localPlatformPositions = null;
    public CharacterType neededChar = CharacterType.None;
    
    /// <summary>
    /// Cleared by RotateRight or RotateLeft and set again by OnRotationChanged, so only one
    /// rotation runs at a time.
    /// </summary>
    private bool CanRotate = true;

    private void Awake()
    {
        this.localPlatformPositions = new Vector3[4];

        for (int i = 0; i < this.Platforms.Length; i++)
        {
            this.localPlatformPositions[i] = this.Platforms[i].transform.localPosition;
            this.Platforms[i].atIndex = i;
        }
    }
    
    private void Update()
    {
        // A step starts only when unlocked, so it advances at most one slot every 0.51 s until the
        // needed character is in front.
        if (this.CanRotate == true && neededChar != this.GetActivePlatform().asignedCharacter.Type && neededChar != CharacterType.None)  
            this.RotateRight();

        if (neededChar == this.GetActivePlatform().asignedCharacter.Type)
            neededChar = CharacterType.None;
    }

    private void Start() {
        OnRotationChanged();
    }

    /// <summary>
    /// Indexes wrap over the four slots. For example, 3 becomes 0.
    /// </summary>
    private int GetNextPositionIndex(int index)    
    {
        int nextIndex = index;

        nextIndex += 1;
        if (nextIndex >= 4)
            nextIndex = 0;

        return nextIndex;
    }

    /// <summary>
    /// 0 wraps back to 3.
    /// </summary>
    private int GetPreviousPositionIndex(int index)
    {
        int previousIndex = index;

        previousIndex -= 1;
        if (previousIndex < 0)
            previousIndex = 3;

        return previousIndex;
    }

    private void MovePlatforms(bool toRight)
    {
        for (int i = 0; i < 4; i++)
        {
            // Each platform moves to the stored position of its new slot index.
            this.MoveToNextPosition(this.Platforms[i].gameObject, this.localPlatformPositions[this.Platforms[i].atIndex]);
        }

        SetScales();

        // 0.51 s is just past the 0.5 s move, so the unlock and the event come after the platforms
        // arrive.
        LeanTween.delayedCall(.51f, releaseTension);
    }

    void releaseTension() {
        OnRotationChanged();
    }

    private void MoveToNextPosition(GameObject ob, Vector3 pos)
    {
        LeanTween.moveLocal(ob, pos, .5f).setEaseOutQuad();
    }

    public bool RotateRight()
    {
        if (CanRotate == false)
            return false;

        for (int i = 0; i < Platforms.Length; i++)
        {
            Platforms[i].atIndex = GetNextPositionIndex(Platforms[i].atIndex);
            // Only characters off the front slot are switched to their idle animation.
            if (Platforms[i].atIndex != 0)
                (Platforms[i].asignedCharacter as CharacterPlayer).PlayAnimationIdle();
        }

        CanRotate = false;
        MovePlatforms(true);

        return true;
    }

    public bool RotateLeft()
    {
        if (CanRotate == false)
            return false;

        for (int i = 0; i < Platforms.Length; i++)
        {
            Platforms[i].atIndex = GetPreviousPositionIndex(Platforms[i].atIndex);
            if (Platforms[i].atIndex != 0)
                (Platforms[i].asignedCharacter as CharacterPlayer).PlayAnimationIdle();
        }

        CanRotate = false;

        MovePlatforms(false);

        return true;
    }

    /// <summary>
    /// doInstant sets the scales at once. Otherwise they tween over 0.4 s, after any running tweens
    /// on the character object are cancelled.
    /// </summary>
    public void SetScales(bool doInstant = false)
    {
        for (int i = 0; i < Platforms.Length; i++)
        {
            if (Platforms[i].atIndex == 0)
            {
                LeanTween.cancel(Platforms[i].asignedCharacter.gameObject);

                if (doInstant == true)
                    Platforms[i].asignedCharacter.VisualParent.transform.localScale = Vector3.one * CharacterPlayer.bigScale;
                else
                    LeanTween.scale(Platforms[i].asignedCharacter.VisualParent.gameObject, Vector3.one * CharacterPlayer.bigScale, .4f);
            }
            else
            {
                LeanTween.cancel(Platforms[i].asignedCharacter.gameObject);
                if (doInstant == true)
                    Platforms[i].asignedCharacter.VisualParent.gameObject.transform.localScale = Vector3.one * CharacterPlayer.smallScale;
                else
                    LeanTween.scale(Platforms[i].asignedCharacter.VisualParent.gameObject, Vector3.one * CharacterPlayer.smallScale, .4f);
            }
        }
    }

    private void OnRotationChanged()
    {
        CanRotate = true;

        int index = 0;
        // Finds the platform at slot 0. If none is found the index stays 0 and the first
        // platform's character is reported.
        for (int i = 0; i < Platforms.Length; i++) {
            if (Platforms[i].atIndex == 0) {
                index = i;
                break;
            }
        }
      
        Character charRotationChangedTo = Platforms[index].asignedCharacter;
      
        if(Game.Events.OnCharacterChanged != null)
            Game.Events.OnCharacterChanged(charRotationChangedTo);
    }

    /// <summary>
    /// Returns null when no platform is at slot 0.
    /// </summary>
    public PlatformCtrl GetActivePlatform()
    {
        PlatformCtrl platform = null;

        for (int i = 0; i < Platforms.Length; i++)
        {
            if (Platforms[i].atIndex == 0)
            {
                platform = this.Platforms[i];
                break;
            }
        }

        return platform;
    }
}
