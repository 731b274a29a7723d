/*
 * Exposes this object's RectTransform, fetched on first access and then cached.
 */
using UnityEngine;


[RequireComponent(typeof(RectTransform))]
[AddComponentMenu("MiniMap/Marker Group")]

public class MarkerGroup : MonoBehaviour 
{
    private RectTransform _rectTransform;

    public RectTransform MarkerGroupRect
    {
        get
        {
            // Unity's bool check is false for destroyed components too, so the transform is
            // fetched again.
            if (!this._rectTransform)
            {
                this._rectTransform = GetComponent<RectTransform>();
            }

            return this._rectTransform;
        }
    }
}
