// Stand-in for the Unity engine (not rebuilt): the loaded scene, its GameObjects and components,
// the lifecycle calls, coroutines and the frame. The player's part (building scene 0, running frames,
// taps and button presses) is the start's: example/Program.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's scene and frame loop: Motor builds a scene from a delegate, and each Frame
	/// runs Start, FixedUpdate, physics, Update and coroutines, then applies pending destroys and
	/// scene loads.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destruido;

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned in this stub; a component passed in casts to null
			// and throws, whereas Unity clones its GameObject and returns the copied component.
			Transform modelo = (original as GameObject).transform;
			return Instantiate(original, modelo.position, modelo.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject modelo = original as GameObject;
			GameObject copia = new GameObject(modelo.name + "(Clone)");
			copia.tag = modelo.tag;
			copia.SetActive(modelo.activeSelf);
			copia.transform.position = position;
			copia.transform.rotation = rotation;

			foreach (Component componente in modelo.componentes)
			{
				Component nuevo = componente.Copiar();
				nuevo.gameObject = copia;
				copia.componentes.Add(nuevo);
			}

			foreach (Component componente in copia.componentes)
			{
				Motor.Llamar(componente, "Awake");
			}
			return copia as T;
		}

		public static void Destroy(Object obj)
		{
			// Only whole GameObjects are destroyed here; passing a component adds null to the
			// list, whereas Unity removes just that component.
			Motor.destruir.Add(obj as GameObject);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Motor.Componentes().OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> componentes = new List<Component>();
		private bool activo = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Motor.escena.Add(this);
		}

		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called here, unlike Unity.
			activo = value;
		}

		public T GetComponent<T>()
		{
			return componentes.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T componente = new T { gameObject = this };
			componentes.Add(componente);

			//AWAKE AL MOMENTO, SALVO MIENTRAS SE CONSTRUYE LA ESCENA
			if (!Motor.cargando)
			{
				Motor.Llamar(componente, "Awake");
			}
			return componente;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copiar()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool iniciado;

		public void StartCoroutine(IEnumerator routine)
		{
			Motor.Corrutina corrutina = new Motor.Corrutina { dueño = this, rutina = routine };

			if (corrutina.Avanzar())
			{
				Motor.corrutinas.Add(corrutina);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float segundos;

		public WaitForSeconds(float seconds)
		{
			segundos = seconds;
		}
	}

	public static class Motor
	{
		public static List<GameObject> escena = new List<GameObject>();
		public static System.Action[] escenas;
		internal static List<GameObject> destruir = new List<GameObject>();
		internal static List<Corrutina> corrutinas = new List<Corrutina>();
		internal static int cargar = -1;
		internal static bool cargando;

		internal class Corrutina
		{
			public MonoBehaviour dueño;
			public IEnumerator rutina;
			public float espera;

			public bool Avanzar()
			{
				if (!rutina.MoveNext())
				{
					return false;
				}
				espera = rutina.Current is WaitForSeconds ? ((WaitForSeconds)rutina.Current).segundos : 0;
				return true;
			}
		}

		//CARGAR ESCENA: FUERA LA ANTERIOR, EL CONSTRUCTOR, AWAKE Y START
		public static void Cargar(int indice)
		{
			foreach (GameObject objeto in escena)
			{
				objeto.destruido = true;
			}
			escena.Clear();
			corrutinas.Clear();
			cargar = -1;

			cargando = true;
			escenas[indice]();
			cargando = false;

			foreach (Component componente in escena.SelectMany(o => o.componentes).ToList())
			{
				Llamar(componente, "Awake");
			}
			Iniciar();
		}

		//UN PREFAB QUEDA FUERA DE LA ESCENA
		public static GameObject Prefab(GameObject objeto)
		{
			escena.Remove(objeto);
			return objeto;
		}

		//UN FRAME DE 1/60 S
		public static void Frame()
		{
			Iniciar();
			List<MonoBehaviour> scripts = Componentes().OfType<MonoBehaviour>().ToList();

			foreach (MonoBehaviour script in scripts)
			{
				Llamar(script, "FixedUpdate");
			}
			Physics.Paso(Time.deltaTime);

			foreach (MonoBehaviour script in scripts)
			{
				if (script.gameObject.activeInHierarchy)
				{
					Llamar(script, "Update");
				}
			}

			foreach (Corrutina corrutina in corrutinas.ToList())
			{
				if (corrutina.dueño.gameObject.destruido || ((corrutina.espera -= Time.deltaTime) <= 0 && !corrutina.Avanzar()))
				{
					corrutinas.Remove(corrutina);
				}
			}

			//FIN DEL FRAME
			Input.pulsado = false;
			foreach (GameObject objeto in destruir)
			{
				objeto.destruido = true;
				escena.Remove(objeto);
			}
			destruir.Clear();

			if (cargar >= 0)
			{
				Cargar(cargar);
			}
		}

		internal static List<Component> Componentes()
		{
			return escena.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes).ToList();
		}

		static void Iniciar()
		{
			foreach (MonoBehaviour script in Componentes().OfType<MonoBehaviour>().Where(s => !s.iniciado))
			{
				script.iniciado = true;
				Llamar(script, "Start");
			}
		}

		internal static void Llamar(Component componente, string metodo, params object[] argumentos)
		{
			MethodInfo llamado = componente.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			if (llamado != null)
			{
				llamado.Invoke(componente, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
			}
		}
	}
}
