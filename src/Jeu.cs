using UnityEngine;

public class Jeu : MonoBehaviour
{
	// TAUX INITIALES DE VITESSE ET DU deplacement PARALAXE DU FOND
	private const float VITESSE_INIT = 2.8f;
	private const float PARALAX_INIT = 1.2f;
	
	static public float vitesse;					// vitesse de la caméra
	static public float paralaxFond;				// paralaxe du fond
	
	// ETATS DU JEU
	public static int ETAT_JEU = 0;
	public static int ETAT_PERDU = 1;
	
	// CONTROLEUR
	private static GameEvent gameRelancePartie;
	
	// CONTROLEUR
	private static GameEvent gameOver;
	
	public static int etat;	// 0 = En train de jouer / 1 = Joueur perdu

	// CONTROLEUR
	public delegate void GameEvent();
	
	// CONTROLEUR
	public static event GameEvent RelancePartie
	{
		add
		{
			gameRelancePartie += value;
		}
		remove
		{
			gameRelancePartie -= value;
		}
	}
	
	// CONTROLEUR
	public static event GameEvent GameOver
	{
		add
		{
			gameOver += value;
		}
		remove
		{
			gameOver -= value;
		}
	}
	
	void Start ()
	{
		etat = ETAT_JEU;
		vitesse = VITESSE_INIT;
		paralaxFond = PARALAX_INIT;
	}
	
	void Update ()
	{
		// Restart needs the press frame, so holding the button through game over does not restart
		// at once.
		if(etat == ETAT_PERDU && Entrees.boutonMontee(false))
		{
			DeclencheRelancePartie();
		}
	}
	
	void FixedUpdate ()
	{
		// This grows per physics step, not per frame, and is reset on restart.
		vitesse += 0.0001f;
		paralaxFond += 0.00004f;
	}
	
	public static void DeclencheRelancePartie ()
	{
		// State and speeds are only reset when at least one listener is registered.
		if(gameRelancePartie != null)
		{
			gameRelancePartie();
			etat = ETAT_JEU;
			vitesse = VITESSE_INIT;
			paralaxFond = PARALAX_INIT;
		}
	}
	
	public static void DeclencheGameOver ()
	{
		if(gameOver != null)
		{
			// Listeners run before etat changes, so during the call they still see ETAT_JEU.
			gameOver();
			etat = ETAT_PERDU;
		}
	}
}
