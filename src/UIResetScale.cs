/*
 * Resets the object's local scale to one every frame, in the editor and in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
public class UIResetScale : MonoBehaviour
{
    private RectTransform rectTransform;

    public void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void Update()
    {
        rectTransform.localScale = Vector3.one;
    }
}
