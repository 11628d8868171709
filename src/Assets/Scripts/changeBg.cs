/*
 * Picks one of img at random on Start; integer Range excludes Length.
 */
using UnityEngine;

public class changeBg : MonoBehaviour {

    public SpriteRenderer _spr;
    public Sprite[] img;

	// Use this for initialization
	void Start () {
        _spr.sprite=  img[Random.Range(0, img.Length)];
	}
	
	
}
