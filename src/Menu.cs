/*
 * Loads the Jeu scene on the first press of space or left click.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{
		if(Entrees.boutonMontee(false))
		{
			// Lance le jeu
			Application.LoadLevel("Jeu");
		}
	}
}
