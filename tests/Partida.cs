using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

//EL ESTADO DEL MOTOR ES ESTATICO: UNA PRUEBA CADA VEZ
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//CADA PRUEBA EMPIEZA DESDE EL INICIO, COMO LA ESCENA QUE CONSTRUYE EL START
public abstract class Partida
{
	protected StringWriter salida = new StringWriter();

	protected Partida()
	{
		Console.SetOut(salida);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.resultado = ShowResult.Finished;
		UnityEngine.Random.InitState(13);
		Program.Iniciar();
	}

	protected Manager manager { get { return UnityEngine.Object.FindObjectOfType<Manager>(); } }
	protected BallTap ballTap { get { return UnityEngine.Object.FindObjectOfType<BallTap>(); } }

	protected void Hacer(params string[] comandos)
	{
		foreach (string comando in comandos)
		{
			Program.Ejecutar(comando);
		}
	}

	//TOCA LA BOLA CUANDO BAJA, HASTA LOS TOQUES DADOS O PERDER
	protected void Mantener(int toques)
	{
		while (ballTap.toques < toques && !ballTap.perdido)
		{
			Hacer(Program.bola.transform.position.y < -0.3f && Program.bola.GetComponent<Rigidbody>().velocity.y < 0 ? "tap" : "wait 0.02");
		}
	}

	protected void Ver(params string[] textos)
	{
		foreach (string texto in textos)
		{
			Assert.Contains(texto, Program.Pantalla());
		}
	}

	protected int Veces(string linea)
	{
		return salida.ToString().Split('\n').Count(l => l.TrimEnd() == linea);
	}
}
