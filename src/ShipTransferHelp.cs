/*
 * Shows a single instruction panel when the object is clicked, using a flag-driven OnGUI screen
 * chain. OnMouseDown plays the greeting clip and raises ecran. The panel then explains the
 * transfer and offers only Au revoir, which clears the flag and shows the hint object again. The
 * explanation and teleport screens below draw only while their own flags are set, and the greeting
 * panel here sets none of them.
 */
using UnityEngine;
using System.Collections;

public class ShipTransferHelp : MonoBehaviour {
	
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
		// Found by tag once, at start-up, for the teleport coroutines to play its animation.
		cam = GameObject.FindWithTag("MainCamera");
		}
	
	public void OnMouseDown () {
		audio.PlayOneShot(bonjourVoyageur);
		ecran = true;
	}
	
		public void OnGUI () {
		// This check is independent of the else-if chain that follows, so the greeting panel and
		// one chained screen could draw in the same pass.
		if (ecran == true){
		interro.active = false;
		// Positions inside the group are relative to (10, 10). The Au revoir button at (220, 220,
		// 70, 30) therefore sits 10 pixels inside the bottom-right corner of the 300 by 260 box.
		GUI.BeginGroup (new Rect (margeG, margeH, largeur, hauteur));
		GUI.Box (new Rect (0,0,largeur,hauteur), "Hotesse d'accueil");
		// The label is 100 pixels tall to hold the longer instruction text, and it ends at y 120,
		// well above the button at y 220.
		GUI.Label(new Rect(10,20,280,100), "Bonjour ! Pour vous transférer sur le lieu que vous avez choisi, entrez dans le vaisseau, prenez la place du pilote en cliquant sur le siège et dirigez le vaisseau vers la porte de transfert lumineuse bleue qui se trouve en face de l'appareil. ?");
		if(GUI.Button(new Rect (220, 220, 70, 30), "Au revoir")){
			ecran = false;	
			interro.active = true;
		}
		GUI.EndGroup ();}
		
		// The first true flag in this chain is the only one drawn. Each Suivant click hands over
		// to the next image.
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
				if(GUI.Button(new Rect (40, 60, 220, 30), "Devant les lofts à louer")){
					// The coroutine keeps running after this flag is cleared, so the screen closes
					// immediately and the player moves one second later.
					StartCoroutine(Teleport1());
					ecranTeleport = false;	
			};
				if(GUI.Button(new Rect (40, 100, 220, 30), "Devant la grotte aux fées")){
					StartCoroutine(Teleport2());
					ecranTeleport = false;
					interro.active = true;	
			};
				if(GUI.Button(new Rect (220, 220, 70, 30), "Au revoir")){
					ecranTeleport = false;	
					interro.active = true;
			};
				GUI.EndGroup ();
		}
		}
		
		/// <summary>
		/// Starts the main camera's animation, then moves the player to destination1 after a
		/// one-second wait.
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
