using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One question card of a category's deck. indexAnswer stays 0 until the card is answered, since
/// answers are numbered from 1.
/// </summary>
public class UICard : MonoBehaviour
{
	public Question question;
	public Category category;
	public int indexAnswer;
	public Button button;
	public List<Answer> answersShuffled = new List<Answer>();

	public Image imgBG;
	public Text txtCategory;
	public Text txtQuestion;

	/// <summary>
	/// Clears the answer and shuffles the question's four answers for the answer buttons.
	/// </summary>
	public void reset()
	{
		indexAnswer = 0;
		answersShuffled = question.getAnswers(4);
		answersShuffled.Shuffle();
	}

	public void refresh()
	{
		imgBG.color = category.getColor("bgColor");
		txtCategory.color = category.getColor("txtColor");
		txtCategory.text = TextManager.GetText(category.getName()).ToUpper();
		txtQuestion.color = category.getColor("txtColorQuestion");
		txtQuestion.text = question.getTxtQuestion();
	}

	public void active()
	{
		button.interactable = true;
	}

	public void deactive()
	{
		button.interactable = false;
	}

	/// <summary>
	/// Puts the card on top of the deck.
	/// </summary>
	public void display()
	{
		transform.SetAsLastSibling();
	}

	public bool isAvailable()
	{
		return indexAnswer == 0;
	}

	/// <summary>
	/// An answered card slides to worldPos over 0.25 s and leaves the deck.
	/// </summary>
	public void animateToDest(Vector3 worldPos)
	{
		DOTween.To(() => transform.position, x => transform.position = x, worldPos, 0.25f).SetEase(Ease.OutSine).OnComplete(() => gameObject.SetActive(false));
	}
}
