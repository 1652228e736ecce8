// The start: does the Unity player's part and no more. It builds scene 0 (placeholders for all art),
// runs the frames, passes on taps and button presses. Commands on stdin, one a line, until input ends:
// tap | tap X Y | wait S | press NAME. After each command it prints every Text on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Set again each time Escena0 runs, so it points at the ball of the latest build of the scene;
	/// the bare "tap" command aims at its current position and the tests read it, so it is only
	/// usable after Iniciar.
	/// </summary>
	public static GameObject bola;
	/// <summary>
	/// Keys are button objects, not names, so two buttons may share a name (there are two called
	/// "Rate", one under "Rate panel" and one under "Options"); Pulsar picks among them by name and
	/// visibility.
	/// </summary>
	private static Dictionary<GameObject, Action> botones = new Dictionary<GameObject, Action>();

	public static void Main()
	{
		// Set before Iniciar because PlayerPrefs reads the file only once, on its first read or
		// write, so a file named later would never be loaded.
		PlayerPrefs.archivo = "PlayerPrefs.txt";
		Iniciar();
		Mostrar();

		string linea;
		// ReadLine gives null only at end of input, which ends the loop; an empty line still runs
		// and gets the usage message.
		while ((linea = Console.ReadLine()) != null)
		{
			try
			{
				// Only a FormatException from Numero is caught, so a bad number prints a message
				// and the screen is still printed; any other exception ends the program.
				Ejecutar(linea);
			}
			catch (FormatException)
			{
				Console.WriteLine("not a number: " + linea);
			}
			Mostrar();
		}
	}

	public static void Iniciar()
	{
		// Index 0 of this array is Escena0, the same index passed to Cargar here.
		Motor.escenas = new Action[] { Escena0 };
		Motor.Cargar(0);
	}

	public static void Ejecutar(string linea)
	{
		// RemoveEmptyEntries keeps repeated spaces from making empty parts; a blank line gives no
		// parts, so comando is "" and falls through to the usage message.
		string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string comando = partes.Length > 0 ? partes[0] : "";

		// The part count is checked with the name, so for example "tap 5" (two parts) gets the
		// usage message instead of a tap.
		if (comando == "tap" && partes.Length == 1)
		{
			// The ball's world position becomes a screen point: at (0, 0.2, 0) with the camera at
			// (0, 0, -10) and size 0.89, the scale is 1080 / 1.78 ≈ 606.7 px per unit, giving
			// about (960, 661).
			Tocar(Camera.main.WorldToScreenPoint(bola.transform.position));
		}
		else if (comando == "tap" && partes.Length == 3)
		{
			Tocar(new Vector3(Numero(partes[1]), Numero(partes[2]), 0));
		}
		else if (comando == "wait" && partes.Length == 2)
		{
			// Sixty frames a second of game time: "wait 0.2" runs 12 frames, "wait 1" runs 60, and
			// zero or a negative value runs none.
			for (int i = (int)Math.Round(Numero(partes[1]) * 60); i > 0; i--)
			{
				Motor.Frame();
			}
		}
		else if (comando == "press" && partes.Length == 2)
		{
			Pulsar(partes[1]);
		}
		else
		{
			Console.WriteLine("commands: tap | tap X Y | wait S | press NAME");
		}
	}

	public static List<string> Pantalla()
	{
		// Only objects active in the hierarchy and carrying a Text are listed, in Motor.escena
		// order, as "name: text"; hiding a panel therefore drops all its child texts. The tests
		// compare against these strings.
		return Motor.escena.Where(o => o.activeInHierarchy && o.GetComponent<Text>() != null)
			.Select(o => o.name + ": " + o.GetComponent<Text>().text).ToList();
	}

	static void Mostrar()
	{
		Console.WriteLine("[ " + string.Join(" | ", Pantalla()) + " ]");
	}

	static float Numero(string texto)
	{
		// Invariant culture so "0.2" parses with a dot on any machine; anything else throws the
		// FormatException that Main reports.
		return float.Parse(texto, CultureInfo.InvariantCulture);
	}

	//TOQUE: EL BOTON DEL RATON BAJA EN EL FRAME SIGUIENTE
	static void Tocar(Vector3 punto)
	{
		// Only the position and the flag are set here.
		Input.mousePosition = punto;
		Input.pulsado = true;
		Motor.Frame();
	}

	static void Pulsar(string metodo)
	{
		// Matches by name among visible buttons only, so a button inside a hidden panel cannot be
		// pressed; when several match, the first one found runs.
		GameObject boton = botones.Keys.FirstOrDefault(b => b.name == metodo && b.activeInHierarchy);

		if (boton == null)
		{
			Console.WriteLine("no button " + metodo + " on screen");
			return;
		}
		// One frame follows the action, as after a tap, before Main prints the screen.
		botones[boton]();
		Motor.Frame();
	}

	//ESCENA 0
	static void Escena0()
	{
		// Cleared because Iniciar can build the scene again. Without this, buttons from the
		// previous build would stay as keys.
		botones.Clear();
		// Fixed to the size that the camera numbers below and the tests' pixel offsets assume.
		Screen.width = 1920;
		Screen.height = 1080;

		GameObject camara = new GameObject("Main Camera");
		camara.transform.position = new Vector3(0, 0, -10);
		// A size of 0.89 gives a view 1.78 units high, or 1.78 × 16/9 ≈ 3.16 wide at 1920x1080
		// (half-width 1.58). So 960 px stand for 1.58 units, and the 3.2-wide floor reaches past
		// both screen edges.
		camara.AddComponent<Camera>().orthographicSize = 0.89f;

		Material materialFondo = new Material();
		Material materialCubo = new Material();
		Material materialBola = new Material();

		//SUELO Y BOLA
		Caja("Suelo", new Vector3(0, -0.95f, 0), new Vector3(3.2f, 0.2f, 1)).tag = "Suelo";
		// The floor's top is at -0.95 + 0.1 = -0.85 and the ball's bottom at 0.2 - 0.1 = 0.1, so
		// the ball starts 0.95 above the floor.
		bola = Caja("Bola", new Vector3(0, 0.2f, 0), new Vector3(0.2f, 0.2f, 0.2f));
		bola.tag = "Ball";
		bola.AddComponent<Rigidbody>().mass = 0.3f;
		bola.AddComponent<Renderer>().material = materialBola;
		bola.AddComponent<Bola>();

		BallTap ballTap = new GameObject("BallTap").AddComponent<BallTap>();
		ballTap.bola = bola;
		ballTap.dividirFuerza = 1;

		//CUBOS
		GameObject cubo = Caja("Cubo", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
		cubo.tag = "Cube";
		cubo.AddComponent<Cube>().materialFondo = materialFondo;
		cubo.AddComponent<Rigidbody>().mass = 0.05f;
		cubo.AddComponent<Renderer>().material = materialCubo;
		GameObject generador = new GameObject("GeneradorCubos");
		generador.AddComponent<GeneradorCubos>().prefabCubo = Motor.Prefab(cubo);

		//MANAGER
		Manager manager = new GameObject("Manager").AddComponent<Manager>();
		manager.prefabGeneradorCubos = Motor.Prefab(generador);
		manager.materialFondo = materialFondo;
		manager.materialCubo = materialCubo;
		manager.materialBola = materialBola;
		manager.coloresFondo = new List<Color>();
		manager.coloresBloques = new List<Color>();

		// Seven entries in each list; background red rises 0, 1/7 … 6/7 while block red falls 1 …
		// 1/7, so the tests can tell the entries apart by red.
		for (int i = 0; i < 7; i++)
		{
			manager.coloresFondo.Add(new Color(i / 7f, 0.3f, 0.5f));
			manager.coloresBloques.Add(new Color(1 - i / 7f, 0.7f, 0.5f));
		}

		manager.audios = new List<AudioSource>();
		// Each sound gets its own object named after it, because AudioSource.Play prints "sound: "
		// plus the object name, which is what the tests count.
		foreach (string sonido in new string[] { "click", "tap", "level up", "new best", "floor" })
		{
			manager.audios.Add(new GameObject(sonido).AddComponent<AudioSource>());
		}

		manager.HUD = Objeto("HUD", null);
		ballTap.textoToques = Texto("Taps", manager.HUD);
		manager.textoNivel = Texto("Level", manager.HUD);
		manager.pausaReanudar = Boton("Pause", manager.HUD, manager.Pause);
		// The same sprite is stored as manager.pausa, so a test can check with Assert.Same which
		// of the two sprites the button shows.
		manager.pausaReanudar.AddComponent<Image>().sprite = manager.pausa = new Sprite { name = "pause" };
		manager.reanudar = new Sprite { name = "resume" };

		manager.gameOverPanel = Objeto("Game over", null);
		manager.textoNivelGO = Texto("Level reached", manager.gameOverPanel);
		manager.textoToquesFinal = Texto("Final taps", manager.gameOverPanel);
		manager.textoBest = Texto("Best", manager.gameOverPanel);
		manager.textoBest.gameObject.AddComponent<Animation>();
		manager.botonContinue = Boton("Continuar", manager.gameOverPanel, manager.Continuar);
		manager.restartButton = Boton("Restart", manager.gameOverPanel, manager.Restart);

		manager.cuentaAtras = Texto("Countdown", null);
		manager.startStats = Objeto("Start stats", null);
		manager.textoBestInicial = Texto("Best at start", manager.startStats).gameObject;
		manager.adInfo = Objeto("Ad info", null);
		// This button's object is not kept; it is reachable only by "press MostrarAnuncio" while
		// "Ad info" is visible.
		Boton("MostrarAnuncio", manager.adInfo, manager.MostrarAnuncio);
		manager.rateGameStuff = Objeto("Rate panel", null);
		Boton("Rate", manager.rateGameStuff, manager.Rate);

		//OPCIONES
		Boton("AOpciones", null, manager.AOpciones);
		// "AOpciones" above has no parent, so it stays pressable whatever panels are hidden.
		manager.opciones = Objeto("Options", null);
		manager.opciones.AddComponent<Animation>();
		manager.textoDividirFuerza = Texto("Difficulty", manager.opciones);
		Boton("SubirDividirFuerza", manager.opciones, manager.SubirDividirFuerza);
		Boton("BajarDividirFuerza", manager.opciones, manager.BajarDividirFuerza);
		manager.botonSonido = Boton("Sonido", manager.opciones, manager.Sonido);
		manager.botonSonido.AddComponent<Image>();
		manager.botonMusica = Boton("Musica", manager.opciones, manager.Musica);
		manager.botonMusica.AddComponent<Image>();
		Boton("Rate", manager.opciones, manager.Rate);
		manager.noAds = Boton("NoAds", manager.opciones, manager.NoAds);

		//COMPRAS
		IAPManager iapManager = new GameObject("IAPManager").AddComponent<IAPManager>();
		// The tests pass this same id to ProcessPurchase to grant ad removal.
		iapManager.InAppPurchaseProductOneID = "no_ads";
		iapManager.botonNoAds = manager.noAds;
		iapManager.adInfo = manager.adInfo;
		manager.iapManager = iapManager;
		Boton("RestorePurchases", manager.opciones, iapManager.RestorePurchases);

		//CHALLENGES
		Challenges challenges = Objeto("Challenges", null).AddComponent<Challenges>();
		challenges.gameObject.AddComponent<Animation>();
		challenges.colorGanado = new Color(1, 0.8f, 0);
		challenges.estrella01 = Imagen("Star 1", challenges.gameObject);
		challenges.estrella02 = Imagen("Star 2", challenges.gameObject);
		challenges.estrella03 = Imagen("Star 3", challenges.gameObject);
		challenges.estrella04 = Imagen("Star 4", challenges.gameObject);
		challenges.linea01 = Objeto("Line 1", challenges.gameObject);
		challenges.linea02 = Objeto("Line 2", challenges.gameObject);
		challenges.linea03 = Objeto("Line 3", challenges.gameObject);
		challenges.linea04 = Objeto("Line 4", challenges.gameObject);
		// Like "AOpciones", this has no parent, so it can be pressed from any screen.
		Boton("AbrirChallenges", null, challenges.AbrirChallenges);
	}

	static GameObject Objeto(string nombre, GameObject padre)
	{
		GameObject objeto = new GameObject(nombre);
		// Parenting is what makes hiding a panel hide its texts and buttons, since Pantalla and
		// Pulsar check activeInHierarchy.
		objeto.transform.parent = padre == null ? null : padre.transform;
		return objeto;
	}

	static Text Texto(string nombre, GameObject padre)
	{
		return Objeto(nombre, padre).AddComponent<Text>();
	}

	static GameObject Imagen(string nombre, GameObject padre)
	{
		return Objeto(nombre, padre).AddComponent<Image>().gameObject;
	}

	static GameObject Boton(string metodo, GameObject padre, Action accion)
	{
		GameObject boton = Objeto(metodo, padre);
		// The object's name is the NAME that "press NAME" matches.
		botones[boton] = accion;
		return boton;
	}

	static GameObject Caja(string nombre, Vector3 posicion, Vector3 tamaño)
	{
		GameObject caja = Objeto(nombre, null);
		caja.transform.position = posicion;
		// No Rigidbody is added here, so a box stays put unless the caller adds one, as it does
		// for the ball and the cube.
		caja.AddComponent<Collider>().size = tamaño;
		return caja;
	}
}
