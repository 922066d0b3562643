/*
 * Instantiates NumberOfEnemies enemy prefabs under this transform at random positions (x from -30
 * to 29, z from -10 to 29, y 0) with a random yaw. It stores them in Enemies for the per-frame
 * checks.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
   public int NumberOfEnemies = 20;

   public Enemy EnemyPrefab;

   public Enemy[] Enemies { get; private set; }

   public void Awake()
   {
      Enemies = new Enemy[NumberOfEnemies];

      for (int i = 0; i < NumberOfEnemies; i++)
      {
         Vector3 spawnpos = new Vector3(Random.Range(-30, 30), 0, Random.Range(-10, 30));
         
         var enemy = Instantiate(EnemyPrefab, transform);

         enemy.transform.position = spawnpos;
         enemy.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
         
         Enemies[i] = enemy;
      }
   }
}
