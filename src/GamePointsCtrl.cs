/*
 * Forwards the GamePoints value to an IntTextValue updater with a 0.5 s duration. Positive values
 * use one Run overload; zero or negative values use the overload with an explicit leading 0.
 */
using UnityEngine;

public class GamePointsCtrl : MonoBehaviour
{
    public IntVariable GamePoints;

    public IntTextValue valueUpdater;

    public void OnPointsChanged()
    {
        if (GamePoints.Value > 0)
        {
            this.valueUpdater.Run(GamePoints.Value, 0.5f, default(bool?), default(bool?), default(bool?));
        }
        else
        {
            this.valueUpdater.Run(0, GamePoints.Value, 0.5f, default(bool?), default(bool?), default(bool?));
        }
    }
}
