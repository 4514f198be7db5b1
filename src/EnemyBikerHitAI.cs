/*
 * Holds the single hit_ flag that its public methods set or clear and that EnemyBikerAI reads and
 * clears.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBikerHitAI : MonoBehaviour
{
		public bool hit_;

		void Start ()
		{
	
		}

		void Update ()
		{
	
		}

		public void HitEnemyLeft ()
		{
				hit_ = true;
		}

		public void HitEnemyRight ()
		{
				hit_ = true;
		}

		public void HitEnemyLeftFalse ()
		{
				hit_ = false;
		}

		public void HitEnemyRightFalse ()
		{
				hit_ = false;
		}
	
}
