/*
 * Aims a held gun at a target by rotating this arm, spawns and swaps the gun from GameData's
 * gunInfoArray, and fires through GunManager; InitWithGun must run before SetDirection, DrawGun or
 * ShootInHomeScene, since they use the gunManager it creates.
 */
using UnityEngine;

public class ArmController : MonoBehaviour {
	public Transform gunRootTransform;

	private GunManager gunManager;
	private PlayerType playerType;
	private Direction faceDirection;
	private float drawGunTime;
	private float drawStartTime = -1f;

	public void InitWithGun(int gunId, PlayerType type, Direction direction, float drawTime){
		playerType = type;
		drawGunTime = drawTime;

		GameObject gun = Instantiate (DataCenter.Instance.GameData.gunInfoArray [gunId].gunPrefab) as GameObject;
		gun.transform.SetParent (gunRootTransform, false);
		gunManager = gun.GetComponent<GunManager> ();
		gunManager.Init (playerType, gunId);

		SetDirection (direction);
	}

	public void ChangeGun(PlayerType type, int gunId){
		if (gunManager != null) {
			Destroy (gunManager.gameObject);
		}
		InitWithGun (gunId, type, faceDirection, drawGunTime);
	}

	public void ShootInHomeScene(){
		gunManager.ShootInHomeScene ();
	}

	public void UpdatePosition(Vector3 position){
		transform.position = position;
	}

	public void SetDirection(Direction direction){
		faceDirection = direction;
		gunManager.SetFaceDirection (direction);
	}

	public void DrawGun(Vector3 target, bool fire){
		// 朝左时身体已水平翻转，角度按翻转后的坐标算
		Vector3 v = target - transform.position;
		if (faceDirection == Direction.Left) {
			// Mirroring x keeps the angle in the flipped frame: an offset of (-3, 4) while facing
			// left becomes (3, 4), about 53 degrees.
			v.x = -v.x;
		}
		float angle = Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle));

		if (!fire) {
			return;
		}
		// 敌人从第一次允许开枪起，过了拔枪时间才开枪
		if (playerType == PlayerType.Opponent) {
			// Set on the first call with fire true and not cleared here, so the drawGunTime delay
			// counts from that call.
			if (drawStartTime < 0) {
				drawStartTime = Time.time;
			}
			if (Time.time - drawStartTime < drawGunTime) {
				return;
			}
		}
		// 后坐力让枪口上扬，枪越重扬得越少
		if (gunManager.Shoot ()) {
			// Only after a shot actually fired: Recoil / Weight is added to the aim, so Recoil 10
			// on Weight 2 tilts it 5 degrees further.
			transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle + gunManager.Recoil / gunManager.Weight));
		}
	}
}
