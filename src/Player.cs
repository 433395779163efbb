/*
 * Animates the player in battle. Start finds the row of the file read into dataPlayer whose first
 * field equals the first field of the session file's first line, and uses that row to choose the
 * animator controller. attack and attacked each set one animator flag and start idle, which clears
 * both flags after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Player : Character
{
    private static Player instance;
    
    void Start()
    {
        instance = this;

        opponentHP = GameObject.Find("EnemyHP");

        animator = GameObject.Find("Player").GetComponent<Animator>();

        List<string> koleksiPlayer = new List<string>();
        List<string> session = new List<string>();

        string[] dataPlayer = File.ReadAllLines(@"7361766573/506c6179657244617461.txt");
        string[] dataSession = File.ReadAllLines(@"7361766573/4c6f67696e53657373696f6e.txt");

        session.AddRange(dataSession[0].Split(','));

        for (int i = 0; i < dataPlayer.Length; i++)
        {
            if (dataPlayer[i].Split(',')[0] == session[0])
            {
                koleksiPlayer.AddRange(dataPlayer[i].Split(','));
            }
        }
        // koleksiPlayer collects the fields of every matching row in order, so index 3 is the
        // first match's fourth field. A value of 2 selects controller[2].
        animator.runtimeAnimatorController = controller[int.Parse(koleksiPlayer[3])];

        StartCoroutine(idle(0f));
    }
    
    public void attack()
    {
        opponentHP.GetComponent<HealthBar>().DecreaseHealth(1);
        GetComponent<Animator>().SetBool("isAttacking", true);
        StartCoroutine(idle(1f));
    }

    public void attacked()
    {
        GetComponent<Animator>().SetBool("isAttacked", true);
        StartCoroutine(idle(1f));
    }

    /// <summary>
    /// Both flags are cleared together, so an attack and a hit that overlap end when the later idle
    /// finishes.
    /// </summary>
    IEnumerator idle(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponent<Animator>().SetBool("isAttacking", false);
        GetComponent<Animator>().SetBool("isAttacked", false);
    }

    public static Player getInstance()
    {
        return instance;
    }
}
