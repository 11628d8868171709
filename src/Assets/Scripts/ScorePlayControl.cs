/*
 * Shows the score on a label, truncated to an int, starting from 0.
 */
using UnityEngine;

public class ScorePlayControl : MonoBehaviour
{

    public UILabel _lb;

	// Use this for initialization
	void Start () {

        _lb.text = "0";
	}
	
	public void Chang(float value)
    {
        _lb.text = "" + (int)value;
    }
}
