/*
 * Drives the menu screens: one Menu is current at a time, and switching clears the old one's
 * IsOpen, activates the new one and then swaps particle effects. Panels driven by an Animator
 * "IsOpen" bool are tracked in openObject (one at a time, toggled) and openInObject, and a closed
 * panel is deactivated one second later by a coroutine. ShowLoadMenu and ExitLoadMenu form a pair
 * that remembers and restores the previous menu in oldMenu. The static instance is set in Awake,
 * and on the "Loading" scene Start begins an async load of "GameScene".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{

#region Properties
    public Menu CurrentMenu;        //Start menu


    [HideInInspector]
    public Animator openObject;     //koji GameObject je ukljucen(zbog disabled itema)
 
    [HideInInspector]
    public Animator openInObject;   //koji GameObject je ukljucen (za izlazak)
    
    #endregion

    public GameObject[] disabledObjects;    //GameObject koji po default-u nisu aktivni    
    private Menu oldMenu;
    /// <summary>
    /// Set in Awake; the last MenuManager to wake wins, and callers must not read it before then.
    /// </summary>
    public static MenuManager instance;
    public Text ls;
    public GameObject[] loadingParticles;
    public GameObject[] mainParticles;
    public GameObject[] dressUpParticles;
    public GameObject captureParticles;
    public Animator menuAnimator;
	// Use this for initialization
    void Awake()
    {
        instance = this;
        // Objects listed here start inactive whatever their scene state; ShowMenuMapBottom and
        // ShowMenuStory index into this array at 9 and 10, so its order matters.
        if (disabledObjects != null) {
            for (int i = 0; i < disabledObjects.Length; i++)
            {
                disabledObjects[i].SetActive(false);
            }
        }
        
    }
    void Start () 
    {
        ShowMenu(CurrentMenu);
        // On the Loading scene the async load starts a tenth of a second after the first menu is
        // shown, via WaitForLoadScene.
        if (Application.loadedLevelName=="Loading")
        {            
            StartCoroutine(WaitForLoadScene());
        }
	}
    public void EnableObject(GameObject gameObject)
    {
        // Checks for null and activeSelf first, so a null or already active object is left alone.
        if (gameObject != null && gameObject.activeSelf == false )
        {
            gameObject.SetActive(true);
        }
    }
    public void DisableObject(GameObject gameObject)
    {
        if (gameObject != null && gameObject.activeSelf == true)
        {
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Sets a trigger on menuAnimator; the name must match a trigger parameter in its controller.
    /// </summary>
    public void PlayAnimation(string stateName){
        menuAnimator.SetTrigger(stateName);
    }
    #region Load scene
    /// <summary>
    /// Metod za ucitavanje scene
    /// </summary>
    /// <param name="levelName">Ime scene</param>
    public void LoadScene(string levelName)
    {        
        // An empty name is only logged; exceptions from loading are caught and logged instead of
        // propagating.
        if (levelName != string.Empty)
        {
            try
            {
                Application.LoadLevel(levelName);
            }
            catch (System.Exception e)
            {
                Debug.Log("Can't load scene: " + e.Message);
            }
        }
        else
        {
            Debug.Log("Can't load scene: Level name to set");
        }
    }
    /// <summary>
    /// Starts the load and returns at once; the returned operation is discarded, so progress is not
    /// tracked here.
    /// </summary>
    public void LoadSceneAsync(string levelName)
    {
        if (levelName != string.Empty)
        {
            try
            {
                Application.LoadLevelAsync(levelName);
            }
            catch (System.Exception e)
            {
                Debug.Log("Can't load scene: " + e.Message);
            }
        }
        else
        {
            Debug.Log("Can't load scene: Level name to set");
        }
    }
    #endregion
    /// <summary>
    /// Stops every particle group not belonging to the current menu at once, then WaitForParticles
    /// starts the matching group 1.2 s later. A menu name outside the four cases stops nothing and
    /// later plays nothing.
    /// </summary>
    private void ParticleManager()
    {
        switch (CurrentMenu.name)
        {
            case "MainCustomGirl":                
                dressUpParticles[0].GetComponent<ParticleSystem>().Stop();
                dressUpParticles[1].GetComponent<ParticleSystem>().Stop();
                captureParticles.GetComponent<ParticleSystem>().Stop();
                loadingParticles[0].GetComponent<ParticleSystem>().Stop();
                loadingParticles[1].GetComponent<ParticleSystem>().Stop();
                break;
            case "MainDressUp":                
                mainParticles[0].GetComponent<ParticleSystem>().Stop();
                mainParticles[1].GetComponent<ParticleSystem>().Stop();
                captureParticles.GetComponent<ParticleSystem>().Stop();
                loadingParticles[0].GetComponent<ParticleSystem>().Stop();
                loadingParticles[1].GetComponent<ParticleSystem>().Stop();
                break;
            case "DressCapture":                
                mainParticles[0].GetComponent<ParticleSystem>().Stop();
                mainParticles[1].GetComponent<ParticleSystem>().Stop();
                dressUpParticles[0].GetComponent<ParticleSystem>().Stop();
                dressUpParticles[1].GetComponent<ParticleSystem>().Stop();
                loadingParticles[0].GetComponent<ParticleSystem>().Stop();
                loadingParticles[1].GetComponent<ParticleSystem>().Stop();
                break;
            case "DressLoading":                
                captureParticles.GetComponent<ParticleSystem>().Stop();
                mainParticles[0].GetComponent<ParticleSystem>().Stop();
                mainParticles[1].GetComponent<ParticleSystem>().Stop();
                dressUpParticles[0].GetComponent<ParticleSystem>().Stop();
                dressUpParticles[1].GetComponent<ParticleSystem>().Stop();
                break;
            default:
                break;
        }
        StartCoroutine(WaitForParticles());
    }
    /// <summary>
    /// The previous menu's GameObject is not deactivated here; only its IsOpen is cleared.
    /// </summary>
    public void ShowMenu(Menu menu)
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;            
        }
        CurrentMenu = menu;
        CurrentMenu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;              
        ParticleManager();
    }

    /// <summary>
    /// Remembers the menu being left in oldMenu so ExitLoadMenu can return to it; CurrentMenu must
    /// not be null here because its name is logged.
    /// </summary>
    public void ShowLoadMenu(Menu menu)
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;            
        }
        oldMenu = CurrentMenu;
        Debug.Log("Prijava " + oldMenu.name);
        CurrentMenu = menu;        
        CurrentMenu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;        
        ParticleManager();
    }
    /// <summary>
    /// Must follow ShowLoadMenu: oldMenu is dereferenced and then cleared, so a second call without
    /// a new ShowLoadMenu fails. Unlike ShowMenu, the menu being left is also deactivated.
    /// </summary>
    public void ExitLoadMenu()
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;
            CurrentMenu.gameObject.SetActive(false);
        }
        Debug.Log("Odjava" + oldMenu.name);
        CurrentMenu = oldMenu;
        oldMenu = null;        
        CurrentMenu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;        
        ParticleManager();
    }
    #region CloseMenu
    public void CloseMenu(Menu menu)
    {
        if (menu != null) {
            menu.IsOpen = false;
        }
    }
    #endregion
    #region Modifiy Main Menu
    /// <summary>
    /// Switches to the Menu on disabledObjects[9] by deactivating the current menu object rather
    /// than clearing its IsOpen, and skips ParticleManager.
    /// </summary>
    public void ShowMenuMapBottom()
    {                
        if (CurrentMenu != null)
        {
            CurrentMenu.gameObject.SetActive(false);
        }
        CurrentMenu = disabledObjects[9].GetComponent<Menu>();
        CurrentMenu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;         
    }
    /// <summary>
    /// Uses disabledObjects[10]; the new menu is activated, but its IsOpen is not set here.
    /// </summary>
    public void ShowMenuStory()
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;
            
        }
        CurrentMenu = disabledObjects[10].GetComponent<Menu>();        
        CurrentMenu.gameObject.SetActive(true);       
    }    
    #endregion
#region OpenAnimation
    /// <summary>
    /// A toggle with a single slot: passing the animator that is already open closes it; passing
    /// another one first closes the open one, then opens the new one and records it. The object is
    /// activated first so its Animator can run.
    /// </summary>
    public void PlayOpenAnimation(Animator animator)
    {        
        Debug.Log("Animator " + animator.gameObject.name);
        if (openObject) {
            Debug.Log("Animator " + openObject.gameObject.name);
        }
        if (animator.gameObject.activeSelf == false)
        {
            animator.gameObject.SetActive(true);
        }
                
        if (openObject != animator) {            
            if (openObject != null)
            {
                PlayStopAnimation(openObject);
            }
            animator.SetBool("IsOpen", true);
            openObject = animator;         
        } else{            
            PlayStopAnimation(openObject);
        }
    }
    /// <summary>
    /// openObject is cleared even when the animator passed is a different one; deactivation is left
    /// to WaitForAnimation.
    /// </summary>
    public void PlayStopAnimation(Animator animator)
    {
        openObject = null;
        animator.SetBool("IsOpen", false);        
        StartCoroutine(WaitForAnimation(animator));
    }
#endregion
#region inAnimation
    public void PlayStopInAnimation(Animator animator)
    {        
        animator.SetBool("IsOpen", false);
        openInObject = null;
        StartCoroutine(WaitForAnimation(animator));
    }
    /// <summary>
    /// Closes both tracked panels and deactivates them immediately, without the one-second wait
    /// used by the other close paths.
    /// </summary>
    public void PlayStopAnimationChangeMenu()
    {
        if (openObject != null) {
            openObject.SetBool("IsOpen", false);
            openObject.gameObject.SetActive(false);
            openObject = null;
        }
        if (openInObject != null){
            openInObject.SetBool("IsOpen", false);
            openInObject.gameObject.SetActive(false);
            openInObject = null;
        }
    }
    public void PlayOpenInAnimation(Animator animator)
    {
        Debug.Log("Animator " + animator.gameObject.name);
        if (openObject)
        {
            Debug.Log("Animator " + openObject.gameObject.name);
        }
        if (animator.gameObject.activeSelf == false)
        {
            animator.gameObject.SetActive(true);
        }

        // Same toggle for openInObject, but a different previous openInObject is not closed.
        if (openInObject != animator)
        {
            animator.SetBool("IsOpen", true);
            openInObject = animator;            
        }else{
            PlayStopInAnimation(openInObject);
        }
    }
#endregion
    IEnumerator WaitForAnimation(Animator anim) {   
        // One second is taken as the close animation length. A panel reopened within that second
        // stays active.
        yield return new WaitForSeconds(1f);
        if (!anim.GetBool("IsOpen")) {
            anim.gameObject.SetActive(false);
        }
    }    
    IEnumerator WaitForLoadScene() {
        yield return new WaitForSeconds(0.1f);        
        LoadSceneAsync("GameScene");
    }
    /// <summary>
    /// Reads CurrentMenu after the delay, so if menus change within 1.2 s the particles of the menu
    /// current at that moment play, once per pending coroutine.
    /// </summary>
    IEnumerator WaitForParticles(){
        yield return new WaitForSeconds(1.2f);
        switch (CurrentMenu.name)
        {
        case "MainCustomGirl":
            mainParticles[0].GetComponent<ParticleSystem>().Play();
            mainParticles[1].GetComponent<ParticleSystem>().Play();
            break;
        case "MainDressUp":
            dressUpParticles[0].GetComponent<ParticleSystem>().Play();
            dressUpParticles[1].GetComponent<ParticleSystem>().Play();
            break;
        case "DressCapture":
            captureParticles.GetComponent<ParticleSystem>().Play();            
            break;
        case "DressLoading":
            loadingParticles[0].GetComponent<ParticleSystem>().Play();
            loadingParticles[1].GetComponent<ParticleSystem>().Play();
            break;
        }
    }
}
