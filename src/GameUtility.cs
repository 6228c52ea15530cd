/*
 * Direction helpers for the ground plane. Up is +z, Right is +x, Bottom is -z and Left is -x. They
 * give a direction's offset, an obstacle's y rotation and position 3 units out, the opposite
 * direction, and two corner angles per direction. Unlisted directions fall back to zero vectors or
 * Unknown. Corner angles return {0, 0} and log an error for them.
 */
using UnityEngine;

public static class GameUtility
{
    /// <summary>
    /// Example: distance 5 with Left gives (-5, 0, 0).
    /// </summary>
    public static Vector3 GetTargetPosition(float distance, Direction dir)
    {
        switch (dir)
        {
            case Direction.Up:
                return new Vector3(0f, 0f, distance);
            case Direction.Right:
                return new Vector3(distance, 0f, 0f);
            case Direction.Bottom:
                return new Vector3(0f, 0f, -distance);
            case Direction.Left:
                return new Vector3(-distance, 0f, 0f);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Rotation about y: Bottom 0, Left 90, Up -180, Right 270.
    /// </summary>
    public static Vector3 GetObstacleRotationByDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.Up:
                return new Vector3(0f, -180f, 0f);
            case Direction.Right:
                return new Vector3(0f, 270f, 0f);
            case Direction.Bottom:
                return new Vector3(0f, 0f, 0f);
            case Direction.Left:
                return new Vector3(0f, 90f, 0f);
        }
        return Vector3.zero;
    }

    public static Vector3 GetObstaclePositionByDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.Up:
                return new Vector3(0f, 0f, 3f);
            case Direction.Right:
                return new Vector3(3f, 0f, 0f);
            case Direction.Bottom:
                return new Vector3(0f, 0f, -3f);
            case Direction.Left:
                return new Vector3(-3f, 0f, 0f);
        }
        return Vector3.zero;
    }

    public static Direction GetInvertDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.Up:
                return Direction.Bottom;
            case Direction.Right:
                return Direction.Left;
            case Direction.Bottom:
                return Direction.Up;
            case Direction.Left:
                return Direction.Right;
            default:
                return Direction.Unknown;
        }
    }

    public static int[] GetAvailableCornerAnglesByDirection(Direction direction)
    {
        // Both entries stay 0 when the direction is not one of the four.
        int[] angles = new int[2];
        switch (direction)
        {
            case Direction.Up:
                angles[0] = 270;
                angles[1] = 180;
                break;
            case Direction.Bottom:
                angles[0] = 0;
                angles[1] = 90;
                break;
            case Direction.Right:
                angles[0] = 0;
                angles[1] = 270;
                break;
            case Direction.Left:
                angles[0] = 90;
                angles[1] = 180;
                break;
            default:
                Debug.LogError("Somethings wrong");
                break;
        }
        return angles;
    }

    /// <summary>
    /// Types other than the four listed get "None".
    /// </summary>
    public static string GetCharacterLoggingName(CharacterType type)
    {
        if (type == CharacterType.BadPig)
        {
            return "BadPig";
        }
        if (type == CharacterType.FarmPig)
        {
            return "FarmPig";
        }
        if (type == CharacterType.SuperPig)
        {
            return "SuperPig";
        }
        if (type == CharacterType.StylishPig)
        {
            return "StylishPig";
        }
        return "None";
    }

    /// <summary>
    /// These are static fields that can be changed at runtime, not constants.
    /// </summary>
    public static float shortRoomDistance = 22.5f;
    public static float longRoomDistance = 30f;
}
