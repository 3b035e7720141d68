using System;
using UnityEngine;

// Exemple : la part du moteur. Construit les niveaux Menu et Jeu avec des images vides,
// joue une image par caractère tapé (s = Espace, c = clic gauche) et affiche l'écran après chaque ligne.
public class Programme
{
	static void Main ()
	{
		Niveaux();
		// Niveaux must run first. An unregistered name makes the dictionary lookup throw.
		Application.LoadLevel("Menu");
		string ligne;
		while ((ligne = Console.ReadLine()) != null)
		{
			Joue(ligne);
			Console.WriteLine(Ecran());
		}
	}

	// Une image par caractère : s tient Espace, c le clic gauche
	public static void Joue (string touches)
	{
		foreach (char touche in touches)
		{
			// Any other character, such as '.', is a frame with nothing held.
			Application.Image(touche == 's', touche == 'c');
		}
	}

	// Les scènes
	public static void Niveaux ()
	{
		Application.niveaux["Menu"] = delegate
		{
			new GameObject("Menu").AddComponent<Menu>();
			GameObject musique = new GameObject("Musique");
			musique.AddComponent<Musique>();
			musique.AddComponent<AudioSource>().Play();
		};
		Application.niveaux["Jeu"] = delegate
		{
			new GameObject("Jeu").AddComponent<Jeu>();
			new GameObject("Camera").AddComponent<Camera>();
			new GameObject("Fond").AddComponent<Fond>().prefab = Image(Prefab("TuileFond"), 20, 10).transform;
			// Mur takes pairs (centre y, height). Mur0 has no obstacle. Mur3 has two, spanning y 2
			// to 5 and -5 to -2.
			new GameObject("ZoneDestructrice").AddComponent<ZoneDestructrice>().prefab = new Transform[]
			{
				Mur("Mur0"), Mur("Mur1", -1.5f, 7), Mur("Mur2", 1.5f, 7), Mur("Mur3", 3.5f, 3, -3.5f, 3)
			};
			GameObject joe = new GameObject("Joe");
			Image(joe, 1, 1);
			joe.AddComponent<Rigidbody2D>();
			joe.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			// Ecran and the tests tell Joe's two sources apart by index, so their order matters.
			joe.AddComponent<AudioSource>();
			joe.AddComponent<AudioSource>();
			joe.AddComponent<Joe>().spriteEtats = new Sprite[]
			{
				new Sprite { name = "normal" }, new Sprite { name = "tombe" }, new Sprite { name = "meurt" }
			};
			Textes textes = new GameObject("Textes").AddComponent<Textes>();
			textes.texteFin = Prefab("TexteFin").AddComponent<GUIText>();
			textes.texteFin.text = "Perdu ! Appuie pour rejouer";
			textes.texteScore = Prefab("TexteScore").AddComponent<GUIText>();
		};
	}

	// Prefab : hors de la scène, seules ses copies y entrent
	static GameObject Prefab (string nom)
	{
		GameObject objet = new GameObject(nom);
		// Kept out of the scene, so it is never drawn, started or hit. Only Instantiate puts
		// copies in.
		Application.scene.Remove(objet);
		return objet;
	}

	// Image vide de cette taille
	static SpriteRenderer Image (GameObject objet, float largeur, float hauteur)
	{
		SpriteRenderer rendu = objet.AddComponent<SpriteRenderer>();
		rendu.bounds.size = new Vector3(largeur, hauteur, 0);
		return rendu;
	}

	// Section de mur, avec ses obstacles : centre en y, hauteur
	static Transform Mur (string nom, params float[] obstacles)
	{
		GameObject mur = Prefab(nom);
		// Values are read in pairs. An odd count throws on obstacles[i + 1].
		for (int i = 0; i < obstacles.Length; i += 2)
		{
			BoxCollider2D obstacle = mur.AddComponent<BoxCollider2D>();
			obstacle.center = new Vector2(0, obstacles[i]);
			obstacle.size = new Vector2(1, obstacles[i + 1]);
		}
		return Image(mur, 10, 10).transform;
	}

	// Ce que l'écran montrerait
	public static string Ecran ()
	{
		string ecran = Application.loadedLevelName;
		foreach (GameObject objet in Application.scene)
		{
			foreach (Component composant in objet.composants)
			{
				SpriteRenderer rendu = composant as SpriteRenderer;
				GUIText texte = composant as GUIText;
				AudioSource son = composant as AudioSource;
				if (rendu != null)
				{
					// Example: "Jeu | Joe (normal) 1.2;0.0". The decimal separator follows the
					// current culture.
					ecran += " | " + objet.name + (rendu.sprite != null ? " (" + rendu.sprite.name + ")" : "")
						+ " " + rendu.transform.localPosition.x.ToString("F1") + ";" + rendu.transform.localPosition.y.ToString("F1");
				}
				if (texte != null && texte.enabled)
				{
					ecran += " | \"" + texte.text + "\"";
				}
				if (son != null && son.isPlaying)
				{
					// The index is the position among this object's own sources.
					ecran += " | son " + objet.name + "[" + Array.IndexOf(composant.GetComponents<AudioSource>(), son) + "] " + son.pitch;
				}
			}
		}
		return ecran;
	}
}
