/*
 * Localises the main menu, car select, shop and options screens into one of five languages, chosen
 * by the index stored under langKey in PlayerPrefs. getMenulang reads that index and writes each
 * language button's name in the current language. It then turns on the check mark of the selected
 * language only, and sets every other label from a five-entry array indexed the same way. Each of
 * the five language button handlers plays the button sound, stores its own index and calls
 * getMenulang again, so the menu switches at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class LangMenu : MonoBehaviour
{

    // Settings Cats Page
    public int langIndex;
    

    /// <summary>
    /// Main menu headings. settingsSelectText shares its array with optitleText, so both show the
    /// same word.
    /// </summary>
    public Text rankTitle;
    public Text carSelectText;
    public Text shopSelectText;
    public Text settingsSelectText;
    public Text optitleText;

    // Options Menu Settings
    public Text opbMenu;
    public Text opMStitle;
    public Text rcText;
    public Text sfxcText;
    public Text mmcText;
    public Text opCodetitle;

    /// <summary>
    /// These only receive text here; nothing in this class shows or hides them.
    /// </summary>
    public Text codebutText;
    public Text codeStatustext;

    public Text codeMessage;
    public Text okmessageText;

    //Shop Cats Page
    public Text shopbackMenu;
    /// <summary>
    /// Pack name labels only. The localised prices come from IapManager's OnInitialized, which
    /// fills separate Text fields.
    /// </summary>
    public Text bronzepackText;
    public Text silverpackText;
    public Text goldpackText;
    public Text noadspackText;

    public Text buyPackfailText;

    //Car Select Cats Page
    public Text csbackText;
    public Text carplayText;
    public Text carBuyfalsetext;
    public Text buyShopcarText;
    public Text carBuytruetext;

    public Text opLangTitle;
    /// <summary>
    /// One check image and one name label per language button; getMenulang activates exactly one
    /// check.
    /// </summary>
    public Image enCheck;
    public Text enText;

    public Image esCheck;
    public Text esText;

    public Image deCheck;
    public Text deText;

    public Image trCheck;
    public Text trText;

    public Image ruCheck;
    public Text ruText;


    // Start is called before the first frame update
    void Start()
    {
        getMenulang();
    }

    /// <summary>
    /// Can be called any number of times: each call overwrites every label and all five checks, so
    /// the result depends only on the stored index. An index outside 0 to 4 matches none of the if
    /// blocks, which leaves the names and checks as they were, and then throws
    /// IndexOutOfRangeException at buttonBackCat.
    /// </summary>
    public void getMenulang()
    {
        // GetInt falls back to 0 when the key is missing, so a first run shows English.
        langIndex = PlayerPrefs.GetInt("langKey");

        


        // Each langOption array names all five languages in one display language, always ordered
        // English, German, Russian, Spanish, Turkish, so each position matches that language's
        // stored index.
        string[] langOptionEn = { "English",
                                  "German",
                                  "Russian",
                                  "Spanish",
                                  "Turkish"
        };

        string[] langOptionDe = { "Englisch",
                                  "Deutsch",  
                                  "Russisch",
                                  "Spanisch",
                                  "Türkisch"
        };

        string[] langOptionRu = { "Английский",
                                  "Немецкий",  
                                  "Русский",
                                  "Испанский",
                                  "Турецкий"
        };

        string[] langOptionEs = { "Inglés",
                                  "Alemán",  
                                  "Ruso",
                                  "Español",
                                  "Turco"
        };

        string[] langOptionTr = { "İngilizce",
                                  "Almanca",
                                  "Rusça",
                                  "İspanyolca",
                                  "Türkçe"
        };

        // The blocks below are independent ifs, but only one can match a given index. Index 3 goes
        // to esText and index 2 to ruText because the arrays follow the stored-index order, not
        // the order of the button fields.
        if (langIndex == 0)
        {
            enText.text = langOptionEn[0];
            deText.text = langOptionEn[1];
            // Example: with langIndex 0, esText gets langOptionEn[3], which is Spanish.
            esText.text = langOptionEn[3];
            ruText.text = langOptionEn[2];
            trText.text = langOptionEn[4];

            // Only the selected language's check is active. The other four are switched off
            // explicitly so that a previous choice does not stay marked.
            enCheck.gameObject.SetActive(true);
            deCheck.gameObject.SetActive(false);
            ruCheck.gameObject.SetActive(false);
            esCheck.gameObject.SetActive(false);
            trCheck.gameObject.SetActive(false);
        }

        if (langIndex == 1)
        {
            enText.text = langOptionDe[0];
            deText.text = langOptionDe[1];
            esText.text = langOptionDe[3];
            ruText.text = langOptionDe[2];
            trText.text = langOptionDe[4];

            enCheck.gameObject.SetActive(false);
            deCheck.gameObject.SetActive(true);
            ruCheck.gameObject.SetActive(false);
            esCheck.gameObject.SetActive(false);
            trCheck.gameObject.SetActive(false);
        }

        // Example: with langIndex 2, ruText gets langOptionRu[2], Русский, and every name is shown
        // in Russian.
        if (langIndex == 2)
        {
            enText.text = langOptionRu[0];
            deText.text = langOptionRu[1];
            esText.text = langOptionRu[3];
            ruText.text = langOptionRu[2];
            trText.text = langOptionRu[4];

            enCheck.gameObject.SetActive(false);
            deCheck.gameObject.SetActive(false);
            ruCheck.gameObject.SetActive(true);
            esCheck.gameObject.SetActive(false);
            trCheck.gameObject.SetActive(false);
        }

        if (langIndex == 3)
        {
            enText.text = langOptionEs[0];
            deText.text = langOptionEs[1];
            esText.text = langOptionEs[3];
            ruText.text = langOptionEs[2];
            trText.text = langOptionEs[4];

            enCheck.gameObject.SetActive(false);
            deCheck.gameObject.SetActive(false);
            ruCheck.gameObject.SetActive(false);
            esCheck.gameObject.SetActive(true);
            trCheck.gameObject.SetActive(false);
        }

        if (langIndex == 4)
        {
            enText.text = langOptionTr[0];
            deText.text = langOptionTr[1];
            esText.text = langOptionTr[3];
            ruText.text = langOptionTr[2];
            trText.text = langOptionTr[4];

            enCheck.gameObject.SetActive(false);
            deCheck.gameObject.SetActive(false);
            ruCheck.gameObject.SetActive(false);
            esCheck.gameObject.SetActive(false);
            trCheck.gameObject.SetActive(true);
        }



        // One array serves the three back buttons on the shop, car select and options pages.
        string[] buttonBackCat = { "BACK TO MENU",
                                   "ZURÜCK ZUM MENÜ",
                                    "НАЗАД К МЕНЮ",
                                    "VOLVER AL MENÚ",
                                    "MENÜYE DÖN"
        };
        // From here on each label is a direct lookup; for example, langIndex 4 gives MENÜYE DÖN on
        // all three back buttons.
        shopbackMenu.text = buttonBackCat[langIndex];
        csbackText.text = buttonBackCat[langIndex];
        opbMenu.text = buttonBackCat[langIndex];


        string[] RankTitleCat = { "RANK",
                                  "RANG",
                                  "РАНГ",
                                  "RANGO",
                                  "RÜTBE"
        };
        rankTitle.text = RankTitleCat[langIndex];


        // carBuytruetext and carBuyfalsetext hold the success and not-enough-coins messages for
        // the car shop. Both are filled no matter which one is displayed.
        string[] buyShopCarText = { "You bought a new car.",
                                    "Du hast ein neues Auto gekauft.",
                                    "Вы купили новый автомобиль.",
                                    "Usted compró un auto nuevo.",
                                    "Yeni bir araba aldınız."
        };
        carBuytruetext.text = buyShopCarText[langIndex];

        string[] buyShopCarbuyText = { "BUY P-COIN",
                                       "P-COIN KAUFEN",
                                       "P-COIN КУПИТЬ",
                                       "COMPRAR P-COIN",
                                       "P-COIN AL"
        };
        buyShopcarText.text = buyShopCarbuyText[langIndex];

        string[] buyShopCarFalseText = { "You do not have enough P-Coin.",
                                         "Du hast nicht genug P-Coin.",
                                         "У вас недостаточно P-Coin.",
                                         "No tienes suficiente P-Coin.",
                                         "Yeterli miktarda P-Coin sahibi değilsiniz."
        };
        carBuyfalsetext.text = buyShopCarFalseText[langIndex];



        string[] playCarButtonText = { "PLAY",
                                       "ABSPIELEN",
                                       "ИГРАТЬ",
                                       "JUGAR",
                                       "OYNA"
        };
        carplayText.text = playCarButtonText[langIndex];



        string[] languageTitle = { "LANGUAGES",
                                    "SPRACHEN",
                                    "ЯЗЫКИ",
                                    "IDIOMAS",
                                    "DİLLER"
        };
        opLangTitle.text = languageTitle[langIndex];


        string[] carselectTitle = { "CAR SELECT",
                                    "AUTO AUSWÄHLEN",
                                    "ВЫБОР АВТОМОБИЛЯ",
                                    "SELECCIONAR COCHE",
                                    "ARABA SEÇ"
        };
        carSelectText.text = carselectTitle[langIndex];

        string[] shoptitle = { "SHOP",
                                "GESCHÄFT",
                                "МАГАЗИН",
                                "TIENDA",
                                "MARKET"
        };
        shopSelectText.text = shoptitle[langIndex];

        // optionstitle feeds both the main menu button and the options page heading.
        string[] optionstitle = { "OPTIONS",
                                "OPTIONEN",
                                "ОПЦИИ",
                                "OPCIONES",
                                "SEÇENEKLER"
        };
        settingsSelectText.text = optionstitle[langIndex];
        optitleText.text = optionstitle[langIndex];


        string[] opMenutitle = { "AUDIO",
                                "AUDIO",
                                "АУДИО",
                                "AUDIO",
                                "SES"
        };
        opMStitle.text = opMenutitle[langIndex];


        string[] radiocanttitle = { "Radio (Game Music)",
                                "Radio (Spiel musik)",
                                "Радио (игровая музыка)",
                                "Radio (Música Juego)",
                                "Radyo (Oyun Müziği)"
        };
        rcText.text = radiocanttitle[langIndex];

        string[] sfxtitle = { "Sound Effects",
                                "Soundeffekte",
                                "Звуковые эффекты",
                                "Efectos de sonido",
                                "Ses Efektleri"
        };
        sfxcText.text = sfxtitle[langIndex];

        string[] mmtitle = { "Menu Music",
                                "Menü Musik",
                                "Музыка меню",
                                "Menú de Música",
                                "Menü Müziği"
        };
        mmcText.text = mmtitle[langIndex];


        string[] codetitle = { "CODE",
                                "CODE",
                                "КОД",
                                "CÓDIGO",
                                "KOD"
        };
        opCodetitle.text = codetitle[langIndex];


        // Labels for the code section: title, send button, invalid-code status and the
        // already-used message.
        string[] buttonSended = { "SEND",
                                "SENDEN",
                                "ОТПРАВИТЬ",
                                "ENVIAR",
                                "GÖNDER"
        };
        codebutText.text = buttonSended[langIndex];

        string[] codeStatus = { "INVALID CODE",
                                "UNGÜLTIGER CODE",
                                "НЕВЕРНЫЙ КОД",
                                "CODIGO INVALIDO",
                                "GEÇERSİZ KOD"
        };
        codeStatustext.text = codeStatus[langIndex];

        string[] codeMessageStatus = { "This field is off because you are already using code.",
                                "Dieses Feld ist deaktiviert, da Sie bereits Code verwenden.",
                                "Это поле отключено, поскольку вы уже используете код.",
                                "Este campo está desactivado porque ya está usando el código.",
                                "Kod hakkınızı kullandığınız için bu alan kapalı."
        };
        codeMessage.text = codeMessageStatus[langIndex];

        // Each entry begins with a space and carries the +15,000 amount in that language's own
        // number format.
        string[] okmessage = { " give you +15,000 P coin.",
                                " geben dir +15.000 P-Münze.",
                                " дает вам +15,000 P монет.",
                                " te da una moneda de +15,000 P",
                                " size +15,000 P coin hediye etti."
        };
        okmessageText.text = okmessage[langIndex];



        string[] BronzetextIndex = { "BRONZE PACK",
                                     "BRONZE PACK",
                                     "БРОНЗОВЫЙ ПАКЕТ",
                                     "PAQUETE DE BRONCE",
                                     "BRONZ PAKET"
            };
        bronzepackText.text = BronzetextIndex[langIndex];

        string[] SilvertextIndex = { "SILVER PACK",
                                     "SILBER PACK",
                                     "СЕРЕБРЯНЫЙ ПАКЕТ",
                                     "PAQUETE DE PLATA",
                                     "GÜMÜŞ PAKET"
            };
        silverpackText.text = SilvertextIndex[langIndex];

        string[] GoldtextIndex = { "GOLD PACK",
                                   "GOLD PACK",
                                   "ЗОЛОТОЙ ПАКЕТ",
                                   "PAQUETE DE ORO",
                                   "ALTIN PAKET"
            };
        goldpackText.text = GoldtextIndex[langIndex];

        string[] NoadstextIndex = { "REMOVE ADS",
                                    "ANZEIGEN ENTFERNEN",
                                    "УБРАТЬ РЕКЛАМУ",
                                    "QUITAR ANUNCIOS",
                                    "REKLAMLARI KALDIR"
            };
        noadspackText.text = NoadstextIndex[langIndex];


        // buyPackfailText is the last label set. Any label added to this method needs a five-entry
        // array in the same language order.
        string[] buyfailtext = { "Purchase failed.",
                                "Kauf gescheitert.",
                                "Ошибка покупки.",
                                "La compra falló.",
                                "Satın alma başarısız oldu."
        };
        buyPackfailText.text = buyfailtext[langIndex];

    }

    /// <summary>
    /// Each language handler follows the same steps: button sound, store the new index, then
    /// refresh. Storing comes before getMenulang because getMenulang reads the index back from
    /// PlayerPrefs rather than taking it as a parameter.
    /// </summary>
    public void LangENget()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        // Other scripts, such as LangGame and IapManager, read langKey themselves when they run,
        // so this call does not refresh them.
        PlayerPrefs.SetInt("langKey", 0);

        getMenulang();
    }

    public void LangDEget()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        PlayerPrefs.SetInt("langKey", 1);

        getMenulang();
    }

    public void LangRUget()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        PlayerPrefs.SetInt("langKey", 2);

        getMenulang();
    }

    /// <summary>
    /// Spanish stores 3 and Russian 2, matching the array order English, German, Russian, Spanish,
    /// Turkish rather than the order the buttons are declared in.
    /// </summary>
    public void LangESget()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        PlayerPrefs.SetInt("langKey", 3);

        getMenulang();
    }

    /// <summary>
    /// Turkish is index 4, the last entry of every array above.
    /// </summary>
    public void LangTRget()
    {
        FindObjectOfType<AudioManager>().soundSfx("button1");

        PlayerPrefs.SetInt("langKey", 4);

        getMenulang();
    }
}
