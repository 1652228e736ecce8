/*
 * Falling cube that turns into background: once it touches the floor, or a cube already grounded,
 * it sets enSuelo, swaps to materialFondo and takes mass 1, so the grounded state spreads up a
 * stack.
 */
using UnityEngine;

public class Cube : MonoBehaviour 
{
	public bool enSuelo;
	public Material materialFondo;
	public int numeroModelo;
	
	void Start () 
	{
		if (numeroModelo == 2) 
		{
			gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0.08f, 0.13f, 0), ForceMode.Impulse);
		}
		
		if (numeroModelo == 3) 
		{
			gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-0.08f, 0.13f, 0), ForceMode.Impulse);
		}
	}
	
	void Update () 
	{
		if (transform.position.y < -1) 
		{
			Destroy(gameObject);
		}
	}

	void FixedUpdate()
	{
		// Model 1 is pushed up by 0.2 every physics step; models 2 and 3 get one start impulse
		// right or left instead.
		if (numeroModelo == 1) 
		{
			gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0.2f, 0), ForceMode.Force);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		//SUELO
		if (collision.gameObject.tag == "Suelo") 
		{
			enSuelo = true;
			
			gameObject.GetComponent<Renderer>().material = materialFondo;
			gameObject.GetComponent<Rigidbody>().mass = 1;
			
		}
		
		//CUBO
		if (collision.gameObject.tag == "Cube") 
		{
			if (collision.gameObject.GetComponent<Cube>().enSuelo)
			{
				enSuelo = true;
				
				gameObject.GetComponent<Renderer>().material = materialFondo;
				gameObject.GetComponent<Rigidbody>().mass = 1;
			}
		}
	}
}
