/*
 * Moves the camera right at Jeu.vitesse each frame until game over, and puts it back at its start
 * position on restart.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
	public static Vector3 position;

	// Controlleur
	private bool _mouvement;
	private Vector3 _positionInitiale;

	void Start ()
	{
		_positionInitiale = transform.localPosition;
		_mouvement = true;
		Jeu.GameOver += GameOver;
		Jeu.RelancePartie += RelancePartie;
	}
	
	void Update ()
	{
		if (_mouvement)
		{
			transform.Translate(Jeu.vitesse * Time.deltaTime, 0, 0);
			// Fond and ZoneDestructrice read this static copy to decide when a segment has
			// scrolled past.
			position = transform.localPosition;
		}
	}

	// Controlleur
	private void RelancePartie ()
	{
		transform.localPosition = _positionInitiale;
		_mouvement = true;
	}

	private void GameOver ()
	{
		_mouvement = false;
	}
}
