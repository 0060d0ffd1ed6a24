/*
 * Runs a timed laser and lightning show as a coroutine. The first four lasers fire with a sound,
 * and then the last four fire three times. After that, a single beam plays while four lightning
 * meshes are shown for seven seconds. Lazer has to be started with StartCoroutine, because calling
 * it directly only builds the iterator.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LazerNuage : MonoBehaviour
{
    public GameObject[] lazer;
    public GameObject lazerB;
    public GameObject sonN;
    public GameObject sonB;
    public GameObject sonBlu;
    public GameObject[] eclair;
    public LazerNuage()
    {
        // Lazer reads lazer 0 to 7 and eclair 0 to 3, so both arrays need at least these lengths,
        // with every slot filled and carrying an Animation or MeshRenderer.
        lazer = new GameObject[8];
        eclair = new GameObject[4];
    }
    public virtual IEnumerator Lazer()
    {
        lazer[0].animation.Play("LazerN");
        lazer[1].animation.Play("LazerN");
        lazer[2].animation.Play("LazerN");
        lazer[3].animation.Play("LazerN");
        // Playing, stopping after a hundredth of a second and playing again restarts the first
        // four laser animations just before the first sounded shot.
        yield return new WaitForSeconds(0.01F);
        lazer[0].animation.Stop();
        lazer[1].animation.Stop();
        lazer[2].animation.Stop();
        lazer[3].animation.Stop();
        yield return new WaitForSeconds(0.01F);
        lazer[0].animation.Play("LazerN");
        lazer[1].animation.Play("LazerN");
        lazer[2].animation.Play("LazerN");
        lazer[3].animation.Play("LazerN");
        sonN.audio.Play();
        // The waits between shots are 7, 7, 7, 9 and 15 seconds, so the blue beam starts about 45
        // seconds after launch.
        yield return new WaitForSeconds(7);
        lazer[0].animation.Play("LazerN");
        lazer[1].animation.Play("LazerN");
        lazer[2].animation.Play("LazerN");
        lazer[3].animation.Play("LazerN");
        sonN.audio.Play();
        yield return new WaitForSeconds(7);
        lazer[4].animation.Play("Lazer");
        lazer[5].animation.Play("Lazer");
        lazer[6].animation.Play("Lazer");
        lazer[7].animation.Play("Lazer");
        sonB.audio.Play();
        yield return new WaitForSeconds(7);
        lazer[4].animation.Play("Lazer");
        lazer[5].animation.Play("Lazer");
        lazer[6].animation.Play("Lazer");
        lazer[7].animation.Play("Lazer");
        sonB.audio.Play();
        yield return new WaitForSeconds(9);
        lazer[4].animation.Play("Lazer");
        lazer[5].animation.Play("Lazer");
        lazer[6].animation.Play("Lazer");
        lazer[7].animation.Play("Lazer");
        sonB.audio.Play();
        yield return new WaitForSeconds(15);
        // The lightning meshes are revealed by enabling their renderers through late-bound
        // property setting, and hidden again after seven seconds. Their game objects stay active
        // the whole time.
        lazerB.animation.Play("LazerB");
        sonBlu.audio.Play();
        RuntimeServices.SetProperty(eclair[0].GetComponent("MeshRenderer"), "enabled", true);
        RuntimeServices.SetProperty(eclair[1].GetComponent("MeshRenderer"), "enabled", true);
        RuntimeServices.SetProperty(eclair[2].GetComponent("MeshRenderer"), "enabled", true);
        RuntimeServices.SetProperty(eclair[3].GetComponent("MeshRenderer"), "enabled", true);
        yield return new WaitForSeconds(7);
        RuntimeServices.SetProperty(eclair[0].GetComponent("MeshRenderer"), "enabled", false);
        RuntimeServices.SetProperty(eclair[1].GetComponent("MeshRenderer"), "enabled", false);
        RuntimeServices.SetProperty(eclair[2].GetComponent("MeshRenderer"), "enabled", false);
        RuntimeServices.SetProperty(eclair[3].GetComponent("MeshRenderer"), "enabled", false);
    }
}
