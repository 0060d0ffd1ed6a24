/*
 * Shows a ship greeter: clicking this object plays a greeting clip and opens an IMGUI panel
 * telling the traveller to take the pilot's seat. OnGUI draws one panel per raised flag, and each
 * panel's buttons clear or hand on flags. interro is hidden while the welcome panel is open. The
 * teleport panel starts coroutines that move joueur after the camera animation has run for a
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipWelcomeGuide : MonoBehaviour
{
	/// <summary>
	/// Every panel is a 300 by 260 group 10 pixels from the screen's top left. Inside it, the
	/// welcome label takes rows 20 to 120 and the corner button rows 220 to 250.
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
	/// Found by tag in Start, so a camera tagged MainCamera with an Animation component must exist
	/// before the teleport buttons are used.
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
			// Set on every OnGUI call while ecran holds, so interro stays hidden until "Au revoir"
			// clears the flag.
			interro.active = false;
			GUI.BeginGroup(new Rect(margeG, margeH, largeur, hauteur));
			GUI.Box(new Rect(0, 0, largeur, hauteur),"Hotesse d'accueil");
			GUI.Label(new Rect (10,20,280,100),"Bonjour voyageur interstellaire ! Pour commencer le voyage, vous devez prendre la place du pilote en cliquant sur le siège. Dirigez vous ensuite vers le vaisseau interstellaire Ouranos");
			if(GUI.Button(new Rect(220,220, 70, 30), "Au revoir"))
			{
				ecran = false;
				interro.active = true;
			}
			GUI.EndGroup();
		}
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
		// Final image panel; "Merci !" closes it and brings interro back instead of opening
		// another panel.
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
	/// Starts the camera animation and waits one second of scaled time. It then puts joueur at
	/// destination1's world position without changing its rotation.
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
