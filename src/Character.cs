/*
 * Base for battle characters: it holds the opponent's health bar, an animator and a set of
 * animator controllers, and publishes a static instance in Start.
 */
using UnityEngine;

public class Character : MonoBehaviour
{ 
    private static Character instance;
    protected GameObject opponentHP;
    protected Animator animator;
    public RuntimeAnimatorController[] controller;

    void Start()
    {
        instance = this;
    }

    public void attack(){}

    public void idle(){}

    public void attacked(){}

    public static Character getInstance(){
        return instance;
    }
}
