/*
 * Base component for one reusable room in a generated level. It holds the room's entry, exit and
 * hazard directions, the obstacles, coins, elements and corners placed in it, and its floor, stage
 * and room indices. Setup takes indices from a shared counter, and subclasses then place content.
 * The door methods match a Direction against the slots in Essensials.AvailableDirections, and long
 * rooms fold Up onto Left and Bottom onto Right. Reset hands obstacles, pickups, corners, the exit
 * sign and placeholder rooms back, and hides the finish effects, so the instance can serve as a
 * new room.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Room : WorldObject
{
    [Header("Room Settings")]
    public DoorEssensials Essensials;
   
    public SkinReferenceData SkinReferences;

    public GameObject ChristmasTheme;
    
    [Header("Active  Room Data")]
    public Direction PreviousDirection;
    /// <summary>
    /// Side the character leaves through; it chooses the finish objects and the door opened on
    /// walk-in.
    /// </summary>
    public Direction NextDirection;
    /// <summary>
    /// Side treated as blocked by a hazard; GetFreeDirections leaves it out.
    /// </summary>
    public Direction ObstacleDirection;

    /// <summary>
    /// Filled by subclass setup. ReturnObstacles deactivates every entry, hands it back to the
    /// shared obstacle list and clears this list.
    /// </summary>
    public List<Obstacle> GeneratedObstacles;
    public List<GameObject> GeneratedCorners;

    /// <summary>
    /// Awake does not create this list or Elements, yet ReturnPickups calls Clear on both, so they
    /// must exist before a Reset.
    /// </summary>
    public List<ElementCoin> Coins;
    public List<Element> Elements;

    public ElementDoors targetDoors;

    [ReadOnly]
    public int totalRoomIndex;
    [ReadOnly]
    public int floorIndex;
    [ReadOnly]
    public int stageIndex;
    [ReadOnly]
    public int roomIndex;
    [ReadOnly]
    public bool IsTutorialRoom;


    #region Room Dynamic Steps

    /// <summary>
    /// A long room has door slots only on Left and Right, so Up maps to Left and Bottom to Right. A
    /// short room passes the value through. Example: a RoomLong with NextDirection Up yields Left.
    /// </summary>
    public Direction NextDirectionNormalized
    {
        get
        {
            if (this is RoomLong)
            {
                if (NextDirection == Direction.Up) return Direction.Left;
                if (NextDirection == Direction.Bottom) return Direction.Right;

                return NextDirection;
            }

            
            return NextDirection;
        }
    }
    public Direction PreviousDirectionNormalized
    {
        get
        {
            if (this is RoomLong)
            {
                if (PreviousDirection == Direction.Up) return Direction.Left;
                if (PreviousDirection == Direction.Bottom) return Direction.Right;

                return PreviousDirection;
            }
           
            return PreviousDirection;
        }
    }
    public Direction ObstacleDirectionNormalized
    {
        get
        {
            if (this is RoomLong)
            {
                if (ObstacleDirection == Direction.Up) return Direction.Left;
                if (ObstacleDirection == Direction.Bottom) return Direction.Right;

                return ObstacleDirection;
            }


            return ObstacleDirection;
        }
    }

    /// <summary>
    /// Shows the Christmas decoration only while the session theme is Christmas and hides it
    /// otherwise. Rooms without the object are skipped.
    /// </summary>
    public void SetTheme()
    {
        if(ChristmasTheme != null)
        {
            ChristmasTheme.SetActive(Game.Manager.Session.gameTheme == GameTheme.Christmas);
        }
    }
    [ReadOnly]
    public List<Room> placeholders;
    [ReadOnly]
    public GameObject ExitSign;

    [ReadOnly]
    public int roomStep;

    private bool roomFinishActivated;

    /// <summary>
    /// Creates the lists that Reset and the return methods iterate, so a fresh instance can be
    /// reset safely.
    /// </summary>
    private void Awake()
    {
        GeneratedObstacles = new List<Obstacle>();
        GeneratedCorners = new List<GameObject>();
        placeholders = new List<Room>();
    }

    /// <summary>
    /// Prepares the instance for reuse. Directions are cleared first, then pooled content is
    /// returned, then the exit sign and placeholders are released, and finally the finish objects
    /// are hidden.
    /// </summary>
    public void Reset()
    {
        roomStep = 0;


        // With PreviousDirection set to Unknown, GetAvailableDirection excludes no side on the
        // next use.
        NextDirection = Direction.Unknown;
        PreviousDirection = Direction.Unknown;

        ReturnObstacles();
        ReturnPickups();
        ReturnCorners();

        if(ExitSign != null)
        {
            // The sign is detached before it is hidden so it no longer follows this room, and the
            // field is nulled so a second Reset does not release it again.
            ExitSign.transform.SetParent(null);
            ExitSign.SetActive(false);
            ExitSign = null;
        }

        for (int i = 0; i < placeholders.Count; i++)
        {
            if (placeholders[i] != null)
            {
                Game.EnvironmentGame.RoomController.PlaceInFreeRooms(placeholders[i]);
            }
        }

        placeholders.Clear();

        // Each finish object is checked because a prefab need not assign all of them.
        if(Essensials.RoomFinishLeft != null)
        {
            Essensials.RoomFinishLeft.SetActive(false);
        }
        if (Essensials.RoomFinishRight != null)
        {
            Essensials.RoomFinishRight.SetActive(false);
        }
        if (Essensials.RoomFinishRightRight != null)
        {
            Essensials.RoomFinishRightRight.SetActive(false);
        }
        if (Essensials.RoomFinishLeftCollider != null)
        {
            Essensials.RoomFinishLeftCollider.SetActive(false);
        }
    }

    /// <summary>
    /// Left or Up exits enable the left finish collider, Right or Bottom exits enable
    /// RoomFinishRightRight, and Unknown enables nothing. The chosen object must be assigned.
    /// </summary>
    public void ActivateFloorFinishColliders()
    {
        if(NextDirection == Direction.Left || NextDirection == Direction.Up)
        {
            Essensials.RoomFinishLeftCollider.SetActive(true);
        }
        else if(NextDirection == Direction.Right || NextDirection == Direction.Bottom)
        {
            Essensials.RoomFinishRightRight.SetActive(true);
        }
    }

    /// <summary>
    /// Same side choice as the colliders: RoomFinishLeft for Left or Up, RoomFinishRight for Right
    /// or Bottom.
    /// </summary>
    public void ActivateRoomFinishParticles()
    {
        if (NextDirection == Direction.Left || NextDirection == Direction.Up)
        {
            Essensials.RoomFinishLeft.SetActive(true);
        }
        else if (NextDirection == Direction.Right || NextDirection == Direction.Bottom)
        {
             Essensials.RoomFinishRight.SetActive(true);
        }
    }

    public void AddToSteps()
    {   
    }

    /// <summary>
    /// The very first room takes no index and does not advance the shared counter; RoomCtrl
    /// counts it.
    /// </summary>
    public virtual void Setup(GameStage stage, GameFloor floor, Direction next, bool isTutorialRoom, bool isVeryFirst)
    {
        // The current counter values are copied before IncreaseIndex, so this room keeps them and
        // the next room receives the advanced ones.
        if(!isVeryFirst)
        {
            IsTutorialRoom = isTutorialRoom;
            totalRoomIndex = Game.EnvironmentGame.RoomGenerationIndexing.totalRoomNumber;
            roomIndex = Game.EnvironmentGame.RoomGenerationIndexing.roomIndexing;
            stageIndex = Game.EnvironmentGame.RoomGenerationIndexing.stageIndexing;
            floorIndex = Game.EnvironmentGame.RoomGenerationIndexing.floorIndexing;
            Game.EnvironmentGame.RoomGenerationIndexing.IncreaseIndex();
        }
    }

    protected virtual void CreateRoomCorners(GameStage stage)
    {
    }

    /// <summary>
    /// Runs OnInitialize on each generated obstacle and skips null slots.
    /// </summary>
    public void PrepareObstacles()
    {
        for (int i = 0; i < GeneratedObstacles.Count; i++)
        {
            if (GeneratedObstacles[i] != null)
            {
                GeneratedObstacles[i].OnInitialize();
            }
        }
    }

    /// <summary>
    /// Tells each non-null obstacle that the character entered this room.
    /// </summary>
    public void ActivateObstacles()
    {
        for (int i = 0; i < GeneratedObstacles.Count; i++)
        {
            if (GeneratedObstacles[i] != null)
            {
                GeneratedObstacles[i].OnCharacterEnteredRoom();
            }
        }
    }

    /// <summary>
    /// Unlike the prepare and activate loops, this one has no null check, so every entry must be a
    /// live obstacle.
    /// </summary>
    public void ReturnObstacles()
    {
        for (int i = 0; i < GeneratedObstacles.Count; i++)
        {
            GeneratedObstacles[i].gameObject.SetActive(false);
            Game.Manager.ActivePrefabs.AllObstacles.Add(GeneratedObstacles[i]);
        }

        GeneratedObstacles.Clear();
    }

    /// <summary>
    /// Coins go back through DisableCoin and elements through ReturnElement. Both lists are then
    /// emptied.
    /// </summary>
    public void ReturnPickups()
    {
        if(Coins != null && Coins.Count > 0)
        {
            for (int i = 0; i < Coins.Count; i++)
            {
                Game.Manager.ActivePrefabs.DisableCoin(Coins[i]);
            }

        }
        Coins.Clear();

        if(Elements != null && Elements.Count > 0)
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                Game.Manager.ActivePrefabs.ReturnElement(Elements[i]);
            }

        }
        Elements.Clear();
    }

    public virtual void ReturnCorners()
    {
        
    }
    
    /// <summary>
    /// Takes the skin for the given type from the FloorData that matches this room's floor type.
    /// Short rooms get the Short and RailsShort materials, long rooms get Long and RailsLong, and
    /// every door renderer gets Doors. Each renderer array is optional.
    /// </summary>
    public virtual void ReplaceSkin(SkinType type)
    {

        if(SkinReferences == null)
        {
            return;
        }
        
        FloorData floorData = Game.Constants.PrefabDatabase.GetFloorDataByType(FloorTypeByObjectType);

        SkinData skin = floorData.GetSkinByType(type);

        if(SkinReferences.DoorTexture != null)
        {
            for (int i = 0; i < SkinReferences.DoorTexture.Length; i++)
            {
                if(IsShortRoom)
                {
                    SkinReferences.DoorTexture[i].material = skin.Doors;
                }
                else
                {
                    SkinReferences.DoorTexture[i].material = skin.Doors;
                }
            }
        }

        if (SkinReferences.DoorTexture2 != null)
        {
            for (int i = 0; i < SkinReferences.DoorTexture2.Length; i++)
            {
                if (IsShortRoom)
                {
                    SkinReferences.DoorTexture2[i].material = skin.Doors;
                }
                else
                {
                    SkinReferences.DoorTexture2[i].material = skin.Doors;
                }
            }
        }     

        if(SkinReferences.MainTexture != null)
        {
            for(int i = 0; i<SkinReferences.MainTexture.Length; i++)
            {
                if (IsShortRoom)
                {
                    SkinReferences.MainTexture[i].material = skin.Short;
                }
                else
                {
                    SkinReferences.MainTexture[i].material = skin.Long;
                }
            }
        }

        if (SkinReferences.RailwayTexture != null)
        {
            for (int i = 0; i < SkinReferences.RailwayTexture.Length; i++)
            {
                if (IsShortRoom)
                {
                    SkinReferences.RailwayTexture[i].material = skin.RailsShort;
                }
                else
                {
                    SkinReferences.RailwayTexture[i].material = skin.RailsLong;
                }
            }
        }
    }

    /// <summary>
    /// Freezer variants map to Freezer and kitchen variants to Standard. Any other room maps to
    /// NotSelected.
    /// </summary>
    public FloorType FloorTypeByObjectType
    {
        get
        {
            if(this is LongFreezer || this is ShortFreezer)
            {
                return FloorType.Freezer;
            }
            else if(this is LongKitchen || this is ShortKitchen)
            {
                return FloorType.Standard;
            }
            else
                return FloorType.NotSelected;
        }
    }

    /// <summary>
    /// Only a RoomLong counts as long; a room of any other class is treated as short.
    /// </summary>
    public bool IsShortRoom
    {
        get
        {
            if (this is RoomShort) return true;
            if (this is RoomLong) return false;

            return true;
        }
    }
    #endregion


    /// <summary>
    /// Opens the slot that matches the normalized exit side.
    /// </summary>
    public void OpenNextDoorsOnWalkIn()
    {
        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == NextDirectionNormalized)
            {
                OpenDoors(Essensials.AvailableDirections[i].direction);
            }
        }
    }
    
    /// <summary>
    /// Closes the entry door and turns the collider on for every other door except the exit.
    /// Example: a short room entered from Left that exits Up closes Left, leaves Up alone and
    /// enables colliders on Right and Bottom.
    /// </summary>
    public void ClosePreviousDoorsOnWalkIn()
    {
        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == PreviousDirectionNormalized)
            {
                CloseDoors(Essensials.AvailableDirections[i].direction);
            }
            else if (Essensials.AvailableDirections[i].direction != NextDirectionNormalized )
            {
                Essensials.AvailableDirections[i].DoorObject.ToggleCollider(true);
            }
        }
    }
    

    /// <summary>
    /// The entry door always opens. A long room opens every slot, and a short room closes every
    /// other slot instantly.
    /// </summary>
    public void ManageDoorsOnPrepare()
    {
        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == PreviousDirectionNormalized)
            {
                OpenDoors(Essensials.AvailableDirections[i].direction);
            }
            else if (this is RoomLong)
            {
                OpenDoors(Essensials.AvailableDirections[i].direction);
            }
            else
            {
                CloseDoors(Essensials.AvailableDirections[i].direction, true);
            }
        }
    }

    
    public void CloseDoors(Direction direction, bool isInstant = false)
    {

        // Same folding as NormalizeDirection, so Up or Bottom finds the long room's Left or Right
        // slot.
        if(this is RoomLong)
        {
            if (direction == Direction.Up) direction = Direction.Left;
            else if (direction == Direction.Bottom) direction = Direction.Right;
        }
        


        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction ==  direction)
            {
                Essensials.AvailableDirections[i].DoorObject.CloseDoors(isInstant);
            }
        }
    }

    /// <summary>
    /// The door object receives the inverse of isbutcher, so the default call passes true.
    /// </summary>
    public void OpenDoors(Direction direction, bool isbutcher = false)
    {
        direction = NormalizeDirection(direction);

     

        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == direction)
            {
                Essensials.AvailableDirections[i].DoorObject.OpenDoors(!isbutcher);
            }
        }
    }
    public void HideDoors(Direction direction)
    {
        direction = NormalizeDirection(direction);

        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == direction)
            {
                Essensials.AvailableDirections[i].DoorObject.HideDoors();
            }
        }
    }

    /// <summary>
    /// Picks a random slot direction, excluding the normalized entry side once an entry exists.
    /// RemoveAll drops every duplicate of that side. At least one direction must remain: on an
    /// empty list Range(0, 0) gives 0 and the index throws.
    /// </summary>
    protected Direction GetAvailableDirection()
    {
        List<Direction> availableDirections = new List<Direction>();

        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            availableDirections.Add(Essensials.AvailableDirections[i].direction);
        }

        if (PreviousDirection != Direction.Unknown)
        {
            availableDirections.RemoveAll(m => m == PreviousDirectionNormalized);
        }

        return availableDirections[UnityEngine.Random.Range(0, availableDirections.Count)];
    }
    /// <summary>
    /// Leaves out both the entry direction and the hazard direction, normalized as the doors are.
    /// </summary>
    protected List<Direction> GetFreeDirections()
    {
        // Returns an empty list when every slot is excluded.
        List<Direction> availableDirections = new List<Direction>();

        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction != PreviousDirectionNormalized && Essensials.AvailableDirections[i].direction != ObstacleDirectionNormalized )
            {
                availableDirections.Add(Essensials.AvailableDirections[i].direction);
            }
        }

        return availableDirections;
    }

    /// <summary>
    /// The base room reports the origin; subclasses can override this and the end position.
    /// </summary>
    public virtual Vector3 GetRoomStartPosition(Direction direction)
    {
        return Vector3.zero;
    }

    public virtual Vector3 GetRoomEndPosition(Direction direction)
    {
        return Vector3.zero;
    }

    /// <summary>
    /// The base room always reports that it is on the last step.
    /// </summary>
    public virtual bool IsOnLastStep()
    {
        return true;
    }

    /// <summary>
    /// A short room always targets the first left step, whatever the step is. A long room clamps
    /// the step to the last index of WalkStepsRight and walks along the side away from the entry.
    /// Example: with 3 right steps, step 5 becomes 2. The left list is read with that same clamped
    /// index. An Unknown entry, or any other class, logs an error and returns the origin.
    /// </summary>
    public Vector3 GetTargetStepPosition(int step)
    {
        if( this is RoomShort)
        {
            return Essensials.WalkStepsLeft[0].transform.position;
        }
        else if(this is RoomLong)
        {
            if(step >= Essensials.WalkStepsRight.Count)
            {

                step = Essensials.WalkStepsRight.Count - 1;
                Debug.LogError("Something wrong with room step. Auto fix happening for id :" + step);
            }


            // An entry from Left or Up walks WalkStepsRight, and an entry from Right or Bottom
            // walks WalkStepsLeft.
            if (PreviousDirection == Direction.Left || PreviousDirection == Direction.Up)
            {
                return Essensials.WalkStepsRight[step].transform.position;
            }
            else if (PreviousDirection == Direction.Right || PreviousDirection == Direction.Bottom)
            {
                return Essensials.WalkStepsLeft[step].transform.position;
            }
            else
            {
                Debug.LogError("Not implemented");
                return Vector3.zero;
            }
        }
        else
        {
            Debug.LogError("Not implemented");
            return Vector3.zero;
        }

    }

    /// <summary>
    /// Maps directions to the long room's two door sides (Up to Left, Bottom to Right). Short rooms
    /// keep all four.
    /// </summary>
    public Direction NormalizeDirection(Direction dir)
    {
        if(this is RoomLong)
        {
            if (dir == Direction.Up) return Direction.Left;
            if (dir == Direction.Bottom) return Direction.Right;

            return dir;
        }
        else
        {
            return dir;
        }
    }

}

/// <summary>
/// Groups the renderers that ReplaceSkin re-materials. An array left null is skipped.
/// </summary>
[Serializable]
public class SkinReferenceData
{
    public MeshRenderer[] MainTexture;
    public MeshRenderer[] DoorTexture;
    public SkinnedMeshRenderer[] DoorTexture2;
    public MeshRenderer[] RailwayTexture;
}
