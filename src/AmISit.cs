using UnityEngine;

public class AmISit:MonoBehaviour
{
    SimpleMove06_Anims anim06;
    
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Sit is sent on every frame while the grandparent is tagged "chair".
        if (transform.parent != null && transform.parent.parent){
            if (transform.parent.parent.CompareTag ("chair")){
                SendMessage("Sit");
            }else{
                return;
            }
        }        
    }
}
