/*
 * Runs the win and loss checks every frame, using components found among its children in Awake.
 * The game is won once the life raft's position is no longer inside the playfield polygon. It is
 * lost when the last-frame movement of any enemy that has not crashed crosses the player's trail,
 * which also crashes the player.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private Player _player;

    private EnemySpawner _enemySpawner;

    private Playfield _playfield;

    private LifeRaft _lifeRaft;
    
    private void Awake()
    {
        _player = GetComponentInChildren<Player>();
        _enemySpawner = GetComponentInChildren<EnemySpawner>();
        _playfield = GetComponentInChildren<Playfield>();
        _lifeRaft = GetComponentInChildren<LifeRaft>();
    }

    void Update()
    {
        if (!_playfield.IsPointInside(_lifeRaft.transform.position))
        {
            StateManager.Instance.GameWon();
        }
        
        for (int i = 0; i < _enemySpawner.Enemies.Length; i++)
        {
            if (!_enemySpawner.Enemies[i].Crashed)
            {
                if (_player.DoesLineCrossTrail(_enemySpawner.Enemies[i].LastFramePos,
                    _enemySpawner.Enemies[i].CurrentFramePos))
                {
                    StateManager.Instance.GameLost();
                    _player.TriggerCrash();
                }
            }
        }
    }
}
