/*
 * Colours the challenge stars from the saved high score and slides the panel open and shut. abrir
 * tracks state: AbrirChallenges plays the default clip to open or Challenges02 to close, and any
 * click while open closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challenges : MonoBehaviour 
{
	public Color colorGanado;
	
	public GameObject estrella01;
	public GameObject estrella02;
	public GameObject estrella03;
	public GameObject estrella04;
	
	public GameObject linea01;
	public GameObject linea02;
	public GameObject linea03;
	public GameObject linea04;
	
	private Manager manager;
	private int highScore;

	private bool abrir;

	private Vector3 posicionInicial;
	
	void Start()
	{
		posicionInicial = gameObject.transform.position;

		linea01.SetActive(false);
		linea02.SetActive(false);
		linea03.SetActive(false);
		linea04.SetActive(false);

		// A missing key reads as 0, so no star is marked.
		highScore = PlayerPrefs.GetInt("highscore", 0);
		
		// Thresholds are cumulative; a high score of 60 marks the first two stars and lines only.
		if(highScore >= 25)
		{
			estrella01.GetComponent<Image>().color = colorGanado;
			linea01.SetActive(true);
		}
		
		if(highScore >= 50)
		{
			estrella02.GetComponent<Image>().color = colorGanado;
			linea02.SetActive(true);
		}
		
		if(highScore >= 100)
		{
			estrella03.GetComponent<Image>().color = colorGanado;
			linea03.SetActive(true);
		}
		
		if(highScore >= 200)
		{
			estrella04.GetComponent<Image>().color = colorGanado;
			linea04.SetActive(true);
		}
	}

	public void AbrirChallenges()
	{
		if (abrir == false) 
		{
			gameObject.GetComponent<Animation> ().Play ();
			abrir = true;
		}

		else if (abrir == true) 
		{
			gameObject.GetComponent<Animation>().Play("Challenges02");
			abrir = false;
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown (0) && abrir == true) 
		{
			gameObject.GetComponent<Animation> ().Play ("Challenges02");
			abrir = false;
		}
	}
}
