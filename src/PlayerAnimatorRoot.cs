/*
 * Forwards messages from a character's animator to three delegates. The parameterless private
 * methods can only be reached by name through Unity messaging, such as animation events. Each one
 * passes a fixed AnimationType, or true for a home-scene shot start and false for its end. None of
 * them checks for null, so the matching delegate must be set before such an event fires.
 */
using System;
using UnityEngine;

public class PlayerAnimatorRoot : MonoBehaviour
{
	public Action<AnimationType> animationCallback;

	public Action<AnimationType> throwWeapenCallback;

	/// <summary>
	/// Receives true when a home-scene shot starts and false when it ends.
	/// </summary>
	public Action<bool> shootInHomeSceneCallabck;

	private void HeadShotOver()
	{
		this.animationCallback(AnimationType.HeadShot);
	}

	private void HeadShotBackOver()
	{
		this.animationCallback(AnimationType.HeadShotBack);
	}

	private void TrunkUpShot()
	{
		this.animationCallback(AnimationType.TrunkUpShot);
	}

	private void TrunkDownShot()
	{
		this.animationCallback(AnimationType.TrunkDownShot);
	}

	private void TrunkShotDown()
	{
		this.animationCallback(AnimationType.TrunkShotDown);
	}

	private void TrunkShotDown_back()
	{
		this.animationCallback(AnimationType.TrunkShotDownBack);
	}

	private void ThighShot()
	{
		this.animationCallback(AnimationType.ThighShot);
	}

	private void ShankShot()
	{
		this.animationCallback(AnimationType.ShankShot);
	}

	private void ShankShot_back()
	{
		this.animationCallback(AnimationType.ShankShotBack);
	}

	private void KneelShot()
	{
		this.animationCallback(AnimationType.KneelShot);
	}

	private void KneelShotBack()
	{
		this.animationCallback(AnimationType.KneelShotBack);
	}

	private void StandUp()
	{
		this.animationCallback(AnimationType.StandUp);
	}

	/// <summary>
	/// Both throw steps go to throwWeapenCallback, not to animationCallback.
	/// </summary>
	private void ThrowWeapenStart()
	{
		this.throwWeapenCallback(AnimationType.ThrowWeapenStart);
	}

	private void ThrowWeapenOut()
	{
		this.throwWeapenCallback(AnimationType.ThrowWeapenOut);
	}

	private void HomeSceneShootStart()
	{
		this.shootInHomeSceneCallabck(true);
	}

	private void HomeSceneShootEnd()
	{
		this.shootInHomeSceneCallabck(false);
	}
}
