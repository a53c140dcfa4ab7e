/*
 * Builds and animates a layered 2D backdrop. BackGroundManager's Start sets up tiled ground
 * strips, looping rows of scrolling objects and randomly timed particle emitters, and its Update
 * then advances the rows and emitters every frame. MovingObject keeps a ring of instances that
 * scroll along one axis; when one passes the far edge, it is moved to the other end, so a fixed
 * number of objects covers the strip endlessly. CameraMove calls LayerScaleAndMove every frame to
 * scale and shift each layer by its virtualDistance, giving a parallax effect.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MovingObject
{
	private List<Transform> transformList;
	private float maxShift;
	private float minShift;

	private Vector3 moveVector3;

	public GameObject[] prefabArray;
	public float moveVelocityFractor = 1.0f;
	public bool flip;
	public float distance;
	public Direction moveDirection;
	public int count;
	public Transform parent;
	public bool randomShow;

	public List<Transform> TransformList
	{
		get
		{
			return this.transformList;
		}
	}

	public void Init()
	{
		this.transformList = new List<Transform>();

		// Unary minus applies before the integer division. For count 5, minShift is -2*distance
		// and maxShift is 2*distance; for count 4 they are -2*distance and 1*distance. These match
		// the first and last slot positions set below.
		this.minShift = -this.count / 2 * distance;
		this.maxShift = (this.count - 1 - this.count / 2) * distance;

		for (int i = 0; i < this.count; i++)
		{
			GameObject go = this.prefabArray[UnityEngine.Random.Range(0, this.prefabArray.Length)];

			if (go == null)
			{
				continue;
			}

			GameObject instance = GameObject.Instantiate(go) as GameObject;

			if (this.flip)
			{
				instance.transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
			}

			Animator aniamtor = instance.GetComponent<Animator>();

			if (aniamtor != null)
			{
				aniamtor.Play("default", 0, UnityEngine.Random.Range(0f, 1));
			}

			instance.transform.SetParent(parent, false);

			switch (this.moveDirection)
			{
				case Direction.Left:
				case Direction.Right:
					// Slots are centred on the parent, with index i at (i - count/2)*distance, so
					// index order matches position order from low to high.
					instance.transform.localPosition = new Vector3((i - this.count / 2) * distance, 0, 0);
					break;
				case Direction.Up:
				case Direction.Down:
					instance.transform.localPosition = new Vector3(0, (i - this.count / 2) * distance, 0);
					break;
			}

			this.transformList.Add(instance.transform);
		}

		// count is reset to the number of instances actually created, so Update walks only
		// existing list entries.
		this.count = this.transformList.Count;

		switch (this.moveDirection)
		{
			case Direction.Up:
				this.moveVector3 = Vector3.up;
				break;
			case Direction.Down:
				this.moveVector3 = Vector3.down;
				break;
			case Direction.Left:
				this.moveVector3 = Vector3.left;
				break;
			case Direction.Right:
				this.moveVector3 = Vector3.right;
				break;
		}
	}

	public void Update()
	{
		for (int i = 0; i < this.count; i++)
		{
			transformList[i].Translate(moveVector3 * Time.deltaTime * moveVelocityFractor);
		}

		for (int i = 0; i < this.count; i++)
		{
			int next;

			float randomFractor = randomShow ? UnityEngine.Random.Range(0.5f, 1.5f) * distance : distance;

			switch (this.moveDirection)
			{
				case Direction.Left:
					if (this.transformList[i].localPosition.x < minShift)
					{
						// A left-moving instance past minShift goes behind index i-1, and index 0
						// wraps to the last index. Index 0 leaves first and the last index is then
						// the rightmost, so each recycled instance lands right of the current
						// tail. With distance 2 and randomShow off, a tail at x=3 puts it at x=5.
						next = i == 0 ? this.count - 1 : i - 1;

						this.transformList[i].localPosition = new Vector3(this.transformList[next].localPosition.x + randomFractor, 0, 0);
						this.transformList[i].gameObject.SetActive(true);
					}
					break;
				// Right and Up mirror this: the instance past maxShift is placed one spacing below
				// its successor, and the last index wraps to 0.
				case Direction.Right:
					if (this.transformList[i].localPosition.x > maxShift)
					{
						next = i == this.count - 1 ? 0 : i + 1;

						this.transformList[i].localPosition = new Vector3(this.transformList[next].localPosition.x - randomFractor, 0, 0);
						this.transformList[i].gameObject.SetActive(true);
					}
					break;
				case Direction.Down:
					if (this.transformList[i].localPosition.y < minShift)
					{
						next = i == 0 ? this.count - 1 : i - 1;

						this.transformList[i].localPosition = new Vector3(0, this.transformList[next].localPosition.y + randomFractor, 0);
						this.transformList[i].gameObject.SetActive(true);
					}
					break;
				case Direction.Up:
					if (this.transformList[i].localPosition.y > maxShift)
					{
						next = i == this.count - 1 ? 0 : i + 1;

						this.transformList[i].localPosition = new Vector3(0, this.transformList[next].localPosition.y - randomFractor, 0);
						this.transformList[i].gameObject.SetActive(true);
					}
					break;
			}
		}
	}
}

/// <summary>
/// Lays width copies of groundCell side by side, centred on parent. For width 4 and cellWidth 1,
/// the cells sit at x = -2, -1, 0, 1. There is no Update, so the strip stays still after Init.
/// </summary>
[System.Serializable]
public class TiledGroundObject
{
	public Transform parent;
	public GameObject groundCell;
	public int width;
	public float cellWidth;

	public void Init()
	{
		for (int i = 0; i < this.width; i++)
		{
			GameObject instance = GameObject.Instantiate(groundCell) as GameObject;

			instance.transform.SetParent(parent, false);
			instance.transform.localPosition = new Vector3((i - this.width / 2) * cellWidth, 0, 0);
			instance.transform.localScale = Vector3.one;

			Animator aniamtor = instance.GetComponent<Animator>();

			if (aniamtor != null)
			{
				aniamtor.Play("default", 0, UnityEngine.Random.Range(0f, 1));
			}
		}
	}
}

/// <summary>
/// Runs amount independent countdowns. When one expires, it restarts with a random interval between
/// minInterval and maxInterval and plays effectType once.
/// </summary>
[System.Serializable]
public class RandomParticleObject
{
	private float[] currentTimeArray;
	public Transform parent;
	public EffectManager.EffectType effectType;
	public Vector3 minPosition;
	public Vector3 maxPosition;

	public float minInterval;
	public float maxInterval;

	public int amount;

	public void Init()
	{
		this.currentTimeArray = new float[amount];

		for (int i = 0; i < this.amount; i++)
		{
			this.currentTimeArray[i] = Random.Range(this.minInterval, this.maxInterval);
		}
	}

	public void Update()
	{
		for (int i = 0; i < this.amount; i++)
		{
			this.currentTimeArray[i] -= Time.deltaTime;

			if (this.currentTimeArray[i] <= 0.0f)
			{
				this.currentTimeArray[i] = Random.Range(this.minInterval, this.maxInterval);
				// The point is picked in parent's local space inside the x/y box, with z fixed at
				// minPosition.z. TransformPoint then converts it to world space.
				Vector3 position = new Vector3(Random.Range(this.minPosition.x, this.maxPosition.x),
											   Random.Range(this.minPosition.y, this.maxPosition.y),
											   this.minPosition.z);
				EffectManager.Instance.PlayEffect(this.effectType, this.parent.TransformPoint(position), Quaternion.identity, this.parent, true);
			}
		}
	}
}

/// <summary>
/// Each layer root is paired with a weight from 0 to 1 that sets how strongly the layer follows the
/// camera.
/// </summary>
[System.Serializable]
public class LayerScaleObject
{
	public Transform layerRoot;

	[Range(0f, 1f)]
	public float virtualDistance;
}

public class BackGroundManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. CameraMove uses it every frame without a null check.
	/// </summary>
	public static BackGroundManager Instance;
	public Color backgroundColor;
	public List<TiledGroundObject> tiledGroundObjectList;
	public List<MovingObject> movingObjectList;
	public List<LayerScaleObject> layerScaleObjectList;
	public List<RandomParticleObject> randomParticleObjectList;

	private void Awake()
	{
		BackGroundManager.Instance = this;
	}

	private void OnDestroy()
	{
		BackGroundManager.Instance = null;
	}

	// Use this for initialization
	private void Start()
	{
		Camera.main.backgroundColor = backgroundColor;

		for (int i = 0; i < this.tiledGroundObjectList.Count; i++)
		{
			this.tiledGroundObjectList[i].Init();
		}

		for (int i = 0; i < this.movingObjectList.Count; i++)
		{
			this.movingObjectList[i].Init();
		}

		for (int i = 0; i < this.randomParticleObjectList.Count; i++)
		{
			this.randomParticleObjectList[i].Init();
		}
	}

	// Update is called once per frame
	private void Update()
	{
		for (int i = 0; i < this.movingObjectList.Count; i++)
		{
			this.movingObjectList[i].Update();
		}

		for (int i = 0; i < this.randomParticleObjectList.Count; i++)
		{
			this.randomParticleObjectList[i].Update();
		}
	}

	/// <summary>
	/// rate is CameraMove's zoom level and positionx is the camera's x. With rate 0.5 and
	/// virtualDistance 0.4, scale = 1 + 0.4*0.5*1.3 = 1.26, and positionx 3 gives x = 3*0.4*100 =
	/// 120. Local y is kept and z is set to 0.
	/// </summary>
	public void LayerScaleAndMove(float rate, float positionx)
	{
		for (int i = 0; i < this.layerScaleObjectList.Count; i++)
		{
			LayerScaleObject data = this.layerScaleObjectList[i];
			data.layerRoot.localScale = Vector3.one * (1 + data.virtualDistance * rate * 1.3f);

			data.layerRoot.localPosition = new Vector3(positionx * data.virtualDistance * 100, data.layerRoot.localPosition.y, 0);
		}
	}
}
