/*
 * Greets the visitor to dome 2: a click on this object plays a greeting clip and sets ecran.
 * OnGUI, which Unity calls several times per frame, draws one fixed-size panel per raised flag.
 * Panel buttons clear their own flag or pass to the next one. interro is hidden while the welcome
 * panel is open and shown again when panels close.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CoupoleTwoGuide : MonoBehaviour
{
	/// <summary>
	/// Panels share one rectangle at (10,10) sized 300 by 260, and buttons are placed relative to
	/// it. A button at (220,220,70,30) therefore ends 10 pixels inside the right and bottom edges.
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

	
	private GameObject cam;
	public GameObject interro;
	
	public virtual void  Start (){
		cam = GameObject.FindWithTag("MainCamera");
	}
	public virtual void  OnMouseDown (){
		
		// PlayOneShot uses this object's AudioSource and does not cut off a clip already playing
		// on it.
		audio.PlayOneShot(bonjourVoyageur);
		ecran = true;
	}
	public virtual void  OnGUI (){
		
		if(ecran)
		{
			interro.active = false;
			GUI.BeginGroup(new Rect(margeG, margeH, largeur, hauteur));
			GUI.Box(new Rect(0, 0, largeur, hauteur),"Hotesse d'accueil");
			GUI.Label(new Rect (10,20,280,80),"Bienvenue ! Pour accéder à la coupole numéro 2, il vous suffit de passer par le tunnel pour découvrir les présentations des produits et activités qui sont proposées à nos visiteurs.");
			if(GUI.Button(new Rect(220,220, 70, 30), "Au revoir"))
			{
				ecran = false;
				interro.active = true;
			}
			GUI.EndGroup();
		}
		// The four image panels run as a chain: pressing "Suivant" hides the current image and
		// raises the flag for the next, and "Merci !" ends the chain on image4.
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
				// Clearing ecranTeleport right after starting the coroutine closes the panel at
				// once while the coroutine is still waiting.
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
	
	public virtual IEnumerator Teleport1 ()
	{
		cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination1.position;
	}
	
	
	/// <summary>
	/// Plays the camera's default animation, waits one second, then moves joueur to destination2's
	/// world position.
	/// </summary>
	public virtual IEnumerator Teleport2 ()
	{
		cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination2.position;
	}
}
