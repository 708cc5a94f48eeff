/*
 * Plays open and close tweens for UI forms with DOTween. PlayAnimation dispatches on the animation
 * type. Each helper treats param 0 as showing and 1 as hiding: it sets a start state, tweens, then
 * invokes callback when done. SetUpdate(true) runs the tweens on unscaled time, so they still play
 * while Time.timeScale is 0.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace UnityFramework.UI
{
	public class UFUIAnimation
	{
		public static void PlayAnimation(UIFormBase uiForm, UIFormAnimationType animationType, Action callback, int param)
		{
			// A null form returns without calling callback.
			if (uiForm == null)
			{
				return;
			}
			switch (animationType)
			{
			case UIFormAnimationType.None:
				// None calls callback immediately, so callback must not be null here; other types
				// call it only when the tween completes.
				callback();
				break;
			case UIFormAnimationType.Popup:
				UFUIAnimation.Animation_Popup(uiForm, callback, param);
				break;
			case UIFormAnimationType.Slide:
				UFUIAnimation.Animation_Slide(uiForm, callback, param);
				break;
			case UIFormAnimationType.Fade:
				UFUIAnimation.Animation_Fade(uiForm, callback, param);
				break;
			}
		}

		
		private static void Animation_Popup(UIFormBase uiForm, Action callback, int param)
		{
			Tweener tweener = null;
			// Any param other than 0 or 1 starts no tween and never calls callback; the same holds
			// for Slide and Fade.
			if (param == 0)
			{
				uiForm.transform.localScale = Vector3.zero;
				// Grows from zero to full size over 0.4 s times UIFORM_ANIMATION_SPEED,
				// overshooting slightly with OutBack.
				tweener = uiForm.transform.DOScale(Vector3.one, 0.4f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.OutBack);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
			else if (param == 1)
			{
				uiForm.transform.localScale = Vector3.one;
				tweener = uiForm.transform.DOScale(Vector3.zero, 0.3f * UFUIDefine.UIFORM_ANIMATION_SPEED).SetEase(Ease.InBack);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
		}

		private static void Animation_Slide(UIFormBase uiForm, Action callback, int param)
		{
			Tweener tweener = null;
			if (param == 0)
			{
				// Starts SLIDE_DISTANCE (600) units above its anchor and drops into place over
				// 0.55 s at speed 1.
				uiForm.rect.anchoredPosition = new Vector2(0f, UFUIDefine.SLIDE_DISTANCE);
				tweener = uiForm.rect.DOAnchorPos(Vector2.zero, 0.55f * UFUIDefine.UIFORM_ANIMATION_SPEED, false).SetEase(Ease.OutBack);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
			else if (param == 1)
			{
				uiForm.rect.anchoredPosition = new Vector2(0f, 0f);
				tweener = uiForm.rect.DOAnchorPos(new Vector2(0f, UFUIDefine.SLIDE_DISTANCE), 0.4f * UFUIDefine.UIFORM_ANIMATION_SPEED, false).SetEase(Ease.InBack);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
		}

		private static void Animation_Fade(UIFormBase uiForm, Action callback, int param)
		{
			Tweener tweener = null;
			if (param == 0)
			{
				uiForm.canvasGroup.alpha = 0f;
				// Fade durations are fixed and ignore UIFORM_ANIMATION_SPEED.
				tweener = uiForm.canvasGroup.DOFade(1f, 0.8f);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
			else if (param == 1)
			{
				uiForm.canvasGroup.alpha = 1f;
				tweener = uiForm.canvasGroup.DOFade(0f, 0.5f);
				tweener.SetUpdate(true);
				tweener.OnComplete(delegate
				{
					callback();
				});
			}
		}

		
		public static void PlayAnimation(Transform tran, Action callback, int param)
		{
			// Pulses tran's scale toward one and back, looping forever until the tween is killed.
			tran.DOScale(Vector3.one, 1f).SetLoops(-1, LoopType.Yoyo);
		}
	}
}
