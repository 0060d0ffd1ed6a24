using UnityEngine;

/// <summary>
/// While one of F1 to F4 is held, the matching Vitesse clip is crossfaded over 2 seconds on joueur
/// every frame.
/// </summary>
public partial class Vitesse : MonoBehaviour {
	
	// Use this for initialization
	public GameObject joueur;

	private SimpleMove06_Anims anims;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// These are separate ifs, so if several keys are held, F4 is applied last and wins.
		if (Input.GetKey ("f1") )
		{    // si On presse F ET ainsi Bien Sûr   
		    
			// L'ANIMATION cherchée    // l animatiion joue peut importe le jeu des autres anim ???
			joueur.animation.CrossFade("Vitesse1",2);
            // Only F1 sets walking to true, and the other three keys clear it.
            StaticSwitches.walking = true;// estWalking
			
		}
		if (Input.GetKey ("f2") )
		{    // si On presse F ET ainsi Bien Sûr   
            
			// L'ANIMATION cherchée    // l animatiion joue peut importe le jeu des autres anim ???
			joueur.animation.CrossFade("Vitesse2",2);
			StaticSwitches.walking = false;
		}
		
		if (Input.GetKey ("f3") )
		{   // si On presse F ET ainsi Bien Sûr   
            
			// L'ANIMATION cherchée    // l animatiion joue peut importe le jeu des autres anim ???
			joueur.animation.CrossFade("Vitesse3",2);
			StaticSwitches.walking = false;
		}
		
		if (Input.GetKey ("f4") )
		{  // si On presse F ET ainsi Bien Sûr   
            
			// L'ANIMATION cherchée    // l animatiion joue peut importe le jeu des autres anim ???
			joueur.animation.CrossFade("Vitesse4",2);
			StaticSwitches.walking = false;
		}
		
		
	}
}
