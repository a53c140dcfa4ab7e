/*
 * Frames two fighters with an orthographic camera. Each frame it eases size and position toward a
 * view that fits both players plus a margin. During a StartZoom, it eases toward a close-up of the
 * target instead and slows game time. In either case it then passes the zoom level and camera x to
 * BackGroundManager. SetShootBirdView fixes a wide view, and nothing in this class clears
 * fixPosition afterwards.
 */
using UnityEngine;

[System.Serializable]
public class ZoomCameraTwoShooterDuel
{
	[Range(0f, 1f)]
	public float speedLerp = 0.2f;

	[Range(0f, 1f)]
	public float speedLerpZoom = 0.02f;

	public float zoomMax = 3f;
	public float playerBlank = 4f;

	[Range(0f, 1f)]
	public float timeScaleZoom = 0.3f;

	public float orthogMin = 5;
	public float orthogMax = 20;

	public float positionYMin = 2;
	public float PositionYMax = 10;
}

public class CameraMove : MonoBehaviour
{
	public static CameraMove Instance;

	[HideInInspector]
	public PlayerController player;

	[HideInInspector]
	public PlayerController opponent;

	private Camera mainCamera;
	private float cameraPositionZ;
	private float orthFractor;
	public ZoomCameraTwoShooterDuel zoomCamera1;

	private Vector3 zoomTarget;
	private bool zoom;

	private bool fixPosition;

	private void Awake()
	{
		CameraMove.Instance = this;
	}

	private void OnDestroy()
	{
		CameraMove.Instance = null;
	}

	private void Start()
	{
		this.mainCamera = GetComponent<Camera>();
		this.mainCamera.orthographicSize = 10;
		this.cameraPositionZ = this.mainCamera.transform.localPosition.z;
		this.mainCamera.transform.localPosition = new Vector3(0, 2, this.cameraPositionZ);
		// Orthographic size is half the visible height, so showing a width w needs size w *
		// height/width / 2; orthFractor holds that multiplier.
		orthFractor = (float)Screen.height / Screen.width * 0.5f;
	}

	// Update is called once per frame
	private void Update()
	{
		if (!fixPosition)
		{
			if (!zoom)
			{
				float playerPositionX = this.player.transform.localPosition.x;
				float opponentPositionX = this.opponent.transform.localPosition.x;

				// Example at 1920x1080 (orthFractor 0.28125), players at x 0 and 22.2, playerBlank
				// 4: width 30.2, size about 8.49, centre x 11.1, and y = 2 + (8.49-5)/15*8, about
				// 3.86, with the default limits.
				float disance = Mathf.Abs(playerPositionX - opponentPositionX) + zoomCamera1.playerBlank * 2;

				float ortho = disance * orthFractor;
				float posiX = playerPositionX < opponentPositionX ? playerPositionX - zoomCamera1.playerBlank + disance * 0.5f : opponentPositionX - zoomCamera1.playerBlank + disance * 0.5f;

				float posiY = zoomCamera1.positionYMin + ((ortho - zoomCamera1.orthogMin) / (zoomCamera1.orthogMax - zoomCamera1.orthogMin) * (zoomCamera1.PositionYMax - zoomCamera1.positionYMin));

				// Each frame closes speedLerp of the remaining gap, so the camera eases in rather
				// than snapping.
				this.mainCamera.orthographicSize = Mathf.Lerp(this.mainCamera.orthographicSize, ortho, zoomCamera1.speedLerp);
				this.mainCamera.transform.localPosition = Vector3.Lerp(this.mainCamera.transform.localPosition, new Vector3(posiX, posiY, cameraPositionZ), zoomCamera1.speedLerp);
			}
			else
			{
				this.mainCamera.orthographicSize = Mathf.Lerp(this.mainCamera.orthographicSize, zoomCamera1.orthogMin, zoomCamera1.speedLerpZoom);
				this.mainCamera.transform.localPosition = Vector3.Lerp(this.mainCamera.transform.localPosition, new Vector3(this.zoomTarget.x, this.zoomTarget.y, cameraPositionZ), zoomCamera1.speedLerpZoom);
				Time.timeScale = Mathf.Lerp(Time.timeScale, zoomCamera1.timeScaleZoom, zoomCamera1.speedLerpZoom);
			}
		}

		// rate is 0 at orthogMin and 1 at orthogMax, and it is not clamped.
		float rate = (this.mainCamera.orthographicSize - this.zoomCamera1.orthogMin) / (this.zoomCamera1.orthogMax - this.zoomCamera1.orthogMin);

		BackGroundManager.Instance.LayerScaleAndMove(rate, this.transform.localPosition.x);
	}

	public void StartZoom(Vector3 target)
	{
		this.zoom = true;
		this.zoomTarget = target;
		// Invoke counts scaled time, so while timeScale is lowered the zoom lasts longer than 2
		// real seconds.
		Invoke("EndZoom", 2.0f);
	}

	public void EndZoom()
	{
		this.zoom = false;
		Time.timeScale = 1f;
	}

	public void CameraShake()
	{
	}

	public void SetShootBirdView()
	{
		float ortho = 50f * orthFractor;
		float posiY = zoomCamera1.positionYMin + ((ortho - zoomCamera1.orthogMin) / (zoomCamera1.orthogMax - zoomCamera1.orthogMin) * (zoomCamera1.PositionYMax - zoomCamera1.positionYMin));

		this.fixPosition = true;
		this.mainCamera.orthographicSize = ortho;
		this.mainCamera.transform.localPosition = new Vector3(this.mainCamera.transform.localPosition.x, posiY, cameraPositionZ);
	}
}
