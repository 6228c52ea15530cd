/*
 * Builds a horizontal character carousel. Start instantiates each prefab under SliderParent,
 * spaced characterDistance apart on local x. Update lets the mouse drag SliderParent sideways and,
 * once the button is released, eases it toward the spot that shows the character nearest
 * MainPosition. The doScrolling and doCentering flags pass control between dragging and easing.
 * The inspector buttons instead change currentCharacter and snap the slider through
 * UpdatePositions, in play mode only.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class CharacterSelectionCtrl : MonoBehaviour {

    [Header("Customizable properties")]
    [AssetsOnly]
    public List<GameObject> CharacterPrefab;
    [SceneObjectsOnly]
    public Transform MainPosition;
    [SceneObjectsOnly]
    public Transform SliderParent;

    [Header("Observable properties")]
    [ReadOnly]
    public List<GameObject> Characters;
    [ReadOnly]
    public float minSliderPosition;
    [ReadOnly]
    public float maxSliderPosition;
    [ReadOnly]
    public int currentCharacter;

    private bool doScrolling;
    private Vector3 lastPosition;
    private bool doCentering;
    private Vector3 centeringTarget;
    public float characterDistance = 5;

    private bool lastScroolDirectionIsLeft = true;

    void Start()
    {
        Characters = new List<GameObject>();
        for (int i = 0; i < CharacterPrefab.Count; i++)
        {
            GameObject character = Instantiate(CharacterPrefab[i]);
            character.transform.SetParent(SliderParent);
            // With the default distance of 5, the third prefab (i = 2) sits at local x 10.
            character.transform.localPosition = new Vector3(i * characterDistance, 0, 0);
            Characters.Add(character);
        }
        // Reads the last character, so an empty prefab list makes Last() throw here.
        maxSliderPosition = Characters.Last().transform.position.x;
        currentCharacter = 0;

    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            doScrolling = false;
            doCentering = true;
            // On release, glide to the slider position that shows the character nearest
            // MainPosition, the same spot that UpdatePositions gives it.
            centeringTarget = SliderParent.transform.position - FindTarget(MainPosition.position);
        }
        if (Input.GetMouseButtonDown(0))
        {
            doScrolling = true;
            // Seeding lastPosition on press keeps the first drag frame from jumping.
            lastPosition = Input.mousePosition;
            doCentering = false;
        }
        if (Input.GetMouseButton(0))
        {
            if (doScrolling)
            {
                float delta = (Input.mousePosition).x - lastPosition.x;
                // A zero delta counts as a rightward scroll.
                if (delta >= 0)
                {
                    lastScroolDirectionIsLeft = false;
                }
                else
                {
                    lastScroolDirectionIsLeft = true;
                }
                Vector3 tempPos = SliderParent.transform.localPosition;
                // Pixels are scaled by 0.05, so a 100-pixel drag moves the slider 5 units, one
                // default character spacing.
                tempPos.x += delta * .05f;
                SliderParent.transform.localPosition = tempPos;
            }
            // Updated every held frame, so delta is the movement since the previous frame, not
            // since the press.
            lastPosition = Input.mousePosition;
        }

        if (doCentering)
        {
            if (Mathf.Abs(SliderParent.transform.position.x - centeringTarget.x) > .01f)
            {
                // The lerp factor is deltaTime, so each frame covers that fraction of the
                // remaining gap, slowing as it nears the target.
                float newX = Mathf.Lerp(SliderParent.transform.position.x, centeringTarget.x, 1 * Time.deltaTime);
                SliderParent.transform.localPosition = new Vector3(newX, 0, 0);
            }
            else
            {
                // Within 0.01 units the easing stops and the slider snaps exactly to the target.
                doCentering = false;
                SliderParent.transform.position = centeringTarget;
            }

        }
    }

    private Vector3 FindTarget(Vector3 currentPosition)
    {
        // If no character is closer than 9999 units, or there are none, this placeholder is
        // returned as (100, 0, 0) after y and z are cleared.
        Vector3 target = new Vector3(100, 100, 100);
        float distance = 9999;
        for (int i = 0; i < Characters.Count; i++)
        {
            float tempDistance = Vector3.Distance(Characters[i].transform.position, currentPosition);
            if (tempDistance < distance)
            {
                distance = tempDistance;
                target = Characters[i].transform.position;
            }
        }
        target.y = 0;
        target.z = 0;
        Debug.Log("Targetting " + target);
        return target;
    }

    public void ChangeCharacterRight()
    {
        // Keeps the index within 0 to Count - 1.
        if (currentCharacter < Characters.Count - 1)
            currentCharacter += 1;
    }

    public void ChangeCharacterLeft()
    {
        if (currentCharacter > 0)
            currentCharacter -= 1;
    }

    public void UpdatePositions()
    {
        // Slider local x of -index * distance cancels the selected character's own offset, e.g.
        // index 2 with spacing 5 gives -10 against the character's 10.
        if (Application.isPlaying)
            SliderParent.transform.localPosition = new Vector3( - (currentCharacter*characterDistance), 0,0);
    }

    [Button]
    public void ToRight()
    {
        if (Application.isPlaying)
        {
            ChangeCharacterRight();
            UpdatePositions();
        }
    }

    [Button]
    public void ToLeft()
    {
        if (Application.isPlaying)
        {
            ChangeCharacterLeft();
            UpdatePositions();
        }
    }

    /// <summary>
    /// Each of these buttons sets a fixed index and snaps the slider the same way as ToRight and
    /// ToLeft.
    /// </summary>
    [Button]
    public void SelectChar1()
    {
        if (Application.isPlaying)
        {
            currentCharacter = 0;
            UpdatePositions();
        }
    }

    [Button]
    public void SelectChar2()
    {
        if (Application.isPlaying)
        {
            currentCharacter = 1;
            UpdatePositions();
        }
    }

    [Button]
    public void SelectChar3()
    {
        if (Application.isPlaying)
        {
            currentCharacter = 2;
            UpdatePositions();
        }
    }

    [Button]
    public void SelectChar4()
    {
        if (Application.isPlaying)
        {
            currentCharacter = 3;
            UpdatePositions();
        }
    }

}
