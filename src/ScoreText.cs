using UnityEngine;

public class ScoreText : MonoBehaviour {
	private int score = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}

	 /// <summary>
	 /// Adds val to the running total and shows it. A negative val lowers it. Needs a TextMesh on
	 /// the same object.
	 /// </summary>
	 public void AddScore(int val)
	{	
		score += val;
		GetComponent<TextMesh>().text = score.ToString();
	}


}
