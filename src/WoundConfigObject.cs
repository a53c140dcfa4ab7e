/*
 * Holds Inspector-set settings for one wound type: sprite renderers for the head, trunk and both
 * legs, a blood colour and per-part bullet counts. It has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class WoundConfigObject
{
	public WoundType woundType;
	
	public Transform headRootTransform;
	
	
	
	public SpriteRenderer skullBaseSpriteRender;
	public SpriteRenderer eyeballSpriteRender;
	public SpriteRenderer headcoreSpriteRender;
	public SpriteRenderer headBaseSpriteRender;
	public SpriteRenderer headSpriteRender0;
	public SpriteRenderer headSpriteRender1;
	public SpriteRenderer headSpriteRender2;
	public SpriteRenderer headSpriteRender3;
	
	public SpriteRenderer trunkSpriteRender0;
	public SpriteRenderer trunkSpriteRender1;
	public SpriteRenderer trunkSpriteRender2;
	public SpriteRenderer trunkSpriteRender3;
	public SpriteRenderer trunkSpriteRender4;
	
	public SpriteRenderer frontThighWoundSpriteRender;
	public SpriteRenderer frontShankWoundSpriteRender;
	
	public SpriteRenderer backThighWoundSpriteRender;
	public SpriteRenderer backShankWoundSpriteRender;

	/// <summary>
	/// Red is only the default; a serialized value replaces it.
	/// </summary>
	public Color bloodColor = Color.red;

	/// <summary>
	/// Each count defaults to 3. This class stores the counts but never reads them.
	/// </summary>
	public int HeadShootBullet = 3;
	public int TrunkShootBullet = 3;
	public int ThighShootBullet = 3;
	public int ShankShootBullet = 3;
}
