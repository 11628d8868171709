/*
 * Passes a health ratio straight to the sprite's fill amount.
 */
using UnityEngine;

public class hpControl : MonoBehaviour {

    public UISprite _spr;

   public void Chang(float value)
    {
        _spr.fillAmount = value;
    }
}
