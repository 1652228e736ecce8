/*
 * Reports a loss to BallTap when the ball falls below y -1, hits a Suelo-tagged object, or hits a
 * cube already marked grounded; floor hits also play sound 4.
 */
using UnityEngine;

public class Bola : MonoBehaviour 
{
	private BallTap ballTap;
	private Manager manager;

	void Start () 
	{
		ballTap = FindObjectOfType<BallTap>();

		//MANAGER
		manager = FindObjectOfType<Manager>();
	}
	
	void Update () 
	{
		if (transform.position.y < -1)
		{
			ballTap.HaTocadoSuelo();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		//SUELO
		if (collision.gameObject.tag == "Suelo") 
		{
			//SONIDO
			manager.HacerSonar(4);

			ballTap.HaTocadoSuelo();
		}

		//CUBO
		if (collision.gameObject.tag == "Cube") 
		{
			if (collision.gameObject.GetComponent<Cube>().enSuelo)
			{
				ballTap.HaTocadoSuelo();
			}
		}
	}
}
