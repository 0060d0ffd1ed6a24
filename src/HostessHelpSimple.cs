/*
 * Shows a welcome dialog when the object is clicked and walks the player through a chain of GUI
 * screens driven by boolean flags. OnMouseDown plays a greeting and raises the first flag. OnGUI
 * draws whichever screen's flag is set, and it moves between screens by clearing one flag and
 * setting the next. The teleport choice starts a coroutine that plays the main camera's animation,
 * waits one second, then moves the player to a destination transform. Start must run before any
 * teleport so that the camera reference is in place.
 */
using UnityEngine;
using System.Collections;

public class HostessHelpSimple : MonoBehaviour {
	
	//Afficher hotesse de bienvenue, elle doit afficher l'explication ou se déplacer selon ce que le joueur lui demande
	
	private int largeur = 300;
	public AudioClip clickme;
	public AudioClip bonjourVoyageur;
	public AudioClip cEstTresSimple;
	private int hauteur = 260;
	private int margeG = 10;
	private int margeH = 10;
	private bool ecran;
	private bool ecranExplic1;
	private bool ecranExplic2;
	private bool ecranExplic3;
	private bool ecranExplic4;
	private bool ecranTeleport;
	public Texture2D image1;
	public Texture2D image2;
	public Texture2D image3;
	public Texture2D image4;
	public Transform joueur;
	public Transform destination1;
	public Transform destination2;
	private bool e1;
	private bool e2;
	private GameObject cam;
	public GameObject interro;

	
	public void Start () {
		// Looked up once by tag and kept for the teleport coroutines, which play this object's
		// animation.
		cam = GameObject.FindWithTag("MainCamera");
		}
	
	public void OnMouseDown () {
		audio.PlayOneShot(bonjourVoyageur);
		ecran = true;
	}
	
		public void OnGUI () {
		// This check stands on its own rather than in the else-if chain below. A button that sets
		// ecranExplic1 or ecranTeleport here therefore lets that screen draw later in the same GUI
		// pass.
		if (ecran == true){
		// The hint object is hidden while the greeting panel is up, and the Au revoir and Merci
		// buttons show it again.
		interro.active = false;
		// Every rectangle inside the group is relative to the group's corner at (10, 10). For
		// example, the bottom-right button at (220, 220, 70, 30) ends at 290 by 250, which is 10
		// pixels inside the 300 by 260 panel on both edges.
		GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
		GUI.Box (new Rect (0,0,largeur,hauteur), "Hotesse d'accueil");
		GUI.Label(new Rect(10,20,280,80), "Bonjour voyageur! Je suis une hotesse d'accueil. Je peux vous aider a mieux comprendre comment diriger votre avatar, ou bien vous teleporter a un endroit de votre choix, desirez-vous quelque chose ?");
		if(GUI.Button(new Rect (40, 120, 220, 30), "Comment deplacer mon avatar ?")){
		audio.PlayOneShot(cEstTresSimple);
		ecranExplic1 = true;
		ecran = false;
		}
		if(GUI.Button(new Rect (40, 160, 220, 30), "Je voudrais me teleporter")){
		ecranTeleport = true;
		ecran = false;	
		}
		if(GUI.Button(new Rect (220, 220, 70, 30), "Au revoir")){
			ecran = false;	
			interro.active = true;
		}
		GUI.EndGroup ();}
		
		// Only one screen in this chain draws per pass, and the first true flag wins. Each Suivant
		// button clears its own flag and sets the next one, so the images show in order 1, 2, 3,
		// 4.
		if (ecranExplic1 == true) {
				GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
				GUI.Box (new Rect (0,0,largeur,hauteur), image1);
				if(GUI.Button(new Rect (220, 220, 70, 30), "Suivant >>")){
					ecranExplic2 = true;
					ecranExplic1 = false;
			};
				
				GUI.EndGroup ();
		}
			
		else if (ecranExplic2 == true) {
				GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
				GUI.Box (new Rect (0,0,largeur,hauteur), image2);
				if(GUI.Button(new Rect (220, 220, 70, 30), "Suivant >>")){
					ecranExplic3 = true;
					ecranExplic2 = false;
			};
			
				GUI.EndGroup ();
		}
			
		else if (ecranExplic3 == true) {
				GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
				GUI.Box (new Rect (0,0,largeur,hauteur),image3);
				if(GUI.Button(new Rect (220, 220, 70, 30), "Suivant >>")){
					ecranExplic4 = true;
					ecranExplic3 = false;
			};
				GUI.EndGroup ();
		}
		
		else if (ecranExplic4 == true) {
				GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
				GUI.Box (new Rect (0,0,largeur,hauteur), image4);
				if(GUI.Button(new Rect (220, 220, 70, 30), "Merci !")){
					ecranExplic4 = false;
					interro.active = true;
			};
				GUI.EndGroup ();
		}
		
		else if (ecranTeleport == true) {
		//Teleportation
				GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
				GUI.Box (new Rect (0,0,largeur,hauteur), "Hotesse d'accueil");
				GUI.Label(new Rect (10,20,280,20), "Tres bien, ou voulez-vous que je vous teleporte ?");
				if(GUI.Button(new Rect (40, 60, 220, 30), "Stars Temple")){
					// The coroutine runs over later frames, so the teleport screen closes at once
					// and the player moves a second afterwards.
					StartCoroutine(Teleport1());
					ecranTeleport = false;	
			};
				if(GUI.Button(new Rect (220, 220, 70, 30), "Au revoir")){
					ecranTeleport = false;	
					interro.active = true;
			};
				GUI.EndGroup ();
		}
		}
		
		public IEnumerator Teleport1(){
			cam.animation.Play();
			// The player is moved one second after the camera animation starts. The position is
			// assigned directly, so the move happens in a single jump.
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination1.position;
			}
		
		public IEnumerator Teleport2(){
			cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination2.position;
		}
}
