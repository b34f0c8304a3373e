/*
 * Runs the computer-controlled turns of the match. Update fires OnPlayAIRound every autoDelay
 * seconds while the rink's playersTeam is "auto" or the human side has no active players left.
 * Each round puts all home and visitor players in initiative order. It then sends up to two
 * players per side toward the loose ball or the carrier, and finally messages each active player
 * with OnAITurn. Moves claim tiles through TileManager.playerOwned and mark movers with
 * PlayerManager.alreadyPlayed, which the chase helpers read to rank anyone who has already acted
 * last.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AIActionPreset
{
	public string position;
	public float[] actionWeight;
}

public class AIManager : MonoBehaviour 
{
	public string[] actions;
	public AIActionPreset[] actionPreset;

	public float autoDelay;
	float autoTimer;
	/// <summary>
	/// Refreshed by CheckIfPlayerTeamDead at the end of each round; once true, rounds keep running
	/// on the timer even when playersTeam is not "auto".
	/// </summary>
	public bool playerTeamDead;

	void Start ()
	{

	}

	void Update ()
	{
		if (BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam == "auto" || playerTeamDead)
		{
			autoTimer += Time.deltaTime;
			if (autoTimer > autoDelay)
			{
				autoTimer = 0;
				OnPlayAIRound();
			}
		}
	}

	void OnPlayAIRound()
	{
		// One random key per player; sorting by these keys shuffles the order first, so players of
		// equal initiative are not always placed the same way by the later sort.
		float[] aiOrder = new float[BigData._grid.GetComponent<GridManager>().homePlayers.Length + BigData._grid.GetComponent<GridManager>().visitorPlayers.Length];
		for (int i=0;i<aiOrder.Length;i++)
		{
			aiOrder[i] = UnityEngine.Random.value;
		}
		GameObject[] aiPlayerOrder = new GameObject[BigData._grid.GetComponent<GridManager>().homePlayers.Length + BigData._grid.GetComponent<GridManager>().visitorPlayers.Length];
		for (int i=0;i<GetComponent<GridManager>().homePlayers.Length;i++)
		{
			aiPlayerOrder[i] = GetComponent<GridManager>().homePlayers[i];
			GetComponent<GridManager>().homePlayers[i].GetComponent<PlayerManager>().aggroCounter = 0;
		}
		for (int i=0;i<GetComponent<GridManager>().visitorPlayers.Length;i++)
		{
			aiPlayerOrder[i+GetComponent<GridManager>().homePlayers.Length] = GetComponent<GridManager>().visitorPlayers[i];
			GetComponent<GridManager>().visitorPlayers[i].GetComponent<PlayerManager>().aggroCounter = 0;
		}
		Array.Sort(aiOrder, aiPlayerOrder);

		// Alternate turn order based on Initiative 
		int[] initiativeOrder = new int[aiPlayerOrder.Length];
		for (int i=0;i<aiPlayerOrder.Length;i++)
		{
			initiativeOrder[i] = aiPlayerOrder[i].GetComponent<PlayerManager>().playerInfo.initiative;
		}
		// An ascending sort on initiative followed by Reverse puts the highest initiative first:
		// initiatives 3, 7, 5 act in the order 7, 5, 3.
		Array.Sort(initiativeOrder, aiPlayerOrder);
		Array.Reverse(aiPlayerOrder);

		// Action sequence, if ther player has the ball or someone else is caarying it.
		if (BigData._ball != null)
		{
			// Gravity off means the ball is held, since OnThrowBall turns gravity back on when the
			// ball is released. In that case the side opposite the carrier sends two players after
			// the carrier; otherwise two from each side go for the loose ball.
			if (!BigData._ball.GetComponent<Rigidbody>().useGravity) 
			{ 
				if (BigData._rink.GetComponent<RinkManager>().carryingPlayer.GetComponent<PlayerManager>().team ==  BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam)
				{
					TakeDownCarrier(BigData._grid.GetComponent<GridManager>().visitorPlayers, 2);
				}
				else
				{
					TakeDownCarrier(BigData._grid.GetComponent<GridManager>().homePlayers, 2);					
				}
			}
			else
			{
				ChaseTheBall(BigData._grid.GetComponent<GridManager>().homePlayers, 2);
				ChaseTheBall(BigData._grid.GetComponent<GridManager>().visitorPlayers, 2);
			}
		}

		// Runs after the chase helpers, in initiative order, and skips inactive players.
		for (int i=0;i<aiPlayerOrder.Length;i++)
		{
			if (aiPlayerOrder[i].activeSelf)
			{
				aiPlayerOrder[i].SendMessage("OnAITurn");
			}
		}
		playerTeamDead = CheckIfPlayerTeamDead();

		//reset for Next turn
		BigData._rink.GetComponent<RinkManager>().clockActive = true;
	}


	/// <summary>
	/// Moves up to nbrChasers players of one side one tile toward the loose ball. Players are
	/// ranked by distance to the ball, with 9999 added for having already played and 9999 more for
	/// being inactive. An inactive player 2.5 away therefore ranks at 10001.5, behind any active
	/// one. The sort reorders the passed array in place.
	/// </summary>
	void ChaseTheBall(GameObject[] players, int nbrChasers)
	{
		float[] chaserOrder = new float[players.Length];
		for (int i=0;i<chaserOrder.Length;i++)
		{
			chaserOrder[i] = Vector3.Distance(players[i].transform.position, BigData._ball.transform.position);
			if (players[i].GetComponent<PlayerManager>().alreadyPlayed)
			{
				chaserOrder[i] += 9999;
			}
			if (!players[i].activeSelf)
			{
				chaserOrder[i] += 9999;
			}

		}
		Array.Sort(chaserOrder, players);

		for(int i=0;i<nbrChasers;i++)
		{
			if (players[i].activeSelf)
			{
				
					int moveX, moveY;
					int[] ownPos;

					// Each axis step is the sign of the rounded gap. A gap of 2.6 rounds to 3 and
					// gives +1, while a gap of 0.4 rounds to 0 and gives no move on that axis. The
					// ball's z position maps to the tile's second coordinate.
					moveX = Mathf.RoundToInt(BigData._ball.transform.position.x - players[i].transform.position.x);
					if (moveX > 0)
					{
						moveX = 1;
					}
					else if (moveX < 0)
					{
						moveX = -1;
					}
					else
					{
						moveX = 0;
					}

					moveY = Mathf.RoundToInt(BigData._ball.transform.position.z - players[i].transform.position.z);
					if (moveY > 0)
					{
						moveY = 1;
					}
					else if (moveY < 0)
					{
						moveY = -1;
					}
					else
					{
						moveY = 0;
					}



					//start by making sure next position is in grid.
					ownPos = players[i].GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().tilePos;

					// A step that would leave the grid is flipped to point inward, so a player on
					// the last column heading right steps one column left instead.
					if (ownPos[0] + moveX >= BigData._grid.GetComponent<GridManager>().gridSize.x)
					{
						moveX = -1;
					}
					if (ownPos[0] + moveX < 0) 
					{ 
						moveX = 1; 
					}
					if (ownPos[1] + moveY >= BigData._grid.GetComponent<GridManager>().gridSize.y) 
					{ 
						moveY = -1; 
					}
					if (ownPos[1] + moveY < 0) 
					{ 
						moveY = 1; 
					}		

					// The player moves only onto an empty tile. When both steps are zero the
					// target is the player's own tile, which it already owns, so nothing moves.
					// The old tile is released before the new one is claimed and flagged
					// onTheMove.
					if (BigData._grid.GetComponent<GridManager>().gridTiles[ownPos[0]+moveX, ownPos[1]+moveY].GetComponent<TileManager>().playerOwned == null)
					{
						players[i].GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().playerOwned = null;
						BigData._grid.GetComponent<GridManager>().gridTiles[ownPos[0]+moveX, ownPos[1]+moveY].GetComponent<TileManager>().playerOwned = players[i];
						BigData._grid.GetComponent<GridManager>().gridTiles[ownPos[0]+moveX, ownPos[1]+moveY].GetComponent<TileManager>().onTheMove = true;
						players[i].GetComponent<PlayerManager>().alreadyPlayed = true;
					}
				
			}
		}
	}

	/// <summary>
	/// Sends up to nbrChasers players of one side after the ball carrier, ranked by distance to the
	/// carrier with the same 9999 penalties as ChaseTheBall. A chaser close enough attacks; the
	/// others step one tile toward the carrier.
	/// </summary>
	void TakeDownCarrier(GameObject[] players, int nbrChasers)
	{
		float[] chaserOrder = new float[players.Length];
		for (int i=0;i<chaserOrder.Length;i++)
		{
			chaserOrder[i] = Vector3.Distance(players[i].transform.position, BigData._rink.GetComponent<RinkManager>().carryingPlayer.transform.position);
			if (players[i].GetComponent<PlayerManager>().alreadyPlayed)
			{
				chaserOrder[i] += 9999;
			}
			if (!players[i].activeSelf)
			{
				chaserOrder[i] += 9999;
			}

		}
		Array.Sort(chaserOrder, players);

		for(int i=0;i<nbrChasers;i++)
		{

			// if he's close enough, attack. Otherwise, fall back to normal scipt, but with different target.
			if (players[i].activeSelf)
			{
			
				// chaserOrder was sorted along with players, so it holds this player's distance.
				// The range is sqrt(2 × tile scale x) × 1.1: with a scale of 1 it is about 1.56,
				// and a penalised player is never in range.
				if (chaserOrder[i] < Mathf.Sqrt((BigData._grid.GetComponent<GridManager>().tilePrefab.transform.localScale.x * 2)) * 1.1f)
				{
					players[i].SendMessage("OnAttack", BigData._rink.GetComponent<RinkManager>().carryingPlayer);
					players[i].GetComponent<PlayerManager>().alreadyPlayed = true;
				}
				else
				{
					Vector2 moveVector = Vector2.zero;
					int moveX, moveY;

					moveVector.x = BigData._rink.GetComponent<RinkManager>().carryingPlayer.transform.position.x - players[i].transform.position.x;
					if (moveVector.x > 0)
					{
						moveVector.x = 1;
					}
					else if (moveVector.x < 0)
					{
						moveVector.x = -1;
					}
					else
					{
						moveVector.x = 0;
					}
					moveVector.y = BigData._rink.GetComponent<RinkManager>().carryingPlayer.transform.position.z -  players[i].transform.position.z;
					if (moveVector.y > 0)
					{
						moveVector.y = 1;
					}
					else if (moveVector.y < 0)
					{
						moveVector.y = -1;
					}
					else
					{
						moveVector.y = 0;
					}
					if (players[i] != null && players[i].activeSelf)
					{
						moveX = players[i].GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().tilePos[0] + Mathf.RoundToInt(moveVector.x);
						moveY = players[i].GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().tilePos[1] + Mathf.RoundToInt(moveVector.y);
						// Unlike ChaseTheBall, an off-grid step is dropped rather than reversed. A
						// blocked target tile also leaves the player in place, without setting
						// alreadyPlayed.
						if (moveX >= 0 && moveX < BigData._grid.GetComponent<GridManager>().gridSize.x && moveY >= 0 && moveY < BigData._grid.GetComponent<GridManager>().gridSize.y)
						{
							if (BigData._grid.GetComponent<GridManager>().gridTiles[moveX, moveY].GetComponent<TileManager>().playerOwned == null)
							{
								players[i].GetComponent<PlayerManager>().FindParentTile().GetComponent<TileManager>().playerOwned = null;
								BigData._grid.GetComponent<GridManager>().gridTiles[moveX, moveY].GetComponent<TileManager>().playerOwned = players[i];
								BigData._grid.GetComponent<GridManager>().gridTiles[moveX, moveY].GetComponent<TileManager>().onTheMove = true;
								players[i].GetComponent<PlayerManager>().alreadyPlayed = true;
							}
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// Returns true only when the human side is "home" or "visitor" and none of that side's first
	/// nbrPlayersPerTeam players is active; in "auto" or any other mode it returns false.
	/// </summary>
	public bool CheckIfPlayerTeamDead()
	{
		if(BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam == "home")
		{
			for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;i++)
			{
				if(BigData._grid.GetComponent<GridManager>().homePlayers[i].activeSelf)
				{
					return false;
				}
			}
			return true;
		}
		else if(BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam == "visitor")
		{
			for (int i=0;i<BigData._teamManager.GetComponent<TeamManager>().nbrPlayersPerTeam;i++)
			{
				if(BigData._grid.GetComponent<GridManager>().visitorPlayers[i].activeSelf)
				{
					return false;
				}
			}
			return true;
		}
		else
		{
			return false;
		}
	}

}
