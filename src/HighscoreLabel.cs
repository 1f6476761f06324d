/*
 * On each enable, fills the attached label from the score and rank stored for mapType, passed to
 * format as {0} and {1}. If no binding exists, it logs a warning and leaves the text unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class HighscoreLabel : MonoBehaviour
{
	public GameManager.MapType mapType;
	public string format = string.Empty;
	
	private void OnEnable()
	{
		LeaderboardManager.MapHighscoreBinding binding = GameRoot.Scores.GetMapScore(mapType);
		if (binding == null)
		{
			Debug.LogWarning("HighscoreLabel > binding not found for " + mapType);
			return;
		}
		UILabel label = GetComponent<UILabel>();
		label.text = string.Format(format, binding.score, binding.rank);
	}
}
