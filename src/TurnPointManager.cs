using UnityEngine;

/// <summary>
/// In competition mode, keeps only the current turn point active; otherwise hides them all. Each
/// TurnPointReached advances to the next point and tells the competition manager its index. The
/// last point sends RaceFinished once.
/// </summary>
public class TurnPointManager : MonoBehaviour 
{
	public GameObject competitionManager;

	public Transform startPoint;

	public GameObject[] TurnPoints;

	public int currentTP;

	public bool isFinished;
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode)==1)
		{
			SetCurrentTP(0); // force to turn point 0
		}
		else
		{
			foreach(GameObject go in TurnPoints)
			{
				go.SetActive(false);
			}
		}
		
		competitionManager = GameObject.FindGameObjectWithTag("CompetitionManager");
	}

	void SetCurrentTP(int iTP)
	{
		for(int i=0;i<TurnPoints.Length;i++)
		{
			if(i==iTP)
			{
				TurnPoints[i].SetActive(true);
			}
			else
			{
				TurnPoints[i].SetActive(false);
			}
		}
	}

	void TurnPointReached()
	{
		// With three turn points, reaching 0 and 1 activates 1 and 2; reaching 2 finishes the
		// race.
		if(currentTP < TurnPoints.Length-1)
		{
			competitionManager.BroadcastMessage("TurnPointReached",currentTP + 1);
			currentTP++;
			SetCurrentTP(currentTP);
		}
		else if(!isFinished)
		{
			competitionManager.BroadcastMessage("RaceFinished");
			isFinished = true;
		}
	}
}
