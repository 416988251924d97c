/*
 * Loading scene that shows a label in the device's language, then loads the scene named in
 * GameData.loadScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyScene : MonoBehaviour 
{
    public Text loadingText;

    private void Start()
    {
        // Check All those Languages
        string systemLang = Application.systemLanguage.ToString();
        // Matches on the SystemLanguage enum's name, so any language not listed, English included,
        // gets the English text.
        switch (systemLang)
        {
            case "Spanish":
                loadingText.text = "Cargando...";
                break;

            case "French":
                loadingText.text = "Chargement...";
                break;

            case "Portuguese":
                loadingText.text = "Carregando...";
                break;

            case "Italian":
                loadingText.text = "Caricamento...";
                break;

            case "Russian":
                loadingText.text = "Загрузка...";
                break;

            default:
                loadingText.text = "Loading...";
                break;
        }

        // This value is set by CthulhuSceneManager.LoadScene before it opens this scene.
        Application.LoadLevel(GameData.instance.loadScene);
    }
}
