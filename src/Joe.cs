/*
 * Drives the player. It moves right at the game speed, and its gravity flips upward while the
 * climb input is held and downward otherwise, with the sprite and music pitch changed to match.
 * Leaving the y range -5 to 5, or touching any collider, raises game over through Jeu, whose
 * callback freezes it. RelancePartie puts it back at its start.
 */
using UnityEngine;

public class Joe : MonoBehaviour
{
	/// <summary>
	/// This is the x reached so far, which Textes shows as the score.
	/// </summary>
	public static float distance;

	// Etats de Joe
	public static int ETAT_NORMAL = 0;
	public static int ETAT_TOMBE = 1;
	public static int ETAT_MEURT = 2;

	// SPRITES A ATTACHER AU COMPOSANT CHEZ UNITY
	public Sprite[] spriteEtats;

	private SpriteRenderer _sr;

	private AudioSource[] _asSons;

	// Controlleur
	private int _etat;
	private bool _mouvement;
	private bool _gameOver;
	private Vector2 _positionInitiale;
	
	void Start ()
	{
		_positionInitiale = transform.localPosition;
		_sr = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		// Index 0 is the music that plays and changes pitch, and index 1 is played on death, so at
		// least two AudioSources are needed.
		_asSons = GetComponents<AudioSource>();
		_mouvement = true;
		_gameOver = false;
		// Sprite initial
		_sr.sprite = spriteEtats[ETAT_NORMAL];
		// Musique de fond
		_asSons[0].Play();
		// Gravité initiale
		rigidbody2D.gravityScale = 1f;

		Jeu.GameOver += GameOver;
		Jeu.RelancePartie += RelancePartie;
	}

	// Controlleur
	void FixedUpdate ()
	{
		if(_mouvement)
		{
			// Input is checked every physics step, so climbing lasts exactly as long as the button
			// is down.
			if(Entrees.boutonMontee(true))
			{
				Monte();
			}
			else
			{
				Tombe();
			}
		}
	}
	
	void Update ()
	{
		if(_mouvement)
		{
			transform.Translate(Jeu.vitesse * Time.deltaTime, 0, 0);
			distance = transform.localPosition.x;
		}

		// Le joueur meurt s'il sort de l'écran vers le haut ou le bas
		if(transform.localPosition.y < -5f || transform.localPosition.y > 5f)
		{
			// _gameOver prevents game over from being raised again on every frame while Joe stays
			// off screen.
			if (!_gameOver)
			{
				Jeu.DeclencheGameOver();
			}
		}
	}
	
	// Controlleur
	private void Monte ()
	{
		// Son
		_asSons[0].pitch = 1.6f;
		if(_etat != ETAT_NORMAL)
		{	
			_sr.sprite = spriteEtats[ETAT_NORMAL];
			_etat = ETAT_NORMAL;
		}
		// Gravity is flipped only when its sign is wrong, so holding the button keeps -1.5 instead
		// of setting it again each step.
		if(rigidbody2D.gravityScale > 0)
		{
			rigidbody2D.gravityScale = -1.5f;
		}
	}
	
	// Controlleur
	private void Tombe ()
	{
		// Son
		_asSons[0].pitch = 1f;
		if(_etat != ETAT_TOMBE)
		{
			_sr.sprite = spriteEtats[ETAT_TOMBE];
			_etat = ETAT_TOMBE;
		}
		if(rigidbody2D.gravityScale < 0)
		{
			rigidbody2D.gravityScale = 1.9f;
		}
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		// Le joueur meurt au moindre contact sur l'écran de jeu
		if (!_gameOver)
		{
			Jeu.DeclencheGameOver();
		}
	}

	// Controlleur
	private void RelancePartie ()
	{
		// The body is kinematic while it is moved back, and it becomes dynamic again at the end.
		rigidbody2D.isKinematic = true;
		_sr.sprite = spriteEtats[ETAT_NORMAL];
		_mouvement = true;
		_gameOver = false;
		_asSons[0].Play();
		rigidbody2D.gravityScale = 1f;
		rigidbody2D.mass = 1f;
		transform.rotation = Quaternion.identity;
		transform.localPosition = _positionInitiale;
		rigidbody2D.isKinematic = false;
	}

	// Controlleur
	private void GameOver ()
	{
		_asSons[0].Stop();
		_asSons[1].Play();
		_sr.sprite = spriteEtats[ETAT_MEURT];
		_mouvement = false;
		_gameOver = true;
		// With gravity at zero, the body no longer falls once dead.
		rigidbody2D.gravityScale = 0;
		rigidbody2D.mass = 0;
	}
}
