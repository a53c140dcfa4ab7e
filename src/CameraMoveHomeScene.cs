using UnityEngine;

public class CameraMoveHomeScene : MonoBehaviour {

    public float playerToCenterDistance;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 playerPosition = PlayerRoleController.Instance.PlayerTransform.position;
        transform.position = Vector3.Slerp(transform.position, new Vector3(playerPosition.x+playerToCenterDistance, transform.position.y, transform.position.z), Time.deltaTime);
	}
}
