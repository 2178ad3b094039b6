/*
 * On start, hides the background canvas, shows the popup canvas and runs its box's display
 * coroutine; the other canvas references are only held here for use elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CanvasManager: Singleton<CanvasManager>
{
	[HideInInspector]
	public bool isAPIsReady = false;
    public CanvasPopup canvasPopup;
    public CanvasBackground canvasBackground;
    public CanvasMainscreen canvasMainscreen;
    public CanvasServerInfo canvasServerInfo;
	
    public void Start()
	{
        canvasBackground.gameObject.SetActive(false);
        canvasPopup.gameObject.SetActive(true);

        StartCoroutine (canvasPopup.box.display());
	}
}
