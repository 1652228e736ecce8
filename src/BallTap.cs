/*
 * Runs the juggling round: the first tap on the ball unlocks its physics with a small random kick,
 * and each later tap counts a touch and pushes the ball by the tap's offset. haEmpezado and
 * perdido gate Update; Bola reports ground hits through HaTocadoSuelo, and VolverAEmpezar puts the
 * ball back for a new round.
 */
using UnityEngine;
using UnityEngine.UI;


public class BallTap : MonoBehaviour 
{

	//REFERENCIAS
	public GameObject bola;

	//DIFICULTAD BOLA
	private float posicionDeTapX;
	private float vectorFinalX;
	private float fuerzaDeToque;

	//ESTADO
	public bool haEmpezado;
	public bool perdido;
	private Vector3 posicionInicialBola;

	//TEXTO
	public Text textoToques;
	public int toques;

	//MANAGER
	private Manager manager;
	public float dividirFuerza;

	//RESOLUCION 16:9
	private float resolucion;

	/// <summary>
	/// Threshold steps on the camera aspect: 16:9 (about 1.78) gives 1.58, while 4:3 (about 1.33)
	/// falls through to 1.186.
	/// </summary>
	void Awake()
	{	
		//RESOLUCION
		if (Camera.main.aspect >= 1.7f) 
		{
			resolucion = 1.58f;
		}
		else if (Camera.main.aspect >= 1.6f) 
		{
			resolucion = 1.426f;
		}
		else if (Camera.main.aspect >= 1.5f) 
		{
			resolucion = 1.335f;
		}
		else 
		{
			resolucion = 1.186f;
		}
	}

	void Start () 
	{
		//MANAGER
		manager = FindObjectOfType<Manager>();

		bola.GetComponent<Rigidbody>().isKinematic = true;

		posicionInicialBola = bola.transform.position;
		haEmpezado = false;

		textoToques.text = toques.ToString();
	}
	
	void Update () 
	{
		if (!perdido) 
		{
			if (haEmpezado == false) 
			{
				if (Input.GetMouseButtonDown(0)) 
				{
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					
					if (Physics.Raycast (ray, out hit)) 

						if (hit.collider.tag == "Ball") 
					{	
							//SONIDO
							manager.HacerSonar(1);
						
						Empezar();
						haEmpezado = true;

						//MANAGER
						if (manager.startStats.activeSelf) 
						{
							manager.startStats.SetActive(false);
						}

						if (manager.textoBestInicial.activeSelf) 
						{
							manager.textoBestInicial.SetActive(false);
						}
					}
				}
			}

			else if (haEmpezado == true) 
			{
				if (Input.GetMouseButtonDown(0)) 
				{
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					posicionDeTapX = Input.mousePosition.x;
					posicionDeTapX -= Screen.width / 2;
					// Offset from screen centre scaled by resolucion: width 1080 and x 810 give
					// 270 / (540 / 1.58), about 0.79; Screen.width / 2 is integer division.
					posicionDeTapX = posicionDeTapX / (Screen.width / 2 / resolucion);

					if (Physics.Raycast (ray, out hit))

						if (hit.transform.tag == "Ball") 
					{
						//SONIDO
						manager.HacerSonar(1);

						toques ++;
						textoToques.text = toques.ToString();

						vectorFinalX = posicionDeTapX - bola.transform.position.x;
						// The sideways impulse opposes the offset, so tapping right of the ball
						// sends it left.
						bola.GetComponent<Rigidbody> ().AddForce (new Vector3 (-vectorFinalX / dividirFuerza, 0.5f, 0), ForceMode.Impulse);

						
							bola.GetComponent<Rigidbody> ().AddTorque (new Vector3 (0, 0, vectorFinalX / 3), ForceMode.Impulse);
							bola.GetComponent<Rigidbody> ().AddTorque (new Vector3 (vectorFinalX / 6, 0, 0), ForceMode.Impulse);

							// Levels up on every 20th touch: 20, 40, 60.
							if (toques % 20 == 0) 
							{
							
								//SONIDO
								manager.HacerSonar(2);

								manager.SubirNivel ();
							}
					}
				}
			}
		}
	}

	void Empezar()
	{
		// The int overload excludes 9, so the x kick runs from -0.9 to 0.8.
		int random = Random.Range (-9, 9);

		bola.GetComponent<Rigidbody>().isKinematic = false;
		bola.GetComponent<Rigidbody>().AddForce(new Vector3(random / 10f, 0.3f, 0), ForceMode.Impulse);
	}

	public void HaTocadoSuelo()
	{
		// Bola calls this every frame while the ball is below -1; the flag keeps GameOver to one
		// call per round.
		if (!perdido) 
		{
			//MANAGER
			perdido = true;
			manager.GameOver();
		}
	}

	public void VolverAEmpezar()
	{
		bola.transform.position = posicionInicialBola;
		bola.GetComponent<Rigidbody>().isKinematic = true;

		haEmpezado = false;
		perdido = false;
	}
}
