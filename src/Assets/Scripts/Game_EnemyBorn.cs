/*
 * Spawns enemies as copies of the Enemy prefab and deals a hit to every enemy on screen. Each copy
 * is parented here, which lets ClashEnemys find them all with GetComponentsInChildren.
 */
using UnityEngine;

public class Game_EnemyBorn : MonoBehaviour {

	public GameObject		Enemy;			// 敵のプレハブ (SpriteRenderer, BoxCollider2D, Game_EnemyCtrl)

	public GameObject EnemyBorn(int id, int num, float x, float y, bool die = false, float act0 = 0, float act1 = 0, GameObject parent = null) {
		GameObject	enemyOB;

		enemyOB						= Instantiate(Enemy);
		enemyOB.transform.parent	= transform;
		enemyOB.GetComponent<Game_EnemyCtrl>().EBorn(id, num, x, y, die, act0, act1, parent);
		return enemyOB;
	}

	// しぃの必殺技: 画面内の敵すべてに大ダメージ
	public void ClashEnemys() {
		Game_EnemyCtrl[]	enemys = GetComponentsInChildren<Game_EnemyCtrl>();
		Collider2D			myBC = GameObject.Find("My").GetComponent<BoxCollider2D>();
		Vector3				p;

		foreach(Game_EnemyCtrl en in enemys) {
			p = en.GetPos();
			if(en.GetDie() || en.GetHitT(1) != 1 || en.GetGuard()) {
				continue;
			}
			// On-screen means x within 0..400 and y within 0..240 px of the scroll. With scrx 100,
			// x from 100 to 500 passes.
			if(p.x - Game_FieldScrl.scrx < 0 || 400 < p.x - Game_FieldScrl.scrx || p.y - Game_FieldScrl.scry < 0 || 240 < p.y - Game_FieldScrl.scry) {
				continue;
			}
			// Numbers 45 to 51 take 5 damage, numbers below 26 take 128, and all others are left
			// untouched.
			if(45 <= en.GetNum() && en.GetNum() < 52) {
				en.DamageEnemy(myBC, 5.0f, true);
			} else if(en.GetNum() < 26) {
				en.DamageEnemy(myBC, 128.0f, true);
			}
		}
	}
}
