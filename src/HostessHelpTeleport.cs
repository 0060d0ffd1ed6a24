/*
 * Shows a welcome dialog when the object is clicked, with a four-image movement tutorial and a
 * choice of two teleport destinations. OnMouseDown plays a greeting and raises ecran. OnGUI, which
 * Unity calls for each GUI event, draws the screen whose flag is set and switches screens by
 * swapping flags. Each destination button starts a coroutine that plays the main camera's
 * animation, waits one second, and moves the player to destination1 or destination2. The camera is
 * found in Start, which has to happen before either coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class HostessHelpTeleport : MonoBehaviour {
	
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
		// Cached once, because both teleport coroutines call Play on this object's animation.
		cam = GameObject.FindWithTag("MainCamera");
		}
	
	public void OnMouseDown () {
		audio.PlayOneShot(bonjourVoyageur);
		ecran = true;
	}
	
		public void OnGUI () {
		// This check is separate from the else-if chain below. As a result, a click that sets
		// ecranTeleport or ecranExplic1 draws that screen in the same pass.
		if (ecran == true){
		interro.active = false;
		// Child rectangles are offset from (10, 10). The bottom-right button at (220, 220) with
		// size 70 by 30 ends 10 pixels inside the 300 by 260 box.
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
		
		// Only the first true flag in this chain is drawn. A Suivant click clears the current flag
		// and sets the next, which steps the tutorial from image1 through image4.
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
				// Each destination button starts its coroutine, closes the teleport screen and
				// shows the hint object again in the same click, before the player has moved.
				if(GUI.Button(new Rect (40, 60, 220, 30), "Devant les lofts à louer")){
					StartCoroutine(Teleport1());
					ecranTeleport = false;	
					interro.active = true;
			};
				if(GUI.Button(new Rect (40, 100, 220, 30), "Devant la grotte aux fées")){
					StartCoroutine(Teleport2());
					ecranTeleport = false;
					interro.active = true;	
			};
				// Leaves without teleporting. It clears only the teleport flag and brings the hint
				// object back.
				if(GUI.Button(new Rect (220, 220, 70, 30), "Au revoir")){
					ecranTeleport = false;	
					interro.active = true;
			};
				GUI.EndGroup ();
		}
		}
		
		/// <summary>
		/// The move lands one second after the camera animation starts. If a second destination is
		/// clicked during that wait, another coroutine runs and moves the player again when its own
		/// second is up.
		/// </summary>
		public IEnumerator Teleport1(){
			cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination1.position;
			}
		
		public IEnumerator Teleport2(){
			cam.animation.Play();
			yield return new WaitForSeconds(1);
			joueur.transform.position = destination2.position;
		}
}
