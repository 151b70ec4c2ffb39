using UnityEngine;

/// <summary>
/// Base of the dinosaurs whose models have no bone or sound code here: while the game plays it runs
/// UpdateFrame and walks toward the destination as rex_cs does.
/// </summary>
public abstract class walker_cs : dino_cs {

	private const float StoppingDistance = 0.5f;

	public override void Awake() {
		base.Awake ();
		destination = transform.position;
	}

	private void Update() {
		if (gameManager.IsPlaying ()) {
			anim.enabled = true;

			UpdateFrame ();

			// Flattened to this height, as in rex_cs.
			Vector3 destination = this.destination;
			destination.y = transform.position.y;

			if (Vector3.Distance (transform.position, destination) < StoppingDistance) {
				arrived = true;
			}

			Vector3 velocity = Vector3.zero;
			if (!arrived) {
				velocity = (destination - transform.position).normalized * walkSpeed;
				transform.rotation = Quaternion.Slerp (transform.rotation, characterTargetRotation, Time.deltaTime);
			}
			transform.position = transform.position + velocity * Time.deltaTime;

			anim.SetFloat ("velocity", velocity.magnitude);
		} else {
			anim.enabled = false;
		}
	}
}
