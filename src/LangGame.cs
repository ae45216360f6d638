/*
 * Fills the in-game garage prompt, pause menu, rank label and mission passed and failed texts in
 * the language whose index is stored under langKey in PlayerPrefs. getMenulang's counterpart here,
 * getGamelang, reads the index once and picks one entry from each five-entry array, in the order
 * English, German, Russian, Spanish, Turkish that LangMenu writes. Start calls it, so the labels
 * are set when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class LangGame : MonoBehaviour
{


    public Text gargTitle;
    public Text garaGotext;

    public Text resumeText;
    public Text menubackText;
    public Text exitText;
    public Text GameLeveltext;

    public Text passedTitle;
    public Text rankUp;

    public Text failedTitle;
    public Text failedText;

    /// <summary>
    /// Copy of the stored language index. PlayerPrefs.GetInt returns 0 when langKey was never
    /// written, so English is the default.
    /// </summary>
    public int langIndex;

    // Start is called before the first frame update
    void Start()
    {


        getGamelang();


    }

    /// <summary>
    /// Public, so it can be re-run to refresh the labels after langKey changes. Every array must
    /// keep five entries in the same language order. A stored index outside 0 to 4 throws
    /// IndexOutOfRangeException at the first lookup, before any label is set.
    /// </summary>
    public void getGamelang()
    {

        // Read once per call, so later changes to langKey show up only when this method runs
        // again.
        langIndex = PlayerPrefs.GetInt("langKey");

        string[] gamelevel = { "RANK",
                               "RANG",  
                               "РАНГ",
                               "RANGO",
                               "RÜTBE"
        };
        // Example: with langKey 1 this sets RANG, and every later label takes its German entry.
        GameLeveltext.text = gamelevel[langIndex];

        string[] gargTitleIndex = { "DO YOU WANT TO GO TO THE GARAGE?",
                                    "WOLLEN SIE ZUR GARAGE GEHEN?",
                                    "ВЫ ХОТИТЕ ПОЙТИ В ГАРАЖ?",
                                    "¿QUIERES IR AL GARAJE?",
                                    "GARAJA GİTMEK İSTİYOR MUSUN?"
        };
        gargTitle.text = gargTitleIndex[langIndex];

        string[] garaGotextIndex = { "GO",
                                    "GEHEN",
                                    "ИДТИ",
                                    "IR",
                                    "GİT"
        };
        garaGotext.text = garaGotextIndex[langIndex];

        string[] resumetextIndex = { "RESUME",
                                    "FORTSETZEN",
                                    "ПРОДОЛЖИТЬ",
                                    "CURRÍCULUM",
                                    "DEVAM ET"
        };
        resumeText.text = resumetextIndex[langIndex];

        string[] menubackTextIndex = { "MAIN MENU",
                                    "HAUPTMENÜ",
                                    "ГЛАВНОЕ МЕНЮ",
                                    "MENÚ PRINCIPAL",
                                    "ANA MENÜ"
        };
        menubackText.text = menubackTextIndex[langIndex];

        string[] exitTextIndex = { "EXIT GAME",
                                    "SPIEL VERLASSEN",
                                    "ВЫХОД ИЗ ИГРЫ",
                                    "SALIR DEL JUEGO",
                                    "OYUNDAN ÇIK"
        };
        exitText.text = exitTextIndex[langIndex];

        // Texts for both outcomes are set up front, so nothing here depends on how the run ends.
        string[] passedTitleIndex = { "MISSION PASSED",
                                    "MISSION ERFÜLLT",
                                    "МИССИЯ ПРОХОДА",
                                    "MISIÓN CUMPLIDA",
                                    "GÖREV BAŞARILI"
        };
        passedTitle.text = passedTitleIndex[langIndex];

        string[] rankUpIndex = { "NEW RANK",
                                "NEUER RANG",
                                "НОВЫЙ РАНГ",
                                "NUEVO RANGO",
                                "YENİ RÜTBE"
        };
        rankUp.text = rankUpIndex[langIndex];

        string[] failedTitleIndex = { "FAILED",
                                "GESCHEITERT",
                                "НЕ СМОГЛИ",
                                "HA FALLADO",
                                "BAŞARISIZ"
        };
        failedTitle.text = failedTitleIndex[langIndex];

        string[] failedTextIndex = { "You need to drive the car more carefully :)",
                                "Sie müssen das Auto genauer fahren :)",
                                "Вам нужно водить машину более осторожно :)",
                                "Necesitas conducir el auto con más cuidado :)",
                                "Arabayı daha dikkatli kullanman gerekiyor :)"
        };
        failedText.text = failedTextIndex[langIndex];
    }
}
