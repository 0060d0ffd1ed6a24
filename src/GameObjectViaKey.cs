/*
 * Spawns prefab copies at this object's position and rotation on single key presses. Update polls
 * nineteen letter keys, each tied to one GenerateNN method that instantiates the matching
 * emitterNN field. A press spawns one copy, and holding the key spawns no more. Copies are not
 * parented, so they stay where they were created if this object moves.
 */
using System;
using UnityEngine;

[Serializable]
public class GameObjectViaKey : MonoBehaviour {
    public Transform target;
    /// <summary>
    /// Each emitter field must be assigned before its key is pressed, because Instantiate receives
    /// the field directly.
    /// </summary>
    public GameObject emitter01;
    public GameObject emitter02;
    public GameObject emitter03;
    public GameObject emitter04;
    public GameObject emitter05;
    public GameObject emitter06;
    public GameObject emitter07;
    public GameObject emitter08;
    public GameObject emitter09;
    public GameObject emitter10;
    public GameObject emitter11;
    public GameObject emitter12;
    public GameObject emitter13;
    public GameObject emitter14;
    public GameObject emitter15;
    public GameObject emitter16;
    public GameObject emitter17;
    public GameObject emitter18;
    public GameObject emitter19;

    public GameObjectViaKey() {
    }

    /// <summary>
    /// Every GenerateNN method below follows this pattern. Because they are public, they can also
    /// be called from outside Update.
    /// </summary>
    public virtual void Generate01() {
        Instantiate(emitter01, transform.position, transform.rotation);
    }

    public virtual void Generate02() {
        Instantiate(emitter02, transform.position, transform.rotation);
    }

    public virtual void Generate03() {
        Instantiate(emitter03, transform.position, transform.rotation);
    }

    public virtual void Generate04() {
        Instantiate(emitter04, transform.position, transform.rotation);
    }

    public virtual void Generate05() {
        Instantiate(emitter05, transform.position, transform.rotation);
    }

    public virtual void Generate06() {
        Instantiate(emitter06, transform.position, transform.rotation);
    }

    public virtual void Generate07() {
        Instantiate(emitter07, transform.position, transform.rotation);
    }

    public virtual void Generate08() {
        Instantiate(emitter08, transform.position, transform.rotation);
    }

    public virtual void Generate09() {
        Instantiate(emitter09, transform.position, transform.rotation);
    }

    public virtual void Generate10() {
        Instantiate(emitter10, transform.position, transform.rotation);
    }

    public virtual void Generate11() {
        Instantiate(emitter11, transform.position, transform.rotation);
    }

    public virtual void Generate12() {
        Instantiate(emitter12, transform.position, transform.rotation);
    }

    public virtual void Generate13() {
        Instantiate(emitter13, transform.position, transform.rotation);
    }

    public virtual void Generate14() {
        Instantiate(emitter14, transform.position, transform.rotation);
    }

    public virtual void Generate15() {
        Instantiate(emitter15, transform.position, transform.rotation);
    }

    public virtual void Generate16() {
        Instantiate(emitter16, transform.position, transform.rotation);
    }

    public virtual void Generate17() {
        Instantiate(emitter17, transform.position, transform.rotation);
    }

    public virtual void Generate18() {
        Instantiate(emitter18, transform.position, transform.rotation);
    }

    public virtual void Generate19() {
        Instantiate(emitter19, transform.position, transform.rotation);
    }

    /// <summary>
    /// Each key is checked on its own, so keys pressed in the same frame each spawn a copy. The
    /// key-to-field order is not alphabetical, so check this table before remapping.
    /// </summary>
    public virtual void Update() {
        if(Input.GetKeyDown("t")) Generate01();
        if(Input.GetKeyDown("s")) Generate02();
        if(Input.GetKeyDown("f")) Generate03();
        // FadeParticleEffet also reads the m key, so one press can both spawn emitter04 and stop
        // that script's emission when both scripts are active.
        if(Input.GetKeyDown("m")) Generate04();
        if(Input.GetKeyDown("a")) Generate05();
        if(Input.GetKeyDown("v")) Generate06();
        if(Input.GetKeyDown("g")) Generate07();
        if(Input.GetKeyDown("l")) Generate08();
        if(Input.GetKeyDown("o")) Generate09();
        if(Input.GetKeyDown("c")) Generate10();
        if(Input.GetKeyDown("r")) Generate11();
        if(Input.GetKeyDown("n")) Generate12();
        if(Input.GetKeyDown("u")) Generate13();
        if(Input.GetKeyDown("e")) Generate14();
        if(Input.GetKeyDown("d")) Generate15();
        if(Input.GetKeyDown("p")) Generate16();
        if(Input.GetKeyDown("j")) Generate17();
        if(Input.GetKeyDown("x")) Generate18();
        if(Input.GetKeyDown("h")) Generate19();
    }
}
