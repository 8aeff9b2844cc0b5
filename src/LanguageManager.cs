/*
 * Localizes a fixed set of menu labels by language code. A code such as "_eng" selects an XML
 * resource whose child elements fill the Text fields by position, and it also selects which of
 * three fonts they use. Start restores the saved code and flag sprite from PlayerPrefs, or stores
 * English on first run. LoadLanguage persists the code, applies the font and text, and for "_ar"
 * passes every label through ArabicFixer.
 */
#region
using UnityEngine;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using UnityEngine.UI;
using ArabicSupport;
#endregion


public class LanguageManager : MonoBehaviour
{
    public Font regularFont;
    public Font fallBackFont;
    public Font koreanFont;
    public static Font currentFont;

    public Text[] loadButtons;
    public Text dailyReward;
    public Text exit;
    public Text[] buyItem;
    public Text saved;
    public Text noPlace;
    public Text languages;
    public Text rateUs;
    public Image flag;
    public Image engFlag;
    public GameObject flags;
    Image[] flagImages;
    public static string chosenLanguage = "_eng";
	/// <summary>
	/// Matched by substring in GetFont; a code found here, such as "_ru", gets fallBackFont.
	/// </summary>
	public static string fallBackFontLanguages = "_srb_ru_zh_jp_el_ar_pl_tr";
    public static string koreanFontLanguages = "_ko";

    void Awake()
    {
        flagImages = GirlClass.instance.getImages(flags, flagImages);    
    }
	// Use this for initialization
	void Start () 
    {
        // First run: English and the English flag sprite name are stored before the labels are
        // filled.
        if (!PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetString("language", "_eng");
            PlayerPrefs.SetString("Flag", engFlag.sprite.name);
            PlayerPrefs.Save();
            chosenLanguage = "_eng";
            LoadLanguage(chosenLanguage);
            currentFont = GetFont();
            setFont();
            flag.sprite = engFlag.sprite;
        }
        else
        {
            chosenLanguage = PlayerPrefs.GetString("language");
            LoadLanguage(chosenLanguage);
            currentFont = GetFont();
            setFont();
            
            // Restores the flag by matching the saved sprite name; if no image matches, flag keeps
            // its current sprite.
            foreach (Image f in flagImages) {
                if (f.sprite.name == PlayerPrefs.GetString("Flag"))
                {
                    flag.sprite = f.sprite;
                }                
            }
        }	
	}
    public void SetFlagName(Image n)
    {
        PlayerPrefs.SetString("Flag", n.sprite.name);
        PlayerPrefs.Save();
        flag.sprite = n.sprite;
    }
    public void LoadLanguage(string l)
    {               
        chosenLanguage = l;        
        // Saved before the file lookup, so a code with no resource is still remembered while the
        // labels keep their old text and font.
        PlayerPrefs.SetString("language", chosenLanguage);
        PlayerPrefs.Save();
        // E.g. "_eng" loads the resource XML/Language/Language_eng.
        TextAsset languageFile = (TextAsset)Resources.Load("XML/Language/Language" + chosenLanguage);        
        if (languageFile == null)
        {
            return;
        }        
        currentFont = GetFont();
        setFont();        
        XElement doc = XElement.Parse(languageFile.ToString());
        var entries = doc.Elements();        
        // Elements are read by index: 0 loading text (kept in PlayerPrefs), 1 load buttons, 2
        // daily reward, 3 exit, 4 buy buttons, 5 saved, 6 no place, 7 languages, 8 rate us. With
        // fewer elements ElementAt throws partway, and labels before the missing index keep their
        // new text.
        try
        {
            foreach (Text b in loadButtons)
            {
                b.text = entries.ElementAt(1).Value;
            }
            dailyReward.text = entries.ElementAt(2).Value;
            exit.text = entries.ElementAt(3).Value;

            foreach (Text t in buyItem)
            {
                t.text = entries.ElementAt(4).Value;
            }            
            saved.text = entries.ElementAt(5).Value;
            noPlace.text = entries.ElementAt(6).Value;
            languages.text = entries.ElementAt(7).Value;
            rateUs.text = entries.ElementAt(8).Value;
            PlayerPrefs.SetString("loadingText", entries.ElementAt(0).Value);
        }
        catch
        {
            Debug.Log("Error XML parssing....");
        }
        // Must follow the try block because it reshapes the texts just assigned; the loading text
        // is taken from the raw element again.
        if (PlayerPrefs.GetString("language") == "_ar")
        {
            foreach (Text b in loadButtons)
            {
                b.text = ArabicFixer.Fix(b.text,false,false);
            }
            dailyReward.text = ArabicFixer.Fix(dailyReward.text,false,false);
            exit.text = ArabicFixer.Fix(exit.text,false,false);

            foreach (Text t in buyItem)
            {
                t.text = ArabicFixer.Fix(t.text, false, false);
               
            }
            saved.text = ArabicFixer.Fix(saved.text, false, false);
            noPlace.text = ArabicFixer.Fix(noPlace.text, false, false);
            languages.text = ArabicFixer.Fix(languages.text, false, false);
            rateUs.text = ArabicFixer.Fix(rateUs.text, false, false);
            PlayerPrefs.SetString("loadingText", ArabicFixer.Fix(entries.ElementAt(0).Value, false, false));
            PlayerPrefs.Save();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
    Font GetFont()
    {
        Font font = regularFont;

        // The fallback list is tested first, then Korean; "_eng" matches neither and gets
        // regularFont.
        if (fallBackFontLanguages.Contains(chosenLanguage))
        {
            font = fallBackFont;
        }else if(koreanFontLanguages.Contains(chosenLanguage))
        {
            font = koreanFont;
        }

        return font;
    }
    void setFont()
    {
        foreach (Text b in loadButtons)
        {
            b.font = currentFont;
        }
        dailyReward.font = currentFont;
        exit.font = currentFont;

        foreach (Text t in buyItem)
        {
            t.font = currentFont;
        }
        saved.font = currentFont;
        noPlace.font = currentFont;
        languages.font = currentFont;
        rateUs.font = currentFont;
    }
}
