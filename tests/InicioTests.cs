/*
 * Checks the start screen: a tap away from the ball changes nothing, while a bare tap on the ball
 * starts play with one tap sound and the ball falls.
 */
using UnityEngine;
using Xunit;

public class InicioTests : Partida
{
	[Fact]
	public void LaPantallaDeInicioEmpiezaConUnToqueEnLaBola()
	{
		Ver("Best at start: Best: 0", "Taps: 0", "Level: 1");
		float alto = Program.bola.transform.position.y;

		Hacer("tap 1500 540", "wait 1");
		Assert.False(ballTap.haEmpezado);
		Assert.Equal(alto, Program.bola.transform.position.y);

		Hacer("tap", "wait 1");
		Assert.True(ballTap.haEmpezado);
		Assert.True(Program.bola.transform.position.y < alto);
		Assert.False(manager.startStats.activeSelf);
		Assert.Equal(1, Veces("sound: tap"));
	}
}
