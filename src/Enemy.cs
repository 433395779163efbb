/*
 * Drives the enemy sprite in battle. On start it picks one of eight tints at random and remembers
 * its starting position. It also points opponentHP at the player's health bar and begins with
 * controller 0. changeEnemyAvatar swaps the animator controller by mode and question number.
 * Attack and attacked set an animator flag that the idle coroutine clears a second later. These
 * methods hide, not override, the same-named ones in Character, so calls through a Character
 * reference reach the base versions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Character {
    private static Enemy instance;
    Vector3 enemyPosition;

    void Start()
    {           
        instance = this;
        setRandomColor();
        enemyPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        opponentHP = GameObject.Find("PlayerHP");
        animator = GameObject.Find("Enemy").GetComponent<Animator>();
        animator.runtimeAnimatorController = controller[0];
        // A zero-second wait still yields once, then clears both flags so the enemy starts idle.
        StartCoroutine(idle(0));
    }

     void setRandomColor()
    {       
        Color[] enemyColor = new Color[8];

        enemyColor[0] = new Color(1f, 0.5f, 0.5f);
        enemyColor[1] = new Color(1f, 0.75f, 0.5f);
        enemyColor[2] = new Color(1f, 1f, 0.5f);
        enemyColor[3] = new Color(0.5f, 1f, 0.5f);
        enemyColor[4] = new Color (0.5f, 1f, 1f);
        enemyColor[5] = new Color (1f, 0.5f, 0.75f);
        enemyColor[6] = new Color (0.75f, 0.5f, 1f);
        enemyColor[7] = new Color (1f, 1f, 1f);

        // The integer overload of Random.Range excludes the upper bound, so 0 to 7 covers all
        // eight tints.
        GetComponent<SpriteRenderer>().color = enemyColor[Random.Range(0,8)];
    }

    public void changeEnemyAvatar(int questionNumber, string mode){
        Vector3 toggledState = new Vector3(1, 1, 1);
        // Each call first resets to the stored start, so the one-unit drop applied for controller
        // 2 never accumulates.
        transform.position = enemyPosition;
        if(mode == "Warm Up"){
            // A ListeningSection at scale (1,1,1) counts as shown and gives controller 0.
            // Otherwise question 11 onward uses controller 2, lowered one unit, and earlier
            // questions use controller 1. For example, question 12 gives controller 2.
            if(GameObject.Find("ListeningSection").transform.localScale == toggledState){ 
                animator.runtimeAnimatorController = controller[0];
            }else{
                if(questionNumber>=11){
                    animator.runtimeAnimatorController = controller[2];
                    transform.position = new Vector3(enemyPosition.x, enemyPosition.y-1, enemyPosition.z);
                }else{
                    animator.runtimeAnimatorController = controller[1];
                }
            }    
        }else if(mode == "Listening"){
            animator.runtimeAnimatorController = controller[0];
        }else if(mode == "Structure"){
            animator.runtimeAnimatorController = controller[1];
        }else{
            // Any mode other than the three named ones lands here.
            animator.runtimeAnimatorController = controller[2];
            transform.position = new Vector3(enemyPosition.x, enemyPosition.y-1, enemyPosition.z);
        }
    }

    public void attack(){
        // Each enemy attack takes one point from the player's bar.
        opponentHP.GetComponent<HealthBar>().DecreaseHealth(1);
        GetComponent<Animator>().SetBool("isAttacking", true);
        StartCoroutine(idle(1));
    }

    IEnumerator idle(float time){
        yield return new WaitForSeconds(time);
        GetComponent<Animator>().SetBool("isAttacking", false);
        GetComponent<Animator>().SetBool("isAttacked", false);
    }

    public void attacked(){
        GetComponent<Animator>().SetBool("isAttacked", true);
        StartCoroutine(idle(1));
    }

    public static Enemy getInstance(){
        return instance;
    }
}
