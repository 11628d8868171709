// Stand-in for NGUI's widgets: each holds the value NGUI would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public float fillAmount;
}
