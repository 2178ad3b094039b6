/*
 * Base speech-bubble component holding a text, a tweener slot, a displayed flag and X/Y offsets.
 * display and close are virtual with empty bodies here, so subclasses supply what a bubble shows.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class UIBubble : MonoBehaviour
{

    public float duration;
    public Text txtBubble;
    public Tweener bubble;
    public bool isDisplayed;

    public int offsetX = -100;
    public int offsetY = 110;

    #region INIT
    void Start ()
    {
    }
    #endregion

    #region UPDATE
	void Update (){
	}
    #endregion

    #region DISPLAY
    public virtual void display(string text, float duration_)
    {
      
    }
    #endregion

    #region CLOSE
    public virtual void close()
    {
       
    }
    #endregion

    #region RESET
    void reset()
    {
    }
    #endregion

}
