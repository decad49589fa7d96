/*
 * Plays a one-shot DOTween entrance on a UI or scene object each time it is enabled. OnEnable
 * resets the position captured in Awake and starts the PlayAnim coroutine. That coroutine
 * optionally hides the object during the delay, then tweens position, scale or image alpha.
 * Scaling can ping-pong for as long as isLoop holds. OnDisable stops the coroutine, ends the loop
 * and completes the running tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnimEffect : MonoBehaviour
{
	public enum animType
	{
		move,
		scale,
		fade
	}
	public animType type;
	public float duringTime = 0.25f;
	public float delayTime = 0;
	public Vector3 endPos;
	public float endScaleRate = 1;
	public float startScaleRate = 0;
	public float endAlpha = 1;
	public bool isLoop;
	public bool isDelayNoScale = true;

	private Vector3 startPos;
	public Ease myEase = Ease.OutBack;
	/// <summary>
	/// Keeps the inspector value of isLoop, because OnDisable sets isLoop to false and OnEnable
	/// restores it from here.
	/// </summary>
	private bool tempLoop;
	/// <summary>
	/// Restored after the delay, since isDelayNoScale sets the scale to zero.
	/// </summary>
	private Vector3 tempScale;

	void Awake()
	{
		RectTransform rect = GetComponent<RectTransform>();
		if (rect)
		{
			startPos = rect.anchoredPosition;
		}
		else
		{
			startPos = transform.localPosition;
		}
		tempScale = transform.localScale;
		tempLoop = isLoop;
	}
	void OnEnable()
	{
		isLoop = tempLoop;
		RectTransform rect = GetComponent<RectTransform>();
		if (rect)
		{
			rect.anchoredPosition = startPos;
		}
		else
		{
			transform.localPosition = startPos;
		}
		StartCoroutine("PlayAnim");
	}

	void OnDisable()
	{
		StopCoroutine("PlayAnim");
		// The loop is ended before the tweens complete, so their callbacks start no new tween.
		isLoop = false;
		transform.DOComplete();
	}

	private IEnumerator PlayAnim()
	{
		if (isDelayNoScale)
		{
			transform.localScale = Vector3.zero;
		}
		if (type == animType.fade)
		{
			Image img = transform.GetComponent<Image>();
			// Completing this short fade at once sets alpha to 0 before the delay, so the image
			// starts invisible.
			img.DOFade(0, 0.1f);
			img.DOComplete();
		}
		yield return new WaitForSeconds(delayTime);
		transform.localScale = tempScale;
		switch (type)
		{
			case animType.move:
				RectTransform rect = GetComponent<RectTransform>();
				if (rect)
				{
					rect.DOAnchorPos(endPos, duringTime).SetEase(myEase);
				}
				else
				{
					transform.DOLocalMove(endPos, duringTime).SetEase(myEase);
				}
				break;
			case animType.scale:
				// Example: startScaleRate 0 and endScaleRate 1 grow the object from 0 to 1; with
				// isLoop set, it shrinks back to 0 and repeats.
				transform.localScale = Vector3.one * startScaleRate;
				DoScale();
				break;
			case animType.fade:
				Image fadeImg = transform.GetComponent<Image>();
				fadeImg.DOFade(endAlpha, duringTime);
				break;
		}
	}

	void DoScale()
	{
		transform.DOScale(Vector3.one * endScaleRate, duringTime).SetEase(myEase).OnComplete(() =>
		{
			if (isLoop)
			{
				// The return leg uses Ease.Unset, not myEase.
				transform.DOScale(Vector3.one * startScaleRate, duringTime).SetEase(Ease.Unset).OnComplete(() =>
				{
					if (isLoop)
					{
						DoScale();
					}
				});
			}
		});
	}

	void Update()
	{

	}
}
