/*
 * Plays whole games through commands and checks the rules of play. A tap counts and pushes the
 * ball, every twenty taps raise the level, and cubes come from the sides, then from above. The
 * tests also cover how a game is lost, continuing after a rewarded ad, restarting with the best
 * score kept, pausing only during play, and the rating prompt on the sixteenth game. Hacer, Ver,
 * Mantener and Veces come from the Partida base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class JuegoTests : Partida
{
	/// <summary>
	/// Read through Program.bola on each use, so it follows the ball of the current build.
	/// </summary>
	Rigidbody rigidbody { get { return Program.bola.GetComponent<Rigidbody>(); } }

	/// <summary>
	/// Lists the Cube objects present right now, so a list taken earlier can be compared with a
	/// later one.
	/// </summary>
	List<Cube> Cubos()
	{
		return Motor.escena.Select(o => o.GetComponent<Cube>()).Where(c => c != null).ToList();
	}

	[Fact]
	public void UnToqueEnLaBolaCuentaYLaEmpujaArribaYLejosDelLadoTocado()
	{
		Hacer("tap", "wait 0.2");
		Vector3 velocidad = rigidbody.velocity;
		Vector3 punto = Camera.main.WorldToScreenPoint(Program.bola.transform.position);
		// A tap 30 px left of the ball's centre; the push must go right and up. The tap at (100,
		// 100) misses and adds nothing. The opening tap makes a sound but is not counted, hence
		// Taps: 1 with two tap sounds.
		Hacer("tap " + (punto.x - 30) + " " + punto.y, "tap 100 100");

		Ver("Taps: 1");
		Assert.Equal(2, Veces("sound: tap"));
		Assert.True(rigidbody.velocity.x > velocidad.x && rigidbody.velocity.y > velocidad.y + 1);
	}

	[Fact]
	public void CadaVeinteToquesSubeElNivel()
	{
		Hacer("tap");
		Mantener(20);
		Ver("Level: 2");
		Hacer("wait 5");

		Assert.Equal(1, Veces("sound: level up"));
		// After the level-up, the generator is on model 1 and, five seconds later, both materials
		// match the index-2 colours within 0.0001.
		Assert.Equal(1, Object.FindObjectOfType<GeneradorCubos>().numeroDeModelo);
		Assert.Equal(manager.coloresFondo[2].r, manager.materialFondo.color.r, 0.0001);
		Assert.Equal(manager.coloresBloques[2].r, manager.materialBola.color.r, 0.0001);
	}

	[Fact]
	public void LosCubosVienenDeLosLadosYLuegoDeArribaYSeQuedanEnElSuelo()
	{
		Hacer("tap");
		Mantener(40);
		// At 40 taps exactly one cube exists, of model 3; by 60 it rests on the floor and a
		// model-1 cube has appeared.
		Cube lateral = Cubos().Single();
		Assert.Equal(3, lateral.numeroModelo);
		Mantener(60);
		Assert.True(lateral.enSuelo);
		Assert.Contains(Cubos(), c => c.numeroModelo == 1);
		Mantener(80);

		Cube enSuelo = Cubos().First(c => c.enSuelo);
		Assert.Same(manager.materialFondo, enSuelo.GetComponent<Renderer>().material);
		Assert.Equal(1, enSuelo.GetComponent<Rigidbody>().mass);
	}

	[Fact]
	public void LaBolaPierdeAlTocarUnCuboEnElSueloYLosCubosParan()
	{
		Hacer("tap");
		Mantener(80);
		// 0.25 above the cube's centre leaves a 0.05 gap (half-heights 0.1 + 0.1), so the falling
		// ball meets the cube before the floor and no floor sound plays.
		Program.bola.transform.position = Cubos().First(c => c.enSuelo).transform.position + new Vector3(0, 0.25f, 0);
		Hacer("wait 1");
		Assert.True(ballTap.perdido);
		Assert.Equal(0, Veces("sound: floor"));

		List<Cube> cubos = Cubos();
		Hacer("wait 10");
		// Every cube present after ten more seconds was already there when the game was lost, so
		// no new cubes arrive.
		Assert.All(Cubos(), c => Assert.Contains(c, cubos));
	}

	[Fact]
	public void AlTocarElSueloSePierdeUnaVezConElRecordGuardado()
	{
		Hacer("tap");
		Mantener(3);
		Hacer("wait 5");

		Assert.False(manager.HUD.activeSelf);
		Ver("Level reached: Level 1", "Final taps: Taps: 3", "Best: Best: 3");
		Assert.Equal(1, Veces("sound: floor"));
		Assert.Equal(1, Veces("sound: new best"));
		Assert.Equal(1, Veces("animation: Best"));
		// Checked within 0.01 because 113/255 ≈ 0.443 is compared as a float.
		Assert.Equal(113 / 255f, manager.textoBest.color.r, 0.01);
		Assert.Equal(3, PlayerPrefs.GetInt("highscore", 0));
		Assert.True(manager.startStats.activeSelf && manager.restartButton.activeSelf);
		Assert.False(manager.botonContinue.activeSelf);
	}

	[Fact]
	public void LaBolaPierdeAlCaerPorDebajoDelSuelo()
	{
		Hacer("tap");
		// x = 2 lies past the floor's half-width of 1.6, so the ball falls beside it without
		// touching and the game is lost with no floor sound.
		Program.bola.transform.position = new Vector3(2, 0, 0);
		Hacer("wait 3");

		Assert.True(ballTap.perdido);
		Assert.Equal(0, Veces("sound: floor"));
		Ver("Level reached: Level 1");
	}

	[Fact]
	public void ElAnuncioTerminadoDejaSeguirConLosToques()
	{
		Hacer("tap");
		Mantener(40);
		Hacer("wait 10");
		// After a 40-tap game the restart button is hidden while continuing is still offered.
		Assert.False(manager.restartButton.activeSelf);

		Hacer("press Continuar");
		Assert.True(manager.adInfo.activeSelf);
		Hacer("press MostrarAnuncio");

		Assert.True(manager.HUD.activeSelf && rigidbody.isKinematic);
		Assert.False(manager.adInfo.activeSelf || manager.gameOverPanel.activeSelf);
		// The finished ad (the stub's default result) puts the ball back at its start point,
		// kinematic, with the 40 taps kept; losing again shows Restart and no second continue.
		Assert.Equal(new Vector3(0, 0.2f, 0), Program.bola.transform.position);
		Ver("Taps: 40");
		Hacer("tap", "wait 5");
		Assert.True(manager.restartButton.activeSelf);
		Assert.False(manager.botonContinue.activeSelf);
	}

	[Fact]
	public void UnAnuncioSaltadoNoDaNadaYSinAnunciosSeSigueDirecto()
	{
		Hacer("tap");
		Mantener(40);
		Hacer("wait 10");
		// With a skipped ad both panels stay; with "anuncios" set to 3, the value the no_ads
		// purchase stores, Continuar resumes at once.
		Advertisement.resultado = ShowResult.Skipped;
		Hacer("press Continuar", "press MostrarAnuncio");
		Assert.True(manager.gameOverPanel.activeSelf && manager.adInfo.activeSelf);

		PlayerPrefs.SetInt("anuncios", 3);
		Hacer("press Continuar");
		Assert.True(manager.HUD.activeSelf);
		Assert.False(manager.gameOverPanel.activeSelf);
	}

	[Fact]
	public void RestartEmpiezaDeNuevoConElRecord()
	{
		Hacer("tap");
		Mantener(2);
		Hacer("wait 5", "press Restart");

		Ver("Taps: 0", "Level: 1", "Best at start: Best: 2");
		Assert.False(ballTap.haEmpezado);
	}

	[Fact]
	public void PausaSoloDuranteLaPartida()
	{
		// Pause before the game starts does nothing: the sprite stays and no click sounds.
		Hacer("press Pause");
		Assert.Same(manager.pausa, manager.pausaReanudar.GetComponent<UnityEngine.UI.Image>().sprite);
		Assert.Equal(0, Veces("sound: click"));

		Hacer("tap", "press Pause");
		Vector3 posicion = Program.bola.transform.position;
		// While paused, a second of frames leaves the ball where it was; resuming restores
		// timeScale 1 and the ball moves again.
		Hacer("wait 1");
		Assert.Equal(posicion, Program.bola.transform.position);
		Assert.Same(manager.reanudar, manager.pausaReanudar.GetComponent<UnityEngine.UI.Image>().sprite);

		Hacer("press Pause", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(posicion, Program.bola.transform.position);
	}

	[Fact]
	public void TrasQuincePartidasSalePedirLaValoracion()
	{
		for (int partida = 1; partida <= 16; partida++)
		{
			// One tap and four seconds let the ball fall to the floor, ending the game; only the
			// sixteenth game shows the prompt.
			Hacer("tap", "wait 4");
			Assert.Equal(partida == 16, manager.rateGameStuff.activeSelf);
			Hacer("press Restart");
		}
	}
}
