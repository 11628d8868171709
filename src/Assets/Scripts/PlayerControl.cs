/*
 * Runs the player fighter as a state machine on _stt, driven through its public methods. Attacks
 * and shield act only from normal or run, moves only from normal, and each attack gives
 * EnemyControl.shield its chance to block. Update steps the player while running, stopping 0.8
 * units short of the enemy and clamping at x -6. Hits lower _hp, the health bar and the score, and
 * the final hit stops the enemy.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    public static PlayerControl Instance;
    public Animator _ani;
    public Transform PosCheckLeg,PosCheckHead;
    public hpControl _hpControl;

    public ScorePlayControl _scoreControl;
    public GoControl _GO;

    public float hp;
    /// <summary>
    /// Current health; unlike the enemy's, the maximum hp is not scaled, so 5 hp gives fills of
    /// 0.8, 0.6 and so on.
    /// </summary>
    float _hp;

    float speed;

    public float _score;
    public enum status
    {
        normal,
        run,
        attack,
        hit,
        die,
        shield
    }

    public status _stt = status.normal;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        _stt = status.normal;
        _ani.Play("idle",0,0);
        speed = 0;

        _hp = hp;
        _hpControl.Chang(1);

        AudioControl.Instance.st();
        
    }

    // Update is called once per frame
    void Update()
    {

        if (_stt == status.run)
        {
            // Moves only while more than 0.8 units left of the enemy: at -2 against 0 it moves,
            // and at -0.5 it stops.
            if (transform.position.x - EnemyControl.Instance.transform.position.x < -0.8f)
            {
                transform.Translate(Vector3.right * speed * Time.smoothDeltaTime);
            }

            if (transform.position.x < -6)
            {
                transform.position = new Vector3(-6, transform.position.y, transform.position.z);
            }
          
        }

        if (_stt == status.hit)
        {
            // While in hit, recoil slides the player one unit per second along local -x.
            transform.Translate(Vector3.right * -1 * Time.smoothDeltaTime);

            if (transform.position.x < -6)
            {
                transform.position = new Vector3(-6, transform.position.y, transform.position.z);
            }
        }
    }


    void CallFinishDie()
    {
        _GO.gameObject.SetActive(true);
        // Index 1 selects the second name object in the game-over panel.
        _GO.Init(1, (int)_score);
    }

    public void hit()
    {
        if (_stt == PlayerControl.status.die)
        {
            return;
        }


        _hp--;

        _hpControl.Chang(_hp / hp);

        if (_hp <= 0)
        {
            _ani.Play("die", 0, 0);
            _stt = PlayerControl.status.die;
            // Puts the enemy back to idle normal, so it stops moving once the player has died.
            EnemyControl.Instance.OutMove();

            AudioControl.Instance.Die();
            AudioControl.Instance.fn();
        }
        else
        {


            _ani.Play("hit", 0, 0);
            _stt = PlayerControl.status.hit;

            AudioControl.Instance.hit();
        }

        // Each hit costs 15 to 25 points, floored at 0: a score of 12 minus 18.3 gives 0.
        _score -= 10 + Random.Range(5f, 15f);
        if(_score<0)
        {
            _score = 0;
        }
        _scoreControl.Chang(_score);
    }

    public void shield()
    {
        if (_stt == status.normal || _stt == status.run)
        {

            _ani.Play("shield", 0, 0);
            _stt = PlayerControl.status.shield;

        }
    }

    public void AttackLeg()
    {
        if (_stt == status.normal || _stt == status.run)
        {

            _ani.Play("attackLeg", 0, 0);
            _stt = PlayerControl.status.attack;

            // Every attack start gives the enemy its 1 in 3 shield chance.
            EnemyControl.Instance.shield();

            AudioControl.Instance.attackHead();
        }
    }

    public void AttackHead()
    {
        if (_stt == status.normal || _stt == status.run)
        {

            _ani.Play("attackHead", 0, 0);
            _stt = PlayerControl.status.attack;

            EnemyControl.Instance.shield();

            AudioControl.Instance.attackLeg();
        }
    }

    void CheckAttackLeg()
    {
        // Mask 1 << 9 checks only layer 9, whereas the enemy's checks use layer 8.
        Collider2D Col = Physics2D.OverlapCircle(PosCheckLeg.position, 0.3f, 1 << 9);

        if (Col != null)
        {
            EnemyControl.Instance.hit();
        }
    }

    void CheckAttackHead()
    {
        Collider2D Col = Physics2D.OverlapCircle(PosCheckHead.position, 0.3f, 1 << 9);

        if (Col != null)
        {
            EnemyControl.Instance.hit();
        }
    }

    void FinishAttack()
    {
        _ani.Play("idle", 0, 0);
        _stt = PlayerControl.status.normal;
    }
    public void moveLeft()
    {

        if (_stt == status.normal)
        {

            _ani.Play("run");
            speed = -2;
            _stt = PlayerControl.status.run;
        }
        
    }

    public void moveRight()
    {
        if (_stt == status.normal)
        {
            _ani.Play("run");
            speed = 2;
            _stt = PlayerControl.status.run;

        }
        
    }

    public void OutMove()
    {
        // Ignored in die or hit, so releasing movement cannot cut short a recoil; OutHit ends the
        // hit state.
        if (_stt != PlayerControl.status.die && _stt != PlayerControl.status.hit)
        {
            speed = 0;
            _ani.Play("idle", 0, 0);
            _stt = PlayerControl.status.normal;
        }
        
    }

    public void OutHit()
    {
        if (_stt != PlayerControl.status.die)
        {
            speed = 0;
            _ani.Play("idle", 0, 0);
            _stt = PlayerControl.status.normal;
        }
        
    }
}
