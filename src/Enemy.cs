/*
 * An enemy that walks between a marker in the scene and a random spot on its own side, takes hits
 * through trigger colliders, and on death drops a coin, explodes and pays out rewards. Start sets
 * up references and health, then launches the walk loop: WaitForSomeTime moves toward the marker,
 * MoveBackPlace returns to a random x, and PickPosition starts the next round. move_coroutine
 * holds the running leg, so a hit can stop the loop and restart it. Hit handlers leave the rolled
 * damage in damagenums and critcal, which DamageNum then reads to show the number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	//エネミータイプ
	private GameManager gman;
	private Controller2D cont2D;
	/// <summary>
	/// Size flags pick the damage range Start writes to the game manager. When several are set, the
	/// last matching check wins, so enemyGreat overrides the rest.
	/// </summary>
	public bool enemySmall;
	public bool enemyMiddle;
	public bool enemyLarge;
	public bool enemyGreat;

	/// <summary>
	/// Set in Start and cleared on death, so the reward block in OnTriggerEnter2D runs once even if
	/// more triggers arrive before the object is destroyed.
	/// </summary>
	private bool live;

    private LevelControl levelControl;
    private UIControl uiControl;
    private SpawnPets spawnPets;
    private GameManager gameMananger;

    private DatabaseManager dbM;

    private Animator m_Anim;
    public GameObject Explosion;

	//経験値関係
	public float enemyHealth;
	/// <summary>
	/// Used with enemyHealth for the health bar fill. Start resets it to the scaled health when
	/// heroNum is 3 or 4.
	/// </summary>
	public float enemyMaxHealth;
	public int enemyExp;
	public int enemyGold;
	public bool BossWeapon;

	public bool nomalEnemy;
	public bool feverEnemy;

	public float randomX;
	public float randomZ;

	/// エネミーのスピード
	public float moveSpeed = 4.0f;
	public float maxMoveSpeed = 4.0f;

	/// 次に移動できるまでの最小待ち時間
	public float minWaitTime = 0.0f;

	/// 次に移動できるまでの最大待ち時間
	public float maxWaitTime;
	private Vector3 currentRandomPos; //現在の移動地点

	/// <summary>
	/// Handle of the current walking leg. Each leg stores the next one here, so hit handlers can
	/// stop the chain with one StopCoroutine.
	/// </summary>
	private Coroutine move_coroutine;
	public GameObject enemyBullet;

	private bool canAttack;

    //体力バー
	public Image hpBar;
	public GameObject damageNum;
	public GameObject critcaldamage;
	public TextMesh damageMeta;
	public Transform damagePosition;

	public GameObject coinDrop;
	/// <summary>
	/// critcal is the crit bonus from the last hit (1 to 4), set to 0 only by a non-critical bullet
	/// hit. damagenums is the rolled base damage, and DamageNum shows both.
	/// </summary>
	private int critcal;
	private int damagenums;

	public GameObject[] texTex;

	
	
    void Start () {
		
        
		canAttack = true;
		levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
		uiControl = GameObject.Find("UI").GetComponent<UIControl>();
        spawnPets=GameObject.Find("spawnPets").GetComponent<SpawnPets>();
        gman = GameObject.Find ("GameManager").GetComponent<GameManager>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        move_coroutine=StartCoroutine(WaitForSomeTime());
		hpBar.fillAmount = enemyHealth / enemyMaxHealth;

        // With heroNum 0 a plain enemy rolls 1 to 5, since the int Random.Range leaves out its
        // upper bound. The size checks below overwrite this.
        gman.enemyPlusDamage = Random.Range(1 + gman.heroNum, 6 + gman.heroNum);


		if (enemySmall)
        {
			gman.enemyPlusDamage = Random.Range(5 + gman.heroNum, 15 + gman.heroNum);
		}
		if(enemyMiddle){
			gman.enemyPlusDamage = Random.Range(30 + gman.heroNum, 50 + gman.heroNum);
		}
		if(enemyLarge){
			gman.enemyPlusDamage = Random.Range(50 + gman.heroNum, 80 + gman.heroNum);
		}
		if(enemyGreat){
			gman.enemyPlusDamage = Random.Range(70 + gman.heroNum * 10, 120 + gman.heroNum * 10);
		}

		if(gman.heroNum == 3){
			// Max health takes the scaled value, e.g. 100 becomes 150, so later bar fills are
			// measured against the new maximum.
			enemyHealth *= 1.5f;
			enemyMaxHealth = enemyHealth;
		}

		if(gman.heroNum == 4){
			enemyHealth *= 2f;
			enemyMaxHealth = enemyHealth;
        }
		



		live = true;
	}
	//移動으로 시작
	void PickPosition(){
		// Restarts the walk loop and stores its handle so a later hit can stop it.
		move_coroutine=StartCoroutine (WaitForSomeTime ());
	}
	//회전후 이동
	IEnumerator MoveToRandomPos () {
		float i = 0.0f;
		// The walk takes moveSpeed seconds: with 4, i gains deltaTime/4 per frame and reaches 1
		// after about four seconds. A moveSpeed of 0 gives an infinite rate and ends after one
		// frame.
		float rate = 1.0f / moveSpeed;
		Vector3 currentPos = transform.position;
		
		// The sprite faces by the sign of localScale.x. A target to the right in local space makes
		// it negative, one to the left makes it positive, and one straight ahead leaves it
		// unchanged.
		Vector3 v3RelativePoint = this.transform.InverseTransformPoint(currentRandomPos);
		if ( v3RelativePoint.x > 0 ) {
			Vector3 v3 = this.transform.localScale;
			v3.x = -Mathf.Abs(v3.x);
			this.transform.localScale = v3;
		}
		else if ( v3RelativePoint.x < 0 ) {
			Vector3 v3 = this.transform.localScale;
			v3.x = Mathf.Abs(v3.x);
			this.transform.localScale = v3;
        }
        while ( i < 1.0f ) {

			
			i += Time.deltaTime * rate;
			// Lerp clamps i above 1, so the last frame lands exactly on the target.
			transform.position = Vector3.Lerp(currentPos, currentRandomPos, i);
			
			yield return null;
		}
		
		StartCoroutine(WaitForSomeTime());
    }
	//텍스트출력
	private void TextBox(){
		// A 20% roll shows one random bubble drawn above the enemy (order 7, its text child 8);
		// otherwise all bubbles are hidden. Either way, all of them close one second later.
		int random = Random.Range(0,texTex.Length);
		float textPercent = Random.Range(0f,1f);

		if(textPercent < 0.2f){
			texTex[random].SetActive(true);
			texTex[random].GetComponent<Renderer>().sortingOrder = 7;
			texTex[random].transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 8;
		}
		if(textPercent >= 0.2f){
			TextBoxClose();
		}
		
		Invoke("TextBoxClose",1);
		
		
		
	}
	//텍스트off
	private void TextBoxClose(){
		for(int i = 0; i<texTex.Length;i++){
			texTex[i].SetActive(false);
		}
		
	}
	//코인드랍
	private void CoinDrop(){
		// x is picked between the enemy's x and 0.3 to its left, and y stays the same.
		Vector2 pos = new Vector2(Random.Range(this.transform.position.x,this.transform.position.x - 0.3f),this.transform.position.y);
		GameObject cos = Instantiate(coinDrop,pos,transform.rotation);
		cos.transform.localScale = new Vector2(0.3f, 0.3f);
	}

	//대미지 숫자출력
	private void DamageNum(){
		// The copy is parented to damagePosition so it follows the enemy.
		GameObject ss = Instantiate(damageNum,damagePosition.transform.position,damagePosition.transform.rotation);
		ss.transform.SetParent(damagePosition);
		ss.transform.localScale = new Vector2(0.04f, 0.04f);
		ss.GetComponent<Renderer> ().sortingOrder = 10;
		// Shows ten times the total: a base of 7 with a crit of 3 reads 100.
		damageMeta.text = ((damagenums + critcal) * 10).ToString();
        
		damageNum.SetActive(true);
	}
	IEnumerator Critical(){
		critcaldamage.SetActive(true);
		critcaldamage.GetComponent<Renderer>().sortingOrder = 7;
		critcaldamage.GetComponent<Animator>().Play("critical");
		yield return new WaitForSeconds(0.6f);
		critcaldamage.SetActive(false);
	}

	//이동속도
    IEnumerator WaitForSomeTime(){
        // Each branch walks to its marker's x plus a small offset, at the same height. rate rises
        // 0.4 per second, so the walk takes 2.5 seconds. A name matching none of the four branches
        // goes straight to the return trip.
        Vector2 currentPos = transform.position;
        float rate = 0;
		if(gameObject.name == "enemy01"){
			Transform spaceMarket = GameObject.Find("P01").transform;
			Vector2 relativePos = new Vector2(spaceMarket.transform.position.x + 0.15f, transform.position.y);
			while (rate < 1.0f) {

			
				rate += Time.deltaTime * 0.4f;
				transform.position = Vector2.Lerp(currentPos, relativePos, rate);
				
				yield return null;
			}
		}
		if(gameObject.name == "enemy02"){
			Transform spaceMarket = GameObject.Find("P02").transform;
			Vector2 relativePos = new Vector2(spaceMarket.transform.position.x + 0.15f, transform.position.y);
			while (rate < 1.0f) {

			
				rate += Time.deltaTime * 0.4f;
				transform.position = Vector2.Lerp(currentPos, relativePos, rate);
				
				yield return null;
			}
		}
		if(gameObject.name == "enemy03"){
			Transform spaceMarket = GameObject.Find("P03").transform;
			Vector2 relativePos = new Vector2(spaceMarket.transform.position.x + 0.12f, transform.position.y);
			while (rate < 1.0f) {

			
				rate += Time.deltaTime * 0.4f;
				transform.position = Vector2.Lerp(currentPos, relativePos, rate);
				
				yield return null;
			}
		}
		if(gameObject.name == "enemyS"){
			Transform spaceMarket = GameObject.Find("S01").transform;
			Vector2 relativePos = new Vector2(spaceMarket.transform.position.x + 0.15f, transform.position.y);
			while (rate < 1.0f) {

			
				rate += Time.deltaTime * 0.4f;
				transform.position = Vector2.Lerp(currentPos, relativePos, rate);
				
				yield return null;
			}
		}
		      
		// Storing the handle keeps the return leg stoppable by a hit.
		move_coroutine = StartCoroutine(MoveBackPlace());
    }
	//다시 뒤로 이동
	IEnumerator MoveBackPlace(){
		Vector2 currentPos = transform.position;
        float rate = 0;

		// Random world x between 0.13 and 0.4. At 0.6 per second the trip takes about 1.7 seconds.
		Vector2 ss = new Vector2(Random.Range(0.13f,0.4f), transform.position.y);

		
		while (rate < 1.0f) {

			
			rate += Time.deltaTime * 0.6f;
			transform.position = Vector2.Lerp(currentPos, ss, rate);
			
			yield return null;
		}
		PickPosition();
	}

	IEnumerator WaitDamage(){
		// After eight seconds canAttack is set again and the player's Damage animation plays.
		yield return new WaitForSeconds(8);
		canAttack = true;
		cont2D = GameObject.FindGameObjectWithTag("Player").GetComponent<Controller2D>();
		cont2D.GetComponent<Animator>().Play("Damage");
	}
	IEnumerator AttackPlayer(){
		
		gameObject.GetComponent<Animator>().Play("EAttack");
		enemyBullet.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		enemyBullet.SetActive(false);
	}
	void DamageCount(){
		gman.comboPoint++;
		if(gameObject.name == "enemy01"){
			// Int Random.Range excludes the upper bound, so army01_Att 10 with heroNum 0 gives 7
			// to 9. A name matching no branch keeps the previous damagenums.
			damagenums = Random.Range(gman.army01_Att - 3 + gman.heroNum,gman.army01_Att);
		}
		if(gameObject.name == "enemy02"){
			damagenums = Random.Range(gman.army02_Att - 3 + gman.heroNum,gman.army02_Att);
		}
		if(gameObject.name == "enemy03"){
			damagenums = Random.Range(gman.army03_Att - 3 + gman.heroNum,gman.army03_Att);
		}
		if(gameObject.name == "enemyS"){
			damagenums = Random.Range(gman.soldier_Att - 3 + gman.heroNum,gman.soldier_Att);
		}

		// Keeps damage at least 1, e.g. when an attack stat of 2 lets the roll reach 0 or below.
		if(damagenums < 1){
			damagenums = 1;
		}
    }
    //충돌 처리
	void OnTriggerEnter2D (Collider2D col){

		// Touching the player starts the enemy's attack. The method goes on, so the death check
		// below still runs.
		if (col.gameObject.tag == "Player") {
			StartCoroutine(AttackPlayer());
        }
        

        if (col.gameObject.tag == "PetBoomb" && enemyHealth > 0)
        {
            gameObject.GetComponent<Animator>().Play("Edamage");
            DamageCount();
            // PlayerPrefs.GetInt gives 0 for a missing key, so a pet bomb takes at least 1 health.
            // The number shown comes from damagenums as rolled by DamageCount.
            enemyHealth -= 1 + PlayerPrefs.GetInt("GirlSkillAtt");
            hpBar.fillAmount = enemyHealth / enemyMaxHealth;
            DamageNum();

        }

        if (col.gameObject.tag == "GirlBullet" && enemyHealth > 0)
        {
            StopCoroutine(move_coroutine);
            // The hit knocks the enemy back to EnemyList's x at its current height and restarts
            // the walk from there.
            this.transform.position = new Vector2(GameObject.Find("EnemyList").transform.position.x,this.transform.position.y);
            PickPosition();

            gman.comboPoint++;
            
            float critcalPercent = Random.Range(0f,1f);
            
            gameObject.GetComponent<Animator>().Play("Edamage");
            damagenums = 10 + PlayerPrefs.GetInt("GirlSkillAtt");
            // Crit chance is 0.2 plus gman.critcal: with 0.1, any roll of 0.3 or less crits. A
            // crit adds 1 to 4 on top of 10 plus the skill bonus.
            if(critcalPercent > 0.2f+gman.critcal){
                
                    enemyHealth -= 10 + PlayerPrefs.GetInt("GirlSkillAtt");
                    critcal = 0;
                    

            }
            

            if(critcalPercent <= 0.2f+gman.critcal){
                critcal = Random.Range(1,5);
                enemyHealth -= 10 + PlayerPrefs.GetInt("GirlSkillAtt") + critcal;
                StartCoroutine(Critical());
            }
            
            

            hpBar.fillAmount = enemyHealth / enemyMaxHealth;
            DamageNum();
		}

        if (col.gameObject.tag == "SkillBullet" && enemyHealth > 0)
        {
            // A skill hit restarts the walk without moving the enemy back.
            StopCoroutine(move_coroutine);
            PickPosition();

            float critcalPercent = Random.Range(0f,1f);
            
            gameObject.GetComponent<Animator>().Play("Edamage");
            // Damage comes from DamageCount's roll, which also raises the combo, with the same
            // crit rule as above.
            if(critcalPercent > 0.2f+gman.critcal){
                DamageCount();
                enemyHealth -= damagenums;
                critcal = 0;
            }
            
            if(critcalPercent <= 0.2f+gman.critcal){
                DamageCount();
                critcal = Random.Range(1,5);
                enemyHealth -= damagenums + critcal;
                StartCoroutine(Critical());
            }

            hpBar.fillAmount = enemyHealth / enemyMaxHealth;
            DamageNum();
        }

		if (col.gameObject.tag == "Bullet" && enemyHealth > 0) {
			StopCoroutine(move_coroutine);
            // Same as a skill hit, plus the knockback to EnemyList.
            this.transform.position = new Vector2(GameObject.Find("EnemyList").transform.position.x,this.transform.position.y);
            PickPosition();

            float critcalPercent = Random.Range(0f,1f);
			
			gameObject.GetComponent<Animator>().Play("Edamage");
			if(critcalPercent > 0.2f+gman.critcal){
				DamageCount();
				enemyHealth -= damagenums;
				critcal = 0;
			}
			
			if(critcalPercent <= 0.2f+gman.critcal){
				DamageCount();
				critcal = Random.Range(1,5);
				enemyHealth -= damagenums + critcal;
				StartCoroutine(Critical());
			}

			hpBar.fillAmount = enemyHealth / enemyMaxHealth;
			DamageNum();
        }
	
		// Runs after every trigger, not only hits. The > 0 checks above keep a dead enemy from
		// taking more damage, and live keeps the rewards from repeating. Destroy takes effect
		// after the frame, so the DestroyArea check still runs.
		if (enemyHealth <= 0 && live) {
            enemyHealth = 0;
			CoinDrop();
			PlayExplosion();
			live = false;
			// Normal enemies pay experience and gold; fever enemies only add a combo point.
			if(nomalEnemy){
				AddExp ();
			}
			if(feverEnemy){
				gman.comboPoint++;
			}
			Destroy (this.gameObject);
			
		}

		// Reaching this area removes the enemy without any reward.
		if (col.gameObject.tag == "DestroyArea") {
			Destroy (this.gameObject);

		}
	}

	public void Combo(){
		gman.Combo ();
	}

	void AddExp(){

		gman.totalExp += enemyExp;
		// Gold goes both to dbM.maxGold, whose label is refreshed, and to gman.getGolds.
		dbM.maxGold += enemyGold;
		gman.getGolds += enemyGold;
		dbM.myGold.text = dbM.maxGold.ToString ();
		// Each kill adds 0.3 morale before MoralUp runs.
		gman.moral += 0.3f;
		gman.MoralUp ();

	}
    public void PlayExplosion()
    {
        // The explosion is a separate object placed at the enemy's position, so destroying the
        // enemy right after does not remove it.
        GameObject Exp = Instantiate(Explosion);
        Exp.transform.localScale = new Vector2(0.3f, 0.3f);
        Exp.transform.position = transform.position;
    }
}
