/*
 * Slides a panel between four pages at x 0, -640, -1280 and -1920 with half-second DOTween tweens,
 * driven by MySwipe events or a fully pressed horizontal axis, and sets the scrollbar to match the
 * page.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ScrollViewAnimation : MonoBehaviour
{
	public RectTransform panel;
	public Scrollbar scrollBar;
	Vector3 downpos;
	Vector3 uppos;

	/// <summary>
	/// The handlers are removed again in OnDisable, so a disabled view no longer reacts to swipes.
	/// </summary>
	void OnEnable ()
	{

		MySwipe.MySwipeRight += MySwipeRight;
		MySwipe.MySwipeLeft += MySwipeLeft;

	}

	void OnDisable ()
	{

		MySwipe.MySwipeRight -= MySwipeRight;
		MySwipe.MySwipeLeft -= MySwipeLeft;
	}

	void Start ()
	{
		scrollBar = scrollBar.GetComponent<Scrollbar> ();
	}

	void MySwipeRight ()
	{
		// Each page is matched within one unit of its position, so a swipe during a running tween,
		// while x is between pages, does nothing.
		if (panel.anchoredPosition.x >= -641 && panel.anchoredPosition.x <= -639) {
			panel.DOAnchorPosX (-0, 0.5f);
			scrollBar.value = 0f;
		} else if (panel.anchoredPosition.x >= -1281 && panel.anchoredPosition.x <= -1279) {
			panel.DOAnchorPosX (-640, 0.5f);
			scrollBar.value = 0.25f;
		} else if (panel.anchoredPosition.x >= -1921 && panel.anchoredPosition.x <= -1919) {
			panel.DOAnchorPosX (-1280, 0.5f);
			scrollBar.value = 0.5f;
		}
	}

	void MySwipeLeft ()
	{
		if (panel.anchoredPosition.x >= -1281 && panel.anchoredPosition.x <= -1279) {
			panel.DOAnchorPosX (-1920, 0.5f);
			scrollBar.value = 1f;
		} else if (panel.anchoredPosition.x >= -641 && panel.anchoredPosition.x <= -639) {
			panel.DOAnchorPosX (-1280, 0.5f);
			scrollBar.value = 0.5f;
		} else if (panel.anchoredPosition.x <= 1 && panel.anchoredPosition.x >= -1) {
			panel.DOAnchorPosX (-640, 0.5f);
			scrollBar.value = 0.25f;
		}
	}

	void Update ()
	{
		float horizontalMove = Input.GetAxis ("Horizontal");
		// GetAxis is smoothed, so only full deflection triggers a move.
		if (horizontalMove == -1) {
			MySwipeRight();
		} else if (horizontalMove == 1) {
			MySwipeLeft ();
		}

	}

	public void ResetScrollview ()
	{
		panel.DOAnchorPosX (0, 0f);
		scrollBar.value = 0f;
	}
}
