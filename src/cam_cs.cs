using UnityEngine;

/// <summary>
/// The main camera: follows the player's dinosaur at offset.
/// </summary>
public class cam_cs : MonoBehaviour {

	public Vector3 offset = new Vector3 (0f, 40f, -30f);

	private Transform target;

	public void updateTarget(Transform target) {
		this.target = target;
		LateUpdate ();
	}

	void LateUpdate () {
		transform.position = target.position + offset;
	}
}
