/*
 * Counts a TextMeshPro number down to zero. RunCountDown reads the start value from the current
 * text. Update then lowers the count each frame at twice its value per second, clamped to
 * 15–10000, and rewrites the text only when the floored value changes.
 */
using TMPro;
using UnityEngine;
using System;

public class AchievementCoinRundown : MonoBehaviour
{
   [HideInInspector]
   public TextMeshProUGUI CoinsText;

   [Header("Active data")]
   private int currentVisualPoints;
   public float pointCounter;
   public bool runIt = false;

   private void Awake()
   {
       CoinsText = GetComponent<TextMeshProUGUI>();
       currentVisualPoints = 0;
       pointCounter = 0f;
       runIt = false;
   }
   
   public void RunCountDown()
   {
       runIt = true;
       // Int32.Parse throws FormatException if the text is not a plain integer.
       currentVisualPoints = Int32.Parse(CoinsText.text);
        pointCounter = currentVisualPoints;
   }

   
   public void StopCompletely()
   {
        runIt = false;
   }
   
   
   
   
   private void Update()
   {
        if (runIt)
       {
           // At 1000 the rate is 2000 per second, about 33 per frame at 60 fps. Below 7.5 the rate
           // bottoms out at 15 per second.
           pointCounter -= Time.deltaTime * Mathf.Clamp(pointCounter * 2, 15f, 10000f);
           // Snaps to 0 at 5 or below and stops, and the check below then shows "0" in this same
           // frame.
           if (pointCounter <= 5)
           {
               pointCounter = 0;
                runIt = false;
           }
   
           if (Mathf.FloorToInt(pointCounter) != currentVisualPoints)
           {
               currentVisualPoints = Mathf.FloorToInt(pointCounter);
               CoinsText.text = currentVisualPoints.ToString();
           }
       }
   }
}
