/*
 * Runs the enemy fighter as a state machine on _stt. Update steps it along its local x axis while
 * running and clamps it at x 6. Within 1.5 units of the player it starts one attack, and
 * _isToAttack blocks repeats until changToAttack re-arms it. Follow-ups are scheduled with Invoke
 * and cancelled on hits or shields. Hits lower _hp and the health bar and raise the player's
 * score.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{

    public static EnemyControl Instance;

    public Animator _ani;
    public Transform PosCheckLeg,PosCheckHead;
    public SpriteRenderer _render;

    public GameObject _tabl;

    public hpControl _hpControl;

    public ScorePlayControl _scoreControl;
    public GoControl _GO;

    float speed;

    public float hp;
    /// <summary>
    /// Current health; hp keeps the scaled maximum, so _hp / hp is the bar fill.
    /// </summary>
    float _hp;

    bool _isToAttack;
    public enum status
    {
        normal,
        run,
        attack,
        hit,
        die,
        shield
    }

     
    public status _stt=status.normal;

    // Use this for initialization
    void Start () {
        Instance = this;
        _isToAttack = true;

        _render.color = new Color(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f), 1);

        _stt =status.normal;
        _ani.Play("idle",  0,0);
        speed = 0;
        // Maximum health is scaled by 1 to 2, so a base of 5 becomes up to 10 and is possibly
        // fractional.
        hp = hp * Random.Range(1f, 2f);
        _hp = hp;
        _hpControl.Chang(1);

    }

    public void CallStart()
    {
        moveRight();

        _tabl.SetActive(false);
    }
    // Update is calle once per frame
    void Update() {

        if (_stt == status.run)
        {
            // Only moves while more than 0.5 units right of the player: at 1.0 against 0.3 it
            // moves, and at 0.8 it stops.
            if (transform.position.x - PlayerControl.Instance.transform.position.x > 0.5f)
            {
                transform.Translate(Vector3.right * speed * Time.smoothDeltaTime); 
            }

            if (transform.position.x > 6)
            {
                

                changToAttack();

                transform.position = new Vector3(6, transform.position.y, transform.position.z);
            }
        }


        if (_stt == status.run || _stt==status.die)
        {
            if (_isToAttack && Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) < 1.5f)
            {
                Attack();
                _isToAttack = false;
            }
        }


        if(_stt==status.hit)
        {
            transform.Translate(Vector3.right *-1* Time.smoothDeltaTime);

            if (transform.position.x > 6)
            {
                transform.position = new Vector3(6, transform.position.y, transform.position.z);
            }
        }

       

    }

    void Attack()
    {
        if (_stt == status.normal || _stt==status.run)
        {
            // Integer Range excludes 2, so leg and head each have a 1 in 2 chance.
            int a = Random.Range(0, 2);
            _stt = status.attack;
            if (a == 0)
            {
                _ani.Play("attackLeg", 0, 0);
            }
            else
            {
                _ani.Play("attackHead", 0, 0);
            }
        }
        
    }

    void FinishAttack()
    {
        // Half the time it runs with speed -2 and re-attacks after 0.7 to 2.5 s; otherwise it
        // idles and retries within 0.1 to 0.5 s.
        int a = Random.Range(0, 2);
        if (a == 1)
        {
            _stt = status.normal;
            moveLeft();
            Invoke("changToAttack", Random.Range(0.7f, 2.5f));
        }
        else
        {
            OutMove();
            Invoke("changToAttack", Random.Range(0.1f, 0.5f));
        }
    }

    void changToAttack()
    {
        _isToAttack = true;
        // Closer than 1 unit it attacks at once; otherwise it returns to normal so that moveRight
        // can start a run.
        if (Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) < 1)
        {

            Attack();
        }
        else
        {
            _stt = status.normal;
            moveRight();
        }

    }

    void CheckAttackLeg()
    {
        // Mask 1 << 8 limits the 0.3 radius check to layer 8, and any collider there counts as
        // hitting the player.
        Collider2D Col= Physics2D.OverlapCircle(PosCheckLeg.position, 0.3f, 1 << 8);

        if (Col != null)
        {
            PlayerControl.Instance.hit();
        }
    }

    void CheckAttackHead()
    {
        Collider2D Col = Physics2D.OverlapCircle(PosCheckHead.position, 0.3f, 1 << 8);

        if (Col != null)
        {
            PlayerControl.Instance.hit();
        }
    }

    public void shield()
    {
        if (_stt == status.normal || _stt == status.run)
        {
            if (Vector3.Distance(transform.position, PlayerControl.Instance.transform.position) < 2.5f)
            {
                // Only a result of 2 shields, a 1 in 3 chance for each player attack within 2.5
                // units.
                int a = Random.Range(0, 3);
                if (a == 2)
                {
                    _ani.Play("shield", 0, 0);
                    _stt = status.shield;
                    CancelInvoke("changToAttack");
                }

            }

        }
        

    }
    public void moveLeft()
    {
        if (_stt == status.normal)
        {

            _ani.Play("run");
            speed = -2;
            _stt = status.run;
        }
        
    }

    public void moveRight()
    {
        if (_stt == status.normal)
        {
            _ani.Play("run");
            speed = 2;
            _stt = status.run;

        }
       
    }

    public void hit()
    {
        if (_stt == EnemyControl.status.die)
        {
            return;
        }


        // Each hit removes 1, so a scaled maximum of 7.3 survives seven hits and dies on the
        // eighth.
        _hp--;

        _hpControl.Chang(_hp / hp);

        if (_hp <= 0)
        {
            // OutMove resets the state to normal, so die must be set after it; CancelInvoke drops
            // every pending call.
            OutMove();
            CancelInvoke();
            _ani.Play("die", 0, 0);
            _stt = EnemyControl.status.die;


            AudioControl.Instance.fn();
            AudioControl.Instance.Die();
        }
        else
        {
            _ani.Play("hit", 0, 0);
            _stt = EnemyControl.status.hit;

            AudioControl.Instance.hit();
        }


        // Every hit, the lethal one included, adds 15 to 25 to the player's score.
        PlayerControl.Instance._score += 10 + Random.Range(5f, 15f);
        _scoreControl.Chang(PlayerControl.Instance._score);

        CancelInvoke("changToAttack");
    }

    void CallFinishDie()
    {
        _GO.gameObject.SetActive(true);
        _GO.Init(0, (int)PlayerControl.Instance._score);
    }

    public void OutMove()
    {
        speed = 0;
        _ani.Play("idle", 0, 0);
        _stt = EnemyControl.status.normal;
    }
}
