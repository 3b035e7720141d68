/*
 * Loops a two-tile background behind the camera. The tiles sit side by side and drift right at the
 * parallax rate. Whenever the camera passes the next tile, the current tile jumps ahead of it.
 * Game over freezes the loop, and restart lays both tiles out again from the start position.
 */
using UnityEngine;

public class Fond: MonoBehaviour
{
	public Transform prefab;
	
	// Controlleur
	private Transform[] _objets;
	private int _indexObjet;
	private bool _gameOver;
	
	void Start ()
	{
		_gameOver = false;
		_objets = new Transform[2];
		_indexObjet = 0;
		for (int i = 0; i < 2; i++)
		{
			_objets[i] = Instantiate(prefab, new Vector2(0,0), Quaternion.identity) as Transform;
		}
		PositionnementDepart();
		Jeu.GameOver += GameOver;
		Jeu.RelancePartie += RelancePartie;
	}
	
	// Positionnement du fond
	// Controlleur
	private void PositionnementDepart ()
	{
		Vector2 position = new Vector2(-1, 0);
		for(int i = 0; i < 2; i++)
		{
			_objets[i].localPosition = position;
			// The next tile starts one sprite width further right; the added y is the tile's own
			// y, which is 0 here.
			position += new Vector2(_objets[i].renderer.bounds.size.x, _objets[i].localPosition.y);
		}
	}
	
	void Update ()
	{
		if(!_gameOver)
		{
			int indexProchainObjet = _indexObjet != 1 ? _indexObjet + 1 : 0;
			// Once the camera passes the next tile's x, the current tile has scrolled out of view
			// and can be reused.
			if (_objets[indexProchainObjet].localPosition.x < Camera.position.x)
			{
				Suivant();
			}
			_objets[0].Translate(Jeu.paralaxFond * Time.deltaTime, 0, 0);
			_objets[1].Translate(Jeu.paralaxFond * Time.deltaTime, 0, 0);
		}
	}
	
	// Controlleur
	private void Suivant ()
	{
		int indexProchainObjet = _indexObjet != 1 ? _indexObjet + 1 : 0;
		// For example, if the next tile is at x=10 and the current one is 20 wide, the current
		// tile moves to x=30.
		_objets[_indexObjet].localPosition = new Vector2(_objets[indexProchainObjet].localPosition.x + _objets[_indexObjet].renderer.bounds.size.x,
		                                                 _objets[_indexObjet].localPosition.y);
		 _indexObjet = indexProchainObjet;
	}

	// Controlleur
	private void RelancePartie ()
	{
		_gameOver = false;
		_indexObjet = 0;
		PositionnementDepart();
	}

	// Controlleur
	private void GameOver ()
	{
		_gameOver = true;
	}
}
