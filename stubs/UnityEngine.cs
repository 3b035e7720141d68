// Stand-in du moteur Unity (ni image ni son) : seulement ce que les scripts et l'exemple appellent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copie tout l'objet du composant et rend le composant qui répond à l'original
		public static Object Instantiate (Object original)
		{
			GameObject source = ((Component)original).gameObject;
			GameObject copie = (GameObject)source.MemberwiseClone();
			copie.composants = new List<Component>();
			foreach (Component composant in source.composants)
			{
				Component clone = (Component)composant.MemberwiseClone();
				clone.gameObject = copie;
				copie.composants.Add(clone);
			}
			Application.scene.Add(copie);
			return copie.composants[source.composants.IndexOf((Component)original)];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Component copie = (Component)Instantiate(original);
			copie.transform.localPosition = position;
			copie.transform.rotation = rotation;
			return copie;
		}

		public static void Destroy (Object objet)
		{
			// Removes the whole GameObject from the scene at once. Unity delays destruction to the
			// end of the frame, and given a component it removes only that component; here a
			// component makes the cast throw.
			Application.scene.Remove((GameObject)objet);
		}

		public static void DontDestroyOnLoad (Object objet)
		{
			((GameObject)objet).garde = true;
		}
	}

	public class GameObject : Object
	{
		public List<Component> composants = new List<Component>();
		public bool garde;

		public GameObject (string nom)
		{
			name = nom;
			AddComponent<Transform>();
			Application.scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T composant = new T();
			composant.gameObject = this;
			composants.Add(composant);
			return composant;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return GetComponent(typeof(Transform)) as Transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent(typeof(Renderer)) as Renderer; }
		}

		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent(typeof(Rigidbody2D)) as Rigidbody2D; }
		}

		public Component GetComponent (Type type)
		{
			return gameObject.composants.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T> ()
		{
			return gameObject.composants.OfType<T>().ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation;

		public void Translate (float x, float y, float z)
		{
			localPosition = new Vector3(localPosition.x + x, localPosition.y + y, localPosition.z + z);
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	// Image vide : seulement un nom
	public class Sprite : Object
	{
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1f;
		public float mass = 1f;
		public Vector2 velocity;
		// Les boîtes touchées à la dernière étape
		public List<BoxCollider2D> contacts = new List<BoxCollider2D>();
		private bool _isKinematic;

		public bool isKinematic
		{
			get { return _isKinematic; }
			set
			{
				_isKinematic = value;
				if (value)
				{
					velocity = new Vector2(0, 0);
				}
			}
		}
	}

	public class BoxCollider2D : Component
	{
		public Vector2 center;
		public Vector2 size;

		public bool Touche (BoxCollider2D autre)
		{
			Vector3 a = transform.localPosition;
			Vector3 b = autre.transform.localPosition;
			return Math.Abs(a.x + center.x - b.x - autre.center.x) < (size.x + autre.size.x) / 2
				&& Math.Abs(a.y + center.y - b.y - autre.center.y) < (size.y + autre.size.y) / 2;
		}
	}

	public class Collision2D
	{
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public enum KeyCode
	{
		Space
	}

	// L'hôte dit ce qui est tenu à chaque image
	public static class Input
	{
		public static bool espace, clic, espaceAvant, clicAvant;

		public static bool GetKey (KeyCode touche)
		{
			// The key argument is ignored, so any KeyCode reports Space, unlike Unity, which
			// checks the key asked for.
			return espace;
		}

		public static bool GetKeyDown (KeyCode touche)
		{
			return espace && !espaceAvant;
		}

		public static bool GetMouseButton (int bouton)
		{
			return bouton == 0 && clic;
		}

		public static bool GetMouseButtonDown (int bouton)
		{
			return bouton == 0 && clic && !clicAvant;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 for every frame, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Random
	{
		private static System.Random _tirage = new System.Random();

		public static int Range (int min, int max)
		{
			return _tirage.Next(min, max);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static List<GameObject> scene = new List<GameObject>();
		// Les niveaux que l'hôte sait construire
		public static Dictionary<string, Action> niveaux = new Dictionary<string, Action>();
		private static HashSet<MonoBehaviour> _demarres = new HashSet<MonoBehaviour>();

		public static void LoadLevel (string nom)
		{
			scene.RemoveAll(objet => !objet.garde);
			loadedLevelName = nom;
			niveaux[nom]();
		}

		// Une image du moteur, avec ce qui est tenu
		public static void Image (bool espace, bool clic)
		{
			Input.espaceAvant = Input.espace;
			Input.clicAvant = Input.clic;
			Input.espace = espace;
			Input.clic = clic;
			Appelle("Start");
			Appelle("FixedUpdate");
			Physique();
			Appelle("Update");
		}

		// Gravité des corps non cinématiques, puis OnCollisionEnter2D à chaque boîte qu'ils se mettent à toucher
		private static void Physique ()
		{
			foreach (Rigidbody2D corps in Composants<Rigidbody2D>(scene))
			{
				if (corps.isKinematic)
				{
					continue;
				}
				corps.velocity.y -= 9.81f * corps.gravityScale * Time.deltaTime;
				corps.transform.Translate(corps.velocity.x * Time.deltaTime, corps.velocity.y * Time.deltaTime, 0);
				List<BoxCollider2D> touchees = Composants<BoxCollider2D>(scene.Where(objet => objet != corps.gameObject))
					.Where(boite => corps.GetComponents<BoxCollider2D>().Any(propre => propre.Touche(boite))).ToList();
				foreach (BoxCollider2D boite in touchees.Except(corps.contacts))
				{
					// Touching a new box only zeroes the velocity and does not push the bodies
					// apart, unlike Unity's physics. OnCollisionEnter2D goes only to the moving
					// body's behaviours, not to the other object as in Unity.
					corps.velocity = new Vector2(0, 0);
					foreach (MonoBehaviour comportement in corps.GetComponents<MonoBehaviour>())
					{
						Appelle(comportement, "OnCollisionEnter2D", new Collision2D());
					}
				}
				corps.contacts = touchees;
			}
		}

		// Appelle la méthode de chaque comportement de la scène, Start une seule fois et avant le reste
		private static void Appelle (string methode)
		{
			foreach (MonoBehaviour comportement in Composants<MonoBehaviour>(scene))
			{
				// Behaviour.enabled is never checked, so disabled behaviours still get FixedUpdate
				// and Update, unlike Unity. FixedUpdate runs exactly once per frame, not at a
				// fixed rate.
				if (scene.Contains(comportement.gameObject) && (methode == "Start" ? _demarres.Add(comportement) : _demarres.Contains(comportement)))
				{
					Appelle(comportement, methode);
				}
			}
		}

		// Les composants de ce type, pris d'avance : la scène peut changer pendant qu'on les parcourt
		private static List<T> Composants<T> (IEnumerable<GameObject> objets)
		{
			return objets.SelectMany(objet => objet.composants).OfType<T>().ToList();
		}

		private static void Appelle (Component composant, string methode, params object[] arguments)
		{
			MethodInfo m = composant.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(composant, arguments);
			}
		}
	}
}
