using UnityEngine;
 
public class LoadingScreen : MonoBehaviour {
	// Construcor
	public LoadingScreen(){}

    public Texture2D texture;
    // VARIABLES!!!:D
    private static LoadingScreen instance;

    // Apartir de aqui el Script, LoadingScreen Create un GuiTexture, con la Textura seleccionada,(delbanco de imagenes dentro del editor), posicionando el GuiTexture en un dado puto de la pantalla.
   
 
    void Awake(){
        // Singleton: a later copy destroys itself and hides the surviving overlay, so only the
        // first instance's texture is ever shown.
        if(instance){
            Destroy(gameObject);
            hide();
        }else{
            instance = this;
 
            // Lo que hace es añadir a la escena, esta imagen como un GuiTexture
            gameObject.AddComponent<GUITexture>().enabled = false;
            guiTexture.texture = texture;  
            // A GUITexture reads its transform in viewport units, so (0.5, 0.5) centres the image
            // on screen.
            transform.position = new Vector3(0.5f, 0.5f, 1.0f);
            // Kept across level loads so show and hide still work while a new scene loads.
            DontDestroyOnLoad(this);
        }
    }
 
    public static void show(){
        if (!InstanceExists())
            return;

        instance.guiTexture.enabled = true;
    }
 
    public static void hide(){
        if (!InstanceExists())
            return;
        instance.guiTexture.enabled = false;
    }
 
    /// <summary>
    /// Unity's overloaded bool test also treats a destroyed instance as absent.
    /// </summary>
    private static bool InstanceExists(){
        if(!instance)
            return false;
        return true;
    }
}
