/*
 * Builds a long room. It enters from the stage's previous side and leaves through the side
 * GameUtility.GetInvertDirection gives for it, turning 90 degrees when that axis is Up or Bottom.
 * It places two pooled obstacles at mirrored ends, coins at fixed spots, and an exit sign in the
 * last room of the last stage. The stage index picks the obstacle type from the floor's list.
 * Setup depends on the base Setup having filled the indices, and on a stage and floor with their
 * lists ready.
 */
using System.Linq;
using UnityEngine;

public class RoomLong : Room
{
    public override void Setup(GameStage stage, GameFloor floor, Direction next, bool isTutorialRoom, bool isVeryFirst)
    {
        // The base call comes first because stageIndex and roomIndex, read below for the obstacle
        // type and the exit sign check, are set there.
        base.Setup(stage, floor, next, isTutorialRoom, isVeryFirst);
        PreviousDirection = stage.PreviousDirection;
        NextDirection = GameUtility.GetInvertDirection(PreviousDirection);


        // An Up or Bottom exit rotates the room 90 degrees about Y, and Left or Right keeps it
        // unrotated. The ±6.5 X offsets of the obstacles apply in this local frame.
        if (NextDirection == Direction.Up || NextDirection == Direction.Bottom)
        {
            transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // The two positions are mirror images, and the index (0 or 1) is stored on each obstacle.
        // Example: for a Right exit, obstacle 0 sits at -6.5 and obstacle 1 at +6.5.
        CreateObstacle(floor, GetRoomFirstObstaclePosition(NextDirection), 0);
        CreateObstacle(floor, GetRoomSecondObstaclePosition(NextDirection), 1);
        GenerateCoins(stage);
        

        // A sign appears only when both the stage and the room index equal the per-floor and
        // per-stage totals.
        if(stageIndex == ActiveGameRoomIndexing.StagesInFloor && roomIndex == ActiveGameRoomIndexing.RoomsInStage)
        {
            CreateExitSign();
        }
    }

    /// <summary>
    /// Folds an Up or Bottom exit onto Left or Right, takes a sign from the pool and parents it to
    /// this room. It copies the local pose of the first slot whose direction matches.
    /// </summary>
    private void CreateExitSign()
    {
        Direction exitSignDirection = NextDirection;

        if (this != null)
        {
            if (NextDirection == Direction.Up) exitSignDirection = Direction.Left;
            else if (NextDirection == Direction.Bottom) exitSignDirection = Direction.Right;
        }

        ExitSign = Game.Manager.ActivePrefabs.GetExitSign();
        ExitSign.transform.SetParent(transform);
        // The world origin holds only until a matching slot supplies the local pose; with no match
        // the sign stays there.
        ExitSign.transform.position = Vector3.zero;

        for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
        {
            if (Essensials.AvailableDirections[i].direction == exitSignDirection)
            {
                ExitSign.transform.localPosition = Essensials.AvailableDirections[i].ExitSignPosition.transform.localPosition;
                ExitSign.transform.localEulerAngles = Essensials.AvailableDirections[i].ExitSignPosition.transform.localEulerAngles;
                break;
            }
        }

        ExitSign.gameObject.SetActive(true);

    }

    /// <summary>
    /// Places one coin per entry of Game.Constants.CoinsSpotsLong, at that spot's local position.
    /// </summary>
    private void GenerateCoins(GameStage stage)
    {
        for (int i = 0; i <  Game.Constants.CoinsSpotsLong.Count(); i++)
        {
            CreateCoinInDirection(Game.Constants.CoinsSpotsLong[i].transform.localPosition);
        }
    }

    /// <summary>
    /// Stages 1–2 use the floor's first obstacle type and stages 3–4 its second; Knives swaps to
    /// the other entry. Stage 5 picks at random and replaces Knives with the first non-Knives type.
    /// Other stage indices leave the type as None. Example: for the list [Knives, Saw] at stage 2,
    /// entry 0 is Knives, so Saw is used.
    /// </summary>
    private void CreateObstacle(GameFloor floor, Vector3 positionLocal, int index)
    {
        ObstacleType type = ObstacleType.None;

        if (stageIndex >= 1 && stageIndex <= 2)
        {
            type = floor.AvailableObstacles[0];

            if(type == ObstacleType.Knives)
            {
                type = floor.AvailableObstacles[1];
            }
        }
        else if (stageIndex >= 3 && stageIndex <= 4)
        {
            type = floor.AvailableObstacles[1];

            if (type == ObstacleType.Knives)
            {
                type = floor.AvailableObstacles[0];
            }
        }
        else if (stageIndex == 5)
        {
            type = floor.AvailableObstacles[UnityEngine.Random.Range(0, floor.AvailableObstacles.Count())];

            if (type == ObstacleType.Knives)
            {
                type = floor.AvailableObstacles.First(f => f != ObstacleType.Knives);
            }
        }
        


      

        Obstacle obs = null;
        switch (type)
        {
            case ObstacleType.BBQ:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleBBQ>();
                    break;
                }
            case ObstacleType.ColdSteam:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleColdSteam>();
                    break;
                }
            case ObstacleType.SnowFlake:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleSnowflake>();
                    break;
                }
            case ObstacleType.Electricity:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleElectricity>();
                    break;
                }
            case ObstacleType.Grinder:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleGrinder>();
                    break;
                }
            case ObstacleType.Knives:
                {
                    if(this == null)
                    {
                        obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleKnives>();
                    }
                    
                    break;
                }
            case ObstacleType.Saw:
                {
                    obs = Game.Manager.ActivePrefabs.GetObstacle<ObstacleSaw>();
                    break;
                }
        }

        // The obstacle is claimed from the pool, then parented. Its world position is zeroed
        // before the local offset is applied.
        Game.Manager.ActivePrefabs.TakeObstacle(obs);
        
        obs.transform.SetParent(this.transform);
        obs.transform.position = Vector3.zero;
        obs.transform.localPosition = positionLocal;
        obs.transform.localEulerAngles = new Vector3(0, 90, 0);
        // Collision, room, index and tutorial flag are set before OnInitialize so initialization
        // sees them.
        obs.HasCollisionEnabled = true;
        obs.currentRoom = this;
        obs.roomIndex = index;
        obs.isTutorialObstacle = IsTutorialRoom;

        // Recorded so Reset can return it through ReturnObstacles.
        GeneratedObstacles.Add(obs);

        obs.gameObject.SetActive(true);
        obs.OnInitialize();
    }

    /// <summary>
    /// The coin is added to Coins so ReturnPickups can disable it later. It is parented at the
    /// given local spot, with centering after collection turned off.
    /// </summary>
    private void CreateCoinInDirection(Vector3 pos)
    {
        ElementCoin coin = Game.Manager.ActivePrefabs.GetCoin();

        Coins.Add(coin);
       
        coin.parent = this;
        coin.transform.SetParent(this.transform);
        coin.transform.position = Vector3.zero;
        coin.isCenteringAfterCollect = false;
        coin.transform.localPosition = pos;

        coin.gameObject.SetActive(true);
    }


    #region Steppable
    /// <summary>
    /// Corners are deactivated and the list cleared; nothing is handed to a pool here.
    /// </summary>
    public override void ReturnCorners()
    {
        base.ReturnCorners();

        for (int i = 0; i < GeneratedCorners.Count; i++)
        {
            GeneratedCorners[i].gameObject.SetActive(false);
        }

        GeneratedCorners.Clear();
    }

    public Vector3 GetRoomFirstObstaclePosition(Direction direction)
    {
        // Up and Left give +6.5 on X, and Right and Bottom give -6.5. Any other value gives the
        // origin.
        switch (direction)
        {
            case Direction.Up:
                return new Vector3(6.5f, 0, 0);
            case Direction.Right:
                return new Vector3(-6.5f, 0, 0);
            case Direction.Bottom:
                return new Vector3(-6.5f, 0, 0);
            case Direction.Left:
                return new Vector3(6.5f, 0, 0);
        }

        return Vector3.zero;
    }

    public Vector3 GetRoomSecondObstaclePosition(Direction direction)
    {
        // Mirror of the first position table: Up and Left give -6.5, and Right and Bottom give
        // +6.5.
        switch (direction)
        {
            case Direction.Up:
                return new Vector3(-6.5f, 0, 0);
            case Direction.Right:
                return new Vector3(6.5f, 0, 0);
            case Direction.Bottom:
                return new Vector3(6.5f, 0, 0);
            case Direction.Left:
                return new Vector3(-6.5f, 0, 0);
        }

        return Vector3.zero;
    }

    #endregion
}
