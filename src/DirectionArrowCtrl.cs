/*
 * Points a UI arrow in a Direction and fades it out on request. ChangedDirection first cancels any
 * fade and reapplies arrowColor, which also restores the alpha that HideArrow lowered.
 */
using UnityEngine;
using UnityEngine.UI;


public class DirectionArrowCtrl : MonoBehaviour
{
    public Image ArrowObj;

    public Color arrowColor;

    public void ChangedDirection(Direction dir)
    {
        LeanTween.cancel(this.ArrowObj.gameObject);

        this.ArrowObj.GetComponent<RectTransform>().localEulerAngles = GetAngleByDirection(dir);
        this.ArrowObj.color = arrowColor;
    }

    public void HideArrow()
    {
        LeanTween.alpha(this.ArrowObj.GetComponent<RectTransform>(), 0f, 0.3f);
    }

    /// <summary>
    /// Angles are about z: Up 0, Left 90, Bottom 180, Right 270. Any other value gives zero, the
    /// same as Up.
    /// </summary>
    private Vector3 GetAngleByDirection(Direction dir)
    {
        switch (dir)
        {
            case Direction.Left:
                return new Vector3(0f, 0f, 90f);
            case Direction.Right:
                return new Vector3(0f, 0f, 270f);
            case Direction.Up:
                return Vector3.zero;
            case Direction.Bottom:
                return new Vector3(0f, 0f, 180f);
        }
        return Vector3.zero;
    }
}
