/*
 * Spawns cube prefabs on timers while the BallTap round has started and is not lost.
 * numeroDeModelo picks the pattern: 1 throws cubes from low on the left or right, and any other
 * value drops them from above. Each Cube gets a numeroModelo (1 falling, 2 left, 3 right) for its
 * own motion.
 */
using UnityEngine;

public class GeneradorCubos : MonoBehaviour 
{
	public GameObject prefabCubo;
	private float contador;
	private float contador2;

	//NUMEROS RANDOM
	private int random;
	private int random2;

	/// <summary>
	/// Set by Manager.SubirNivel to the new level minus one.
	/// </summary>
	public int numeroDeModelo;
	private BallTap ballTap;

	void Start () 
	{
		ballTap = FindObjectOfType<BallTap>();
	}
	
	void Update()
	{
		if (ballTap.perdido == false && ballTap.haEmpezado == true) 
		{
			if (numeroDeModelo == 1) 
			{
				ModeloParabolaLateral();
			}
			
			if (numeroDeModelo == 2) 
			{
				ModeloCaer();
			}
			
			if (numeroDeModelo == 3) 
			{
				ModeloCaer();
			}
			
			if (numeroDeModelo > 3) 
			{
				ModeloCaer();
			}
		}
	}
	
	/// <summary>
	/// Two independent timers fire every 3 s and every 5 s. Integer Random.Range excludes its
	/// maximum, so random is -15..14 and x spans -1.5..1.4.
	/// </summary>
	void ModeloCaer()
	{
		contador += Time.deltaTime;
		contador2 += Time.deltaTime;

		if (contador >= 3)
		{
			random = Random.Range(-15, 15);
			
			GameObject nuevoCubo = Instantiate(prefabCubo, new Vector3(random / 10f, 2.5f, 0), 
			                                   Quaternion.Euler(random * 4, random * 6, random * 8));
			
			nuevoCubo.GetComponent<Cube>().numeroModelo = 1;
			
			contador = 0;
		}

		if (contador2 >= 5)
		{
			random = Random.Range(-15, 15);
			
			GameObject nuevoCubo = Instantiate(prefabCubo, new Vector3(random / 10f, 2.5f, 0), 
			                                   Quaternion.Euler(random * 4, random * 6, random * 8));
			
			nuevoCubo.GetComponent<Cube>().numeroModelo = 1;
			
			contador2 = 0;
		}
	}
	
	
	void ModeloParabolaLateral()
	{
		contador += Time.deltaTime;
		
		if (contador >= 4)
		{
			// random is 1 or 2 and picks the side. random2 is 1..19 and insets the cube 0.1..1.9
			// from the edge, so 7 on the left gives x -1.8.
			random = Random.Range(1, 3);
			random2 = Random.Range(1, 20);
			
			if (random == 1) 
			{
				GameObject nuevoCubo = Instantiate(prefabCubo, new Vector3(-2.5f + random2 / 10f, 0.3f, 0),
				                                   Quaternion.Euler(random * 4, random * 6, random * 8));
				
				nuevoCubo.GetComponent<Cube>().numeroModelo = 2;
			}
			
			else if (random == 2) 
			{
				GameObject nuevoCubo = Instantiate(prefabCubo, new Vector3(2.5f - random2 / 10f, 0.3f, 0),
				                                   Quaternion.Euler(random * 4, random * 6, random * 8));
				
				nuevoCubo.GetComponent<Cube>().numeroModelo = 3;
			}	
			
			contador = 0;
		}
	}
}
