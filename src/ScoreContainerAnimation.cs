/*
 * Counts a score label up from zero to a target and plays a sound whenever the shown integer
 * changes. Initialize sets the target and best score and rewinds the Animator. Counting only
 * begins after StartCountingPoints, and Reset blanks both labels.
 */
using UnityEngine;
using TMPro;

public class ScoreContainerAnimation : MonoBehaviour
{
	public TextMeshProUGUI bestScore;
	public TextMeshProUGUI currentScore;
	private bool countIt;
	private int maxPoints;
	private int currentVisualPoints;
	public float pointCounter;
	private AudioSourcePlayer specialAudio;

	public void Reset()
	{
		currentVisualPoints = 0;
		pointCounter = 0;
		currentScore.text = string.Empty;
		bestScore.text = string.Empty;
		countIt = false;
	}

	public void Initialize(int score, int highScore)
	{
		maxPoints = score;
		gameObject.SetActive(true);
		GetComponent<Animator>().Rebind();
		bestScore.text = highScore.ToString();
		currentVisualPoints = 0;
		pointCounter = 0;
		countIt = false;
	}

	private void Awake()
	{
		currentVisualPoints = 0;
		pointCounter = 0;
	}

	private void Start()
	{
		specialAudio = Game.Audio.GetAudioSourcePlayer("ScorePoints");
	}

	private void Update()
	{
		if (!countIt)
		{
			return;
		}

		if (maxPoints == 0)
		{
			// A zero score shows "0" at once.
			currentScore.text = "0";
			return;
		}

		if (currentVisualPoints < maxPoints)
		{
			// The speed is three times the remaining distance, clamped to 5..400000 points per
			// second, so the count slows near the target; with 100 left it adds 300 per second.
			pointCounter += Time.deltaTime * Mathf.Clamp((maxPoints - pointCounter) * 3, 5, 400000);
			if (pointCounter > maxPoints)
			{
				pointCounter = maxPoints;
			}

			if (Mathf.FloorToInt(pointCounter) != currentVisualPoints)
			{
				currentVisualPoints = Mathf.FloorToInt(pointCounter);
				currentScore.text = currentVisualPoints.ToString();
				if (specialAudio != null)
				{
					specialAudio.Play();
				}
			}
		}
	}

	public void StartCountingPoints()
	{
		countIt = true;
	}
}
