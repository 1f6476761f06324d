/*
 * Shows the end-of-match panel. ShowResult branches on the end type: a loss hides the stars and
 * zeroes the stored results, while a win shows stars and a message from the mission's star count
 * and stores score, gems and time left. The three string properties derive their text from those
 * results and the real time elapsed since the win. Repeated reads therefore count the score up
 * while gems and then time count down, over ScoreAnimationLength seconds.
 */
using UnityEngine;
using PathologicalGames;

///<summary>
///The UI that shows up after matches
///</summary>
public class EndGameUI : MonoBehaviour {
	const float ScoreAnimationLength = 3f;
	
	public GameObject[] stars;
	public UILabel resultLabel;
	public UIButton nextMissionButton;
	public GameObject starsContainer;
	public Animator starAnimator;
	public GameObject nextEpisodeButton;
	
	private int totalScore = 0;
	private int gems = 0;
	private float timeLeft = 0;
	private float animationStartTime;
	private float scorePerSecond;
	
	public GameObject[] hideWhenTimeout;
	
	public void ShowResult(GameManager.EndGameType endType, int finalScore, int gemScore, float gameTimeLeft)
	{
		this.gameObject.SetActive(true);
		
		switch(endType)
		{
		case GameManager.EndGameType.Die:
		case GameManager.EndGameType.TimeOut:
			resultLabel.text = (endType == GameManager.EndGameType.TimeOut) ? "Time out!" : "You're dead!";
			resultLabel.gameObject.SetActive(true);
			
			UpdateNextMissionButton();
			
			// With these zeroed, every animated property returns its fixed zero text after a loss.
			timeLeft = 0;
			gems = 0;
			totalScore = 0;
			
			for(int i = 0; i < 3; i++)
				stars[i].SetActive(false);
			
			if(starAnimator != null)
			{
				starAnimator.enabled = false;
				starAnimator.StopPlayback();
			}
			
			foreach(GameObject obj in hideWhenTimeout)
				obj.SetActive(false);
			
			break;
		case GameManager.EndGameType.Win:
			
			foreach(GameObject obj in hideWhenTimeout)
				obj.SetActive(true);
				
			if(starsContainer != null)
			{
				starsContainer.gameObject.SetActive(true);
				int starCount = GameRoot.Game.currentMission.CalculateStarsForScore(finalScore);
				// Both branches index stars 0 to 2, so the array needs at least three entries.
				for(int i = 0; i < 3; i++)
					stars[i].SetActive(i < starCount);

				resultLabel.text = (starCount == 1) ? "Good job!" : (starCount == 2) ? "Excellent!" : "Fantastic!";
			
				if(starAnimator != null)
				{
					starAnimator.SetInteger("star count", starCount);
					starAnimator.Play("Empty");
				}
			}			
			
			UpdateNextMissionButton();
			
			timeLeft = gameTimeLeft;
			gems = gemScore;
			totalScore = finalScore;
			// Real time since startup keeps the count running even if Time.timeScale is zero when
			// the match ends.
			animationStartTime = Time.realtimeSinceStartup;
			// A final score of 3000 gives 1000 per second. The gem and time phases below split
			// these 3 seconds in proportion to the gems and the rest of the score.
			scorePerSecond = totalScore / ScoreAnimationLength;
			
			break;
		default:
			Debug.LogWarning("EndGameUI > game ended with: " + endType + " but I don't know what to do with this");
			break;
		}
	}
	
	void UpdateNextMissionButton ()
	{
		if(nextMissionButton == null) return;
		
		GameManager.MissionKeys nextMission = GameRoot.Game.GetNextMission();
		nextMissionButton.gameObject.SetActive(nextMission != GameManager.MissionKeys.None);
		
		if(nextEpisodeButton != null)
		{
			// Set to the opposite of the next-mission button's new state, so exactly one of the
			// two is shown.
			nextEpisodeButton.gameObject.SetActive(!nextMissionButton.gameObject.activeSelf);
		}
	}
	
	///<summary>
	///Gems property which goes from the gem score to 0 at the score animation speed
	///</summary>
	public string gemsAnimated {
		set { }
		get
		{
			if(gems == 0)
				return "0";

			float elapsed = Time.realtimeSinceStartup - animationStartTime;
			// Gems count down first, over gems / scorePerSecond seconds; 500 gems at 1000 per
			// second take 0.5 s.
			float gemMaxTime = gems / scorePerSecond;
			
			if(gemMaxTime == 0)
				return "0";
			
			elapsed = Mathf.Min(1f, elapsed / gemMaxTime);
			
			return Mathf.RoundToInt(gems * (1f - elapsed)).ToString("N0");
		}
	}
	
	///<summary>
	///Time property which goes from starting time to 0:00 at the score animation speed
	///</summary>
	public string timeAnimated {
		set { }
		get
		{
			if(timeLeft == 0f)
				return "0:00";
			
			float elapsed = Time.realtimeSinceStartup - animationStartTime;			
			float baseScoreMaxTime = (totalScore - gems) / scorePerSecond;
			float gemMaxTime = gems / scorePerSecond;
			
			if(baseScoreMaxTime == 0)
				return "0";
			
			// The time phase starts when the gem phase ends and fills the rest of the animation.
			// With 3000 total and 500 gems it runs from 0.5 s to 3 s, so at 1.75 s the fraction is
			// 0.5 and 90 seconds left shows as 0:45.
			elapsed = Mathf.Min(1f, (elapsed - gemMaxTime) / baseScoreMaxTime);
			elapsed = Mathf.Max(0, elapsed);
			
			float leftTimeSeconds = Mathf.Round(timeLeft * (1f - elapsed));
			int minutes = Mathf.FloorToInt(leftTimeSeconds / 60f);
			int seconds = Mathf.FloorToInt(leftTimeSeconds - minutes * 60);
			return minutes.ToString("D1") + ":" + seconds.ToString("D2");
		}
	}
	
	///<summary>
	///Score property which goes from 0 to finalscore at ScoreAnimationLength speed
	///</summary>
	public string scoreAnimated {
		set { }
		get
		{
			if(totalScore == 0)
				return "0";
			
			// Score counts up linearly over the whole ScoreAnimationLength, independent of the gem
			// and time phases.
			float elapsed = Mathf.Min(1f, (Time.realtimeSinceStartup - animationStartTime) / ScoreAnimationLength);
			
			return (totalScore * elapsed).ToString("N0");
		}
	}
}
