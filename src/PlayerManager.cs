/*
 * Runs one pawn on the tile grid, which may be a player, a monster or an obstacle. It holds the
 * pawn's stats, health and ball possession, and reacts to ball and arrow triggers, mouse clicks
 * and AI turn messages. Both human input and the AI end in the same few actions: selecting and
 * marking the neighbouring tiles, passing through the ball's OnThrowBall, moving by reassigning
 * TileManager.playerOwned and flagging onTheMove, and attacking through OnAttack and
 * OnGetAttacked. Shared state sits on the managers reached through BigData, so the grid's
 * playerOwned links and RinkManager.carryingPlayer must stay in step with this object. Most calls
 * to other objects go through SendMessage, so handler names are matched as strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour {
	
	// Properties
	public bool isObstacle;

	public float moveSpeed;

	/// <summary>
	/// Sent to the rink's hit and knockout counters when this pawn lands a hit.
	/// </summary>
	public int playerId;

	public Player playerInfo; // reference to the stats of the player

	/// <summary>
	/// Used as an index into TeamManager.team for logo and colours. It is compared with the rink's
	/// home and visitor team ids and with SeasonManager.playerTeam.
	/// </summary>
	public int team;

	public GameObject spriteObject;

	/// <summary>
	/// Shown while this pawn is the grid's selected player.
	/// </summary>
	public GameObject highlightObject;

	public GameObject carryingObject;

	/// <summary>
	/// Attack marker. CheckTile turns it on for enemies next to the selected pawn, and a click on
	/// this pawn while it is on starts an attack.
	/// </summary>
	public GameObject attackedObject;

	/// <summary>
	/// Also the base of this pawn's outgoing damage in OnAttack, so a wounded pawn hits weaker.
	/// </summary>
	public int health;

	public int maxHealth;

	/// <summary>
	/// Shown when damage is taken and hidden again once regeneration brings health back to full.
	/// </summary>
	public GameObject hpBarBg;

	/// <summary>
	/// Receives OnUpdateHPBar with an int pair {health, maxHealth}.
	/// </summary>
	public GameObject hpBarBar;

	public int aggroCounter; // how many player in the team are attacking this player

	private GameObject targetEnemy;

	/// <summary>
	/// Start sets this to 4. Advance stops forward motion when the x gap to the ball is larger than
	/// this value.
	/// </summary>
	public float minDistanceToRetreat; // how far back a player can go chasing the ball carrier

	/// <summary>
	/// Enemies whose aggroCounter is above this value are skipped as targets. Start sets it to 999
	/// in monster mode, which in effect removes the cap, and to 3 otherwise.
	/// </summary>
	public int maxAggroCounter;

	public GameObject KOSplashPrefab;

	/// <summary>
	/// Set on the pawn chosen to receive a pass. Its next AI turn is spent clearing the flag
	/// instead of acting.
	/// </summary>
	public bool receivingPass;

	public bool flaggedForAction;

	/// <summary>
	/// Marks a pawn that has acted this round. The next AI turn skips its action and resets the
	/// flag.
	/// </summary>
	public bool alreadyPlayed;

	/// <summary>
	/// Dodge cap used when this pawn belongs to the human player's team. maxAIEvasion is used for
	/// every other team.
	/// </summary>
	public float maxEvasion;

	public float maxAIEvasion;

	public GameObject textPopupPrefab;

	public bool isMonster;

	public int monsterType;

	/// <summary>
	/// Fraction of maxHealth restored on each AI turn. Zero turns regeneration off.
	/// </summary>
	public float regeneration;

	public float trollRegeneration;

	public GameObject redCross;

	// Sounds
	public AudioClip[] playerHit;

	public AudioClip[] playerGrunt;

	public AudioClip[] playerSwing;

	public AudioClip[] shootArrow;

	public AudioClip[] monsterHit;

	/// <summary>
	/// Upper bound, in seconds, of the random delay before a sound starts.
	/// </summary>
	public float maxAudioDelay;

	/// <summary>
	/// Viewport-space offset added to the gold popup's anchor.
	/// </summary>
	public Vector2 goldDropOffset;

	public GameObject arrowPrefab;

	/// <summary>
	/// Reusable child arrow created in Start for archers. It is active only while in flight.
	/// </summary>
	public GameObject arrowObject;

	public int minArrowDamage;

	public int maxArrowDamage;

	/// <summary>
	/// Number of milliseconds the calling thread sleeps after damage is applied in OnGetAttacked.
	/// </summary>
	public int hitDelay;

	// method
	void Start () {
		// Obstacles keep their inspector values and get no arrow.
		if (!isObstacle) {
			// Owning gear item 2 raises the dodge cap by 0.1, but only for pawns on the human
			// player's team.
			if (BigData._seasonManager.GetComponent<SeasonManager> ().gearItem [2].owned && team == BigData._seasonManager.GetComponent<SeasonManager> ().playerTeam) {
				maxEvasion += 0.1f;
			}
			// Regeneration is kept only when gear item 7 is owned and the pawn is on the player's
			// team. Otherwise it is zeroed, and team 6 then falls back to trollRegeneration.
			if (!BigData._seasonManager.GetComponent<SeasonManager> ().gearItem [7].owned || team != BigData._seasonManager.GetComponent<SeasonManager> ().playerTeam) {
				regeneration = 0;
			}
			if (team == 6 && regeneration == 0) // trolls
				regeneration = trollRegeneration;
			minDistanceToRetreat = 4;
			if (BigData._rink.GetComponent<RinkManager> ().rinkinfo.monsterMode) {
				maxAggroCounter = 999;
			} else {
				maxAggroCounter = 3;
			}

			// Archers get one arrow, parented to them and hidden until ShootArrow. The isArrow
			// flag makes OnTriggerEnter treat it as a missile rather than a ball to catch.
			if (playerInfo.shootsArrows) {
				GameObject arrow = Instantiate (arrowPrefab, transform.position, arrowPrefab.transform.rotation) as GameObject;
				arrow.transform.parent = transform;
				arrow.SetActive (false);
				arrow.GetComponent<BallManager> ().isArrow = true;
				arrowObject = arrow;
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider ball) {
		// Only a ball with gravity on counts. A catch switches gravity off, so a ball that is
		// already held does not fire this again on the pawns it passes.
		if (ball.tag == "ball" && ball.GetComponent<Rigidbody>().useGravity) {
			if (!isObstacle) {
				if (!ball.GetComponent<BallManager> ().isArrow) {
					// Catch: the ball stops, snaps onto the pawn and is parented so it follows the
					// pawn. The carrier is recorded and the clock stops.
					ball.GetComponent<Rigidbody> ().useGravity = false;
					ball.GetComponent<Rigidbody> ().velocity = Vector3.zero;
					ball.transform.position = transform.position;
					OnCarry ();
					BigData._rink.GetComponent<RinkManager> ().clockActive = false;

					ball.transform.parent = transform;

					BigData._rink.GetComponent<RinkManager> ().carryingPlayer = gameObject;
					ball.SendMessage ("OnPointsQueueAdd", gameObject);
					ball.SendMessage ("PlayCatchAudio");
				} else {
					// Arrows hurt only visitor-team pawns. Damage is uniform between min and max,
					// then rounded: min 2, max 6 and a draw of 0.5 give 4.
					if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.visitorTeam) {
						ball.SendMessage ("ArrowReset");
						int arrowDamage = Mathf.RoundToInt (Random.value * (maxArrowDamage - minArrowDamage) + minArrowDamage);
						OnGetAttacked (arrowDamage);
						OnPlaySound ("grunt");
					}
				}
			}
		}
	}

	void OnMouseUp() {
		if (!isObstacle) {
			// True when the clicked pawn is on the human's side: the home team when playersTeam is
			// "home", the visitor team when it is "visitor". && binds tighter than ||. Any other
			// click is treated as an attack on this pawn.
			if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam && BigData._rink.GetComponent<RinkManager> ().rinkinfo.playersTeam == "home" || team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.visitorTeam && BigData._rink.GetComponent<RinkManager> ().rinkinfo.playersTeam == "visitor") {

				// Pass: the selected pawn carries the ball and this is a different teammate. Both
				// are marked as played, the carrier is deselected and loses its marker, the ball
				// is thrown here, and the AI round begins.
				if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer != gameObject && BigData._grid.GetComponent<GridManager> ().selectedPlayer == BigData._rink.GetComponent<RinkManager> ().carryingPlayer && BigData._rink.GetComponent<RinkManager> ().carryingPlayer != null) {

					// passing the ball
					alreadyPlayed = true;
					BigData._rink.GetComponent<RinkManager> ().carryingPlayer.GetComponent<PlayerManager> ().alreadyPlayed = true;
					BigData._rink.GetComponent<RinkManager> ().carryingPlayer.SendMessage ("OnDeselect", true);
					BigData._rink.GetComponent<RinkManager> ().carryingPlayer.SendMessage ("OnDecarry");
					BigData._ball.SendMessage ("OnThrowBall", gameObject);
					if (!BigData._rink.GetComponent<RinkManager> ().rinkinfo.monsterMode) {
						BigData._camera.SendMessage ("OnUpdatePanTarget", gameObject.transform.position);
					}
					BigData._grid.GetComponent<AIManager> ().SendMessage ("OnPlayAIRound");
				} else if (BigData._grid.GetComponent<GridManager> ().selectedPlayer != null && BigData._grid.GetComponent<GridManager> ().selectedPlayer != gameObject) {

					// Switch the selection from another pawn to this one.
					BigData._grid.GetComponent<GridManager> ().selectedPlayer.SendMessage ("OnDeselect", true);
					OnSelect ();
					if (!BigData._rink.GetComponent<RinkManager> ().rinkinfo.monsterMode) {
						BigData._camera.SendMessage ("OnUpdatePanTarget", gameObject.transform.position);
					}
				} else if (BigData._grid.GetComponent<GridManager> ().selectedPlayer == null) {

					OnSelect ();
					if (!BigData._rink.GetComponent<RinkManager> ().rinkinfo.monsterMode) {
						BigData._camera.SendMessage ("OnUpdatePanTarget", gameObject.transform.position);
					}
				} else if (BigData._grid.GetComponent<GridManager> ().selectedPlayer == gameObject) {

					// Clicking the already selected pawn deselects it and hides the panel.
					OnDeselect (true);
				}
			} else { 

				// attack
				if (attackedObject.activeSelf) {
					// A carrier with higher initiative than the attacker tries to pass the ball to
					// a safe teammate before the hit lands.
					if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer == gameObject && playerInfo.initiative > BigData._grid.GetComponent<GridManager> ().selectedPlayer.GetComponent<PlayerManager> ().playerInfo.initiative) {
						GameObject safePlayer = FindRandomSafePlayer (true);
						if (safePlayer != null && safePlayer != gameObject) {
							safePlayer.GetComponent<PlayerManager> ().receivingPass = true;
							BigData._ball.SendMessage ("OnThrowBall", safePlayer);
							OnDecarry ();
						}
					}

					// The attack marker is only on when this pawn is next to the selected
					// attacker. The attacker hits, is marked as played and is deselected without
					// hiding the panel, so the panel can show this target next. The attack still
					// happens after any pass attempt above.
					BigData._grid.GetComponent<GridManager> ().selectedPlayer.SendMessage ("OnAttack", gameObject);
					BigData._grid.GetComponent<GridManager> ().selectedPlayer.GetComponent<PlayerManager> ().alreadyPlayed = true;
					BigData._grid.GetComponent<GridManager> ().selectedPlayer.SendMessage ("OnDeselect", false);
					BigData._grid.GetComponent<AIManager> ().SendMessage ("OnPlayAIRound");
				}

				// The target's info is shown whether or not an attack took place.
				OnDisplayNamePanel ();
			}
		}
	}

	/// <summary>
	/// ClearNeighbors clears around the pawn's current tile. It must run before the pawn's tile
	/// changes, or the markers set by ScanNeighbors stay on.
	/// </summary>
	void OnDeselect(bool hidePanel) {
		// do stuff to make the player un-selected

		BigData._grid.GetComponent<GridManager> ().selectedPlayer = null;
		highlightObject.SetActive (false);
		ClearNeighbors ();
		if (hidePanel) {
			BigData._rink.GetComponent<RinkManager> ().namePanel.SendMessage ("OnHide");
		}
	}

	/// <summary>
	/// Records this pawn as the grid's selection and shows move or attack markers on its eight
	/// neighbours.
	/// </summary>
	void OnSelect() {
		// do stuff to make the player selected

		BigData._grid.GetComponent<GridManager> ().selectedPlayer = gameObject;
		highlightObject.SetActive (true);
		ScanNeighbors ();
		OnDisplayNamePanel ();
	}

	/// <summary>
	/// Only hides the marker. RinkManager.carryingPlayer is left unchanged.
	/// </summary>
	void OnDecarry() {
		carryingObject.SetActive (false);
	}

	/// <summary>
	/// Records the carrier and shows the marker that goes with it.
	/// </summary>
	void OnCarry() {
		BigData._rink.GetComponent<RinkManager> ().carryingPlayer = gameObject;
		carryingObject.SetActive (true);
	}

	void OnDisplayNamePanel() {
		// send stuff to the name panel

		PlayerpanelContent content = new PlayerpanelContent ();

		// Team pawns show their team logo, colours and roster data. Monsters get fixed orange and
		// dark-red colours, their object name and no number.
		if (!isMonster) {
			content.logo = BigData._teamManager.GetComponent<TeamManager> ().team [team].logo;
			content.colorMain = BigData._teamManager.GetComponent<TeamManager> ().team [team].colorMain;
			content.colorTrim = BigData._teamManager.GetComponent<TeamManager> ().team [team].colorTrim;
			content.number = playerInfo.number.ToString ("d");
			content.name = playerInfo.name;
			content.position = playerInfo.position;
		} else {
			content.colorMain = new Color (1, 0.25f, 0, 1);
			content.colorTrim = new Color (0.5f, 0, 0, 1);
			content.number = string.Empty;
			content.name = gameObject.name;
			content.position = string.Empty;
		}

		content.health = health;
		content.maxHealth = maxHealth;
		content.color = hpBarBar.GetComponent<Renderer> ().material.GetColor ("_Color");
		// A pure white bar colour is turned into green by zeroing red and blue. Color times a
		// float also scales alpha, so alpha is set back to 1 after dimming. White becomes
		// (0,1,0,1), then (0,0.75,0,0.75), then (0,0.75,0,1).
		if (content.color.r == 1 && content.color.g == 1 && content.color.b == 1) {
			content.color.r = 0;
			content.color.b = 0;
		}
		content.color *= 0.75f; // dim a little
		content.color.a = 1; // alpha back to 100%
		BigData._rink.GetComponent<RinkManager> ().namePanel.SendMessage ("OnSummon", content);
	}

	void ScanNeighbors() {
		// This pawn must be found on the grid here, because tileSelf is used directly.
		GameObject tileSelf = FindParentTile ();

		int[] ownPos = tileSelf.GetComponent<TileManager> ().tilePos;

		// Each call passes the neighbour's coordinates plus the step direction. CheckTile feeds
		// that direction to the move marker's animator as horiz and verti.
		CheckTile (ownPos [0] - 1, ownPos [1], -1, + 0);
		CheckTile (ownPos [0] + 1, ownPos [1], +1, + 0);
		CheckTile (ownPos [0], ownPos [1] - 1, + 0, -1);
		CheckTile (ownPos [0], ownPos [1] + 1, + 0, +1);
		CheckTile (ownPos [0] - 1, ownPos [1] - 1, -1, -1);
		CheckTile (ownPos [0] + 1, ownPos [1] + 1, +1, +1);
		CheckTile (ownPos [0] + 1, ownPos [1] - 1, +1, -1);
		CheckTile (ownPos [0] - 1, ownPos [1] + 1, -1, +1);
	}

	void ClearNeighbors() {
		GameObject tileSelf = FindParentTile ();

		int[] ownPos = tileSelf.GetComponent<TileManager> ().tilePos;

		ClearTile (ownPos [0] - 1, ownPos [1]);
		ClearTile (ownPos [0] + 1, ownPos [1]);
		ClearTile (ownPos [0], ownPos [1] - 1);
		ClearTile (ownPos [0], ownPos [1] + 1);
		ClearTile (ownPos [0] - 1, ownPos [1] - 1);
		ClearTile (ownPos [0] + 1, ownPos [1] + 1);
		ClearTile (ownPos [0] + 1, ownPos [1] - 1);
		ClearTile (ownPos [0] - 1, ownPos [1] + 1);
	}

	/// <summary>
	/// Scans every tile and returns the first one whose playerOwned is this object, or null if
	/// there is none. Each call costs width times height tile lookups.
	/// </summary>
	public GameObject FindParentTile() {
		for (int i = 0; i < BigData._grid.GetComponent<GridManager> ().gridSize.x; i++) {
			for (int j = 0; j < BigData._grid.GetComponent<GridManager> ().gridSize.y; j++) {
				if (BigData._grid.GetComponent<GridManager> ().gridTiles [i, j].GetComponent<TileManager> ().playerOwned == gameObject) {
					return BigData._grid.GetComponent<GridManager> ().gridTiles [i, j];
				}
			}
		}
		return null;
	}

	void CheckTile(int x, int y, int ax, int ay) {
		// Coordinates off the grid are ignored, so edge pawns only mark the neighbours that exist.
		if (x > BigData._grid.GetComponent<GridManager> ().gridSize.x - 1 || x < 0 || y > BigData._grid.GetComponent<GridManager> ().gridSize.y - 1 || y < 0)
			return;

		// An empty tile gets a move arrow facing away from the pawn, restarted at "idle". An enemy
		// tile gets its attack marker. A teammate's tile is left as it is.
		if (BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned == null) {
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().moveHere.SetActive (true);
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().moveHere.GetComponent<Animator> ().SetInteger ("horiz", ax);
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().moveHere.GetComponent<Animator> ().SetInteger ("verti", ay);
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().moveHere.GetComponent<Animator> ().Play ("idle");
		} else if (BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().team != team && BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().attackedObject != null) {
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().attackedObject.SetActive (true);
		}

	}

	void ClearTile(int x, int y) {
		if (x > BigData._grid.GetComponent<GridManager> ().gridSize.x - 1 || x < 0 || y > BigData._grid.GetComponent<GridManager> ().gridSize.y - 1 || y < 0)
			return;

		// Mirror of CheckTile, except that attack markers are hidden whatever team owns the tile.
		if (BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned == null) {
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().moveHere.SetActive (false);
		} else if (BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().attackedObject != null) {
			BigData._grid.GetComponent<GridManager> ().gridTiles [x, y].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().attackedObject.SetActive (false);
		}
	}

	void OnAITurn() {
		if (!BigData._rink.GetComponent<RinkManager> ().rinkinfo.monsterMode) {

			// Pawns that already played or are receiving a pass skip their action this turn, and
			// both flags are cleared.
			if (!alreadyPlayed && !receivingPass) {
				if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer != gameObject) {
					// Decide on an action to take
					// From weighted preferences

					float maxWeight = 0;
					float randomAction = 0;
					int presetId = 0;
					// The last preset whose position matches this pawn's position wins. If none
					// matches, preset 0 is used.
					for (int i = 0; i < BigData._grid.GetComponent<AIManager> ().actionPreset.Length; i++) {
						if (BigData._grid.GetComponent<AIManager> ().actionPreset [i].position == playerInfo.position)
							presetId = i;
					}

					// The total weight covers one entry per action name, so each preset's
					// actionWeight must be at least as long as actions.
					for (int i = 0; i < BigData._grid.GetComponent<AIManager> ().actions.Length; i++) {
						maxWeight += BigData._grid.GetComponent<AIManager> ().actionPreset [presetId].actionWeight [i];
					}
					randomAction = Random.value * maxWeight;

					string[] actionNames = new string[BigData._grid.GetComponent<AIManager> ().actions.Length];
					float[] weights = new float[BigData._grid.GetComponent<AIManager> ().actions.Length];
					for (int i = 0; i < BigData._grid.GetComponent<AIManager> ().actions.Length; i++) {
						actionNames [i] = BigData._grid.GetComponent<AIManager> ().actions [i];
						weights [i] = BigData._grid.GetComponent<AIManager> ().actionPreset [presetId].actionWeight [i];
					}
					// Sorting weights ascending with names alongside, then reversing both, gives
					// heaviest-first order. A running sum is then compared with the draw. With
					// Advance 3 and Charge 1, the total is 4: a draw of 2.5 picks Advance, and 3.5
					// picks Charge. If no sum exceeds the draw, index 0, the heaviest action, is
					// kept.
					System.Array.Sort (weights, actionNames);
					System.Array.Reverse (weights);
					System.Array.Reverse (actionNames);

					float weightAccumulator = 0;
					int selectedAction = 0;
					for (int i = 0; i < actionNames.Length; i++) {
						weightAccumulator += weights [i];
						if (weightAccumulator > randomAction) {
							selectedAction = i;
							// Forces the loop to end after the first match.
							i = 9999;
						}
					}

					OnExecuteAction (actionNames [selectedAction]);
				} else {
					// Default Behaviour
					int corner = 0;
					// Home pawns advance toward lower x. A corner of -1 makes CheckIfSafeTile look
					// at the column ahead of them, and a corner of 0 does the same for visitors.
					if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam) {
						corner = -1;
					}

					if (CheckIfSafeTile (corner)) {
						// With no enemy ahead, the carrier passes 15% of the time and otherwise
						// advances. The ball must still be held, with gravity off, for a pass.
						float passRng = Random.value;
						if (passRng < 0.15f) {
							// With passForward set, only teammates level with or ahead of the
							// carrier in its attack direction qualify.
							GameObject safePlayer = FindRandomSafePlayer (true);
							if (safePlayer != null && safePlayer != gameObject && !BigData._ball.GetComponent<Rigidbody> ().useGravity) {
								safePlayer.GetComponent<PlayerManager> ().receivingPass = true;
								BigData._ball.SendMessage ("OnThrowBall", safePlayer);
								OnDecarry ();
							} else {
								OnExecuteAction ("Advance");
							}
						} else {
							OnExecuteAction ("Advance");
						}
					} else {
						GameObject safePlayer = FindRandomSafePlayer (true);
						// Under threat the carrier passes 25% of the time. Any missing health
						// forces the draw to 0, so a wounded carrier always passes when a safe
						// teammate exists.
						float passRng = Random.value;

						if (health != maxHealth) {
							passRng = 0;
						}

						if (safePlayer != null && passRng < 0.25f && !BigData._ball.GetComponent<Rigidbody> ().useGravity) {
							safePlayer.GetComponent<PlayerManager> ().receivingPass = true;
							BigData._ball.SendMessage ("OnThrowBall", safePlayer);
							OnDecarry ();
						} else {
							OnExecuteAction ("Advance");

						}
					}
				}
			} else { // if !aplayed
				alreadyPlayed = false;
				receivingPass = false;
			}
		} else {
			// In monster mode, every pawn that has not played charges, or shoots if it is an
			// archer. alreadyPlayed is cleared either way.
			if (!alreadyPlayed) {
				if (!playerInfo.shootsArrows) {
					OnExecuteAction ("Charge");
				} else {
					OnExecuteAction ("ShootArrow");
				}
			}
			alreadyPlayed = false;
		}

		// Regeneration runs every AI turn in both modes, including turns that were skipped.
		if (regeneration != 0) {
			RegenerateLife ();
		}

		// At the end of the turn, every pawn except the carrier hides its attack marker.
		if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer != gameObject) {
			attackedObject.SetActive (false);
		}
	}

	void RegenerateLife() {
		// For example, maxHealth 40 and regeneration 0.05 add 2 health, and the total is clamped
		// to maxHealth.
		health += Mathf.RoundToInt (maxHealth * regeneration);
		if (health > maxHealth) {
			health = maxHealth;
		}
		int[] data = new int[2]{ health, maxHealth };
		// The bar is refreshed only while visible, and it is hidden once health is full.
		if (hpBarBg.gameObject.activeSelf) {
			hpBarBar.SendMessage ("OnUpdateHPBar", data);
		}
		if (health == maxHealth) {
			hpBarBg.SetActive (false);
		}
	}

	void OnExecuteAction(string actionName) {
		if (actionName == "Advance") {
			int direction = 0;
			// The direction is -1 when home has the ball or the visitors do not, and +1 otherwise.
			// So attackers and defenders of the same side move the same way.
			if (OnTeamInControl () && team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam || !OnTeamInControl () && team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.visitorTeam) {
				direction = -1;
			} else {
				direction = 1;
			}
			// Defenders, meaning the side without the ball or either side when nobody carries it,
			// that are more than minDistanceToRetreat from the ball in x stay in their column.
			// MoveForward(0) can then only step sideways, because the pawn's own tile is never
			// free.
			if (BigData._ball != null && !OnTeamInControl ()) {
				Vector3 ownPos = transform.position;
				if (Mathf.Abs (ownPos.x - BigData._ball.transform.position.x) > minDistanceToRetreat)
					direction = 0;
			}
			MoveForward (direction);
		}
		if (actionName == "Charge") {
			AttackClosestEnemyWithZeroAggro ();
		}
		// Fires only when the arrow is not already in flight. It targets the closest eligible
		// visitor pawn and shoots within 6 world units; otherwise it falls back to a melee charge.
		if (actionName == "ShootArrow" && !arrowObject.activeSelf) {
			GameObject closestEnemy = FindClosestEnemyWithZeroAggro (BigData._grid.GetComponent<GridManager> ().visitorPlayers);
			if (Vector3.Distance (transform.position, closestEnemy.transform.position) < 6) {
				arrowObject.SetActive (true);
				arrowObject.SendMessage ("OnThrowBall", closestEnemy);
				OnPlaySound ("arrow");
			} else {
				AttackClosestEnemyWithZeroAggro ();
			}
		}
	}

	/// <summary>
	/// A side is in control only when one of its pawns is the recorded carrier. Nobody carrying
	/// means no control.
	/// </summary>
	public bool OnTeamInControl() {
		if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer != null) {
			if (team == BigData._rink.GetComponent<RinkManager> ().carryingPlayer.GetComponent<PlayerManager> ().team)
				return true;
			else
				return false;
		} else // no control if nobody carries it
			return false;
	}

	void MoveForward(int offset) {
		// count free spaces
		int freeSpace = 0;
		// Candidates are the three tiles of column x+offset in rows y-1 to y+1. The first pass
		// counts the free ones with full bounds checks, and the second pass stores their row
		// indices.
		int[] ownPos = FindParentTile ().GetComponent<TileManager> ().tilePos;
		for (int i = 0; i < 3; i++) {
			if (ownPos [1] - 1 + i >= 0 && ownPos [1] - 1 + i < BigData._grid.GetComponent<GridManager> ().gridSize.y && ownPos [0] + offset >= 0 && ownPos [0] + offset < BigData._grid.GetComponent<GridManager> ().gridSize.x && BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + offset, ownPos [1] - 1 + i].GetComponent<TileManager> ().playerOwned == null) {
				freeSpace++;
			}
		}

		if (freeSpace == 0)
			return;

		int[] possibleSpaces = new int[freeSpace];
		int spaceCount = 0;
		for (int i = 0; i < 3; i++) {
			if (ownPos [1] - 1 + i >= 0 && ownPos [1] - 1 + i < BigData._grid.GetComponent<GridManager> ().gridSize.y && BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + offset, ownPos [1] - 1 + i].GetComponent<TileManager> ().playerOwned == null) {
				possibleSpaces [spaceCount] = ownPos [1] - 1 + i;
				spaceCount++;
			}
			if (i > freeSpace)
				i = 999;
		}

		// Random.Range on ints excludes the upper bound, so the choice is one of the freeSpace
		// stored rows.
		int randomFree = Random.Range (0, freeSpace);

		// Only inner columns can be entered; the first and last x columns are never targets. Only
		// tile ownership changes here, and onTheMove flags the new tile.
		if (ownPos [0] + offset >= 1 && ownPos [0] + offset < BigData._grid.GetComponent<GridManager> ().gridSize.x - 1 && BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + offset, possibleSpaces [randomFree]].GetComponent<TileManager> ().playerOwned == null) {
			FindParentTile ().GetComponent<TileManager> ().playerOwned = null;
			BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + offset, possibleSpaces [randomFree]].GetComponent<TileManager> ().playerOwned = gameObject;
			BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + offset, possibleSpaces [randomFree]].GetComponent<TileManager> ().onTheMove = true;
		}
	}

	void AttackClosestEnemyWithZeroAggro() {
		GameObject closestEnemy = null;

		// Home pawns target visitors, and every other team targets home pawns. targetEnemy records
		// the choice.
		if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam) {
			closestEnemy = FindClosestEnemyWithZeroAggro (BigData._grid.GetComponent<GridManager> ().visitorPlayers);
		} else {
			closestEnemy = FindClosestEnemyWithZeroAggro (BigData._grid.GetComponent<GridManager> ().homePlayers);
		}
		targetEnemy = closestEnemy;

		int[] bestPosToMove = BestTileToMove (closestEnemy.transform.position);

		// For the one-step tile toward the target: step in if it is empty, and attack if it holds
		// the target. Attack also if it holds another enemy whose team is not 666. Otherwise,
		// including a teammate or this pawn's own tile, shuffle with MoveForward(1).
		if (BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned == null) {
			FindParentTile ().GetComponent<TileManager> ().playerOwned = null;
			BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned = gameObject;
			BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().onTheMove = true;
		} else if (BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned == closestEnemy) {
			OnAttack (BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned);
		} else if (BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().team != team && BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().team != 666) {
			OnAttack (BigData._grid.GetComponent<GridManager> ().gridTiles [bestPosToMove [0], bestPosToMove [1]].GetComponent<TileManager> ().playerOwned);
		} else {
			MoveForward (1);
		}
	}

	void OnAttack(GameObject victim) {
		// Damage lies between health/2 and health of the attacker's current health, and health / 2
		// truncates. With health 11 and a draw of 0.5, 2.75 + 5 rounds to 8. Gear item 4 on the
		// player's team multiplies the result by 1.25, rounded.
		int damage = Mathf.RoundToInt (Random.value * health / 2 + health / 2);
		if (BigData._seasonManager.GetComponent<SeasonManager> ().gearItem [4].owned && team == BigData._seasonManager.GetComponent<SeasonManager> ().playerTeam) {
			damage = Mathf.RoundToInt (damage * 1.25f);
		}
		// SendMessage runs OnGetAttacked immediately, so a health change read right after tells a
		// hit from a dodge or an inactive victim. Only a hit scores and plays hit sounds; anything
		// else plays a swing.
		int oldHealth = victim.GetComponent<PlayerManager> ().health;
		if (victim.activeSelf)
			victim.SendMessage ("OnGetAttacked", damage);
		int newHealth = victim.GetComponent<PlayerManager> ().health;
		if (oldHealth != newHealth) {
			if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam) {
				BigData._rink.SendMessage ("OnAddHitHome", playerId);
			} else {
				BigData._rink.SendMessage ("OnAddHitVisitor", playerId);
			}
			if (newHealth <= 0) {
				if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam) {
					BigData._rink.SendMessage ("OnAddKnockoutHome", playerId);
				} else {
					BigData._rink.SendMessage ("OnAddKnockoutVisitor", playerId);
				}
			}

			OnPlaySound ("hit");
			if (victim.activeSelf)
				victim.SendMessage ("OnPlaySound", "grunt");
		} else {
			OnPlaySound ("swing");
		}
		// The attacker's transform jumps halfway toward the victim, and its tile is flagged
		// onTheMove.
		Vector3 newPos = (transform.position + victim.transform.position) / 2;
		transform.position = newPos;

		FindParentTile ().GetComponent<TileManager> ().onTheMove = true;
	}

	public GameObject FindClosestEnemyWithZeroAggro(GameObject[] opponentTeam) {
		// Returns null when no opponent is eligible. Every opponent is expected to sit closer than
		// 9999.
		GameObject closestEnemy = null;
		float distance = 9999;
		
		for (int i = 0; i < opponentTeam.Length; i++) {
			// Only enemies at or below maxAggroCounter are eligible. The counter is bumped on
			// every enemy that becomes the current closest during the scan, not only the one that
			// is returned.
			if (Vector3.Distance (transform.position, opponentTeam [i].transform.position) < distance && opponentTeam [i].GetComponent<PlayerManager> ().aggroCounter <= maxAggroCounter) {
				distance = Vector3.Distance (transform.position, opponentTeam [i].transform.position);
				closestEnemy = opponentTeam [i];
				opponentTeam [i].GetComponent<PlayerManager> ().aggroCounter++;
			}
		}
		return closestEnemy;
	}

	public int[] BestTileToMove(Vector3 destinationTile) {
		// The world offset to the target is clamped to -1, 0 or +1 on each axis. Values strictly
		// between -1 and 1 become 0, so a step is taken only on an axis where the target is at
		// least a unit away: (2.5, 0, 0.4) gives (1, 0). The x axis maps to tile column and z to
		// tile row.
		Vector3 distance = destinationTile - transform.position;

		// expell collinearity
		if (distance.x > 1)
			distance.x = 1;
		if (distance.x < -1)
			distance.x = -1;
		if (distance.x != 1 && distance.x != -1) {
			distance.x = 0;
		}

		if (distance.z > 1)
			distance.z = 1;
		if (distance.z < -1)
			distance.z = -1;
		if (distance.z != 1 && distance.z != -1) {
			distance.z = 0;
		}

		int[] relPos = new int[2];
		relPos [0] = Mathf.RoundToInt (distance.x);
		relPos [1] = Mathf.RoundToInt (distance.z);

		int[] ownPos = FindParentTile ().GetComponent<TileManager> ().tilePos;

		// Returns the neighbour tile if it is empty or holds an enemy. A teammate there makes it
		// return this pawn's own tile.
		if (BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + relPos [0], ownPos [1] + relPos [1]].GetComponent<TileManager> ().playerOwned == null) {
			relPos [0] = ownPos [0] + relPos [0];
			relPos [1] = ownPos [1] + relPos [1];
			return relPos;
		} else if (BigData._grid.GetComponent<GridManager> ().gridTiles [ownPos [0] + relPos [0], ownPos [1] + relPos [1]].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().team != team) {
			relPos [0] = ownPos [0] + relPos [0];
			relPos [1] = ownPos [1] + relPos [1];
			return relPos;
		} else {
			relPos [0] = ownPos [0];
			relPos [1] = ownPos [1];
			return relPos;
		}
	}

	void OnGetAttacked(int damageAmount) {
		float chanceToDodge = 0;
		if (team == BigData._seasonManager.GetComponent<SeasonManager> ().playerTeam) {
			// The dodge chance is potencyGoal over TeamManager.maxGoals, times the evasion cap. A
			// pawn whose potencyGoal equals maxGoals dodges with probability equal to its cap.
			chanceToDodge = playerInfo.potencyGoal / BigData._teamManager.GetComponent<TeamManager> ().maxGoals * maxEvasion;
		} else {
			chanceToDodge = playerInfo.potencyGoal / BigData._teamManager.GetComponent<TeamManager> ().maxGoals * maxAIEvasion;
		}
		float dodgeRng = Random.value;
		// A hit lowers health, shows and updates the bar, and blocks the thread for hitDelay
		// milliseconds. It then checks for a knockout and shows a red "-damage" popup anchored at
		// the pawn's viewport point.
		if (dodgeRng > chanceToDodge) {
			health -= damageAmount;
			hpBarBg.SetActive (true);
			int[] data = new int[2]{ health, maxHealth };
			hpBarBar.SendMessage ("OnUpdateHPBar", data);

			System.Threading.Thread.Sleep (hitDelay);
			// This can deactivate the pawn, and the popup below is still created after it.
			CheckIfDead ();

			// text popup
			GameObject popUpText = Instantiate (textPopupPrefab, textPopupPrefab.transform.position, textPopupPrefab.transform.rotation) as GameObject;
			popUpText.transform.SetParent (BigData._rink.GetComponent<RinkManager> ().canvasObject.transform, true);
			popUpText.GetComponent<Text> ().text = "-" + damageAmount.ToString ("d");
			popUpText.GetComponent<Text> ().color = Color.red;
			Vector2 popPos = (Vector2)Camera.main.WorldToViewportPoint (transform.position);
			popUpText.GetComponent<RectTransform> ().anchorMin = popPos;
			popUpText.GetComponent<RectTransform> ().anchorMax = popPos;
			popUpText.GetComponent<RectTransform> ().anchoredPosition = popPos;
		} else {
			// dodge popup
			GameObject popUpText = Instantiate (textPopupPrefab, textPopupPrefab.transform.position, textPopupPrefab.transform.rotation) as GameObject;
			popUpText.transform.SetParent (BigData._rink.GetComponent<RinkManager> ().canvasObject.transform, true);
			Vector2 popPos = (Vector2)Camera.main.WorldToViewportPoint (transform.position);
			popUpText.GetComponent<RectTransform> ().anchorMin = popPos;
			popUpText.GetComponent<RectTransform> ().anchorMax = popPos;
			popUpText.GetComponent<RectTransform> ().anchoredPosition = popPos;

		}
	}

	void OnDrawGizmos() {
		if (targetEnemy != null)
			Gizmos.color = Color.red;
	}

	void CheckIfDead() {
		// A knocked-out pawn frees its tile and spawns a splash that is destroyed after 5 seconds.
		// It is deactivated rather than destroyed, so the roster arrays keep it and activeSelf
		// checks skip it.
		if (health <= 0) {
			// dies
			FindParentTile ().GetComponent<TileManager> ().playerOwned = null;

			GameObject KOSplash = Instantiate (KOSplashPrefab, transform.position, KOSplashPrefab.transform.rotation) as GameObject;
			Destroy (KOSplash, 5);

			// A held ball, with gravity off, is unparented, given gravity and a random bounce.
			// RinkManager.carryingPlayer is not cleared here.
			if (BigData._rink.GetComponent<RinkManager> ().carryingPlayer == gameObject && !BigData._ball.GetComponent<Rigidbody> ().useGravity) {
				// drop the ball if this player carried it
				BigData._ball.transform.parent = null;
				BigData._ball.GetComponent<Rigidbody> ().useGravity = true;
				BigData._ball.SendMessage ("AddRandomBounce");

				BigData._rink.SendMessage ("OnPlayCrowdOoh");
			}

			if (isMonster) {
				BigData._rink.GetComponent<RinkManager> ().nbrMonsters--;
				int mType = FindMonsterType (gameObject.name);
				int goldMin = BigData._mapManager.GetComponent<MapManager> ().monsterGold [mType].min;
				int goldMax = BigData._mapManager.GetComponent<MapManager> ().monsterGold [mType].max;

				// Gold is uniform in the monster type's range: min 10, max 20 and a draw of 0.3
				// give 13.
				int gold = Mathf.RoundToInt (Random.value * (goldMax - goldMin) + goldMin);
				BigData._rink.SendMessage ("OnGoldPop", gold);

				// popup gold to collect
				GameObject popUpText = Instantiate (textPopupPrefab, textPopupPrefab.transform.position, textPopupPrefab.transform.rotation) as GameObject;
				popUpText.transform.SetParent (BigData._rink.GetComponent<RinkManager> ().canvasObject.transform, true);
				popUpText.GetComponent<Text> ().text = "+" + gold.ToString ("d") + " G";
				popUpText.GetComponent<Text> ().color = Color.yellow;
				Vector2 popPos = (Vector2)Camera.main.WorldToViewportPoint (transform.position);
				popPos += goldDropOffset;
				popUpText.GetComponent<RectTransform> ().anchorMin = popPos;
				popUpText.GetComponent<RectTransform> ().anchorMax = popPos;
				popUpText.GetComponent<RectTransform> ().anchoredPosition = popPos;
			} else {
				BigData._rink.GetComponent<RinkManager> ().nbrFighters--;
			}

			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Matches the object name against monstersList. An unknown name falls back to type 0.
	/// </summary>
	int FindMonsterType(string name) {
		for (int i = 0; i < BigData._mapManager.GetComponent<MapManager> ().monstersList.Length; i++) {
			if (name == BigData._mapManager.GetComponent<MapManager> ().monstersList [i].name)
				return i;
		}
		return 0;
	}

	public bool CheckIfSafeTile(int upleftCorner) {
		if (FindParentTile () != null) {
			// The block is two columns wide: the pawn's own column plus the next one in the given
			// direction, across rows y-1 to y+1. A home pawn at (5,3) with -1 checks columns 4 to
			// 5 and rows 2 to 4. Off-grid cells are skipped, and a pawn not on the grid counts as
			// safe.
			int[] ownPos = FindParentTile ().GetComponent<TileManager> ().tilePos;

			// for the 2x3 tiles in front, check if there is enemies, return false if finds enemy (not safe)
			for (int i = ownPos [0] + upleftCorner; i < ownPos [0] + upleftCorner + 2; i++) {
				for (int j =  ownPos [1] - 1; j < ownPos [1] + 2; j++) {
					if (i < BigData._grid.GetComponent<GridManager> ().gridSize.x && i >= 0 && j < BigData._grid.GetComponent<GridManager> ().gridSize.y && j >= 0 && BigData._grid.GetComponent<GridManager> ().gridTiles [i, j].GetComponent<TileManager> ().playerOwned != null && BigData._grid.GetComponent<GridManager> ().gridTiles [i, j].GetComponent<TileManager> ().playerOwned.GetComponent<PlayerManager> ().team != team) {
						return false;
					}
				}
			}
		}

		return true;
	}

	public GameObject FindRandomSafePlayer(bool passForward) {
		// Pairs each index with a random key and sorts the keys to get a random visiting order.
		// The size comes from homePlayers and is used to index either roster.
		int[] randomAssignment = new int[BigData._grid.GetComponent<GridManager> ().homePlayers.Length];
		float[] randomList = new float[randomAssignment.Length];
		for (int i = 0; i < randomList.Length; i++) {
			randomList [i] = Random.value;
			randomAssignment [i] = i;
		}

		// sorti en array randomList et random Assignment dans le même sens
		System.Array.Sort (randomList, randomAssignment);

		if (team == BigData._rink.GetComponent<RinkManager> ().rinkinfo.homeTeam) {
			for (int i = 0; i < randomAssignment.Length; i++) {
				// A candidate must stand on a safe tile, checked with its own team's forward
				// corner, and be active. The calling pawn itself can be returned, so callers
				// compare the result with gameObject where that matters.
				if (BigData._grid.GetComponent<GridManager> ().homePlayers [randomAssignment [i]].GetComponent<PlayerManager> ().CheckIfSafeTile (-1) && BigData._grid.GetComponent<GridManager> ().homePlayers [randomAssignment [i]].gameObject.activeSelf) {
					if (!passForward)
						return BigData._grid.GetComponent<GridManager> ().homePlayers [randomAssignment [i]];
					else {
						Vector3 otherPos = BigData._grid.GetComponent<GridManager> ().homePlayers [randomAssignment [i]].transform.position;
						if (otherPos.x <= transform.position.x)
							return BigData._grid.GetComponent<GridManager> ().homePlayers [randomAssignment [i]];
					}
				}
			}
		} else {
			for (int i = 0; i < randomAssignment.Length; i++) {
				if (BigData._grid.GetComponent<GridManager> ().visitorPlayers [randomAssignment [i]].GetComponent<PlayerManager> ().CheckIfSafeTile (0) && BigData._grid.GetComponent<GridManager> ().visitorPlayers [randomAssignment [i]].gameObject.activeSelf) {
					if (!passForward)
						return BigData._grid.GetComponent<GridManager> ().visitorPlayers [randomAssignment [i]];
					else {
						Vector3 otherPos = BigData._grid.GetComponent<GridManager> ().visitorPlayers [randomAssignment [i]].transform.position;
						if (otherPos.x >= transform.position.x)
							return BigData._grid.GetComponent<GridManager> ().visitorPlayers [randomAssignment [i]];
					}
				}
			}
		}

		return null;
	}

	void OnPlaySound(string audioType) {
		// Team pawns have grunt, swing and hit pools. Monsters use monsterHit for both swing and
		// hit and also have arrow. Keys with no case for that kind of pawn play nothing.
		if (!isMonster) {
			switch (audioType) {
			case "grunt": 
				OnPlaySoundFromPool (playerGrunt);
				break;
			case "swing":
				OnPlaySoundFromPool (playerSwing);
				break;
			case "hit":
				OnPlaySoundFromPool (playerHit);
				break;
			}
		} else {
			switch (audioType) {
			case "swing":
				OnPlaySoundFromPool (monsterHit);
				break;
			case "hit":
				OnPlaySoundFromPool (monsterHit);
				break;
			case "arrow":
				OnPlaySoundFromPool (shootArrow);
				break;
			}
		}
	}

	void OnPlaySoundFromPool(AudioClip[] sounds) {
		// The int Random.Range excludes the upper bound, so any index in the pool can be chosen.
		int randomNbr = Random.Range(0, sounds.Length);
		float delayRandom = Random.value * maxAudioDelay;

		// Plays the chosen clip after a random delay of up to maxAudioDelay.
		GetComponent<AudioSource> ().clip = sounds [randomNbr];
		GetComponent<AudioSource> ().PlayDelayed (delayRandom);
	}
}
