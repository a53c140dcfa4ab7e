/*
 * Drives an inspector list of MovingObject items directly: Init once at Start, then each item's
 * Update every frame, in array order.
 */
using UnityEngine;

public class VSUIManager : MonoBehaviour {

	public MovingObject[] movingObject;

	// Use this for initialization
	void Start () {
		for (int i = 0 ; i < movingObject.Length ; i++){
		
			movingObject[i].Init();
		}
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0 ; i < movingObject.Length ; i++){
			
			movingObject[i].Update();
		}
	}
}
