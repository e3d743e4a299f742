/*
 * Central spawner for gameplay effects. Awake publishes the instance through a static field so
 * other scripts can call its methods, and most of those methods instantiate a prefab at an offset
 * from the given position, several also playing a SoundManager sound. Coin and fuel effects are
 * parented to the car and throttled by a counting list. Explosion effects are destroyed after two
 * seconds, while the other spawned objects are not destroyed here. The activate methods only
 * toggle the renderer, emitter or scroll component passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour
{
	// References for all effect prefabs.
	public GameObject   _CoinCollectionPrefab;
	public GameObject	_FuelCollectionPrefab;
	public GameObject 	_CarExplosionPrefab;
    public GameObject   _TrophyCollectedPrefab;
    public GameObject   _DailyBonus;
    public GameObject   _HighScoreParticle;
    public GameObject   _CheckPointReached;
    public GameObject   _BrokenParts;
    public GameObject   _FlipScore;
	public GameObject   _StarCollected;
	public GameObject   _CarSpawn;

	// Static.
    public static ParticleManager   _Instance = null;

    // Flags. 
    public bool _CheckCoinGeneration;  
    public bool _CheckFuelGeneration;

    // Trophy Generated.
    public GameObject GeneratedTrophy;

	// Array of coins and fuels generated.
	public List<GameObject> _GeneratedCoins = new List<GameObject>();
	public List<GameObject> _GeneratedFuels = new List<GameObject>();
	
	/// <summary>
	/// Awake runs before any Start, so the instance is set before other scripts' Start methods may
	/// call it.
	/// </summary>
	void Awake()
	{
		_Instance = this;
	}
	
	void Start()
	{
		// Sets generation is true.
		_CheckCoinGeneration = true;
        _CheckFuelGeneration = true;
	}
	
	// Generate collection coin fx when booster is collided.
	public void CollectCoinFX(Vector3 pGeneratePosition)
	{
		// Start and every call that leaves the count below 7 set this flag true, so a call spawns
		// nothing only right after the list has reached 7 and been cleared.
		if(_CheckCoinGeneration)
		{
            // Spawns coin collection fx.
			GameObject CoinCollectionPrefabs =  Instantiate(_CoinCollectionPrefab,
                                                  new Vector3(pGeneratePosition.x - 1.0f, pGeneratePosition.y, pGeneratePosition.z),
                                                  _CoinCollectionPrefab.transform.rotation) as GameObject;

			// Parenting to the car makes the effect travel with it; the spawn point is shifted 1
			// unit toward negative x.
			CoinCollectionPrefabs.transform.parent = CarController._ScrCarController.transform;
            _GeneratedCoins.Add(CoinCollectionPrefabs);
		}

        // Example: calls one to seven each spawn and add an entry; after the seventh the count is
        // 7, so the list is cleared and the flag turned off; the eighth call spawns nothing and
        // turns the flag back on, so every eighth call is skipped. Clearing only resets the count
        // and does not destroy the spawned effects.
        if (_GeneratedCoins.Count >= 7)
		{
            _CheckCoinGeneration = false;
            _GeneratedCoins.Clear();
		}
        else
		{
            _CheckCoinGeneration = true;
		}
	}

    // Generates collection fuel fx when booster is collided.
    public void CollectFuelFX(Vector3 pGeneratePosition)
    {
        if (_CheckFuelGeneration)
        {
            // Spawns fuel collection fx.
			GameObject FuelCollectionPrefabs = Instantiate(_FuelCollectionPrefab,
                                                  new Vector3(pGeneratePosition.x - 1.0f, pGeneratePosition.y, pGeneratePosition.z),
                                                  _FuelCollectionPrefab.transform.rotation) as GameObject;
			
			FuelCollectionPrefabs.transform.parent = CarController._ScrCarController.transform;
			_GeneratedFuels.Add(FuelCollectionPrefabs);
		}
        
        // Same seven-spawn cycle as the coin effect, tracked separately for fuel.
        if (_GeneratedFuels.Count >= 7)
		{
            _CheckFuelGeneration = false;
			_GeneratedFuels.Clear();
		}
        else
		{
            _CheckFuelGeneration = true;
		}
    }
	
	// Playes fx when car is out of fuel.
	public void CarExplosion(Vector3 pGeneratePosition) 
	{
        // Plays explosion sound.
        SoundManager.Instance.PlayExplosionsound();

		// Placed 1 unit above the given point at a fixed z of -2, ignoring the given z, and
		// removed after 2 seconds.
		GameObject ExplosionPrefav = Instantiate(_CarExplosionPrefab, 
		                              new Vector3(pGeneratePosition.x, pGeneratePosition.y + 1.0f, -2.0f),
		                              _CarExplosionPrefab.transform.rotation) as GameObject;
        Destroy(ExplosionPrefav, 2.0f);
	}
	
	// Plays daily bonus fx.
	public void DailyBonus(Vector3 pGeneratePosition)
	{
		GameObject DailyBonusPrefab = Instantiate(_DailyBonus, pGeneratePosition,
                                      _DailyBonus.transform.rotation) as GameObject;
        // Scales uniformly by screen height relative to 768 pixels, e.g. a 1536-pixel tall screen
        // gives scale 2; the 768.0f divisor keeps the int height division in floating point.
        DailyBonusPrefab.transform.localScale = new Vector3(Screen.height / 768.0f, Screen.height / 768.0f, Screen.height / 768.0f);
	}
	
    // Plays collect trophy fx.
    public void GenerateTrophy(Vector3 pGeneratePosition)
    {
        // Offset 1 unit toward negative z; the created object is not kept.
        Instantiate(_TrophyCollectedPrefab, new Vector3(pGeneratePosition.x,
                                     pGeneratePosition.y,
                                     pGeneratePosition.z - 1.0f),
                                     _TrophyCollectedPrefab.transform.rotation);
    }

    // Plyas high score particle effect.
    public void HighScoreParticleEffect()
    {
        // Spawned at a fixed world position, independent of the car.
        Instantiate(_HighScoreParticle,
                                     new Vector3(0.0f,
                                     -4.0f,
                                     11.0f),
                                     _HighScoreParticle.transform.rotation);
    }
	
	// Activating magnet.
	public void ActivateMagnet(bool _IsActivate, GameObject _pMagnetRenderer, OffSetManager _pOffset)
	{
		// The magnet is shown and its texture scroll runs only while active, so scrolling stops
		// when it is hidden.
		_pMagnetRenderer.renderer.enabled = _IsActivate;
		_pOffset.enabled = _IsActivate;
	}
    
	// Activating dust.
    public void ActivateDust(bool _IsActivate, ParticleRenderer _pRenderer, ParticleEmitter _pDustEmitter)
    {
        // _IsActivating Dust.
        _pDustEmitter.emit = _IsActivate;

        // Renderer is disabled.
        _pRenderer.enabled = _IsActivate;
    }

    // Activateing the car trail renderer.
    public void ActivateBoost(bool _IsActivate, TrailRenderer _pBoostRenderer)
    {
        _pBoostRenderer.enabled = _IsActivate;
    }

    // CheckPoint has been reached.
    public void CheckPointReached(Vector3 pPosition)
    {
        // Two effects mirrored 2 units either side of the point on z, both 3 units below it.
        Instantiate(_CheckPointReached,
                                     new Vector3(pPosition.x,
                                     pPosition.y - 3.0f,
                                     pPosition.z - 2.0f),
                                     _CheckPointReached.transform.rotation);
        Instantiate(_CheckPointReached,
                                    new Vector3(pPosition.x, 
                                    pPosition.y - 3.0f,                    
                                    pPosition.z + 2.0f), 
                                    _CheckPointReached.transform.rotation);

        // Play checkpoints sound.
        SoundManager.Instance.PlayCheckPointsound();
    }

    // Plays broken particle fx.
    public void ThroughParts(Vector3 pPosition, Quaternion pRotaion)
    {
        // Plays through parts sound.
        SoundManager.Instance.PlayIceBreakSound();

        Instantiate(_BrokenParts, pPosition, pRotaion);
    }

	// Player has collected the stars.
	public void StarsCollected(Vector3 pPosition)
	{
		// Plays stars sound.
        SoundManager.Instance.PlayStarSound();
		
		// Initializes stars.
		Instantiate(_StarCollected, pPosition, _StarCollected.transform.rotation);
	}
	
    public void FlipScoreParticles(Vector3 pPosition)
    {
        // Plays flip sound.
        SoundManager.Instance.PlayFlipScoreSound();
        
        // Creating Score Particle as a child of the car.
        GameObject FlipScoreFX = (GameObject)Instantiate(_FlipScore,
                                     new Vector3(pPosition.x, 
                                     pPosition.y + 2.0f, 
                                     pPosition.z),                                    
                                     _FlipScore.transform.rotation);
        // Spawned 2 units above the point and then handed to PlayAreaManager to attach to the car,
        // rather than parented directly as the coin and fuel effects are.
        PlayAreaManager.Instance.AddAsAChildToCar(FlipScoreFX);
    }
	
    // Playes car spawn fx.
    public void CarSpawn(Vector3 pPosition)
    {
		// Uses the star sound; the effect's height is fixed at 0.5 whatever the given y.
		SoundManager.Instance.PlayStarSound();
		Instantiate(_CarSpawn, new Vector3(pPosition.x, 0.5f, pPosition.z),
                         _CarSpawn.transform.rotation);
    }
}
