/*
 * Eases the wall toward PosA after Awake, and toward PosB once MoveDown is called. Each frame it
 * covers a speed*deltaTime fraction of the remaining gap, so it slows near the target.
 */
using UnityEngine;

public class L03_wallDown : MonoBehaviour
{
	public GameObject wall;
	public GameObject PosA;
	public GameObject PosB;
	public float speed;
	Vector3 newPos;


	void Awake ()
	{
		newPos = PosA.transform.position;
	}

	void Update ()
	{
		wall.transform.position = Vector3.Lerp (wall.transform.position, newPos, speed * Time.deltaTime);
	}

	public void MoveDown ()
	{
		newPos = PosB.transform.position;
		print ("opravit camera shake !!!");

	}
}
