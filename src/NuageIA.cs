/*
 * Spins a cloud at random speeds and samples a score from a CentraliseurNoir component twice, 25
 * seconds apart. It then shows a formalisation object scaled by that score, logs its class and
 * hands control to the next cloud's NuageIA. Update keeps starting two coroutines, Check and
 * Rotation, and each has its own busy flag so that only one of each runs at a time. F9 and F11
 * decide whether a finished Check hands over or samples again.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NuageIA : MonoBehaviour
{
    public bool rotationy;
    public bool busy;
    public bool time1busy;
    public bool time2busy;
    public float random1;
    public float random2;
    public float megaRand1;
    public float megaRand2;
    public GameObject formalisation;
    public GameObject preformel;
    public GameObject suivant;
    public float megaScore1;
    public float megaScore2;
    public GameObject centraliseurNoir;
    public bool systeme;
    public NuageIA()
    {
        rotationy = true;
        systeme = true;
    }
    public virtual void Start()
    {
        rotationy = true;
    }
    public virtual void Update()
    {
        if (!formalisation.active && rotationy)
        {
            // The rotation is megaRand1 * megaRand2 * 50 degrees per frame about y. With random1
            // 0.5 and random2 0.8, megaRand1 is 0.4 and megaRand2 is 0.2, giving 4 degrees.
            transform.Rotate(0, megaRand1 * megaRand2 * 50, 0);
            // Each coroutine sets its busy flag before its first yield, and StartCoroutine runs
            // that part at once, so the next frame already sees the flag set.
            if (!time1busy)
            {
                StartCoroutine_Auto(Check());
            }
            if (!time2busy)
            {
                StartCoroutine_Auto(Rotation());
            }
        }
        // F9 sets systeme so that the next finished Check hands over. F11 clears it so that Check
        // samples again instead.
        if (Input.GetKey("f9"))
        {
            systeme = true;
        }
        if (Input.GetKey("f11"))
        {
            systeme = false;
        }
    }
    public virtual IEnumerator Check()
    {
        time1busy = true;
        megaScore1 = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(centraliseurNoir.GetComponent("CentraliseurNoir"), "megaScore"));
        Debug.Log(RuntimeServices.op_Addition("megaScore1 = ", megaScore1));
        // megaScore1 is only logged, and megaScore2, read after the wait, is the value
        // Formalisation uses.
        yield return new WaitForSeconds(25);
        megaScore2 = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(centraliseurNoir.GetComponent("CentraliseurNoir"), "megaScore"));
        Debug.Log(RuntimeServices.op_Addition("megaScore2 = ", megaScore2));
        // When systeme is true, time1busy stays set and rotationy is cleared, which ends both
        // spinning and new checks. When it is false, clearing time1busy lets Update start a fresh
        // Check next frame.
        if (systeme)
        {
            rotationy = false;
            Debug.Log("la rotation s\'arrete parce que les deux scores sont différents");
            Formalisation();
        }
        else
        {
            time1busy = false;
            Debug.Log("la rotation continue, les scores sont identiques");
        }
    }
    /// <summary>
    /// Rerolls the spin factors every two seconds. Both stay between 0 and 1, and megaRand2 never
    /// exceeds megaRand1.
    /// </summary>
    public virtual IEnumerator Rotation()
    {
        time2busy = true;
        random1 = UnityEngine.Random.value;
        random2 = UnityEngine.Random.value;
        megaRand1 = random1 * random2;
        megaRand2 = megaRand1 * random1;
        yield return new WaitForSeconds(2);
        time2busy = false;
    }
    public virtual void Formalisation()
    {
        // Activating formalisation first also stops Update's spin branch on this object.
        formalisation.active = true;
        int currentLevel;
        // Each axis in turn is set to megaScore2 * 1000, giving a uniform scale; a score of 0.02
        // gives 20 on every axis.
        float scaleValueY = megaScore2 * 1000;
        Vector3 scaleY = formalisation.transform.localScale;
        scaleY.y = scaleValueY;
        formalisation.transform.localScale = scaleY;
        float scaleValueX = megaScore2 * 1000;
        Vector3 scaleX = formalisation.transform.localScale;
        scaleX.x = scaleValueX;
        formalisation.transform.localScale = scaleX;
        float scaleValueZ = megaScore2 * 1000;
        Vector3 scaleZ = formalisation.transform.localScale;
        scaleZ.z = scaleValueZ;
        formalisation.transform.localScale = scaleZ;
        // The bands are: above 1 and below 15 is class 1, 15 up to 25 is class 2, 25 up to 35 is
        // class 3, and 35 up to 50 is class 4. A score of 20 logs class 2, and scores at or below
        // 1, or at 50 and above, log no class.
        if (!(megaScore2 <= 1) && !(megaScore2 >= 15))
        {
            currentLevel = 1;
            Debug.Log("Nuage de Classe 1");
        }
        if (!(megaScore2 < 15) && !(megaScore2 >= 25))
        {
            currentLevel = 2;
            Debug.Log("Nuage de Classe 2");
        }
        if (!(megaScore2 < 25) && !(megaScore2 >= 35))
        {
            currentLevel = 3;
            Debug.Log("Nuage de Classe 3");
        }
        if (!(megaScore2 < 35) && !(megaScore2 >= 50))
        {
            currentLevel = 4;
            Debug.Log("Nuage de Classe 4");
        }
        preformel.animation.Play("Lancement");
        // The next cloud is enabled with cleared busy flags and rotationy set, so its Update
        // begins spinning and checking. This component then disables itself.
        RuntimeServices.SetProperty(suivant.GetComponent("NuageIA"), "enabled", true);
        RuntimeServices.SetProperty(suivant.GetComponent("NuageIA"), "time1busy", false);
        RuntimeServices.SetProperty(suivant.GetComponent("NuageIA"), "time2busy", false);
        RuntimeServices.SetProperty(suivant.GetComponent("NuageIA"), "rotationy", true);
        RuntimeServices.SetProperty(gameObject.GetComponent("NuageIA"), "enabled", false);
    }
}
