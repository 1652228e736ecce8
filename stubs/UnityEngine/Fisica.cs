// Stand-in for Unity's physics, camera, screen and input (not rebuilt): box colliders in the x-y plane,
// bodies under gravity that stop where they start to touch another collider, rays cast along the view.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		internal List<Collider> contactos = new List<Collider>();
		private bool cinematico;

		public bool isKinematic
		{
			get { return cinematico; }
			set
			{
				cinematico = value;
				velocity = Vector3.zero;
				angularVelocity = Vector3.zero;
				contactos = new List<Collider>();
			}
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!cinematico)
			{
				// Force mode scales by Time.deltaTime, which this stub sets to timeScale / 60;
				// Unity integrates forces over its fixed physics step.
				velocity += force * (Escala(mode) / mass);
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (!cinematico)
			{
				angularVelocity += torque * (Escala(mode) / mass);
			}
		}

		static float Escala(ForceMode mode)
		{
			return mode == ForceMode.Impulse ? 1 : Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Solapa(Vector3 centro, Collider otro)
		{
			Vector3 posicion = otro.transform.position;
			return System.Math.Abs(centro.x - posicion.x) < (size.x + otro.size.x) / 2
				&& System.Math.Abs(centro.y - posicion.y) < (size.y + otro.size.y) / 2
				&& System.Math.Abs(centro.z - posicion.z) < (size.z + otro.size.z) / 2;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		//EL RAYO VA A LO LARGO DE LA VISTA (Z): TOCA LA PRIMERA CAJA QUE CUBRE SU PUNTO
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Unlike Unity, the ray's direction is ignored. It hits any box whose x-y extent
			// covers the ray's origin, choosing the one with the lowest near z face, with no
			// length limit.
			Collider tocado = Motor.Componentes().OfType<Collider>()
				.Where(c => System.Math.Abs(ray.origin.x - c.transform.position.x) < c.size.x / 2 && System.Math.Abs(ray.origin.y - c.transform.position.y) < c.size.y / 2)
				.OrderBy(c => c.transform.position.z - c.size.z / 2).FirstOrDefault();
			hitInfo = new RaycastHit { collider = tocado };
			return tocado != null;
		}

		//PASO DE FISICA
		internal static void Paso(float dt)
		{
			if (dt == 0)
			{
				return;
			}
			List<Component> componentes = Motor.Componentes();
			List<Collider> colliders = componentes.OfType<Collider>().ToList();

			foreach (Rigidbody cuerpo in componentes.OfType<Rigidbody>().Where(c => !c.isKinematic))
			{
				cuerpo.velocity += gravity * dt;
				Vector3 antes = cuerpo.transform.position;
				Vector3 movimiento = cuerpo.velocity * dt;
				Collider propio = cuerpo.GetComponent<Collider>();
				List<Collider> toca = colliders.Where(c => propio != null && c != propio && propio.Solapa(antes + movimiento, c) && !propio.Solapa(antes, c)).ToList();
				float libre = 1;

				//SE PARA DONDE EMPIEZA A TOCAR
				if (toca.Count > 0)
				{
					float choca = 1;
					libre = 0;

					for (int i = 0; i < 10; i++)
					{
						float medio = (libre + choca) / 2;

						if (toca.Any(c => propio.Solapa(antes + movimiento * medio, c)))
						{
							choca = medio;
						}
						else
						{
							libre = medio;
						}
					}
					cuerpo.velocity = Vector3.zero;
				}
				cuerpo.transform.position = antes + movimiento * libre;

				foreach (Collider otro in toca.Except(cuerpo.contactos))
				{
					foreach (Component componente in cuerpo.gameObject.componentes.ToList())
					{
						// Only OnCollisionEnter is sent here, and the body stops dead at contact
						// with no bounce or slide; Unity also sends OnCollisionStay and
						// OnCollisionExit and resolves the contact physically.
						Motor.Llamar(componente, "OnCollisionEnter", new Collision { gameObject = otro.gameObject });
					}
					foreach (Component componente in otro.gameObject.componentes.ToList())
					{
						Motor.Llamar(componente, "OnCollisionEnter", new Collision { gameObject = cuerpo.gameObject });
					}
				}
				cuerpo.contactos = toca;
			}
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// This returns the first Camera found, whatever its tag; Unity's Camera.main returns the
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		//CAMARA ORTOGRAFICA MIRANDO HACIA +Z
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float escala = orthographicSize * 2 / Screen.height;
			return new Ray(transform.position + new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0) * escala, new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float escala = Screen.height / (orthographicSize * 2);
			Vector3 camara = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - camara.x) * escala, Screen.height / 2f + (position.y - camara.y) * escala, position.z - camara.z);
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool pulsado;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && pulsado;
		}
	}
}
