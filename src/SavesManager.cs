/*
 * Manages five save slots whose use is flagged in PlayerPrefs by keys "Save1" to "Save5" holding
 * 1. checkForSaved shows or hides each slot's delete and load buttons from its flag and loads a
 * PNG thumbnail from Application.persistentDataPath into the slot image. deleteSave clears the
 * flag, hides the buttons, deletes the slot's XML and PNG files and blanks the image. Slot objects
 * are held in five numbered field sets, so each slot's code is repeated rather than looped.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class SavesManager : MonoBehaviour {

    public GameObject delSave1;
    public GameObject delSave2;
    public GameObject delSave3;
    public GameObject delSave4;
    public GameObject delSave5;
    public GameObject loadSave1;
    public GameObject loadSave2;
    public GameObject loadSave3;
    public GameObject loadSave4;
    public GameObject loadSave5;
    /// <summary>
    /// Scratch fields reused by each slot in checkForSaved; after a call they hold the last
    /// thumbnail read.
    /// </summary>
    private byte[] fileData;
    private Texture2D tex;
    public GameObject imgSave1;
    public GameObject imgSave2;
    public GameObject imgSave3;
    public GameObject imgSave4;
    public GameObject imgSave5;
    /// <summary>
    /// Each slot is handled on its own: a flag other than 1, or a missing key (read as 0), hides
    /// both buttons. A flag of 1 with no PNG on disk shows the buttons but leaves the image sprite
    /// as it was.
    /// </summary>
    public void checkForSaved()
    {        
        if (PlayerPrefs.GetInt("Save1", 0) == 1)
        {
            delSave1.SetActive(true);
            loadSave1.SetActive(true);
            // The path joins Application.persistentDataPath with the slot file name, e.g.
            // Save1.png; deleteSave removes the same file.
            if(File.Exists( Path.Combine(Application.persistentDataPath , "Save1.png") ) )
            {
                fileData = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Save1.png"));                
                // The 2x2 size is a placeholder; LoadImage resizes the texture to the PNG's
                // dimensions, e.g. a 512x256 file gives a 512x256 texture.
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData);
                // The rect covers the whole texture and the pivot is Vector2.zero, the bottom-left
                // corner.
                Sprite s = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
                imgSave1.GetComponent<Image>().sprite = s;                				
            }
        }else{
            delSave1.SetActive(false);
            loadSave1.SetActive(false);
        }
        // Slots 2 to 5 repeat slot 1 with their own key, file and objects; an edit to one slot
        // must be mirrored in the other four.
        if (PlayerPrefs.GetInt("Save2", 0) == 1)
        {
            delSave2.SetActive(true);
            loadSave2.SetActive(true);
            if (File.Exists(Path.Combine(Application.persistentDataPath, "Save2.png")))
            {                
                fileData = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Save2.png"));
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData);
                Sprite s = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
                imgSave2.GetComponent<Image>().sprite = s;                    
            }
        }else{
            delSave2.SetActive(false);
            loadSave2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Save3", 0) == 1)
        {
            delSave3.SetActive(true);
            loadSave3.SetActive(true);
            if (File.Exists(Path.Combine(Application.persistentDataPath, "Save3.png")))
            {                
                fileData = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Save3.png"));
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData);
                Sprite s = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
                imgSave3.GetComponent<Image>().sprite = s;                    
            }
        }else{
            delSave3.SetActive(false);
            loadSave3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Save4", 0) == 1)
        {
            delSave4.SetActive(true);
            loadSave4.SetActive(true);
            if (File.Exists(Path.Combine(Application.persistentDataPath, "Save4.png")))
            {                
                fileData = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Save4.png"));
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData);
                Sprite s = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
                imgSave4.GetComponent<Image>().sprite = s;                    
            }
        }else{
            delSave4.SetActive(false);
            loadSave4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Save5", 0) == 1)
        {
            delSave5.SetActive(true);
            loadSave5.SetActive(true);
            if (File.Exists(Path.Combine(Application.persistentDataPath, "Save5.png")))
            {                
                fileData = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Save5.png"));
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData);
                Sprite s = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
                imgSave5.GetComponent<Image>().sprite = s;                    
            }
        }else{
            delSave5.SetActive(false);
            loadSave5.SetActive(false);
        }
    }
 
    /// <summary>
    /// save must be exactly "Save1" to "Save5", which is also the PlayerPrefs key and the file name
    /// stem; any other string matches no case and nothing changes.
    /// </summary>
    public void deleteSave(string save)
    {
        switch (save) { 
            case "Save1":
                // The flag is cleared and saved before the files are removed. File.Delete does not
                // throw when the file is absent, so a slot without a thumbnail still completes the
                // delete.
                PlayerPrefs.SetInt(save, 0);
                PlayerPrefs.Save();
                delSave1.SetActive(false);                
                loadSave1.SetActive(false);
                File.Delete(Path.Combine(Application.persistentDataPath, "Save1.xml"));
                File.Delete(Path.Combine(Application.persistentDataPath, "Save1.png"));
                imgSave1.GetComponent<Image>().sprite = null;
                break;
            case "Save2":
                PlayerPrefs.SetInt(save, 0);
                PlayerPrefs.Save();
                delSave2.SetActive(false);
                loadSave2.SetActive(false);
                File.Delete(Path.Combine(Application.persistentDataPath, "Save2.xml"));
                File.Delete(Path.Combine(Application.persistentDataPath, "Save2.png"));
                imgSave2.GetComponent<Image>().sprite = null;
                break;
            case "Save3":
                PlayerPrefs.SetInt(save, 0);
                PlayerPrefs.Save();
                delSave3.SetActive(false);
                loadSave3.SetActive(false);
                File.Delete(Path.Combine(Application.persistentDataPath, "Save3.xml"));
                File.Delete(Path.Combine(Application.persistentDataPath, "Save3.png"));
                imgSave3.GetComponent<Image>().sprite = null;
                break;
            case "Save4":
                PlayerPrefs.SetInt(save, 0);
                PlayerPrefs.Save();
                delSave4.SetActive(false);
                loadSave4.SetActive(false);
                File.Delete(Path.Combine(Application.persistentDataPath, "Save4.xml"));
                File.Delete(Path.Combine(Application.persistentDataPath, "Save4.png"));
                imgSave4.GetComponent<Image>().sprite = null;
                break;
            case "Save5":
                PlayerPrefs.SetInt(save, 0);
                PlayerPrefs.Save();
                delSave5.SetActive(false);
                loadSave5.SetActive(false);
                File.Delete(Path.Combine(Application.persistentDataPath, "Save5.xml"));
                File.Delete(Path.Combine(Application.persistentDataPath, "Save5.png"));
                imgSave5.GetComponent<Image>().sprite = null;
                break;
        }
    }
}
