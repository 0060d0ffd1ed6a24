/*
 * Plays a greeting clip when this object is clicked and opens an IMGUI panel welcoming the visitor
 * to dome 1. OnMouseDown raises the ecran flag. OnGUI, which Unity calls several times per frame,
 * draws a panel for each raised flag, and the panel buttons clear those flags or hand them on.
 * Open panels hide interro, and closing buttons show it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoupoleOneGuide : MonoBehaviour
{
	/// <summary>
	/// Every panel is a 300 by 260 group placed 10 pixels from the screen's top left. The corner
	/// button at (220,220), sized 70 by 30, therefore covers screen pixels 230 to 300 across and
	/// 230 to 260 down.
	/// </summary>
	private int largeur = 300   ;
	private int hauteur = 260 ;
	private int margeG = 10 ;
	private int margeH = 10 ;
	private bool ecran = false;
	private bool ecranExplic1 = false;
	private bool ecranExplic2 = false;
	private bool ecranExplic3 = false;
	private bool ecranExplic4 = false;
	private bool ecranTeleport = false;
	private bool e1 = false;
	private bool e2 = false;
	public AudioClip clickme;
	public AudioClip bonjourVoyageur;
	public AudioClip cEstTresSimple;
	
	public Texture2D image1 ;
	public Texture2D image2 ;
	public Texture2D image3 ;
	public Texture2D image4 ;
	public Transform joueur;
	public Transform destination1;
	public Transform destination2;
	
	/// <summary>
	/// Looked up by tag once in Start; the teleport coroutines play its Animation component.
	/// </summary>
	private GameObject cam;
	public GameObject interro;
	
	public virtual void  Start (){
		cam = GameObject.FindWithTag("MainCamera");
	}
	public virtual void  OnMouseDown (){
		
		audio.PlayOneShot(bonjourVoyageur);
		ecran = true;
	}
	public virtual void  OnGUI (){
		
		if(ecran)
		{
			// Repeated on every OnGUI call while ecran is true, so interro stays hidden until the
			// "Au revoir" button clears the flag.
			interro.active = false;
			GUI.BeginGroup(new Rect(margeG, margeH, largeur, hauteur));
			GUI.Box(new Rect(0, 0, largeur, hauteur),"Hotesse d'accueil");
			GUI.Label(new Rect (10,20,280,80),"Bienvenue ! Pour accéder à la coupole numéro 1, il vous suffit de passer par le tunnel pour découvrir les présentations des produits et activités qui sont proposées à nos visiteurs.");
			if(GUI.Button(new Rect(220,220, 70, 30), "Au revoir"))
			{
				ecran = false;
				interro.active = true;
			}
			GUI.EndGroup();
		}
		// Each "Suivant" button clears its own flag and raises the next, so image1 to image4
		// appear one at a time.
		if(ecranExplic1)
		{
			GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
			GUI.Box (new Rect (0, 0, largeur, hauteur), image1);
			if(GUI.Button (new Rect (220,220,70,30), "Suivant >>" ))
			{
				ecranExplic2 = true;
				ecranExplic1 = false;
			}
			GUI.EndGroup();
		}
		if(ecranExplic2)
		{
			GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
			GUI.Box (new Rect (0, 0, largeur, hauteur), image2);
			if(GUI.Button (new Rect (220,220,70,30), "Suivant >>" ))
			{
				ecranExplic3 = true;
				ecranExplic2 = false;
			}
			GUI.EndGroup();
		}
		if(ecranExplic3)
		{
			GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
			GUI.Box (new Rect (0, 0, largeur, hauteur), image3);
			if(GUI.Button (new Rect (220,220,70,30), "Suivant >>" ))
			{
				ecranExplic4 = true;
				ecranExplic3 = false;
			}
			GUI.EndGroup();
		}
		if(ecranExplic4)
		{
			GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
			GUI.Box (new Rect (0, 0, largeur, hauteur), image4);
			if(GUI.Button (new Rect (220,220,70,30), "Merci !" ))
			{
				ecranExplic4 = false;
				interro.active = true;
			}
			GUI.EndGroup();
		}
		if (ecranTeleport){
			GUI.BeginGroup (new Rect(margeG, margeH, largeur, hauteur));
			GUI.Box (new Rect (0,0,largeur ,hauteur ),"Hotesse d'accueil");
			GUI.Label(new Rect(10 ,20 ,280 ,20),"Tres bien, ou voulez-vous que je vous teleporte ?");
			if(GUI.Button(new Rect(40 ,60 ,220 , 30),"Devant les lofts à louer"))
			{
				// The coroutine keeps running after this panel closes; the move happens about one
				// second later.
				StartCoroutine(Teleport1());
				ecranTeleport = false;
			}
			if(GUI.Button(new Rect(40,100,220,30),"Devant la grotte aux fées"))
			{
				StartCoroutine(Teleport2());
				ecranTeleport = false;
				interro.active = true;
			}
			if(GUI.Button(new Rect(220,220, 70, 30), "Au revoir"))
			{
				ecranTeleport = false;
				interro.active = true;
			}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Plays the camera's default animation and waits one second of scaled game time. It then sets
	/// joueur's world position to destination1, leaving its rotation unchanged.
	/// </summary>
	public virtual IEnumerator Teleport1 ()
	{
		cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination1.position;
	}
	
	
	public virtual IEnumerator Teleport2 ()
	{
		cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination2.position;
	}
}
