/*
 * Runs the game's UI and session flow around BallTap. On load it sets up the HUD, saved settings
 * and colours, and during play it handles levels, pausing and the staged game-over screen. Each
 * SubirNivel adds another cube generator and starts a colour blend that Update drives. Continuar
 * and the rewarded ad both end in SeguirJugando. Settings, high score and rate counters persist in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Manager : MonoBehaviour 
{

	//HUD SCRIPT
	public GameObject HUD;
	public GameObject gameOverPanel;
	public Text textoToquesFinal;
	public Text cuentaAtras;

	//REFERENCIAS
	private BallTap ballTap;
	private IEnumerator coroutine;

	//NIVEL
	private bool playPause;
	public int nivel;
	public Text textoNivel;
	public Text textoNivelGO;
	public Text textoBest;
	public GameObject prefabGeneradorCubos;

	public GameObject botonContinue;
	/// <summary>
	/// Becomes true once a continue has been offered, so later game overs in the same scene load go
	/// straight to restart. Only Restart's scene reload clears it.
	/// </summary>
	private bool boolContinue;
	
	//DIFICULTAD
	public Text textoDividirFuerza;

	//FONDO
	public List<Color> coloresFondo;
	public List<Color> coloresBloques;
	public Material materialFondo;
	public Material materialCubo;
	public Material materialBola;
	/// <summary>
	/// Set by SubirNivel and cleared by LerpearColores once a blend completes. While it is false,
	/// the materials keep their colours.
	/// </summary>
	private bool lerpear;
	/// <summary>
	/// Shared blend fraction for all three materials, advanced 0.005 per frame, so a blend takes
	/// 200 frames.
	/// </summary>
	public float contador;

	//HIGHSCORE
	private int highScore;

	//START STATS
	public GameObject startStats;
	public GameObject textoBestInicial;
	public GameObject restartButton;
	public GameObject adInfo;

	//PAUSA
	public Sprite pausa;
	public Sprite reanudar;
	public GameObject pausaReanudar;

	//SONIDO
	public GameObject botonSonido;
	public GameObject botonMusica;
	public List<AudioSource> audios;

	//OPCIONES
	private bool boolOpciones;
	public GameObject opciones;
	
	//SONIDO 0 SI 1 NO
	private int haySonido;
	private int hayMusica;

	//RATE
	public GameObject rateGameStuff;
	private int contadorRate;
	private int rateado;

	//NO ADS
	public IAPManager iapManager;
	/// <summary>
	/// Loaded from the "anuncios" key. The value 3 hides the no-ads button and makes Continuar
	/// resume without the ad info panel.
	/// </summary>
	private int anuncios;
	public GameObject noAds;

	void Start ()
	{	
		//NO ADS
		iapManager = FindObjectOfType<IAPManager>();
		anuncios = PlayerPrefs.GetInt("anuncios", 0);

		if (anuncios == 3) 
		{
			noAds.SetActive (false);
		}

		adInfo.SetActive (false);
		//BESTINICIAL
		textoBestInicial.SetActive(true);

		//START STATS
		startStats.SetActive (true);

		ballTap = FindObjectOfType<BallTap>();
		
		// Sets gravity for every physics body in the scene.
		Physics.gravity = new Vector3(0, -8, 0);
		HUD.SetActive (true);
		gameOverPanel.SetActive (false);
		cuentaAtras.gameObject.SetActive (false);
		
		botonContinue.SetActive (false);

		//NIVEL
		nivel = 1;
		textoNivel.text = nivel.ToString();

		//DIFICULTAD
		textoDividirFuerza.text = ballTap.dividirFuerza.ToString();

		//FONDO
		materialFondo.color = coloresFondo [0];
		materialCubo.color = coloresBloques [0];
		materialBola.color = coloresBloques [0];

		//HIGHSCORE
		highScore = PlayerPrefs.GetInt("highscore", 0);

		if (textoBestInicial.activeSelf) 
		{
			textoBestInicial.GetComponent<Text>().text = "Best: " + highScore.ToString();
		}

		//SONIDO
		haySonido = PlayerPrefs.GetInt ("sonido", 0);
		hayMusica = PlayerPrefs.GetInt ("musica", 0);
		
		// A flag of 1 means off, and halving the button's alpha marks it as disabled. Sonido and
		// Musica undo this by adding the alpha back.
		if (haySonido == 1) 
		{
			botonSonido.GetComponent<Image>().color -= new Color(0,0,0,0.5f);
		}
		
		if (hayMusica == 1) 
		{
			botonMusica.GetComponent<Image>().color -= new Color(0,0,0,0.5f);
		}

		//RATE
		rateGameStuff.SetActive (false);
		contadorRate = PlayerPrefs.GetInt ("rate", 0);
		rateado = PlayerPrefs.GetInt ("rateado", 0);
	}

	void Update () 
	{
		//LERPEAR COLOR FONDO
		if (nivel < 7) 
		{
			LerpearColores(coloresFondo[nivel - 1], coloresFondo[nivel], materialFondo);
			LerpearColores(coloresBloques[nivel - 1], coloresBloques[nivel], materialCubo);
			LerpearColores(coloresBloques[nivel - 1], coloresBloques[nivel], materialBola);
		}

		else if (nivel == 7)
		{
			LerpearColores(coloresFondo[nivel - 1], coloresFondo[0], materialFondo);
			LerpearColores(coloresBloques[nivel - 1], coloresBloques[0], materialCubo);
			LerpearColores(coloresBloques[nivel - 1], coloresBloques[0], materialBola);
		}
		
		else 
		{
			materialFondo.color = coloresFondo [0];
			materialCubo.color = coloresBloques [0];
			materialBola.color = coloresBloques [0];
		}
	}

	public void HacerSonar(int i)
	{
		// Plays the clip only when sound is on (flag 0). i indexes audios: 0 is used for button
		// clicks and 3 for a new best.
		if (haySonido == 0) 
		{
			audios[i].Play();
		}
	}

	public void AOpciones()
	{
		HacerSonar (0);

		if (boolOpciones == false) 
		{

			opciones.GetComponent<Animation> ().Play ("Options_anim1");
			boolOpciones = true;
		}

		else if (boolOpciones == true) 
		{
			opciones.GetComponent<Animation> ().Play ("Options_anim2");
			boolOpciones = false;
		}
	}

	public void Sonido()
	{
		if (haySonido == 0) 
		{
			botonSonido.GetComponent<Image>().color -= new Color(0,0,0,0.5f);
			PlayerPrefs.SetInt ("sonido", 1);
			haySonido = 1;
		}

		else if (haySonido == 1) 
		{
			botonSonido.GetComponent<Image>().color += new Color(0,0,0,0.5f);
			PlayerPrefs.SetInt ("sonido", 0);
			haySonido = 0;
			// Plays the click only after the flag is back to 0, since HacerSonar checks haySonido.
			HacerSonar(0);
		}
	}

	public void Musica()
	{
		if (hayMusica == 0) 
		{
			botonMusica.GetComponent<Image>().color -= new Color(0,0,0,0.5f);
			PlayerPrefs.SetInt ("musica", 1);
			hayMusica = 1;
		}
		
		else if (hayMusica == 1) 
		{
			botonMusica.GetComponent<Image>().color += new Color(0,0,0,0.5f);
			PlayerPrefs.SetInt ("musica", 0);
			hayMusica = 0;
		}
	}
	
	public void Rate()
	{
		HacerSonar (0);
		PlayerPrefs.SetInt ("rateado", 1);
		Application.OpenURL("market://details?id=com.taptap.ball");
	}

	public void NoAds()
	{
		HacerSonar (0);
		iapManager.BuyProductOne();
	}

	public void Restart()
	{
		HacerSonar (0);
		SceneManager.LoadScene(0);
	}

	public void GameOver()
	{
		HUD.SetActive(false);

		coroutine = GO (1f);
		StartCoroutine(coroutine);	
	}

	IEnumerator GO(float waitTime)
	{
		textoNivelGO.text = " ";
		textoToquesFinal.text = " ";
		textoBest.text = " ";

		yield return new WaitForSeconds (waitTime);

		gameOverPanel.SetActive(true);

		//CONTINUE ----------

		if (ballTap.toques >= 40) 
		{
			if (boolContinue == false) 
			{
				restartButton.SetActive(false);

				botonContinue.SetActive(true);
				boolContinue = true;
			}
			else 
			{
				restartButton.SetActive (true);
			}
		}
		else
		{
			restartButton.SetActive(true);
		}

		yield return new WaitForSeconds (0.2f);
		textoNivelGO.text = "Level " + nivel.ToString();
		
		yield return new WaitForSeconds (0.2f);
		textoToquesFinal.text = "Taps: " + ballTap.textoToques.text;

		yield return new WaitForSeconds (0.2f);
		// The new best is saved before the Best text reads it back. For example, with a best of 25
		// and 30 taps, 30 is stored, shown, and both texts turn green.
		if (ballTap.toques > highScore)
		{
			HacerSonar (3);

			PlayerPrefs.SetInt("highscore", ballTap.toques);
			textoToquesFinal.color = new Color(113 /255f, 203/255f, 110/255f, 255/255f);
			textoBest.color = new Color(113 /255f, 203/255f, 110/255f, 255/255f);
			textoBest.GetComponent<Animation>().Play();
		}
		
		textoBest.text = "Best: " + PlayerPrefs.GetInt("highscore", 0).ToString();

		yield return new WaitForSeconds (0.5f);

		//STARTSTATS
		startStats.SetActive (true);

		//RATE
		if (rateado == 0) 
		{
			if (contadorRate == 15) 
			{
				
				rateGameStuff.SetActive (true);
				PlayerPrefs.SetInt("rate", 0);
			}
			
			else 
			{
				PlayerPrefs.SetInt("rate", ++contadorRate);
			}
		}
	}

	/// <summary>
	/// Shared end of both resume paths: reached directly when anuncios is 3, or after a finished
	/// rewarded video.
	/// </summary>
	public void SeguirJugando()
	{
		//CONTINUE
		ballTap.VolverAEmpezar ();
		botonContinue.SetActive(false);

		//ADINFO
		adInfo.SetActive(false);
		gameOverPanel.SetActive (false);
		HUD.SetActive(true);
	}

	public void MostrarAnuncio()
	{
		ShowRewardedVideo ();
	}

	void ShowRewardedVideo()
	{
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}
	
	void HandleShowResult(ShowResult result)
	{
		// Only a fully watched video resumes play; skipped and failed results just log.
		if(result == ShowResult.Finished) 
		{
			Debug.Log ("Video completed - Offer a reward to the player");
			
			SeguirJugando ();

		}
		
		else if(result == ShowResult.Skipped) 
		{
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
			
		}
		
		else if(result == ShowResult.Failed) 
		{
			Debug.LogError ("Video failed to show");
		}
	}

	public void Continuar()
	{
		anuncios = PlayerPrefs.GetInt ("anuncios", 0);
		HacerSonar (0);

		if (anuncios != 3) 
		{
			adInfo.SetActive(true);
		}

		else 
		{
			SeguirJugando();
		}	
	}

	/// <summary>
	/// Shows 3, 2, 1 at waitTime intervals, then restores normal time speed and clears the paused
	/// flag.
	/// </summary>
	IEnumerator CuentaAtras(float waitTime)
	{
		cuentaAtras.gameObject.SetActive(true);
		cuentaAtras.text = "3";

		yield return new WaitForSeconds (waitTime);
		cuentaAtras.text = "2";

		yield return new WaitForSeconds (waitTime);
		cuentaAtras.text = "1";
		
		yield return new WaitForSeconds (waitTime);

		Time.timeScale = 1;
		playPause = false;
	}

	public void Pause()
	{
		// Pausing works only during a live round. It freezes time with timeScale 0 and swaps the
		// icon to the resume sprite.
		if (ballTap.perdido == false && ballTap.haEmpezado == true) 
		{
			HacerSonar (0);

			if (playPause == false)
			{
				pausaReanudar.GetComponent<Image> ().sprite = reanudar;
				Time.timeScale = 0;
				playPause = true;
			}
			else if (playPause == true) 
			{
				pausaReanudar.GetComponent<Image> ().sprite = pausa;
				Time.timeScale = 1;
				playPause = false;
			}
		}
	}

	public void SubirNivel()
	{
		nivel += 1;
		textoNivel.text = nivel.ToString();

		// Adds one more generator per level alongside the existing ones. Level 2 gets model 1
		// (side throws), and later levels get falling-cube models.
		GameObject nuevaLogica = Instantiate(prefabGeneradorCubos);
		nuevaLogica.GetComponent<GeneradorCubos> ().numeroDeModelo = nivel - 1;
	
		lerpear = true;
	}

	private void LerpearColores(Color color1, Color color2, Material material1)
	{
		if (lerpear) 
		{
			// contador advances only on the background call, which Update makes first, so all
			// three materials share one fraction per frame. Color.Lerp clamps it to 1. The reset
			// happens on the ball call, made last, so the other two reach their target first.
			if (material1 == materialFondo) 
			{
				contador += 0.005f;
			}
			material1.color = Color.Lerp (color1, color2, contador);
			
			if (contador >= 1 && material1 == materialBola) 
			{
				contador = 0;
				lerpear = false;
			}
		}
	}

	public void BajarDividirFuerza()
	{
		// Steps by 0.1 and shows two decimals; for example, 1.50 becomes 1.40.
		ballTap.dividirFuerza -= 0.1f;
		textoDividirFuerza.text = ballTap.dividirFuerza.ToString("0.00");
	}
	
	public void SubirDividirFuerza()
	{
		ballTap.dividirFuerza += 0.1f;
		textoDividirFuerza.text = ballTap.dividirFuerza.ToString("0.00");
	}
}
