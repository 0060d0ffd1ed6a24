/*
 * Switches the player into and out of swimming while it is inside this trigger volume. Entering
 * sets StaticSwitches.swimming, turns off the mover's gravityField and lowers the camera target
 * height; leaving reverses all three and plays FlyIdle if an animation script is found. Start must
 * find the tagged player and camera first, since the handlers use their components.
 */
using UnityEngine;

public class WaterSwimTrigger : MonoBehaviour
{

    public GameObject localPlayer;

    public float coll_Y;

    private SimpleMove06_Anims anims;
    
    private MAv_UniversalMove_01 mavUnivMove;

    private GameObject camera_01;
    private WowCamera_003 camScrpt;
    
    
    void Start()
    {
        
        // The tag lookup replaces any object assigned in the inspector.
        localPlayer = GameObject.FindWithTag("Player");
        
        // This declares a new local variable, so the anims field stays unset until
        // OnTriggerExit.
        SimpleMove06_Anims anims = GetComponentInChildren<SimpleMove06_Anims>();
        
        mavUnivMove = localPlayer.GetComponent<MAv_UniversalMove_01>(); // vrai ligne  
       
       camera_01 = GameObject.FindWithTag("MainCamera");
        camScrpt = camera_01.GetComponent<WowCamera_003>();

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StaticSwitches.swimming = true;
            mavUnivMove.gravityField = false;
           
          // Lowered from 3.5, the value restored in OnTriggerExit.
          camScrpt.targetHeight = 1;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StaticSwitches.swimming = true;
            // Stores this trigger's own y position each frame, not the player's.
            coll_Y = collider.transform.position.y;
            


        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            StaticSwitches.swimming = false;
            mavUnivMove.gravityField = true;
            
            camScrpt.targetHeight = 3.5f;
            // Searches this object's children, not the player's; if none is found, FlyIdle is
            // skipped.
            anims = GetComponentInChildren<SimpleMove06_Anims>();
            if (anims)
            {
                anims.FlyIdle();
            }
        }
    }
}
