/*
 * Builds and runs one battle scene from saved preferences. Start reads the coin total, the game
 * mode and the chosen scene and level from PlayerPrefs. It then builds the backdrop and defences
 * for that mode, writes the scene and level's wave timing into the SpawnWaves component, moves the
 * trench, and loads infinite-mode best scores. GetLevelDetail has to run first, because every
 * later step reads _sceneIndex, _levelIndex or _selectedScene. During play, KillCount and
 * DeathCount keep infinite-mode scores. At the end, the XP, coin and button methods pay out
 * rewards and Btn_Next fades to the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach this manager as soon as the scene starts; if
	/// several copies exist, the last one to wake wins.
	/// </summary>
	static public LevelManager Instance;

	//////////////////////////////////////////////////////////

	[HideInInspector]
	public int _sceneIndex;

	[HideInInspector]
	public int _levelIndex;

	/// <summary>
	/// Start overwrites this with the saved "InfiniteMode" value, so the inspector value never
	/// takes effect. Values outside 0 to 3 match no branch in SetMode and build nothing.
	/// </summary>
	public int _gameMode;          //0 = level / 1 = infinite / 2 = multiplayer / 3 = tutorial

	//////////////////////////////////////////////////////////

	public List<Transform> _sceneBackgroundPositions;

	/// <summary>
	/// The start, scene and end background lists are indexed by _sceneIndex in level mode and by a
	/// random 3 to 7 in multiplayer, so each list needs an entry for every scene index that can be
	/// chosen.
	/// </summary>
	public List<GameObject> _startBackground;
	public List<GameObject> _sceneBackground;
	public List<GameObject> _endBackground;
	/// <summary>
	/// SetLevelDetail reads entries 0 and 1 only, on levels 7 to 10.
	/// </summary>
	public List<GameObject> _defenceBuildings;
	/// <summary>
	/// Levels 9 and 10 and multiplayer position entries 0 to 4, so this list needs at least five
	/// trenches.
	/// </summary>
	public List<GameObject> _trenches;

	public List<GameObject> _infiniteBackground;
	/// <summary>
	/// In infinite mode this is kept 2 units before the newest tile's start, and in level mode it
	/// is placed by SetLevelDetail.
	/// </summary>
	public GameObject _endLimit;
	public GameObject _trench;

	/// <summary>
	/// The middle tile prefab that levels 4 to 10 repeat between the start and end backgrounds;
	/// GetLevelDetail fills it from _sceneBackground.
	/// </summary>
	public GameObject _selectedScene;
	public GameObject _ending;

	//////////////////////////////////////////////////////////

	public GameObject _infiniteModeObj;
	public GameObject _multiplayerObj;

	//////////////////////////////////////////////////////////

	public SpawnWaves _spawnWaves;

	//////////////////////////////////////////////////////////

	public int _coinReward;
	public int _xpReward;

	//////////////////////////////////////////////////////////

	//Infinite Score
	public Text _killText;
	public Text _deathText;

	public Text _killTextBest;
	public Text _deathTextBest;

	//MultiplayerTimer
	public Text _multiplayerTimerTxt;

	public GameObject WinUI;
	public GameObject LostUI;
	public GameObject SettlementUI;

	/// <summary>
	/// Copied from GameManager in Start, raised by RewardCoins and saved under "Coins"; this copy
	/// is not re-read from GameManager afterwards.
	/// </summary>
	public int _totalCoin;

	// Kill Counter
	[HideInInspector]
	public int _killCount;
	[HideInInspector]
	public int _bestKillCount;
	// Death Coount
	[HideInInspector]
	public int _deathCount;
	[HideInInspector]
	public int _bestDeathCount;

	[HideInInspector]
	public bool _inInfinite = false;
	[HideInInspector]
	public bool _multiplayerMode = false;
	[HideInInspector]
	public bool _tutorial = false;





	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		// Coin total is cached once, so RewardCoins adds onto the value read at scene start.
		_totalCoin = GameManager.Instance.GetTotalCoin();

		// Replaces any inspector reference, so this component must sit on the same GameObject as
		// SpawnWaves, or _spawnWaves becomes null and wave setup fails.
		_spawnWaves = GetComponent<SpawnWaves>();

		// One key holds all four modes; when it is missing, GetInt returns 0, which selects level
		// mode.
		_gameMode = PlayerPrefs.GetInt("InfiniteMode");

		// Must come before SetMode, SetEnemyOnScene and SetTrenchHeight, which all index lists or
		// tables with the scene and level it loads.
		GetLevelDetail();

		SetMode();

		// Runs after SetMode, so in level and infinite modes the SpawnWaves timing fields are
		// written after SetUp01 and SetUp have already been called.
		SetEnemyOnScene();

		// Runs in every mode, including infinite, where SetMode has already hidden the trench.
		SetTrenchHeight();

		// Must follow SetMode, because it checks _inInfinite, which only SetMode sets.
		GetHighScore();
	}



	//SetsWhenBackgroundisSpawned
	//Sets Next Tiles spawn
	public float zSpawn = -19.0f;
	/// <summary>
	/// Distance between infinite tile starts. With zSpawn at -19, three SpawnTiles calls place
	/// tiles at -19, 0 and 19 and leave zSpawn at 38 for the next tile.
	/// </summary>
	public float tileLenth = 19.0f;




	/// <summary>
	/// Loads saved bests into the fields and labels. Only the "BestKill" key is tested, and
	/// "BestDeath" is read alongside it, getting 0 if it is absent.
	/// </summary>
	void GetHighScore()
	{
		if (_inInfinite)
		{
			if (PlayerPrefs.HasKey("BestKill"))
			{
				_bestKillCount = PlayerPrefs.GetInt("BestKill");
				_bestDeathCount = PlayerPrefs.GetInt("BestDeath");

				_killTextBest.text = _bestKillCount.ToString();
				_deathTextBest.text = _bestDeathCount.ToString();
			}
			else
			{
				// First run: zeros are saved so later runs take the load branch, and the labels
				// show the current in-memory bests.
				PlayerPrefs.SetInt("BestKill", 0);
				PlayerPrefs.SetInt("BestDeath", 0);

				_killTextBest.text = _bestKillCount.ToString();
				_deathTextBest.text = _bestDeathCount.ToString();
			}
		}
	}

	/// <summary>
	/// Strictly greater, so tying the best neither rewrites the key nor refreshes the label.
	/// </summary>
	void SetHighScoreDeath()
	{
		if(_deathCount > _bestDeathCount)
		{
			PlayerPrefs.SetInt("BestDeath", _deathCount);
			_bestDeathCount = _deathCount;
			_deathTextBest.text = _bestDeathCount.ToString();
		}
		
	}

	void SetHighScoreKill()
	{
		if (_killCount > _bestKillCount)
		{
			PlayerPrefs.SetInt("BestKill", _killCount);
			_bestKillCount = _killCount;
			_killTextBest.text = _bestKillCount.ToString();
		}
	}

	/// <summary>
	/// Call once per enemy kill; outside infinite mode the call is ignored. Example: best is 12 and
	/// the count goes from 12 to 13, so SetHighScoreKill saves 13 under "BestKill" and updates the
	/// best label at once.
	/// </summary>
	public void KillCount()
	{
		if (_inInfinite)
		{
			_killCount += 1;
			_killText.text = _killCount.ToString();
			SetHighScoreKill();
			Debug.Log("Kill Count" + _killCount.ToString());
		}
	}

	/// <summary>
	/// Works the same way as KillCount, but for the player's deaths, saving a new best under
	/// "BestDeath" as soon as it is exceeded.
	/// </summary>
	public void DeathCount()
	{
		if (_inInfinite)
		{
			_deathCount += 1;
			_deathText.text = _deathCount.ToString();
			SetHighScoreDeath();
			Debug.Log("Death Count" + _deathCount.ToString());
		}		
	}

	/// <summary>
	/// Branches on _gameMode. Level mode builds the fixed layout. Infinite mode hides the trench
	/// and streams tiles. Multiplayer and tutorial only set their flags and hide the infinite UI,
	/// and multiplayer also spawns _multiplayerObj.
	/// </summary>
	public void SetMode()
	{
		if (_gameMode == 0) //0 = level
		{
			SetLevelDetail();

			//Disable Infinite
			_infiniteModeObj.SetActive(false);
		}
		else if (_gameMode == 1) //1 = infinite
		{
			// Set before SetInfiniteMode and before GetHighScore, both of which depend on it.
			_inInfinite = true;
			_trench.SetActive(false);

			//Enable Infinite
			 _infiniteModeObj.SetActive(true);

			SetInfiniteMode();
		}
		else if (_gameMode == 2) //2 == Multiplayer
		{
			_multiplayerMode = true;
			_infiniteModeObj.SetActive(false);
			// Only the prefab is spawned here; the multiplayer backdrop is built when
			// SetUpMultiplayerBackground is called.
			Instantiate(_multiplayerObj);
		}
		else if (_gameMode == 3) //3 == Tutorial
		{
			_tutorial = true;
			_infiniteModeObj.SetActive(false);
		}
	}

	public void CancelMatchmaking()
	{
	}

	/// <summary>
	/// Places one infinite tile and moves the level end ahead of it. Positions come from
	/// transform.right times zSpawn, so they lie on a line through the world origin, not offset
	/// from this object. Example with zSpawn 0: tile at 0, ending at 15, end limit at -2 along the
	/// ending's right axis, and zSpawn becomes 19.
	/// </summary>
	public void SpawnTiles()
	{
		// The tile prefab comes from _infiniteBackground at _sceneIndex, so that list needs an
		// entry for every scene index.
		Instantiate(_infiniteBackground[_sceneIndex], transform.right * zSpawn, transform.rotation);

		_ending.transform.position = _ending.transform.right * (zSpawn + 15);

		// Uses the ending's right axis after the ending has been moved, so the end limit always
		// sits 17 units behind the ending on that axis.
		_endLimit.transform.position = _ending.transform.right * (zSpawn - 2);

		zSpawn += tileLenth;

		// The camera is refitted after every tile, so its bounds follow the farthest ending.
		CameraController.Instance.SetUpCamera();
	}

	/// <summary>
	/// Opening run: three tiles are laid before spawnpoints, waves and camera are set. With the
	/// start value of -19, the last tile begins at 19, the ending is at 34 and the end limit is at
	/// 17.
	/// </summary>
	public void SetInfiniteMode()
	{
		//Spawn First Scene
		SpawnTiles();
		SpawnTiles();
		SpawnTiles();

		//Sets Spawnpoints after scene Instantiated
		GameManager.Instance.SetSpawnpoints();

		_spawnWaves.SetUp01();

		_spawnWaves.SetUp();

		//Sets Camera after scene instatntiated
		CameraController.Instance.SetUpCamera();
	}

	//Move Trench to proper place on screen
	void SetTrenchHeight()
	{
		// Only the height changes per scene; x and z stay fixed. A scene index outside 0 to 8
		// leaves the trench where the scene placed it. The default scene 4 gives a height of
		// -5.24.
		if (_sceneIndex == 8)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.29f, -2f);
		}
		else if (_sceneIndex == 7)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.3f, -2.0f);
		}
		else if (_sceneIndex == 6)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.24f, -2.0f);
		}
		else if (_sceneIndex == 5)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.2f, -2.0f);
		}
		else if (_sceneIndex == 4)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.24f, -2.0f);
		}
		else if (_sceneIndex == 3)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.28f, -2.0f);
		}
		else if (_sceneIndex == 2)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.615f, -2.0f);
		}
		else if (_sceneIndex == 1)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.65f, -2.0f);
		}
		else if (_sceneIndex == 0)
		{
			_trench.transform.position = new Vector3(-9.79303f, -5.413203f, -2.0f);
		}
	}

	/// <summary>
	/// Missing keys fall back to scene 4 and level 1. _sceneBackground is indexed straight away, so
	/// a saved scene index outside that list throws here and stops the rest of Start.
	/// </summary>
	public void GetLevelDetail()
	{
		if (PlayerPrefs.HasKey("SceneSelected"))
		{
			_sceneIndex = PlayerPrefs.GetInt("SceneSelected");
		}
		else
		{
			_sceneIndex = 4;
		}
		if (PlayerPrefs.HasKey("LevelSelected"))
		{
			_levelIndex = PlayerPrefs.GetInt("LevelSelected");
		}
		else
		{
			_levelIndex = 1;
		}
		_selectedScene = _sceneBackground[_sceneIndex];
	}

	/// <summary>
	/// Uses the level 10 layout with a random scene. Random.Range with int arguments excludes its
	/// maximum, so the scene is 3 to 7 and the reward is 170 to 199. The chosen scene is not stored
	/// in _sceneIndex, so wave tables and trench height still use the saved scene.
	/// </summary>
	public void SetUpMultiplayerBackground()
	{
		int randomScene = Random.Range(3, 8);
		//Level Detail
		//Defences
		_ending.transform.localPosition = new Vector3(71f, 0f);
		_endLimit.transform.localPosition = new Vector3(60f, 0f);
		// Five trenches, 17 units apart from x 6 to 74, matching level 10.
		_trenches[4].transform.localPosition = new Vector3(74f, 3.3f);
		_trenches[3].transform.localPosition = new Vector3(57f, 3.3f);
		_trenches[2].transform.localPosition = new Vector3(40f, 3.3f);
		_trenches[1].transform.localPosition = new Vector3(23f, 3.3f);
		_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);



		//Scene
		Instantiate(_startBackground[randomScene], _sceneBackgroundPositions[0].position, Quaternion.identity);
		Instantiate(_sceneBackground[randomScene], _sceneBackgroundPositions[1].position, Quaternion.identity);
		Instantiate(_sceneBackground[randomScene], _sceneBackgroundPositions[2].position, Quaternion.identity);
		Instantiate(_sceneBackground[randomScene], _sceneBackgroundPositions[3].position, Quaternion.identity);
		Instantiate(_endBackground[randomScene], _sceneBackgroundPositions[4].position, Quaternion.identity);

		_coinReward = Random.Range(170, 200);
	}

	/// <summary>
	/// Lays out one level. Levels 1 to 3 place only start and end backgrounds, levels 4 and 5 add
	/// one middle tile, 6 to 8 add two, and 9 and 10 add three. The end background takes the slot
	/// after the last middle tile. Trench count grows from three to five and the ending moves
	/// further right. A level outside 1 to 10 builds nothing but still runs the setup calls at the
	/// bottom.
	/// </summary>
	void SetLevelDetail()
	{
		if(_levelIndex == 10)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(71f, 0f);
			_endLimit.transform.localPosition = new Vector3(60f, 0f);
			_trenches[4].transform.localPosition = new Vector3(74f, 3.3f);
			_trenches[3].transform.localPosition = new Vector3(57f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(40f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(23f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[2].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[3].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[4].position, Quaternion.identity);


			// Defence buildings are switched on only for levels 7 to 10, one building on 7 and 8
			// and two on 9 and 10; lower levels leave them in their scene state.
			_defenceBuildings[0].SetActive(true);
			_defenceBuildings[0].transform.localPosition = new Vector3(36.90f, -1.92f);
			_defenceBuildings[1].SetActive(true);
			_defenceBuildings[1].transform.localPosition = new Vector3(55.90f, -1.4f);

			//------------------

			_coinReward = Random.Range(170, 200);

		}
		else if(_levelIndex == 9)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(66.5f, 0f);
			_endLimit.transform.localPosition = new Vector3(55f, 0f);
			_trenches[4].transform.localPosition = new Vector3(70f, 3.3f);
			_trenches[3].transform.localPosition = new Vector3(54f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(38f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(22f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[2].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[3].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[4].position, Quaternion.identity);


			_defenceBuildings[0].SetActive(true);
			_defenceBuildings[1].SetActive(true);
			_defenceBuildings[0].transform.localPosition = new Vector3(36.90f, -1.92f);
			_defenceBuildings[1].transform.localPosition = new Vector3(52.83f, -1.4f);
			_coinReward = Random.Range(150, 190);

		}
		else if(_levelIndex == 8)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(51f, 0f);
			_endLimit.transform.localPosition = new Vector3(39f, 0f);
			_trenches[3].transform.localPosition = new Vector3(54f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(38f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(22f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[2].position, Quaternion.identity);
			// On levels 7 and 8 the end background goes in slot 3, straight after the two middle
			// tiles, so _sceneBackgroundPositions needs at least four entries.
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[3].position, Quaternion.identity);

			_defenceBuildings[0].SetActive(true);
			_defenceBuildings[0].transform.localPosition = new Vector3(36.90f, -1.92f);
			_coinReward = Random.Range(140, 180);
		}
		else if(_levelIndex == 7)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(48f, 0f);
			_endLimit.transform.localPosition = new Vector3(36f, 0f);
			_trenches[3].transform.localPosition = new Vector3(51f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(36f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(21f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[2].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[3].position, Quaternion.identity);

			_defenceBuildings[0].SetActive(true);
			_defenceBuildings[0].transform.localPosition = new Vector3(32f, -1.92f);
			_coinReward = Random.Range(130, 160);
		}
		else if(_levelIndex == 6)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(48f, 0f);
			_endLimit.transform.localPosition = new Vector3(36f, 0f);
			_trenches[3].transform.localPosition = new Vector3(51f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(36f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(21f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[2].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[3].position, Quaternion.identity);
			_coinReward = Random.Range(110, 140);


		}
		else if(_levelIndex == 5)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(48f, 0f);
			_endLimit.transform.localPosition = new Vector3(36f, 0f);
			_trenches[3].transform.localPosition = new Vector3(51f, 3.3f);
			_trenches[2].transform.localPosition = new Vector3(36f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(21f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			// With one middle tile the end background moves to slot 2, so the end piece always
			// closes the row with no gap.
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[2].position, Quaternion.identity);
			_coinReward = Random.Range(90, 130);


		}
		else if(_levelIndex == 4)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(30f, 0f);
			_endLimit.transform.localPosition = new Vector3(18f, 0f);
			_trenches[2].transform.localPosition = new Vector3(32f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(19f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_selectedScene, _sceneBackgroundPositions[1].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[2].position, Quaternion.identity);
			_coinReward = Random.Range(70, 100);

		}
		else if(_levelIndex == 3)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(30f, 0f);
			_endLimit.transform.localPosition = new Vector3(18f, 0f);
			_trenches[2].transform.localPosition = new Vector3(32f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(19f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			// Levels 1 to 3 have no middle tile, so the end background sits in slot 1 right after
			// the start background.
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[1].position, Quaternion.identity);
			_coinReward = Random.Range(50, 80);

		}
		else if(_levelIndex == 2)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(30f, 0f);
			_endLimit.transform.localPosition = new Vector3(18f, 0f);
			_trenches[2].transform.localPosition = new Vector3(32f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(19f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[1].position, Quaternion.identity);
			_coinReward = Random.Range(40, 70);

		}
		else if(_levelIndex == 1)
		{
			//Level Detail
			//Defences
			_ending.transform.localPosition = new Vector3(30f, 0f);
			// Level 1 keeps the ending at 30 but puts the end limit at 15 and trenches 12 units
			// apart, so the trenches stop at x 30 instead of 32.
			_endLimit.transform.localPosition = new Vector3(15f, 0f);
			_trenches[2].transform.localPosition = new Vector3(30f, 3.3f);
			_trenches[1].transform.localPosition = new Vector3(18f, 3.3f);
			_trenches[0].transform.localPosition = new Vector3(6f, 3.3f);

			//Scene
			Instantiate(_startBackground[_sceneIndex], _sceneBackgroundPositions[0].position, Quaternion.identity);
			Instantiate(_endBackground[_sceneIndex], _sceneBackgroundPositions[1].position, Quaternion.identity);
			_coinReward = Random.Range(20, 50);

		}

		//Sets Spawnpoints after scene Instantiated
		GameManager.Instance.SetSpawnpoints();

		// Both SpawnWaves setup calls run here, before SetEnemyOnScene writes this level's wave
		// counts and timings.
		_spawnWaves.SetUp01();

		_spawnWaves.SetUp();

		//Sets Camera after scene instatntiated
		CameraController.Instance.SetUpCamera();



	}

	//Level Manager sets enemy Waves

	void SetEnemyOnScene()
	{
		// Maps scenes 3 to 8 onto the six enemy tables in order. Scenes 0, 1 and 2 match none, so
		// SpawnWaves and the GameManager spawn value keep their current settings.
		if (_sceneIndex == 3)
		{
			SetEnemyLevel01();
		}
		else if (_sceneIndex == 4)
		{
			SetEnemyLevel02();
		}
		else if (_sceneIndex == 5)
		{
			SetEnemyLevel03();
		}
		else if (_sceneIndex == 6)
		{
			SetEnemyLevel04();
		}
		else if (_sceneIndex == 7)
		{
			SetEnemyLevel05();
		}
		else if (_sceneIndex == 8)
		{
			SetEnemyLevel06();
		}


	}

	/// <summary>
	/// Wave settings for bot levels 1 to 5, each with a spawn-point value of 3. Level 5 uses one
	/// hazard, a 7 second spawn wait and an 18 second wave wait, and level 4 uses five hazards with
	/// the shortest waits. Any other number changes nothing.
	/// </summary>
	public void SetBotWaves(int BotLevel)
	{
		if (BotLevel == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 1;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 18f;

			// Each bot level writes its own value to "EnemyUnlocked", overwriting whatever an
			// earlier level or scene table saved.
			PlayerPrefs.SetInt("EnemyUnlocked", 1);
		}
		else if (BotLevel == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 8f;

			PlayerPrefs.SetInt("EnemyUnlocked", 7);
		}
		else if (BotLevel == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 9.5f;

			PlayerPrefs.SetInt("EnemyUnlocked", 5);
		}
		else if (BotLevel == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 10f;

			PlayerPrefs.SetInt("EnemyUnlocked", 6);
		}
		else if (BotLevel == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 10f;

			PlayerPrefs.SetInt("EnemyUnlocked", 4);
		}
	}

	/// <summary>
	/// Table for scene 3. From level 1 to 10, hazards rise from 1 to 5, spawn wait falls from 7 to
	/// 2.5, wave wait falls from 18 to 8 and the spawn-point value rises from 1.5 to 4.5. Only
	/// levels 1, 4, 7 and 10 write "EnemyUnlocked" (1, 2, 3 and 4); other levels leave the saved
	/// value alone.
	/// </summary>
	void SetEnemyLevel01()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.5f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 8f;

			PlayerPrefs.SetInt("EnemyUnlocked", 4);
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 9.5f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 10f;
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 10.5f;

			PlayerPrefs.SetInt("EnemyUnlocked", 3);
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 11f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 11.5f;
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 12f;

			PlayerPrefs.SetInt("EnemyUnlocked", 2);
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.5f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 15f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 16f;
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 1.5f;

			_spawnWaves.hazardCount = 1;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 18f;

			PlayerPrefs.SetInt("EnemyUnlocked", 1);
		}
	}

	/// <summary>
	/// Table for scene 4, a little harder than scene 3 at each level: level 1 already has two
	/// hazards, and level 10 has a 7.5 second wave wait. "EnemyUnlocked" is written only on levels
	/// 2, 5 and 8, with 5, 6 and 7.
	/// </summary>
	void SetEnemyLevel02()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.8f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 7.5f;
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 8f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 10f;

			PlayerPrefs.SetInt("EnemyUnlocked", 7);
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 10.5f;
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 11f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 11.5f;

			PlayerPrefs.SetInt("EnemyUnlocked", 6);
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 11f;
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 14.5f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.5f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 6.5f;
			_spawnWaves.waveWait = 15.5f;

			PlayerPrefs.SetInt("EnemyUnlocked", 5);
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 1.8f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 6.5f;
			_spawnWaves.waveWait = 16f;
		}
	}

	/// <summary>
	/// Table for scene 5, reaching six hazards on levels 9 and 10. No branch writes
	/// "EnemyUnlocked". Level 3 uses a spawn-point value of 2.5, below level 2's 2.8, so the value
	/// does not rise at every step.
	/// </summary>
	void SetEnemyLevel03()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 7.8f;
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.5f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 8f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.2f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 10f;
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 3.8f;
			_spawnWaves.waveWait = 13f;
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 9f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.6f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3.7f;
			_spawnWaves.waveWait = 12f;
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.3f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3.7f;
			_spawnWaves.waveWait = 11.5f;
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.5f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 12f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.8f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 13f;
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.2f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 14.5f;
		}
	}

	/// <summary>
	/// Table for scene 6. Levels 9 and 10 share six hazards and a 7.5 second wave wait, and differ
	/// in spawn wait (3 against 2.2) and spawn-point value. No branch writes "EnemyUnlocked".
	/// </summary>
	void SetEnemyLevel04()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 2.2f;
			_spawnWaves.waveWait = 7.5f;
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.7f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 3f;
			_spawnWaves.waveWait = 7.5f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.2f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 11f;
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.7f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3.2f;
			_spawnWaves.waveWait = 9.5f;
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 10f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 12.5f;
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.3f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 13f;
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 12.5f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.7f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 5.5f;
			_spawnWaves.waveWait = 13.5f;
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.3f;

			_spawnWaves.hazardCount = 2;
			_spawnWaves.spawnWait = 5.5f;
			_spawnWaves.waveWait = 15f;
		}
	}

	/// <summary>
	/// Table for scene 7, reaching seven hazards and a spawn-point value of 5.5 at level 10. Levels
	/// 4 to 7 all keep five hazards and vary only the timings. No branch writes "EnemyUnlocked".
	/// </summary>
	void SetEnemyLevel05()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5.5f;

			_spawnWaves.hazardCount = 7;
			_spawnWaves.spawnWait = 2.5f;
			_spawnWaves.waveWait = 7.8f;
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5f;

			_spawnWaves.hazardCount = 7;
			_spawnWaves.spawnWait = 3.8f;
			_spawnWaves.waveWait = 8.2f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.7f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 12f;
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.2f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 3.8f;
			_spawnWaves.waveWait = 10f;
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.8f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 3.5f;
			_spawnWaves.waveWait = 9.2f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.7f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 13.5f;
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.5f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 14f;
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 6f;
			_spawnWaves.waveWait = 14.5f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 6.5f;
			_spawnWaves.waveWait = 15f;
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.7f;
			
			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 15.5f;
		}
	}

	/// <summary>
	/// Table for scene 8, the hardest: even level 1 has three hazards and a 2.8 spawn-point value,
	/// and level 10 reaches a 5.8 value. Level 1 uses a shorter wave wait than levels 2 and 3. No
	/// branch writes "EnemyUnlocked".
	/// </summary>
	void SetEnemyLevel06()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5.8f;

			_spawnWaves.hazardCount = 7;
			_spawnWaves.spawnWait = 2.2f;
			_spawnWaves.waveWait = 7.7f;
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5.6f;

			_spawnWaves.hazardCount = 7;
			_spawnWaves.spawnWait = 3.4f;
			_spawnWaves.waveWait = 8f;
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance._spawnPointIncreaseValue = 5f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 9f;
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.8f;

			_spawnWaves.hazardCount = 6;
			_spawnWaves.spawnWait = 4f;
			_spawnWaves.waveWait = 10f;
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4.3f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 11f;
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance._spawnPointIncreaseValue = 4f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 4.5f;
			_spawnWaves.waveWait = 13.5f;
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.7f;

			_spawnWaves.hazardCount = 5;
			_spawnWaves.spawnWait = 5f;
			_spawnWaves.waveWait = 14f;
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.4f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 15.5f;
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance._spawnPointIncreaseValue = 3.1f;

			_spawnWaves.hazardCount = 4;
			_spawnWaves.spawnWait = 7.5f;
			_spawnWaves.waveWait = 13.5f;
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance._spawnPointIncreaseValue = 2.8f;

			_spawnWaves.hazardCount = 3;
			_spawnWaves.spawnWait = 7f;
			_spawnWaves.waveWait = 12.5f;
		}
	}

	//Set xp reward
	int tempXP;
	/// <summary>
	/// Rolls the win XP for the current level and keeps it in tempXP without granting it. The upper
	/// bound is exclusive, so levels 9 and 10 give 100 to 149 and level 1 gives 30 to 49; levels
	/// outside 1 to 10 give 0.
	/// </summary>
	public int RewardXP()
	{
		tempXP = 0;

		if (_levelIndex == 10 || _levelIndex == 9)
		{
			tempXP = Random.Range(100, 150);
		}
		else if (_levelIndex == 8)
		{
			tempXP = Random.Range(80, 130);
		}
		else if (_levelIndex == 7)
		{
			tempXP = Random.Range(70, 120);
		}
		else if (_levelIndex == 6)
		{
			tempXP = Random.Range(60, 110);
		}
		else if (_levelIndex == 5 || _levelIndex == 4)
		{
			tempXP = Random.Range(50, 80);
		}
		else if (_levelIndex == 3)
		{
			tempXP = Random.Range(40, 70);
		}
		else if (_levelIndex == 2)
		{
			tempXP = Random.Range(30, 60);
		}
		else if (_levelIndex == 1)
		{
			tempXP = Random.Range(30, 50);
		}

		return tempXP;
	}

	/// <summary>
	/// Loss XP is granted straight to GameManager, unlike RewardXP, and tempXP is left untouched.
	/// Example: level 5 adds 25 to 34 XP.
	/// </summary>
	public void LostRewardXP()
	{
		if (_levelIndex == 10)
		{
			GameManager.Instance.AddXp(Random.Range(50, 60));
		}
		else if (_levelIndex == 9)
		{
			GameManager.Instance.AddXp(Random.Range(45, 55));
		}
		else if (_levelIndex == 8)
		{
			GameManager.Instance.AddXp(Random.Range(40, 50));
		}
		else if (_levelIndex == 7)
		{
			GameManager.Instance.AddXp(Random.Range(35, 45));
		}
		else if (_levelIndex == 6)
		{
			GameManager.Instance.AddXp(Random.Range(30, 40));
		}
		else if (_levelIndex == 5)
		{
			GameManager.Instance.AddXp(Random.Range(25, 35));
		}
		else if (_levelIndex == 4)
		{
			GameManager.Instance.AddXp(Random.Range(20, 30));
		}
		else if (_levelIndex == 3)
		{
			GameManager.Instance.AddXp(Random.Range(15, 25));
		}
		else if (_levelIndex == 2)
		{
			GameManager.Instance.AddXp(Random.Range(15, 20));
		}
		else if (_levelIndex == 1)
		{
			GameManager.Instance.AddXp(Random.Range(10, 20));
		}
	}

	/// <summary>
	/// Pays out the win reward and then completes the level in level mode only, without changing
	/// scene. Example: tempXP 60 and _coinReward 100 with the double reward active gives 120 XP and
	/// 200 coins.
	/// </summary>
	public void Btn_Quit()
	{
		int tempReward = tempXP;
		int multiple = 1;

		if (Win.Instance.isDoubleReward)
		{
			tempReward = tempXP * 2;
			multiple = 2;
		}

		//Add XP Call+
		GameManager.Instance.AddXp(tempReward);
		// Goes through the static Instance, so the payout lands on whichever manager last ran
		// Awake.
		Instance.RewardCoins(multiple);

		// Called after AddXp, so it sees the XP just granted.
		GameManager.Instance.SetXp();

		//Wins
		if (_gameMode == 0)
		{
			Win.Instance.LevelComplete();
		}
	}

	public void Btn_Next()
	{
		// Random.value lies in 0 to 1, so about 35 percent of presses request an ad. The callback
		// does nothing, and the rest of the method runs at once without waiting for the ad.
		if (Random.value <= 0.35)
		{
			UnityAdsManager.instance.ShowInterstitialAd(() =>
			{

			});
		}

		// From here the payout matches Btn_Quit, so calling both buttons in one session would pay
		// the reward twice.
		int tempReward = tempXP;
		int multiple = 1;

		if (Win.Instance.isDoubleReward)
		{
			tempReward = tempXP * 2;
			multiple = 2;
		}

		//Add XP Call+
		GameManager.Instance.AddXp(tempReward);
		Instance.RewardCoins(multiple);

		GameManager.Instance.SetXp();

		//Wins
		if (_gameMode == 0)
		{
			Win.Instance.LevelComplete();
		}

		// Level 10, the tutorial and multiplayer return to the "Menu" scene; every other case
		// reloads "GameScene", which reads the saved scene and level again in Start.
		if (_levelIndex == 10)
		{
			Fader.Instance.FadeOut("Menu");
		}
		else if (_tutorial)
		{
			Fader.Instance.FadeOut("Menu");
		}
		else if (_multiplayerMode)
		{
			Fader.Instance.FadeOut("Menu");
		}
		else
		{
			Fader.Instance.FadeOut("GameScene");
		}
	}

	/// <summary>
	/// Adds the reward onto the cached total and saves it under "Coins". Example: a total of 500, a
	/// reward of 120 and a multiple of 2 save 740. Only level and multiplayer setup roll
	/// _coinReward, so in infinite and tutorial modes the inspector value is used.
	/// </summary>
	public void RewardCoins(int multiple)
	{
		_totalCoin = _totalCoin + (_coinReward * multiple);
		Debug.LogWarning("Total Coins After" + _totalCoin.ToString());
		PlayerPrefs.SetInt("Coins", _totalCoin);
		
	}
}
