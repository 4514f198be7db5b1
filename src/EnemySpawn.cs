/*
 * Keeps a spawn point a fixed distance ahead of the player in z while sweeping it sideways between
 * min_point and max_point, and drops traffic there. Cars spawn every `time` seconds after a 4 s
 * delay, and each car spawn checks 1 s later whether to add an enemy bike. Every 10 s of leftward
 * sweeping, the two bost_nos prefabs spawn 3 s apart. Car spawning stops once gameOver is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemySpawn : MonoBehaviour
{
		public GameObject[] cars;
		public GameObject[] bost_nos;
		public GameObject[] enemyBikes;
		public float time = 1; // spawn time
		public float distance; // the distance between the spawning objects and the player 
		public GameObject player;
		private bool start;
		public GameControl game_control;
        public float min_point;
        public float max_point;
        public bool increase;
        public float speed;
        public int count_;
		public float ab_timer;
		private int index;
		private int index2;

		void Start ()
		{
				// The interval is read once here, so changing time later does not alter the repeat
				// rate.
				InvokeRepeating ("spawn_obj", 4, time);
				StartCoroutine (playerselect ());
		}

		IEnumerator playerselect ()
		{
				yield return new WaitForSeconds (0.4f);
				player = game_control.bikes_ [(PlayerPrefs.GetInt ("Bike_Num", 0))];
				yield return new WaitForSeconds (1);
				// Update follows the player only after this point, so player is assigned first.
				start = true;
		}

		void Update ()
		{
             if (increase == true)
             {
                if (gameObject.transform.position.x < max_point)
                {
                    // The integer Random.Range excludes its upper bound, so the sweep speed is a
                    // whole 2 to 9 units per second, rerolled each frame.
                    float step = gameObject.transform.position.x + Time.deltaTime * Random.Range(2, 10);
                    gameObject.transform.position = new Vector3(step, gameObject.transform.position.y, gameObject.transform.position.z);
                }
                else
                {
                    increase = false;
                }
             }
             else
             {
                if (gameObject.transform.position.x > min_point)
                {
                    float step = gameObject.transform.position.x - Time.deltaTime * Random.Range(2, 10);
                    gameObject.transform.position = new Vector3(step, gameObject.transform.position.y, gameObject.transform.position.z);
                }
                else
                {
                    increase = true;
                }
				if (ab_timer > 0) {
		    		ab_timer -= Time.deltaTime;	
				}	else {
					ab_timer = 10;
					StartCoroutine(spawn_bos_nos());
				}
             }
				if (game_control.gameOver == false) {
						if (start == true) {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y, player.transform.position.z + distance);
						}
				} else {
						CancelInvoke ("spawn_obj");
				}
		}
	
	
		public void spawn_obj ()
		{
				// The index advances before use, so with three cars the order is 1, 2, 0, 1 and so
				// on; InsEnemy cycles index2 the same way.
				if (index < cars.Length - 1) {
					index++;
				} else {
					index = 0;
				}

				GameObject obj_spawn;
		    	obj_spawn = (GameObject)Instantiate (cars[index], gameObject.transform.position, Quaternion.identity);
				// The running count_ suffix keeps this spawner's object names distinct, which the
				// name check on EnemyBikerAI's attack slot depends on.
				obj_spawn.name = obj_spawn.name + string.Empty + count_;
				count_ ++;
				StartCoroutine (InsEnemy ());
		}
		public IEnumerator spawn_bos_nos () {
			GameObject obj_spawn;
			obj_spawn = (GameObject)Instantiate (bost_nos[0], new Vector3(gameObject.transform.position.x, 96.68038f, gameObject.transform.position.z), Quaternion.identity);
			obj_spawn.name = obj_spawn.name + string.Empty + count_;
			count_ ++;	
			yield return new WaitForSeconds(3.0f);
			GameObject obj_spawn2;
			obj_spawn2 = (GameObject)Instantiate (bost_nos[1], new Vector3(gameObject.transform.position.x, 96.68038f, gameObject.transform.position.z), Quaternion.identity);
			obj_spawn2.name = obj_spawn2.name + string.Empty + count_;
			count_ ++;	
		}
        public IEnumerator InsEnemy()
        {
            yield return new WaitForSeconds(1);
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyBike");
                // Caps enemy bikes at four: one is added only when fewer than four objects are
                // tagged EnemyBike.
                if (enemies.Length < 4)
                {
				if (index2 < enemyBikes.Length - 1) {
					index2++;
				} else {
					index2 = 0;
				}
				GameObject obj_spawn;
                obj_spawn = (GameObject)Instantiate (enemyBikes[index2], gameObject.transform.position, Quaternion.identity);
				obj_spawn.name = obj_spawn.name + string.Empty + count_;
				count_ ++;
			}
        }
}
