/*
 * Drives the example game one frame per character through Programme.Joue and checks five things:
 * the switch from menu to game, Joe's motion, how background tiles and wall sections move ahead of
 * the camera, the two ways to lose, and the restart. Each test starts with Demarre, which rebuilds
 * the levels and passes the Menu, so it does not rely on the level left by an earlier test.
 * Application.scene, Input and Jeu's static fields are shared by every test, which is why the
 * assembly attribute below turns off parallel runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JeuTests
{
	static void Images (string touches, int fois = 1)
	{
		Programme.Joue(string.Concat(Enumerable.Repeat(touches, fois)));
	}

	static List<GameObject> Objets (string nom)
	{
		// Matches by prefix, so "Mur" finds every wall section. Instantiated copies keep the
		// prefab's name because the stub clones the object field by field, so the prefix also
		// finds them.
		return Application.scene.Where(objet => objet.name.StartsWith(nom)).ToList();
	}

	static T Composant<T> (string nom)
	{
		return Objets(nom)[0].composants.OfType<T>().First();
	}

	static float[] X (string nom)
	{
		return Objets(nom).Select(objet => objet.composants.OfType<Transform>().First().localPosition.x).ToArray();
	}

	// Les niveaux de l'exemple, du Menu au Jeu
	static void Demarre (char touche = 's')
	{
		Programme.Niveaux();
		Application.LoadLevel("Menu");
		// The leading idle frame clears any press left in the static Input state by an earlier
		// test, so the key or click is seen as a fresh press.
		Images("." + touche + ".");
	}

	[Theory]
	[InlineData('s')]
	[InlineData('c')]
	public void UnePressionAuMenuLanceLeJeuEtGardeLaMusique (char touche)
	{
		Demarre(touche);
		Assert.Equal("Jeu", Application.loadedLevelName);
		Assert.Empty(Objets("Menu"));
		Assert.True(Composant<AudioSource>("Musique").isPlaying);
	}

	[Fact]
	public void JoeEtLaCameraAvancentDePlusEnPlusVite ()
	{
		Demarre();
		float vitesse = Jeu.vitesse;
		Images(".", 40);
		// Expects an extra 0.0001 of speed per frame: after 40 frames, vitesse has grown by 0.004,
		// checked to 4 decimals.
		Assert.Equal(vitesse + 40 * 0.0001f, Jeu.vitesse, 4);
		// The lower bound is 40 frames at the starting speed. The upper bound is 41 frames at the
		// final speed, which also allows for the frame already played in Demarre.
		Assert.InRange(X("Joe")[0], 40 * vitesse * Time.deltaTime, 41 * Jeu.vitesse * Time.deltaTime);
		Assert.Equal(X("Joe")[0], Camera.position.x);
		string score = X("Joe")[0].ToString("F0");
		Images(".");
		Assert.Equal(score, Composant<GUIText>("TexteScore").text);
	}

	[Fact]
	public void LeFondSavanceQuandLaCameraLeDepasse ()
	{
		Demarre();
		// Joe ne tombe plus et ne touche plus rien
		Composant<Rigidbody2D>("Joe").isKinematic = true;
		float[] depart = X("TuileFond");
		Images(".", 100);
		Assert.InRange(X("TuileFond")[0] - depart[0], 100 * 1.2f * Time.deltaTime, 100 * Jeu.paralaxFond * Time.deltaTime);
		Images(".", 600);
		float[] tuiles = X("TuileFond");
		// The two tiles stay 20 apart, the width given to the TuileFond image, with the camera
		// between them.
		Assert.Equal(20, tuiles[0] - tuiles[1], 3);
		Assert.InRange(Camera.position.x, tuiles[1], tuiles[0]);
	}

	[Fact]
	public void LesMursSeSuiventDansUnOrdreMelange ()
	{
		Demarre();
		Composant<Rigidbody2D>("Joe").isKinematic = true;
		List<GameObject> sections = new List<GameObject>();
		for (int i = 0; i < 1300; i++)
		{
			Images(".");
			float[] murs = X("Mur");
			// The two live sections are 10 apart, the width of each wall image, and the camera
			// always lies between them.
			Assert.Equal(10, murs[1] - murs[0], 3);
			Assert.InRange(Camera.position.x, murs[0], murs[1]);
			sections.AddRange(Objets("Mur").Except(sections));
		}
		Assert.Equal(new[] { "Mur0", "Mur1" }, sections.Take(2).Select(mur => mur.name));
		// After Mur0 and Mur1, each later group of three is some order of Mur1, Mur2 and Mur3.
		for (int i = 2; i + 3 <= sections.Count; i += 3)
		{
			Assert.Equal(new[] { "Mur1", "Mur2", "Mur3" }, sections.Skip(i).Take(3).Select(mur => mur.name).OrderBy(nom => nom));
		}
		Assert.True(sections.Count >= 8);
	}

	[Fact]
	public void JoeMonteQuandOnTientEtTombeQuandOnLache ()
	{
		Demarre();
		float y = Composant<Transform>("Joe").localPosition.y;
		Images("s", 10);
		Assert.True(Composant<Transform>("Joe").localPosition.y > y);
		Assert.Equal("normal", Composant<SpriteRenderer>("Joe").sprite.name);
		Assert.Equal(1.6f, Composant<AudioSource>("Joe").pitch);
		y = Composant<Transform>("Joe").localPosition.y;
		Images(".", 20);
		Assert.True(Composant<Transform>("Joe").localPosition.y < y);
		Assert.Equal("tombe", Composant<SpriteRenderer>("Joe").sprite.name);
		Assert.Equal(1f, Composant<AudioSource>("Joe").pitch);
		y = Composant<Transform>("Joe").localPosition.y;
		Images("c", 40);
		Assert.True(Composant<Transform>("Joe").localPosition.y > y);
		Assert.Equal("normal", Composant<SpriteRenderer>("Joe").sprite.name);
	}

	// Tout s'arrête : fin affichée, Joe mort, musique coupée, son de mort ; rien n'avance plus, le score reste
	static void PartiePerdue ()
	{
		Assert.Equal(Jeu.ETAT_PERDU, Jeu.etat);
		Assert.True(Composant<GUIText>("TexteFin").enabled);
		Assert.Equal("meurt", Composant<SpriteRenderer>("Joe").sprite.name);
		// Joe carries two AudioSources. The first, whose pitch changes with flight, must stop, and
		// the second must be playing.
		AudioSource[] sons = Objets("Joe")[0].composants.OfType<AudioSource>().ToArray();
		Assert.False(sons[0].isPlaying);
		Assert.True(sons[1].isPlaying);
		float[] avant = X("Joe").Concat(X("Camera")).Concat(X("TuileFond")).Concat(X("Mur")).ToArray();
		string score = Composant<GUIText>("TexteScore").text;
		Images(".", 20);
		Assert.Equal(avant, X("Joe").Concat(X("Camera")).Concat(X("TuileFond")).Concat(X("Mur")));
		Assert.Equal(score, Composant<GUIText>("TexteScore").text);
	}

	[Fact]
	public void JoeMeurtHorsDeLEcran ()
	{
		Demarre();
		Images(".", 60);
		Assert.True(Composant<Transform>("Joe").localPosition.y < -5);
		PartiePerdue();
	}

	[Fact]
	public void JoeMeurtContreUnMur ()
	{
		Demarre();
		Images("sssss....", 17);
		Images(".", 20);
		// Mur1 is at x 10 and has 1-wide boxes, so its face is at 9.5. Joe's 0.8 box touches it
		// once x passes 9.1.
		Assert.InRange(X("Joe")[0], 8.5f, 9.5f);
		Assert.InRange(Composant<Transform>("Joe").localPosition.y, -5, 2);
		PartiePerdue();
	}

	[Fact]
	public void UneNouvellePressionRelanceLaPartie ()
	{
		Demarre();
		Rigidbody2D corps = Composant<Rigidbody2D>("Joe");
		corps.isKinematic = true;
		Images(".", 200);
		corps.isKinematic = false;
		// After 200 frames with Joe held still, physics is turned back on and Space is held for 60
		// frames until the game is lost.
		Images("s", 60);
		Assert.Equal(Jeu.ETAT_PERDU, Jeu.etat);
		// The idle frame releases Space, so the click is a fresh press that restarts the game.
		Images(".c");
		Assert.Equal(Jeu.ETAT_JEU, Jeu.etat);
		Assert.Equal(2.8f, Jeu.vitesse);
		Assert.Equal(0, Composant<Transform>("Joe").localPosition.y);
		Assert.Equal(2.8f * Time.deltaTime, X("Joe")[0], 4);
		Assert.Equal(X("Joe"), X("Camera"));
		// The two tiles are back at -1 and 19 and have moved one frame at 1.2 units per second.
		Assert.Equal(new[] { -1 + 1.2f * Time.deltaTime, 19 + 1.2f * Time.deltaTime }, X("TuileFond"));
		Assert.Equal(Objets("Mur").Select(mur => mur.name == "Mur0" ? 0f : 10f), X("Mur"));
		Assert.False(Composant<GUIText>("TexteFin").enabled);
		Images(".");
		Assert.Equal("0", Composant<GUIText>("TexteScore").text);
	}
}
