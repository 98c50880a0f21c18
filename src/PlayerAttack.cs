/*
 * Handles the player's melee swing. A left click, ignored mid-swing, plays the attack sound and
 * enables the attack trigger collider for 0.3 seconds. The Animator's "Attack" flag mirrors that
 * state each frame.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{

    bool attacking = false;
    public Collider attackTrigger;
    Animator anim;

    float attackTimer;
    float attackCd = 0.3f;
    AudioSource sound;
    public AudioClip AttackSound;

    void Start()
    {

        anim = GetComponent<Animator>();
        sound = gameObject.AddComponent<AudioSource>();
        attackTrigger.enabled = false;
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !attacking)
        {
            sound.clip = AttackSound;
            sound.loop = false;
            attacking = true;
            attackTimer = attackCd;
            attackTrigger.enabled = true;
            sound.Play();
        }
        if (attacking)
        {
            if (attackTimer > 0) // 공격시간 타이머
            {
                // Once the timer reaches zero or below, the next frame disables the collider and
                // accepts a new click.
                attackTimer -= Time.deltaTime;
            }
            else
            {
                attacking = false;
                attackTrigger.enabled = false;
            }
        }
        anim.SetBool("Attack", attacking);
    }
}
