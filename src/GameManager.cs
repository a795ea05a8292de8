/*
 * Scene singleton set in Awake; EnemyBossAI adds each landed hit's damage to TotalDamageInLevel.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public int TotalDamageInLevel;
	public FauxGravityAttractor[] m_Attractor;
	public bool isGamePaused;

	void Awake()
	{
		instance = this;
	}
}
