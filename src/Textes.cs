/*
 * Shows the distance as the score, and shows the end text on game over. The score stops updating
 * until the game restarts.
 */
using UnityEngine;

public class Textes : MonoBehaviour
{
	public GUIText texteFin;
	public GUIText texteScore;
	
	// Controlleur
	private bool _gameOver;

	void Start ()
	{
		_gameOver = false;
		texteFin.enabled = false;
		// The end text is disabled before it is cloned, so the copy that is used starts hidden.
		texteFin = Instantiate(texteFin) as GUIText;
		texteScore = Instantiate(texteScore) as GUIText;
		Jeu.GameOver += GameOver;
		Jeu.RelancePartie += RelancePartie;
	}
	
	void Update ()
	{
	}

	void FixedUpdate ()
	{
		if(!_gameOver)
		{
			// The score is rounded to a whole number; for example, 12.6 shows as 13.
			texteScore.text = Joe.distance.ToString("F0");
		}
	}

	// Controlleur
	private void RelancePartie ()
	{
		texteFin.enabled = false;
		_gameOver = false;
	}

	// Controlleur
	private void GameOver ()
	{
		texteFin.enabled = true;
		_gameOver = true;
	}
}
