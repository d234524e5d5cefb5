/*
 * Tags a block as a tower cube on its first collision and reports it to the robot's Control for
 * recounting. It plays a landing sound once, and costs one life the first time it touches the
 * Plane.
 */
using UnityEngine;

public class Cube : MonoBehaviour {
	public AudioClip Sound;

	private bool subLife = false;
	private Control robo;
	private float volume = 0.5f;
	private bool oneSound = true;

	void Start()
	{
		robo = GameObject.Find("Robo").GetComponent<Control>();
	}

	void OnCollisionEnter(Collision col)
	{
		// Any tag other than BlockCube or Cube is replaced by "Cube" on first contact, so Recount
		// starts counting the block then.
		if (tag != "BlockCube" && tag != "Cube")
		{
			tag = "Cube";
		}
		if(tag == "Cube")
		{
			robo.Recount();
			if (robo.GetSound() && oneSound && col.collider.name != "Plane")
			{
				AudioSource.PlayClipAtPoint(Sound, transform.position, volume);
				oneSound = false;
			}
		}
		if(col.collider.name == "Plane")
		{
			if(!subLife)
			{
				robo.SubLife();
				subLife = true;
				// A cube whose rotation Recount froze, meaning it was far below the robot, is
				// removed after losing its life.
				if(GetComponent<Rigidbody>().freezeRotation)
				{
					Destroy(gameObject);
				}
			}
			robo.Recount();
		}
	}
}
