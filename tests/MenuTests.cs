/*
 * Checks the menus and stored settings: the options panel alternating its animations, and sound
 * and music toggles kept in PlayerPrefs across a restart or a new start. It also covers the rate
 * link, the difficulty divisor's effect on the sideways push, challenge stars earned from the best
 * score, and the store stub declining purchases while only a granted no_ads purchase removes ads.
 * Platform-dependent restore and DemoInventory's product check close the set.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Partida
{
	IAPManager iapManager { get { return Object.FindObjectOfType<IAPManager>(); } }

	[Fact]
	public void OpcionesAlternaSusDosAnimaciones()
	{
		// Three presses play anim1, anim2, anim1, each with a click.
		Hacer("press AOpciones", "press AOpciones", "press AOpciones");
		Assert.Equal(2, Veces("animation: Options Options_anim1"));
		Assert.Equal(1, Veces("animation: Options Options_anim2"));
		Assert.Equal(3, Veces("sound: click"));
	}

	[Fact]
	public void SonidoApagaLosEfectosYSeGuardaTrasRestart()
	{
		// With sound off, a whole game and a restart make no tap or click sounds; the button shows
		// alpha 0.5.
		Hacer("press Sonido", "tap", "wait 5", "press Restart");
		Assert.Equal(0.5f, manager.botonSonido.GetComponent<Image>().color.a);
		Assert.Equal(0, Veces("sound: tap") + Veces("sound: click"));

		Hacer("press Sonido");
		Assert.Equal(1, manager.botonSonido.GetComponent<Image>().color.a);
		Assert.Equal(1, Veces("sound: click"));
		Assert.Equal(0, PlayerPrefs.GetInt("sonido", 1));
	}

	[Fact]
	public void MusicaSeGuardaParaElSiguienteInicio()
	{
		Hacer("press Musica");
		// Iniciar rebuilds the scene, so the alpha 0.5 must come from the stored "musica" value,
		// not from the old button.
		Program.Iniciar();
		Assert.Equal(0.5f, manager.botonMusica.GetComponent<Image>().color.a);
		Hacer("press Musica");
		Assert.Equal(1, manager.botonMusica.GetComponent<Image>().color.a);
		Assert.Equal(0, PlayerPrefs.GetInt("musica", 1));
	}

	[Fact]
	public void RateAbreLaTiendaYQuitaElAvisoDeValorar()
	{
		// "rate" preset to 14 so that two games are enough to reach the prompt, which the earlier
		// Rate press must keep hidden.
		PlayerPrefs.SetInt("rate", 14);
		Program.Iniciar();
		Hacer("press Rate", "tap", "wait 4", "press Restart", "tap", "wait 4");
		Assert.Equal(1, Veces("open URL: market://details?id=com.taptap.ball"));
		Assert.False(manager.rateGameStuff.activeSelf);
	}

	[Fact]
	public void LaDificultadCambiaElEmpujeLateral()
	{
		// Up, down, down moves the divisor from 1 to 1.1, back to 1, then to 0.9, shown as "0.90".
		Hacer("press SubirDividirFuerza", "press BajarDividirFuerza", "press BajarDividirFuerza", "tap", "wait 0.2");
		Assert.Contains("Difficulty: 0.90", Program.Pantalla());

		float velocidad = Program.bola.GetComponent<Rigidbody>().velocity.x;
		Vector3 punto = Camera.main.WorldToScreenPoint(Program.bola.transform.position);
		Hacer("tap " + (punto.x - 54) + " " + punto.y);
		// 960 px stand for 1.58 units, so 54 px ≈ 0.0889 units; divided by 0.9, then by the ball's
		// mass 0.3, the expected change in x speed is about 0.329.
		Assert.Equal(54 / (960 / 1.58f) / 0.9f / 0.3f, Program.bola.GetComponent<Rigidbody>().velocity.x - velocidad, 0.01);
	}

	[Fact]
	public void ChallengesMarcaLosRetosDelRecordYSeCierraConUnToque()
	{
		// Set before Iniciar so the rebuilt scene reads a best of 50: stars and lines up to 2 are
		// won and 3 is not. Open, close with a tap anywhere, then open again plays each animation
		// twice.
		PlayerPrefs.SetInt("highscore", 50);
		Program.Iniciar();
		Hacer("press AbrirChallenges", "tap 5 5", "press AbrirChallenges", "press AbrirChallenges");
		Challenges challenges = Object.FindObjectOfType<Challenges>();

		Assert.Equal(challenges.colorGanado, challenges.estrella02.GetComponent<Image>().color);
		Assert.NotEqual(challenges.colorGanado, challenges.estrella03.GetComponent<Image>().color);
		Assert.True(challenges.linea02.activeSelf);
		Assert.False(challenges.linea03.activeSelf);
		Assert.Equal(2, Veces("animation: Challenges"));
		Assert.Equal(2, Veces("animation: Challenges Challenges02"));
	}

	[Fact]
	public void LaTiendaNoCobraYSoloUnaCompraConcedidaQuitaLosAnuncios()
	{
		Hacer("press NoAds");
		Assert.Equal(1, Veces("OnPurchaseFailed: FAIL. Product: 'no_ads', PurchaseFailureReason: PaymentDeclined"));
		Assert.True(manager.noAds.activeSelf);

		// Called directly, since the store stub never grants a purchase; an unknown id leaves
		// "anuncios" at 0.
		iapManager.ProcessPurchase(new PurchaseEventArgs(new Product("otro", ProductType.NonConsumable)));
		Assert.Equal(0, PlayerPrefs.GetInt("anuncios", 0));

		iapManager.ProcessPurchase(new PurchaseEventArgs(new Product("no_ads", ProductType.NonConsumable)));
		Hacer("press Restart");
		Assert.False(manager.noAds.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("anuncios", 0));
	}

	[Fact]
	public void RestaurarComprasSoloEnApple()
	{
		// The platform is switched between presses: Linux gets the unsupported message, iPhone
		// reaches the stub's restore, which answers true.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Hacer("press RestorePurchases");
		Application.platform = RuntimePlatform.IPhonePlayer;
		Hacer("press RestorePurchases");

		Assert.Equal(1, Veces("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer"));
		Assert.Equal(1, Veces("RestorePurchases continuing: True. If no further messages, no purchases available to restore."));
	}

	[Fact]
	public void DemoInventoryDaMonedasSoloPorSuProducto()
	{
		// Built outside the scene and given one known and one unknown product id.
		DemoInventory inventario = new GameObject("Inventory").AddComponent<DemoInventory>();
		inventario.Fulfill("100.gold.coins");
		inventario.Fulfill("otro");
		Assert.Equal(1, Veces("You Got Money!"));
		Assert.Equal(1, Veces("Unrecognized productId \"otro\""));
	}
}
